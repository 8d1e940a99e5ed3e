/*
 * Saved tutorial progress, holding the large ids of finished sequences.
 */
using System.Collections.Generic;

/// <summary>
/// 引导进度保存
/// </summary>
public class GuideData : BasePrefData<GuideData>
{
    public List<int> PassGuideIds;
}
