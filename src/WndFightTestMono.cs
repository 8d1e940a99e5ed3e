using UnityEngine;

/// <summary>
/// Scene references for the fight test window: one shared card picker and a button panel for each
/// side.
/// </summary>
public class WndFightTestMono:BaseMono
{
    public FightTestSelectCardPanel SelectCardPanel;
    public FightTestBtnPanel FightTestBtnPanel_Self;
    public FightTestBtnPanel FightTestBtnPanel_Oppo;
}
