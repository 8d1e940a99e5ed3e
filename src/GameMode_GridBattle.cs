using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


using System.Collections;
using System.Collections.Generic;


using Debug = UnityEngine.Debug;
using DG.Tweening;

//格子战斗模式
public class GameMode_GridBattle : GameMode_Base
{
    #region public

    #region Static

    //格子的长宽
    public const float GridSize = 5f;
    //方格飞行速度
    public const float GridFlySpeed = 100f;
    //格子开始的X轴坐标
    public const float GridStartAxis = 4.25f;
    public const float GridStartAxis_Enemy = 7.5f;

    #endregion

    //当前选中的队伍
    public UnitGroupBase currentGroup { get; private set; }

    #endregion

    #region Private

    List<UnitGroup_Grid> groups = new List<UnitGroup_Grid>();

    //格子列表
    private List<SinglePlace> placeList = new List<SinglePlace>();
    

    private List<EnemyPlace> enemyPlaceList = new List<EnemyPlace>();

    //橡皮擦格子面板
    Color eraseStartColor;

    //队伍飞行动画进行中
    private bool InTweenState;

    public static int GridMidX
    {
        get { return GridX / 2; }
    }
    public static int GridMidY
    {
        get { return GridY / 2; }
    }

    //棋盘格子数量
    public static int GridMaxCount
    {
        get { return GridX * GridY; }
    }

    public static int GridX = 4;//棋盘 横坐标
    public static int GridY = 3;

    #endregion

    #region MonoBehaviour

    public override void ModeAwake()
    {
        battleState = BattleState.Ready;
    }

    public override void ModeStart()
    {
        // The grid is built only once; later calls keep the existing cells.
        if (placeList.Count == 0)
        {
            SpawnGird();
        }
    }

    private void SpawnGird()
    {
        // Columns are centred on GridMidX. With GridX = 4, x - 2 runs from -2 to 1, and the
        // half-cell shift turns the z offsets -10..5 into -7.5..7.5.
        Vector3 grid_middle_start = Vector3.right * GridStartAxis;
        if (GridX % 2 == 0)
        {
            grid_middle_start += Vector3.forward * GridSize * 0.5f;  //格子数量为偶数时偏移半格
        }
        placeList.Clear();

        // Player cell ids run from 1 to GridMaxCount in row-major order (y outer, x inner). 0 is
        // never used, and negative ids belong to bag groups.
        int groupID = 0;
        
        gridRoot = transform.Find("GirdRoot");
        for (int y = 0; y < GridY; y++)
        {
            for (int x = 0; x < GridX; x++)
            {
                // The grid row y moves along +x away from GridStartAxis, and the column moves
                // along z.
                var pos = new Vector3(y * GridSize, 0, (x - GridMidX) * GridSize) + grid_middle_start;
                GameObject cubePlace = GamePool.Ins.GetGO("CubePlace", true, GamePool.PoolType.Prefab);
                cubePlace.transform.SetParent(gridRoot);
                cubePlace.transform.localScale = Vector3.one * 5f;
                cubePlace.transform.localPosition = pos;
                cubePlace.SetActive(true);
                SinglePlace singlePlace_ = cubePlace.transform.GetComponent<SinglePlace>();
                singlePlace_.Init(x, y);
                singlePlace_.groupID = ++groupID;
                placeList.Add(singlePlace_);

            }

        }
    }
    Transform gridRoot;
    //开关战斗格子
    public void GridEnable(bool _enable)
    {
        gridRoot.SetVisible(_enable);
        for (int i = 0; i < placeList.Count; i++)
        {

            if (placeList[i].GroupBase != null)
            {
                placeList[i].GroupBase.gameObject.SetActive(_enable);
                if (!_enable)
                {
                    placeList[i].GroupBase.starMono.SetVisible(false);
                }
            }
        }
    }


    public List<FightUnit> Enemies { get; private set; }
    public void SetEnemies(List<FightUnit> data)
    {
        Enemies = data;
    }
    private void RandomEnemies()
    {
        int nowLevel = BasePrefData<FightData>.Instance.Day;
        // Star odds grow with the day. Day 5 gives chance22 = 30, chance33 = 9 and count =
        // round(8.75) + 2 = 10. Day 0 gives 20, 0 and 3 (2 is raised to the minimum of 3). The
        // count never exceeds the GridX * GridY cells.
        int chance22 = Mathf.Clamp(nowLevel * 2 + 20, 10, 100);
        int chance33 = Mathf.Clamp(nowLevel * 2 - 1, 0, 90);
        int count = Mathf.Clamp(Mathf.RoundToInt(nowLevel * 1.75f) + 2, 3, GridX * GridY);

        Debug.Log($"nowLevel={nowLevel}|{chance22}|{chance33}");
        Enemies = new List<FightUnit>();
        for (int i = 0; i < count; i++)
        {
            int id = BaseRefDataSingleton<RefMonsterList, MonsterData>.Instance.refList[Random.Range(0, BaseRefDataSingleton<RefMonsterList, MonsterData>.Instance.refList.Count)].ID;
            int star = 1;
            // Random.Range(1, 101) returns 1..100, so "< chance" succeeds with (chance - 1)% odds,
            // and a chance of 0 or 1 never succeeds. The 2-star roll is a separate draw made only
            // when the 3-star roll fails.
            if (Random.Range(1, 101) < chance33)
            {
                star = 3;
            }
            else if (Random.Range(1, 101) < chance22)
            {
                star = 2;
            }
            // A positive test hero in GameConfig replaces every rolled monster id, but the rolled
            // star is kept.
            if (GameConfig.Instance.敌方战斗测试英雄 > 0)
            {
                id = GameConfig.Instance.敌方战斗测试英雄;
            }
            Enemies.Add(new FightUnit(id, star, GameControl.Instance.LevelData.Level, CardType.Monster));
        }
    }

    public void SpawnEnemy()
    {

        enemyPlaceList.Clear();

        Vector3 grid_middle_start = Vector3.left * GridStartAxis_Enemy;
        if (GridX % 2 == 0)
        {
            grid_middle_start += Vector3.forward * GridSize * 0.5f;  //格子数量为偶数时偏移半格
        }

        // Unlike the player grid, enemy places are listed column-first. Rows are mirrored along -x
        // from GridStartAxis_Enemy, so the two boards face each other.
        for (int x = 0; x < GridX; x++)
        {
            for (int y = 0; y < GridY; y++)
            {
                var pos = new Vector3(-y * GridSize, 0, (x - GridMidX) * GridSize) + grid_middle_start;
                // Enemy places are plain data objects with a position only; no cube is spawned for
                // them. A groupID of 0 marks a place as free in GetAutoNextEnemyPlace.
                EnemyPlace enemyPlace = new EnemyPlace();
                enemyPlace.Init(x, y);
                enemyPlace.Pos = pos;
                enemyPlaceList.Add(enemyPlace);
            }

        }

        // The place list is still rebuilt when there are no enemies, so later single spawns have
        // slots to fill.
        if (Enemies == null || Enemies.Count == 0)
        {
            return;
        }
        for (int i = 0; i < Enemies.Count; i++)
        {
            SpawnOneEnemy(Enemies[i]);
        }
    }
    //生成单个队伍
    public void SpawnOneEnemy(FightUnit unit, bool forceLevel = false)
    {
        MonsterData monsData = BaseRefDataSingleton<RefMonsterList, MonsterData>.Instance.Get(unit.Id);
        EnemyPlace enemyPlace = GetAutoNextEnemyPlace(monsData);
        if (enemyPlace != null)
        {
            Vector3[] groupPos = CommonFunction.GetUnitGroupPos(monsData.GroupNum, monsData.NavRadius);//格子坐标
            List<Vector3> worldPos = new List<Vector3>();
            for (int i = 0; i < groupPos.Length; i++)
            {
                worldPos.Add(groupPos[i] + enemyPlace.Pos);//世界坐标
            }
            // Taking RoomDataManager.GroupIDNow marks this place as occupied (non-zero) for the
            // following GetAutoNextEnemyPlace calls.
            enemyPlace.groupID = RoomDataManager.GroupIDNow; ;
            var tl = GameControl.Instance.LevelData.Level;
            // Normally the enemy takes the current level's level. forceLevel keeps the level
            // stored on the passed unit instead.
            if (forceLevel)
            {
                tl = unit.Level;
            }

            FightUnit tempUnit = new FightUnit(unit.Id, unit.Star, tl, CardType.Monster);
            tempUnit.Pos = enemyPlace.groupID;
            CommonFunction.PlaceUnit(enemyPlace.groupID, tempUnit, worldPos, UnitType.Enemy, 90f, GameControl.Instance.StageConfigData.Rate);
            //星星
            enemyPlace.starMono = StarShowMono2.Create(null, unit.Id, unit.Star, enemyPlace.Pos, monsData.NavHeight);

        }
    }

    public void SpawnOneEnemy(MonsterData monsData, int Star)
    {
        EnemyPlace enemyPlace = GetAutoNextEnemyPlace(monsData);
        if (enemyPlace != null)
        {
            Vector3[] groupPos = CommonFunction.GetUnitGroupPos(monsData.GroupNum, monsData.NavRadius);//格子坐标
            List<Vector3> worldPos = new List<Vector3>();
            for (int i = 0; i < groupPos.Length; i++)
            {
                worldPos.Add(groupPos[i] + enemyPlace.Pos);//世界坐标
            }
            enemyPlace.groupID = RoomDataManager.GroupIDNow; ;
            FightUnit tempUnit = new FightUnit(monsData.ID, Star, GameControl.Instance.LevelData.Level, CardType.Monster);
            CommonFunction.PlaceUnit(enemyPlace.groupID, tempUnit, worldPos, UnitType.Enemy, 90f, GameControl.Instance.StageConfigData.Rate);
            //星星
            enemyPlace.starMono = StarShowMono2.Create(null, monsData.ID, Star, enemyPlace.Pos, monsData.NavHeight);

        }
    }



    private void LateUpdate()
    {
        //对于格子战斗,只能选我方阵容移动.且在未开始战斗时
        if (battleState == BattleState.Ready && !InTweenState)
        {
            // Down, follow and up are handled in this order, so a click and release in the same
            // frame still resolve.
            if (Input.GetMouseButtonDown(0))
            {
                MouseDown();
            }
            if (currentGroup != null)
            {
                currentGroup.transform.position = getMouseWorldPosition();
            }
            if (Input.GetMouseButtonUp(0))
            {
                MouseUp();

            }
        }
    }
    public override void StartRecordResume()
    {
        //显示所有格子
        foreach (var item in placeList)
        {
            item.ShowTile(true);
        }

        SpawnEnemy();

        groups.Clear();
        foreach (var unit in BasePrefData<FightData>.Instance.Units)//把临时阵容摆到格子上
        {
            if (GameConfig.Instance.TestFightStar() > 0)
            {
                unit.Star = GameConfig.Instance.TestFightStar();
                unit.ResetHps();
            }
            // A saved unit whose Pos matches no cell, such as a negative bag id, gets no group on
            // the board.
            SinglePlace sp = placeList.Find(i => i.groupID == unit.Pos);
            if (sp != null)
            {
                groups.Add(CreateUnitGroup(sp, unit) as UnitGroup_Grid);
            }
        }
    }

    private UnitGroupBase CreateUnitGroup(SinglePlace sp, FightUnit unit)
    {
        GameObject go = new GameObject("group");
        go.transform.SetParent(transform);
        go.transform.localScale = Vector3.one;
        UnitGroup_Grid tp = go.AddComponent<UnitGroup_Grid>();
        tp.Create(sp, unit);
        return tp;
    }


    public override void ErasingMode()
    {
    }

    //自动选着下个阵容位置
    public SinglePlace GetAutoNextPlace(MonsterData mData)
    {
        if (placeList.Count == 0)
        {
            SpawnGird();
        }
        List<SinglePlace> tempList = new List<SinglePlace>();
        tempList.AddRange(placeList);
        // Cells are ordered by how far their row Axis_Y is from FirstPlace - 1, then by distance
        // from SecondPlace - 1, and finally higher Priority comes first. The first cell in that
        // order with no saved unit is returned.
        tempList.Sort((a, b) =>
        {
            if (Mathf.Abs(a.Axis_Y - mData.FirstPlace + 1) > Mathf.Abs(b.Axis_Y - mData.FirstPlace + 1))
                return 1;
            if (Mathf.Abs(a.Axis_Y - mData.FirstPlace + 1) < Mathf.Abs(b.Axis_Y - mData.FirstPlace + 1))
                return -1;
            if (Mathf.Abs(a.Axis_Y - mData.SecondPlace + 1) > Mathf.Abs(b.Axis_Y - mData.SecondPlace + 1))
                return 1;
            if (Mathf.Abs(a.Axis_Y - mData.SecondPlace + 1) < Mathf.Abs(b.Axis_Y - mData.SecondPlace + 1))
                return -1;
            if (a.Priority < b.Priority)
                return 1;
            if (a.Priority > b.Priority)
                return -1;
            return 0;
        });

        for (int i = 0; i < tempList.Count; i++)
        {
            // Occupancy here comes from the saved FightData unit positions, not from GroupBase on
            // the cell.
            if (BasePrefData<FightData>.Instance.Units.Find((_unit) => _unit.Pos == tempList[i].groupID) == null)
            {
                return tempList[i];
            }
        }
        return null;
    }

    private EnemyPlace GetAutoNextEnemyPlace(MonsterData mData)
    {
        List<EnemyPlace> tempList = new List<EnemyPlace>();
        tempList.AddRange(enemyPlaceList);
        tempList.Sort((a, b) =>
        {
            if (Mathf.Abs(a.Axis_Y - mData.FirstPlace + 1) > Mathf.Abs(b.Axis_Y - mData.FirstPlace + 1))
                return 1;
            if (Mathf.Abs(a.Axis_Y - mData.FirstPlace + 1) < Mathf.Abs(b.Axis_Y - mData.FirstPlace + 1))
                return -1;
            if (Mathf.Abs(a.Axis_Y - mData.SecondPlace + 1) > Mathf.Abs(b.Axis_Y - mData.SecondPlace + 1))
                return 1;
            if (Mathf.Abs(a.Axis_Y - mData.SecondPlace + 1) < Mathf.Abs(b.Axis_Y - mData.SecondPlace + 1))
                return -1;
            if (a.Priority < b.Priority)
                return 1;
            if (a.Priority > b.Priority)
                return -1;
            return 0;
        });

        for (int i = 0; i < tempList.Count; i++)
        {
            // If every place already has a groupID, this returns null and the caller spawns
            // nothing.
            if (tempList[i].groupID == 0)
            {
                return tempList[i];
            }
        }
        return null;
    }

    #region MouseEvent

    public void MouseDown()
    {
        if (EventSystem.current.IsPointerOverGameObject() || battleState == BattleState.Running)
        {
            return;
        }
        // GridFlySpeed (100) also serves as the maximum ray distance here.
        if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out RaycastHit hit, GridFlySpeed, LayerMask.GetMask("Place")))
        {
            if (hit.collider != null)
            {
                SinglePlace p = hit.collider.GetComponent<SinglePlace>();
                if (p != null && p.GroupBase != null)
                {
                    currentGroup = p.GroupBase;
                    currentGroup.GatherUnits();
                    //名字层也要飞
                    if (p.GroupBase != null && p.GroupBase.starMono != null)
                    {
                        p.GroupBase.starMono.ShowNameRoot();
                    }
                }
            }

        }
    }
    public void MouseUp()
    {
        if (currentGroup == null) return;
        Ray ray2 = Camera.main.ScreenPointToRay(Input.mousePosition);
        int bagId = 0;
        Ease ease = Ease.Linear;
        if (Physics.Raycast(ray2, out RaycastHit hit, GridFlySpeed, LayerMask.GetMask("Place")))//鼠标是否拖到格子上
        {
            if (hit.collider != null)
            {

                // curId < 0 means the dragged group came from the bag through CreateBagUnitGroup,
                // which gives it the negated unit UId.
                int curId = currentGroup.belongPlace.groupID;
                SinglePlace tempPlace = hit.collider.GetComponent<SinglePlace>();//要移到的目标格子
                if (tempPlace.GroupBase == null)//tempP上是否有队伍
                {
                    // The source cell is emptied and the target is claimed at once, before the
                    // tween ends, so the board state is already final while the group is flying.
                    currentGroup.belongPlace.GroupBase = null;
                    tempPlace.GroupBase = currentGroup;//tempP还没占有队伍
                    //通过格子坐标，找出对应队伍并调换
                    float time = Vector3.Distance(tempPlace.transform.position, tempPlace.GroupBase.transform.position) / GridFlySpeed;
                    InTweenState = true;
                    tempPlace.GroupBase.transform.DOMove(tempPlace.transform.position, time).SetEase(ease).OnComplete(() =>
                    {
                        //载入位置
                        tempPlace.GroupBase.SeparateUnits();
                        currentGroup = null;
                        InTweenState = false;
                    });

                    if (curId < 0)
                    {
                        FightSceneUI.Ins.MoveBagToTeam(Mathf.Abs(curId), tempPlace.groupID);
                    }
                }
                else//目标格子上有队伍
                {
                    var curGo = currentGroup.gameObject;
                    var campPlace = currentGroup.belongPlace;

                    var tarGo = tempPlace.GroupBase.gameObject;

                    tempPlace.GroupBase.GatherUnits();
                    // In a swap, both groups travel the same distance between the two cells, so
                    // they share one flight time.
                    float time = Vector3.Distance(tempPlace.transform.position, campPlace.transform.position) / GridFlySpeed;
                    InTweenState = true;
                    curGo.transform.DOMove(tempPlace.transform.position, time).SetEase(ease).OnComplete(() =>
                    {
                        // During a swap the target cell still refers to its old group until this
                        // OnComplete runs.
                        tempPlace.GroupBase = curGo.GetComponent<UnitGroupBase>();
                        tempPlace.GroupBase.SeparateUnits();
                        currentGroup = null;
                        InTweenState = false;
                    });

                    // When a bag group is dropped on an occupied cell, the occupant is destroyed
                    // and sent to the bag before the bag unit is moved onto the team cell. Moving
                    // to the bag first frees the cell for the second move.
                    if (curId < 0)//借位
                    {
                        SinglePlace preP = tempPlace;
                        preP.GroupBase.DestoryStarMono();
                        for (int i = 0; i < preP.GroupBase.groups.Count; i++)
                        {
                            preP.GroupBase.groups[i].UnitDestroy();
                        }
                        Destroy(preP.GroupBase.gameObject);
                        FightSceneUI.Ins.MoveTeamToBag(tempPlace.groupID, Mathf.Abs(curId));
                        FightSceneUI.Ins.MoveBagToTeam(Mathf.Abs(curId), tempPlace.groupID);
                    }
                    else
                    {
                        tarGo.transform.DOMove(campPlace.transform.position, time).SetEase(ease).OnComplete(() =>
                        {
                            campPlace.GroupBase = tarGo.GetComponent<UnitGroupBase>();
                            campPlace.GroupBase.SeparateUnits();
                        });
                    }
                }
                // Saved positions are exchanged only for team-to-team moves; bag moves were
                // already recorded by the UI calls above.
                if (curId > 0)
                {
                    BasePrefData<FightData>.Instance.ExchangePos(curId, tempPlace.groupID);
                }
                //名字层也要飞
                if (tempPlace.GroupBase != null && tempPlace.GroupBase.starMono != null)
                {
                    tempPlace.GroupBase.starMono.PlayNameRoot();
                }

            }
        }
        else if (FightSceneUI.Ins?.recruitPanel.PreBattlePanel.MouseUpOnRemoveArea() ?? false)
        {
            // A non-negative id is a team cell and a negative one is a bag entry, stored as the
            // absolute value.
            int cgid = CancelCurrentGroup();
            if (cgid >= 0)
            {
                FightSceneUI.Ins.SellUnit(cgid);
            }
            else
            {
                FightSceneUI.Ins.SellBagUnit(Mathf.Abs(cgid));
            }
        }
        else if (FightSceneUI.Ins?.recruitPanel.PreBattlePanel.MouseUpOnBagArea(ref bagId) ?? false)
        {
            int groupId = CancelCurrentGroup();
            if (groupId >= 0)
            {
                FightSceneUI.Ins.MoveTeamToBag(groupId, bagId);
                // A bagId above 0 means the drop landed on an occupied bag slot, so that bag unit
                // is swapped back onto the freed cell.
                if (bagId > 0)
                {
                    FightSceneUI.Ins.MoveBagToTeam(bagId, groupId);
                }
                RefreshUnitGrid(BasePrefData<FightData>.Instance.Units.Find(i => i.Pos == groupId), groupId);
            }
        }
        else if (currentGroup.belongPlace.groupID < 0)
        {
            FightSceneUI.Ins.ReturnToBag(Mathf.Abs(CancelCurrentGroup()));
        }
        else
        {
            //鼠标没拖到格子上
            //回原位置
            float time = Vector3.Distance(currentGroup.transform.position, currentGroup.belongPlace.transform.position) / GridFlySpeed;
            InTweenState = true;
            currentGroup.SetUnitVisable(true);
            currentGroup.transform.DOMove(currentGroup.belongPlace.transform.position, time).SetEase(ease).OnComplete(() =>
            {
                currentGroup.SeparateUnits();
                currentGroup = null;
                InTweenState = false;
            });
        }
        // This is reached only when currentGroup survives this call, which is on the branches that
        // tween.
        if (currentGroup != null && currentGroup.starMono != null)
        {
            currentGroup.starMono.PlayNameRoot();
        }
    }



    //取消当前选中的队伍格子
    public int CancelCurrentGroup()
    {
        // The cell is left referring to the destroyed group. The caller uses the returned id to
        // update the saved data.
        var curPlace = currentGroup.belongPlace;
        curPlace.GroupBase.DestoryStarMono();
        for (int i = 0; i < curPlace.GroupBase.groups.Count; i++)
        {
            curPlace.GroupBase.groups[i].UnitDestroy();
        }
        Destroy(curPlace.GroupBase.gameObject);
        currentGroup = null;

        return curPlace.groupID;
    }


    //获取鼠标点击位置
    public Vector3 getMouseWorldPosition()
    {
        {
            if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out RaycastHit hit, Mathf.Infinity, LayerMask.GetMask("Ground")))
            {
                if (hit.collider != null)
                {
                    return hit.point;
                }
            }
        }
        return Vector3.zero;
    }

    #endregion

    #endregion

    #region Core
    //---------------------

    public override void RestartLevel()
    {
        SceneManager.UnloadSceneAsync("Forest");
        SceneManager.LoadSceneAsync("Forest", LoadSceneMode.Additive);
    }

    public override void NextLevel()
    {
        StartCoroutine(openLevel());
    }

    IEnumerator openLevel()
    {
        FightSceneUI.Ins.transition.SetTrigger("fade");
        yield return new WaitForSeconds(0.5f);
        if (GameControl.Instance.LevelData.Level < BaseRefDataSingleton<RefLevelConfigList, LevelConfigData>.Instance.refList.Count)
        {
            SceneManager.UnloadSceneAsync("Forest");
            SceneManager.LoadSceneAsync("Forest", LoadSceneMode.Additive);
        }
        else//通关结算
        {
            SceneManager.LoadScene("End screen", LoadSceneMode.Single);
        }
    }

    //开始战斗
    public override void StartBattle()
    {
        //格子锁定不让动
        AllowMoveUnit(false);
        foreach (var item in placeList)
        {
            item.ShowTile(false);
        }
        battleState = BattleState.Running;
        // AllowMoveUnit(false) has already set Running, which stops LateUpdate from handling
        // drags.
        GameControl.Instance.StartDaoJiShi();
        GridEnable(false);
        for (int j = 0; j < enemyPlaceList.Count; j++)
        {
            enemyPlaceList[j].DestoryStarMono();
        }
        foreach (var _item in RoomDataManager.Ins.GetAllUnitList())
        {
            CommonFunction.EnableUnit(_item);
        }
        if (FightCameraCtrl.Ins != null)
        {
            FightCameraCtrl.Ins.SetFollowState(true);
        }

        EndCheck();
        GameEventManager.Instance.OnStartBattle();
        AudioManager.Instance.PlayMusic(AudioManager.Bgm_Battle[Random.Range(0, AudioManager.Bgm_Battle.Count)]);//播放战斗背景音乐
    }



    public System.Collections.IEnumerator endGame(bool victory)
    {
        // Player survivors are grouped by monster ID and their remaining hp is saved on the first
        // saved FightUnit with that ID. Summoned units and dead units are left out.
        GameModel.Instance.Fighting = false;
        if (victory)
        {
            Debug.Log("需要把当前血量存入内存");
            Dictionary<int, List<Unit>> unitTypeDic = new Dictionary<int, List<Unit>>();
            for (int i = 0; i < RoomDataManager.Ins.unitDic[UnitType.Player].Count; i++)
            {
                Unit unit = RoomDataManager.Ins.unitDic[UnitType.Player][i];
                if (!unit.IsSummoner && unit.unitProperty.curHp > 0)
                {
                    if (!unitTypeDic.ContainsKey(unit.MonsterData.ID))
                    {
                        unitTypeDic.Add(unit.MonsterData.ID, new List<Unit>());
                    }
                    unitTypeDic[unit.MonsterData.ID].Add(unit);
                }

            }


            foreach (var item in unitTypeDic)
            {
                FightUnit fightUnit = BasePrefData<FightData>.Instance.Units.Find((i) => i.Id == item.Key);
                List<float> leftUnits = new List<float>();
                for (int i = 0; i < item.Value.Count; i++)
                {
                    leftUnits.Add(item.Value[i].unitProperty.curHp);
                }
                fightUnit.SaveHpsByOver(leftUnits);
            }





            var units = RoomDataManager.Ins.GetSameTypeUnitList(UnitType.Player);
            for (int i = 0; i < units.Count; i++)
            {
                // Units are asked to stand, then polled every 0.1 s until each one that has an AI
                // state is in AIState_Stand. Only then are room data and effects cleared.
                units[i].waitForStand = true;
            }
            bool _flag = false;
            while (!_flag)
            {
                yield return new WaitForSeconds(0.1f);
                _flag = true;
                for (int i = 0; i < units.Count; i++)
                {
                    if (units[i].AICurrentState != null)
                        if (units[i].AICurrentState is AIState_Stand == false)
                        {
                            _flag = false;

                        }

                }
            }
            yield return new WaitForSeconds(1f);
        }
        else
        {
            var units = RoomDataManager.Ins.GetSameTypeUnitList(UnitType.Enemy);

            for (int i = 0; i < units.Count; i++)
            {
                units[i].waitForStand = true;
            }
            // On a loss, enemies that are not standing have their buffs ended on every poll,
            // because a running buff can keep them from standing.
            yield return new WaitForSeconds(0.3f);
            bool _flag = false;
            while (!_flag)
            {
                yield return new WaitForSeconds(0.1f);
                _flag = true;
                for (int i = 0; i < units.Count; i++)
                {
                    if (units[i].AICurrentState != null)
                        if (units[i].AICurrentState is AIState_Stand == false)
                        {
                            _flag = false;
                            units[i].buffSystem.EndAll();

                        }

                }
            }
            yield return new WaitForSeconds(.5f);
        }
        // Room and skill data are cleared before the pools. A win only recycles running effects,
        // while a loss destroys all pooled objects and the battle UI.
        RoomDataManager.Ins.ClearData();
        SkillComponentManager.Ins.ClearData();
        if (victory)
        {
            GamePool.Ins.RecycleRunningFxs();
        }
        else
        {
            GamePool.Ins.DestroyAll();   //为了接下去的摆阵容动画干净，所有的特效销毁。
            FightSceneUI.Ins.BattleEndDestroy();
        }
        // ClearData empties placeList, so SpawnGird has to run afterwards to rebuild the player
        // cells for the next placement phase.
        ClearData();
        TimerSystem.Inst.RemoveAll();
        SpawnGird();
        FightSceneUI.Ins.BattleEnd(victory);

        GameEventManager.Instance.OnEndBattle();
    }
    public override void SetSpeed()
    {
        switch (FightSceneUI.Ins.speedSetting.value)
        {
            case 0:
                Time.timeScale = 0;
                break;
            case 1:
                Time.timeScale = 0.5f;
                break;
            case 2:
                Time.timeScale = 1;
                break;
            case 3:
                Time.timeScale = 1.5f;
                break;
            case 4:
                Time.timeScale = 2;
                break;
            default:
                break;
        }
        // Pausing (speed 0) also mutes all audio, and any other speed restores volume 1. A value
        // outside 0..4 keeps the current timeScale.
        if (Time.timeScale == 0)
        {
            AudioListener.volume = 0;
        }
        else
        {
            AudioListener.volume = 1;
        }

    }
    IEnumerator battleUI()
    {
        FightSceneUI.Ins.combatUIRoot.transform.DOLocalMoveY(-600, 1);
        yield return new WaitForSeconds(.5f);
        FightSceneUI.Ins.gamePanel.SetBool("show", true);
    }


    /// <summary>
    ///  检查胜负
    /// </summary>
    /// <param name="forceWin">强制判定胜利</param>
    public override void EndCheck(bool forceWin = false)
    {
        if (lockEndCheck)
        {
            return;
        }
        if (battleState == BattleState.Running)
        {
            if (RoomDataManager.Ins.GetSameTypeUnitList(UnitType.Player).Count == 0)
            {
                // Setting Over before starting the coroutine keeps later EndCheck calls from
                // starting endGame again. GridLevel goes up after either outcome.
                battleState = BattleState.Over;
                PlayerPrefs.SetInt("GridLevel", PlayerPrefs.GetInt("GridLevel", 1) + 1);
                StartCoroutine("endGame", false);
            }
            else if (RoomDataManager.Ins.GetSameTypeUnitList(UnitType.Enemy).Count == 0 | forceWin)
            {
                battleState = BattleState.Over;
                PlayerPrefs.SetInt("GridLevel", PlayerPrefs.GetInt("GridLevel", 1) + 1);

                StartCoroutine("endGame", true);
            }

        }
    }

    public override void ClearData()
    {
        for (int i = 0; i < placeList.Count; i++)
        {
            placeList[i].Clear();
        }
        for (int i = 0; i < enemyPlaceList.Count; i++)
        {
            enemyPlaceList[i].Clear();
        }
        placeList.Clear();
        currentGroup = null;
    }

    //刷新
    public void RefreshUnitGrid(FightUnit unit, int groupId = -1)
    {
        // -1 means no id was given. A non-null unit's own Pos always overrides groupId.
        if (unit == null && groupId == -1)
        {
            return;
        }
        if (unit != null)
        {
            groupId = unit.Pos;
        }
        SinglePlace sp = placeList.Find(i => i.groupID == groupId);
        if (sp != null)
        {
            if (sp.GroupBase != null)
            {
                sp.GroupBase.DestoryStarMono();
                for (int i = 0; i < sp.GroupBase.groups.Count; i++)
                {
                    sp.GroupBase.groups[i].UnitDestroy();
                }
                // The whole group GameObject is destroyed here, not only the component.
                Destroy(sp.GroupBase.gameObject);
            }
            if (unit != null)
            {
                var fx = GamePool.Ins.GetGO("20023_2", true, GamePool.PoolType.Prefab);
                fx.transform.SetParent(sp.transform, false);
                fx.transform.SetLocalScale(Vector3.one * 0.5f);
                fx.transform.SetLocalPosition(Vector3.up * 3);
                // The first effect drops 3 units onto the cell over 0.5 s. The new group and a
                // second effect are created only after it lands, and the second effect is recycled
                // by a 500 timer.
                fx.transform.DOLocalMoveY(0f, 0.5f).OnComplete(() =>
                {

                    GamePool.Ins.RecycleGO(fx.name, fx.transform);
                    fx = GamePool.Ins.GetGO("20023_1", true, GamePool.PoolType.Prefab);
                    fx.transform.SetParent(sp.transform, false);
                    fx.transform.SetLocalScale(Vector3.one * 0.5f);
                    fx.transform.SetLocalPosition(Vector3.zero);
                    TimerSystem.Inst.AddTimer(500, () =>
                    {
                        GamePool.Ins.RecycleGO(fx.name, fx.transform);
                    });

                    GameObject go = new GameObject("group");
                    go.transform.SetParent(transform);
                    go.transform.localScale = Vector3.one;
                    UnitGroup_Grid tp = go.AddComponent<UnitGroup_Grid>();
                    tp.Create(sp, unit);
                    groups.Add(tp);
                });
            }
        }
    }
    /// <summary>
    /// 刷新其他不在名单的格子
    /// </summary>
    /// <param name="placeIds"></param>
    public void RefreshUnitGrid(List<int> placeIds)
    {
        // Groups on cells whose id is not in placeIds are torn down; cells in the list are left as
        // they are.
        foreach (var pl in placeList)
        {
            if (pl != null && !placeIds.Contains(pl.groupID))
            {
                if (pl.GroupBase != null)
                {
                    pl.GroupBase.DestoryStarMono();
                    for (int i = 0; i < pl.GroupBase.groups.Count; i++)
                    {
                        pl.GroupBase.groups[i].UnitDestroy();
                    }
                    Destroy(pl.GroupBase.gameObject);
                }
            }
        }
    }
    public void RemoveEnemyPlace(int groupId)
    {
        for (int i = 0; i < enemyPlaceList.Count; i++)
        {
            if (enemyPlaceList[i].groupID == groupId)
            {
                enemyPlaceList[i].DestoryStarMono();
                // Only the first matching place is removed. The break also ends the loop right
                // after the list has shrunk.
                enemyPlaceList.Remove(enemyPlaceList[i]);
                break;
            }
        }
    }

    public void AllowMoveUnit(bool value)
    {
        GridEnable(value);
        // true returns the board to Ready so dragging works again, and false marks the battle as
        // Running.
        battleState = value ? BattleState.Ready : BattleState.Running;
    }
    public void RemoveSelectionUnit()
    {
        MouseUp();
    }
    public void InitSkillComponent(int[] idArray)
    {
        MasterSkillComs = SkillComponentManager.Ins.GetSkillCom();
        MasterSkillComs.Init(idArray);
    }


    public override void SelectTroop(UnitButton_Item _Item)
    {
    }

    public override void ShowChoosePanel()
    {
    }

    public override void CloseChoosePanel(bool needClear = true)
    {
    }
    #endregion
    public void CreateBagUnitGroup(FightUnit unit)
    {
        if (currentPlace == null)
        {
            GameObject cubePlace = GamePool.Ins.GetGO("CubePlace", true, GamePool.PoolType.Prefab);
            cubePlace.transform.SetParent(gridRoot);
            cubePlace.transform.localScale = Vector3.one * 5f;
            cubePlace.transform.localPosition = Vector3.zero;
            cubePlace.SetActive(false);
            currentPlace = cubePlace.transform.GetComponent<SinglePlace>();
            currentPlace.Init(0, 0);
        }

        // The bag uses one hidden cube place that is reused for every bag group. A negative
        // groupID is how MouseUp recognises a bag drag.
        currentPlace.groupID = -unit.UId;
        groups.Add(CreateUnitGroup(currentPlace, unit) as UnitGroup_Grid);
        if (currentPlace.GroupBase != null)
        {
            // The new group is selected straight away, so it follows the mouse until the next
            // MouseUp.
            currentGroup = currentPlace.GroupBase;
            currentGroup.GatherUnits();
        }
    }
    SinglePlace currentPlace;
    public void ChangeGroupStar(int groupId, int star)
    {
        groups.RemoveAll(g => g == null);
        for (int i = 0; i < groups.Count; i++)
        {
            // Every group with this id is updated, including its star display.
            if (groups[i].GroupID == groupId)
            {
                groups[i].Star = star;
                groups[i].starMono.UpdateStarUI(star);
            }
        }
    }
}
