/*
 * Runs a test battle that keeps topping up both sides. Each wave creates player heroes or enemy
 * groups from pooled models and enables them. Unit death messages schedule a delayed refill that
 * brings the side back to three, counting units in RoomDataManager's unit dictionary.
 * spawnRoleCount and spawnEnemyCount choose between first-wave and later spawn points. Non-zero
 * GameConfig test hero ids force a single unit with that id. The file also has helpers to load the
 * current level's map and to render a camera into a PNG file.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;
using System.IO;

public class TestVirtualFight : MonoBehaviour
{
    /// <summary>
    /// 我方和敌方第一次对阵取消播画面
    /// </summary>
    public static bool VirtualFightFirst = true;

    /// <summary>
    /// All spawned unit objects are parented under this transform.
    /// </summary>
    public GameObject UnitRoot;
    private bool flag;
    private float timing;
    private int spawnRoleCount;
    private int spawnEnemyCount;

    public MeshRenderer MapSprite;

    private GameObject mapObj;
    private bool criteMapSprite;

    const float SCREEN_SHOT_WIDTH = 400;

    void Awake ()
    {
        // Both listeners are removed in OnDestroy, so the Messenger keeps no callback to a
        // destroyed object.
        Messenger.AddListener ("ON_UNIT_PLAYER_DIE", OnPlayerDie);
        Messenger.AddListener ("ON_UNIT_ENEMY_DIE", OnEnemyDie);
    }

    // Use this for initialization
    void Start ()
    {
    }

    // Update is called once per frame
    void Update ()
    {

    }

    private void Trigger ()
    {
        List< Unit> units = new List< Unit>();

        //我方英雄随机出现
        SpawnRole (3);

        //敌方英雄随机出现
        SpawnEnemy (3);

        //控制单位游戏状态开始
        for (int i = 0; i < units.Count; i++)
        {
            CommonFunction.EnableUnit (units[i]);
        }
        // Marks the first encounter as done. The field is static, so the flag is shared and
        // survives scene loads.
        VirtualFightFirst = false;
        flag = true;
    }

    /// <summary>
    /// Looks up the monster data for the unit's id and asks for GroupNum local offsets spaced by
    /// NavRadius. Each offset is shifted by rootPos and one unit is created there. For example,
    /// GroupNum 3 gives three units. GetUnitGroupPos must return at least GroupNum offsets, or
    /// unitPos[i] throws.
    /// </summary>
    public List< Unit> CreateSomeUnit (FightUnit fightUnit, UnitType unitType, Vector3 rootPos)
    {
        List< Unit> units = new List< Unit>();
        MonsterData monsterData = BaseRefDataSingleton< RefMonsterList, MonsterData>.Instance.Get (fightUnit.Id);

        //建立单位位置生成器
        Vector3[] localUnitPos = CommonFunction.GetUnitGroupPos (monsterData.GroupNum, monsterData.NavRadius);

        List< Vector3> unitPos = new List< Vector3>();
        for (int i = 0; i < localUnitPos.Length; i++)
        {
            unitPos.Add (localUnitPos[i] + rootPos);
        }

        for (int i = 0; i < monsterData.GroupNum; i++)
        {
            units.Add (CreateUnit (fightUnit, unitType, unitPos[i], i));
        }

        return units;
    }

    public Unit CreateUnit (FightUnit fightUnit, UnitType unitType, Vector3 pos, int index)
    {
        MonsterData monsterData = BaseRefDataSingleton< RefMonsterList, MonsterData>.Instance.Get (fightUnit.Id);
        // The model comes from the pool, not a fresh Instantiate.
        GameObject unit = GamePool.Ins.GetGO (monsterData.ResName, true, GamePool.PoolType.Model);
        unit.transform.SetParent (UnitRoot.transform);
        unit.transform.localScale = Vector3.one;
        unit.transform.position = pos;

        // Players spawn at a larger x than enemies (-4 or -9 against about -23). Turning players
        // -90° about Y faces them toward -x, and turning enemies +90° faces them toward +x, so the
        // two sides face each other.
        if (unitType == UnitType.Player)
        {
            unit.transform.eulerAngles = new Vector3 (0, -90, 0);
        }
        else
        {
            unit.transform.eulerAngles = new Vector3 (0, 90, 0);
        }
        Unit unitScript = unit.GetComponent< Unit>();
        unitScript.Init (fightUnit, unitType, 1f, false, index);
        // The unit is returned disabled, and callers must enable it before it acts.
        CommonFunction.DisableUnit (unit);
        return unitScript;
    }

    /// <summary>
    /// Needs AIPath, Collider and AudioSource on the unit. A missing component makes GetComponent
    /// return null and the call throw.
    /// </summary>
    public void EnableUnit (Unit unitScript)
    {
        unitScript.enabled = true;
        unitScript.GetComponent< Pathfinding.AIPath>().enabled = true;
        unitScript.GetComponent< Collider>().enabled = true;
        unitScript.GetComponent< AudioSource>().Play ();
        if (unitScript.animator != null)
        {
            unitScript.animator.Play ("idle");
        }
    }

    public void OnDestroy ()
    {
        GamePool.Ins.DestroyAll ();
        Messenger.RemoveListener ("ON_UNIT_PLAYER_DIE", OnPlayerDie);
        Messenger.RemoveListener ("ON_UNIT_ENEMY_DIE", OnEnemyDie);
    }

    private void OnPlayerDie ()
    {
        // Calls the lowercase method by name after a random delay of 0.3 to 1 seconds.
        Invoke ("onPlayerDie", UnityEngine.Random.Range (0.3f, 1f));
    }

    private void onPlayerDie ()
    {
        // The count is read when the delayed call runs. For example, one living player unit gives
        // 3 - 1 = 2, so SpawnRole(2) runs. Three or more units give no spawn.
        int value = 3 - RoomDataManager.Ins.unitDic[UnitType.Player].Count;
        if (value <= 0)
        {
            return;
        }
        SpawnRole (value);
    }

    private void OnEnemyDie ()
    {
        Invoke ("onEnemyDie", UnityEngine.Random.Range (0.4f, 0.8f));
    }

    private void onEnemyDie ()
    {
        int value = 3 - RoomDataManager.Ins.unitDic[UnitType.Enemy].Count;
        if (value <= 0)
        {
            return;
        }
        SpawnEnemy (value);
    }

    public void SpawnRoleLogic ()
    {
    }

    public void SpawnEnemyLogic ()
    {
    }

    public void SpawnRole (int count)
    {
        Vector3 p = Vector3.zero;
        // The first wave roots at (-4,0,10) and every later wave at (-9,0,0). The counter rises
        // after each spawn.
        if (spawnRoleCount == 0)
        {
            p = new Vector3 (-4, 0, 10);
        }
        else
        {
            p = new Vector3 (-9, 0, 0);
        }
        spawnRole (count, p);
        spawnRoleCount += 1;
    }

    public void spawnRole (int ranCount, Vector3 rootPos)
    {
        // A configured test hero reduces the wave to one unit.
        if (GameConfig.Instance.我方虚拟战斗测试英雄 > 0)
        {
            ranCount = 1;
        }
        List< Unit> units = new List< Unit>();
        for (int i = 0; i < ranCount; i++)
        {
            // Each pick stands at rootPos plus the i-th of ranCount offsets spaced by 1.
            Vector3 pos = rootPos + CommonFunction.GetUnitGroupPos (ranCount, 1)[i];
            // Only cards with Id at most 10000 are candidates. At least one must exist, or
            // indexing an empty list throws.
            List< Info> list = BasePrefData< CardData>.Instance.Data.FindAll (
                (Info o) => { return o.Id <= 10000; }
            );
            Info card = list[UnityEngine.Random.Range (0, list.Count)];
            if (GameConfig.Instance.我方虚拟战斗测试英雄 > 0)
            {
                card.Id = GameConfig.Instance.我方虚拟战斗测试英雄;
            }
            FightUnit fightUnit = new FightUnit (card.Id, 1, card.Lv, CardType.Monster);

            // One card can expand into several units, as CreateSomeUnit uses the monster's
            // GroupNum.
            units.AddRange (CreateSomeUnit (fightUnit, UnitType.Player, pos));
        }

        //控制单位游戏状态开始
        for (int i = 0; i < units.Count; i++)
        {
            CommonFunction.EnableUnit (units[i]);
        }
    }

    public void SpawnEnemy (int count)
    {
        if (GameConfig.Instance.敌方虚拟战斗测试英雄 > 0)
        {
            count = 1;
        }
        Vector3 p = Vector3.zero;
        // The first enemy wave roots at (-23,0,-11) and later waves at (-22,0,0).
        if (spawnEnemyCount == 0)
        {
            p = new Vector3 (-23, 0, -11);
        }
        else
        {
            p = new Vector3 (-22, 0, 0);
        }

        List< Unit> units = new List< Unit>();
        List< FightUnit> fightUnits = GameControl.Instance.RandomEnemyFightUnits (1, 1, 1, count, 0);
        // Loops over however many fight units come back, not over count.
        for (int i = 0; i < fightUnits.Count; i++)
        {
            if (GameConfig.Instance.敌方虚拟战斗测试英雄 > 0)
            {
                fightUnits[i].Id = GameConfig.Instance.敌方虚拟战斗测试英雄;
            }
            if (spawnEnemyCount == 0)
            {
                units.AddRange (CreateSomeUnit (fightUnits[i], UnitType.Enemy, p));
            }
            else
            {
                // Integer Random.Range excludes its upper bound, so later waves shift x by 0 to 9,
                // giving a root x from -22 to -13.
                units.AddRange (CreateSomeUnit (fightUnits[i], UnitType.Enemy, p + new Vector3 (UnityEngine.Random.Range (0, 10), 0, 0)));
            }
        }

        for (int i = 0; i < units.Count; i++)
        {
            EnemyMoveToBattle (units[i]);
        }
        spawnEnemyCount += 1;
    }

    public void EnemyMoveToBattle (Unit unit)
    {
        CommonFunction.EnableUnit (unit);
    }

    /// <summary>
    /// 切地图名
    /// </summary>
    private void InitMap ()
    {
        // The map is instantiated once from "Scene/" plus the current level's Model and then
        // reused.
        if (mapObj == null)
        {
            LevelConfigData levelConfigData = BaseRefDataSingleton< RefLevelConfigList, LevelConfigData>.Instance.Get (BasePrefData< PlayerData>.Instance.CurrentLevel);
            GameObject obj = GameObject.Instantiate (Loader.Get< GameObject>("Scene/" + levelConfigData.Model));
            mapObj = obj;
            mapObj.SetActive (false);
            mapObj.SetActive (true);
        }
        CreateMapSprite ();
    }

    public void CreateMapSprite ()
    {
        TackCapture ();
    }

    private void TackCapture ()
    {
    }

    /// <summary>
    /// 这个协同程序会指定Camera的输出屏幕的哪一部分
    /// </summary>
    IEnumerator CaptureCamera (Camera camera, Rect rect, string imgPath)
    {
        // Waits for the end of the frame, and the render texture is sized from rect with a 24-bit
        // depth buffer.
        yield return new WaitForEndOfFrame ();
        RenderTexture rt = new RenderTexture ((int)rect.width, (int)rect.height, 24);
        //设置相关属性  
        camera.targetTexture = rt;

        camera.Render ();
        yield return new WaitForEndOfFrame ();
        // ReadPixels copies from the active RenderTexture, so it has to be set active first.
        RenderTexture.active = rt;
        Texture2D screenShot = new Texture2D ((int)rect.width, (int)rect.height, TextureFormat.RGB24, false);

        screenShot.ReadPixels (rect, 0, 0);  //注意，读取的是RenderTexture，而不是Image
        screenShot.Apply ();
        //相关属性还原  
        camera.targetTexture = null;
        RenderTexture.active = null;
        Destroy (rt);
        yield return new WaitForEndOfFrame ();
        //最后一张图片  
        byte[] bytes = screenShot.EncodeToPNG ();
        // Writes the PNG to imgPath and replaces any existing file there.
        File.WriteAllBytes (imgPath, bytes);
    }

    void OnPostRender ()
    {

    }
}
