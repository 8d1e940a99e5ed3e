using UnityEngine;
using System.Collections.Generic;

public class GuideButton : BaseGuide
{
    private List<UnityEngine.GameObject> fingerFxs = new List<UnityEngine.GameObject>();
    private int flagLargeId;
    private int flagId;
    private string fxName;
    private float delayTime;
    private float maskScale;
    public override void Init(GuideManager manager, GuideConfigData configData)
    {
        base.Init(manager, configData);

        // Expects five '|' fields: large id, flag id, effect name, delay and mask scale; a missing
        // one throws.
        flagLargeId = int.Parse(guideParams[0]);
        flagId = int.Parse(guideParams[1]);
        fxName = guideParams[2];
        delayTime = guideParams[3].ToFloat();
        maskScale = guideParams[4].ToFloat();
    }

    public override void Start()
    {
        base.Start();
        List<GuideFlag> guideFlags = GuideFlag.FindGuideFlag(flagLargeId, flagId);
        GuideFlag guideFlag = null;
        //找出所有可激活对象中 屏幕最上面的组件 做遮罩
        for (int i = 0; i < guideFlags.Count; i++)
        {
            for (int j = i; j < guideFlags.Count; j++)
            {
                if (!guideFlags[i].gameObject.activeSelf &&
                    guideFlags[j].gameObject.activeSelf)
                {
                    guideFlag = guideFlags[i];
                    guideFlags[i] = guideFlags[j];
                    guideFlags[j] = guideFlag;
                }
            }
        }

        // Throws when no GuideFlag matches; at least one must be registered.
        guideFlag = guideFlags[0];

        manager.GuideMask.Play(guideFlag.gameObject.GetComponent<RectTransform>(), delayTime,
            () =>
            {
                fingerFxs.Add(GuideManager.Instance.CreateFinger(fxName, guideFlag.transform));
                DelayStart();
            },
            () => { End(); },
            maskScale);
    }

    public override void End()
    {
        base.End();
        if (fingerFxs != null && fingerFxs.Count > 0)
        {
            for (int i = 0; i < fingerFxs.Count; i++)
            {
                // The fingers are made in the mask callback, so End before it fires leaves the
                // list empty.
                Object.Destroy(fingerFxs[i].gameObject);
            }
            fingerFxs.Clear();
        }
    }
}
