using UnityEngine;

/// <summary>
/// Adds nothing, so it runs only the base start and end behaviour.
/// </summary>
public class GuidePlot : BaseGuide
{
}
