using UnityEngine;

public class WndFightTest : BaseWndSingleton<WndFightTest, WndFightTestMono>
{
    public override void OnOpen()
    {
        base.OnOpen();
        // Both side panels share this window, which gives them access to the card picker.
        mono.FightTestBtnPanel_Self.Init(this);
        mono.FightTestBtnPanel_Oppo.Init(this);
    }
}
