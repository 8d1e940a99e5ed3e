/// <summary>
/// Plain record pairing a card id with its star count and monster data.
/// </summary>
public class UnitCardRecord
{
    public int cardID;

    public int starNum;

    public MonsterData monsterData;
}
