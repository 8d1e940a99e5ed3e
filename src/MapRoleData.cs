/*
 * Persists the player's map state: tile position, current and highest chapter, and a few one-time
 * flags.
 */
using UnityEngine;

public class MapRoleData : BasePrefData<MapRoleData>
{
    public Vector2Int RolePos;
    public int RoleChapter = 1;
    public int RoleMaxChapter = 1;
    public bool FirstRandomCard = true;
    public bool HasPopGoToWarPanel = false;

    public bool AutoSkill = false;//自动战斗

    public int GetMaxChapterId()
    {
        return RoleMaxChapter;
    }
}
