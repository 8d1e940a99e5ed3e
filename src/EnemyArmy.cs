using UnityEngine;

/// <summary>
/// The enemy side of a normal battle map: its position mirrors the placement grid, and its child
/// units wait until the battle starts.
/// </summary>
public class EnemyArmy : MonoBehaviour
{
    public void startEnemies()
    {
        foreach (Unit u in GetComponentsInChildren<Unit>())
        {
            CommonFunction.EnableUnit(u);
        }
    }
}
