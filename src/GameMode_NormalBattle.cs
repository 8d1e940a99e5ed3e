using DG.Tweening;
using Newtonsoft.Json;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Normal battle mode: the player picks cards from a random offer, merges three equal cards into
/// one with a higher star, places unit groups on the ground, and can erase them before the fight
/// starts.
/// </summary>
public class GameMode_NormalBattle : GameMode_Base
{
    UnitButton_Item selectedItem;

    private GameObject currentDemoCharacter;
    UnitGroup_Normal demoGroup;
    private bool erasing;
    Color eraseStartColor;

    /// <summary>
    /// Y rotation in degrees given to placed player groups; enemy spawns in the training mode use
    /// 90.
    /// </summary>
    int rotation = -90;
    List<Unit> placedUnits = new List<Unit>();

    int coins;
    private bool erasingUsingKey;
    private LevelConfigData levelConfig;

    bool characterStats;
    Dictionary<int, MonsterData> monDataDic = new Dictionary<int, MonsterData>();

    List<UnitButton_Item> chosenButtonList = new List<UnitButton_Item>();

    List<UnitButton_Item> usingButtonList = new List<UnitButton_Item>();

    List<SinglePlace> placeList = new List<SinglePlace>();

    Vector3 gridCenter;

    GameObject border;

    /// <summary>
    /// True when a CamJoystick exists in the scene; the erase button is then hidden.
    /// </summary>
    bool mobile;
    int gridSize;

    public override void ModeAwake()
    {
        battleState = BattleState.Ready;
        levelConfig= BaseRefDataSingleton<RefLevelConfigList,LevelConfigData>.Instance.Get(1);
        mobile = FindObjectOfType<CamJoystick>() != null;
        if (mobile)
        {
            FightSceneUI.Ins.eraseButton.gameObject.SetActive(false);
        }
        gridSize = 4;
        gridCenter = FindObjectOfType<EnemyArmy>().gameObject.transform.position;
        // The placement grid is centred on the enemy army mirrored across x = 0, so an enemy at
        // (12, 0, 5) gives a grid centre of (-12, 0, 5).
        gridCenter = new Vector3(-gridCenter.x ,gridCenter.y, gridCenter.z);
        List<MonsterData> monDatas = BaseRefDataSingleton<RefMonsterList, MonsterData>.Instance.refList;
        for (int i = 0; i < monDatas.Count; i++)
        {
            // Dictionary.Add throws on a duplicate key, so two monster rows with the same ID stop
            // the mode from starting.
            monDataDic.Add(monDatas[i].ID, monDatas[i]);
        }
    }
    public override void ModeStart()
    {
        // Records are restored before coins are set to 50, so the cost that SetUsingButton takes
        // for each restored card is overwritten by this reset.
        StartRecordResume();
        coins = 50;
        RefreshCoinShow();

        // With one level config or fewer there is no level to play, and the game goes straight to
        // the end screen.
        if (1 >= BaseRefDataSingleton<RefLevelConfigList, LevelConfigData>.Instance.refList.Count)
        {
            SceneManager.LoadScene("End screen");
        }

        eraseStartColor = FightSceneUI.Ins.eraseButton.GetComponent<Image>().color;
        ShowChoosePanel();
        characterStats = true;
    }
    private void Update()
    {
        if (currentDemoCharacter != null)
        {
            // getPosition returns the origin while the pointer is over UI, the battle is running,
            // the ray misses, or Left Ctrl is held, so the x > 1 check below blocks placing in all
            // of those cases.
            Vector3 position = getPosition();
            currentDemoCharacter.transform.position = position;


            if (!erasing)
            {
                if (Input.GetMouseButton(0))
                {
                    // Units can only be placed on the positive x side; the indicator turns red
                    // when x is below 1 or another player unit is too close.
                    if (position.x > 1)
                    {
                        placeUnit(position);
                    }
                }
                if (demoGroup != null)
                {
                    Color newColor = Color.white;
                    if(demoGroup.unitsInRange() != null || position.x <1)
                    {
                        newColor = CommonFunction.HexToColor("D84A29FF");
                    }
                    else
                    {
                        newColor = CommonFunction.HexToColor("62B8D4FF");
                    }
                    foreach (Renderer r in currentDemoCharacter.transform.Find("Indicator(Clone)").GetComponentsInChildren<Renderer>())
                    {
                        r.material.color = newColor;
                    }
                }
            }
            else if (Input.GetMouseButton(0) && FightSceneUI.Ins.Enable && position != Vector3.zero)
            {
                eraseUnit(position);
            }
        }
    }
    public override void StartRecordResume()
    {
        //记录上局游戏的单位
        Dictionary<int, UnitGroupRecord> dic = GlobalRunningDataManager.Ins.unitGroupRecords;
        if (dic.Count > 0)
        {
            foreach (int itemkey in dic.Keys)
            {
                // The FightUnit is looked up by the record's group ID as its Pos; if no unit
                // matches, Find returns null and that null is passed on.
                FightUnit fightUnit= BasePrefData<FightData>.Instance.Units.Find(i => i.Pos== dic[itemkey].groupID);
                List<Unit> groupValue = CommonFunction.PlaceUnit(dic[itemkey].groupID, fightUnit, dic[itemkey].posList, UnitType.Player, -90,1);
                placedUnits.AddRange(groupValue);
            }
        }
       
        //记录上次摆放的位置信息

        Dictionary<int, UnitCardRecord> cardDic = GlobalRunningDataManager.Ins.unitCardRecords;
        if(cardDic.Count > 0)
        {
            foreach (int itemkey in cardDic.Keys)
            {
                // needRecord is false because these cards are rebuilt from the existing records,
                // and recording them again would store them twice.
                SetUsingButton(cardDic[itemkey].monsterData.ID, cardDic[itemkey].starNum, cardDic[itemkey].cardID, false);
            }
        }
        // Restored cards may already contain three of a kind, so the merge check runs once right
        // after restoring.
        CheckButtonUpdate();

    }

    private void RefreshCoinShow()
    {

    }

    public override void ErasingMode()
    {
        // A toggle: each call flips between erasing and placing. Entering erase mode swaps the
        // demo group for a plain red tile.
        erasing = !erasing;
        if (erasing)
        {
            if (currentDemoCharacter)
            {
                Destroy(currentDemoCharacter);
            }
            demoGroup = null;
            currentDemoCharacter = newTile(CommonFunction.HexToColor("FF0000FF"));
            FightSceneUI.Ins.eraseButton.GetComponent<Image>().color = CommonFunction.HexToColor("D07C7CFF");
        }
        else
        {
            if (currentDemoCharacter)
            {
                Destroy(currentDemoCharacter);
                currentDemoCharacter = null;
            }
            RefreshUsingDemo();
            FightSceneUI.Ins.eraseButton.GetComponent<Image>().color = eraseStartColor;
        }
    }

    public void placeUnit(Vector3 position)
    {
        if (!canPlace())
        {
            return;
        }
        // The group is placed where the demo group stands, at the selected card's star level. The
        // card is then used up and the first card left in the list is selected.
        placedUnits.AddRange(demoGroup.PlaceUnit(selectedItem.starNum));

        RemoveUsingButton(selectedItem);
        RefreshUsingDemo();
    }
    //检查新放置的单位， 是否合成
    public void CheckPlaceUnitUpdate(int centerGroupID)
    {
        Dictionary<int, UnitGroupRecord> dic = GlobalRunningDataManager.Ins.unitGroupRecords;
        List<UnitGroupRecord> unitList = new List<UnitGroupRecord>();
        foreach (UnitGroupRecord groupRecord in dic.Values)
        {
            // Counts other recorded groups of the same group type as the centre group; two matches
            // together with the centre make a three-way merge.
            if(groupRecord.groupID != centerGroupID &&dic[centerGroupID].groupTypeID == groupRecord.groupTypeID)
            {
                unitList.Add(groupRecord); 
                if (unitList.Count >= 2)//三合一 
                {
                    break;
                }
            }
        }
        if (unitList.Count >= 2)
        {
            List<Unit> unitsameStarGroup = RoomDataManager.Ins.GetSameParamUnitList(dic[centerGroupID].starNum, dic[centerGroupID].monsterData.ID);
            for (int i = 0; i < unitsameStarGroup.Count; i++)
            {
                Unit u = unitsameStarGroup[i];
            }
        }
    }


    //放置单位
    private bool canPlace()
    {
        // A placement is refused if any player unit lies within gridSize of the demo group, or if
        // the click landed on UI.
        if (demoGroup.unitsInRange() != null)
        {
            return false;
        }
        if (UnityEngine.EventSystems.EventSystem.current.IsPointerOverGameObject())
        {
            return false;
        }
        return true;
    }


    //擦除单位
    public void eraseUnit(Vector3 position)
    {
        GameObject unit = unitsInRange(position);

        if (unit == null) return;
        Unit tempUnit = unit.GetComponent<Unit>();
        if (tempUnit == null) return;
        // Enemies cannot be erased; this branch does nothing on purpose.
        if (tempUnit.UnitType == UnitType.Enemy)
        {
        }
        else
        {
            if (EventSystem.current.IsPointerOverGameObject()) {
                return;
            }
            eraseGroup(tempUnit);
        }
    }

    private void eraseGroup(Unit tempUnit)
    {
        int starNum = 1;
        UnitGroupRecord groupRecord;
        if (GlobalRunningDataManager.Ins.unitGroupRecords.TryGetValue(tempUnit.GroupID, out groupRecord))
        {
            starNum = groupRecord.starNum;
        }
        // Every placed unit in the hit unit's group is destroyed, and i-- keeps the index
        // right after each RemoveAt.
        for (int i = 0; i < placedUnits.Count; i++)
        {
            Unit currUnit = placedUnits[i];
            if (currUnit.GroupID == tempUnit.GroupID)
            {
                currUnit.UnitDestroy(true);
                placedUnits.RemoveAt(i);
                i--;
            }
        }
        GlobalRunningDataManager.Ins.RemoveUnitRecord(tempUnit.GroupID);
        // An erased group comes back as a card with a new card ID at the star it was placed at.
        // Its cost is given back before the new card takes it again.
        coins += tempUnit.MonsterData.CastCoin;
        SetUsingButton(tempUnit.MonsterData.ID, starNum, 0, true);
        CheckButtonUpdate();
    }

    public GameObject unitsInRange(Vector3 position)
    {
        // ToArray takes a snapshot, so the list can change while it is being walked. The first
        // player unit closer than gridSize (4) is returned.
        foreach (Unit u in RoomDataManager.Ins.GetSameTypeUnitList(UnitType.Player).ToArray())
        {
            if (Vector3.Distance(u.gameObject.transform.position, position) < gridSize)
            {
                return u.gameObject;
            }
        }
        return null;
    }

    private void RefreshUsingDemo()
    {
        if (usingButtonList.Count > 0)
        {
            for (int i = 0; i < usingButtonList.Count; i++)
            {
                // After any change to the list, the first card becomes the selected card and
                // drives the demo group.
                usingButtonList[i].SetSelectState(i == 0);
            }
            selectedItem = usingButtonList[0];
            changeDemo();
        }
        else
        {
            selectedItem = null;
            if (demoGroup != null)
            {
                demoGroup.Clear();
                Destroy(demoGroup.gameObject);
                demoGroup = null;
                currentDemoCharacter = null;
            }
        }
    }

    public void SetChooseButton(int monsID)
    {
        MonsterData monData = BaseRefDataSingleton<RefMonsterList, MonsterData>.Instance.Get(monsID);
        GameObject button = Instantiate(FightSceneUI.Ins.button);
        button.GetComponent<RectTransform>().SetParent(FightSceneUI.Ins.chooseUnitPanel.transform, false);
        UnitButton_Item uitem = button.GetComponent<UnitButton_Item>();
        uitem.icon.SetSprite("Card_Atlas", monData.HeadIconName);
        button.GetComponent<UnitButton_Item>().SetSelectState(false);
        button.transform.name = monData.LocalName;
        CommonFunction.SetButtonClick(button, delegate (System.Object go)
        {
            if (monDataDic[monsID].CastCoin <= coins)
            {
                SetUsingButton(monsID);
                RemoveChooseButton(uitem);
                // Merging is checked only once the whole offer has been taken; CheckButtonUpdate
                // also closes the choose panel.
                if (chosenButtonList.Count == 0)
                {
                    CheckButtonUpdate();
                }
            }
        });

        uitem.Init(monData);
        uitem.SetStar(1);
        uitem.castCoinTxt.text = monData.CastCoin.ToString();
        uitem.castTimesTxt.text = "";
        chosenButtonList.Add(uitem);
    }

    private void RemoveChooseButton(UnitButton_Item _Item)
    {
        chosenButtonList.Remove(_Item);
        Destroy(_Item.gameObject);
    }

    public void SetUsingButton(int monsid, int star = 1, int cardid = 0, bool needRecord = true)
    {
        MonsterData monData = monDataDic[monsid];
        // Coins are taken without checking for a negative result; only the choose-button click
        // checks that the player can afford the cost.
        coins -= monData.CastCoin;
        RefreshCoinShow();
        GameObject button = Instantiate(FightSceneUI.Ins.button);
        button.GetComponent<RectTransform>().SetParent(FightSceneUI.Ins.characterPanel.transform, false);
        UnitButton_Item uitem = button.GetComponent<UnitButton_Item>();
        uitem.icon.SetSprite("Card_Atlas", monData.HeadIconName);
        button.transform.name = monData.LocalName;

        CommonFunction.SetButtonClick(button, delegate (System.Object go)
        {
            GameMode_Base.Ins.SelectTroop(uitem);
        });
        uitem.Init(monData);
        // A card ID of 0 means "new card" and takes the room's current card ID; any other value
        // keeps a restored ID.
        uitem.CardID = cardid == 0 ? RoomDataManager.CardIDNow : cardid;
        
        uitem.SetStar(star);
        uitem.castCoinTxt.text = monData.CastCoin.ToString();
        uitem.castTimesTxt.text = "";
        uitem.SetSelectState(false);
        if (needRecord)
        {
            GlobalRunningDataManager.Ins.AddUnitCardRecord(new UnitCardRecord() { cardID = uitem.CardID, starNum = star, monsterData = monData });
        }
        usingButtonList.Add(uitem);

    }

    private void RemoveUsingButton(UnitButton_Item _Item)
    {
        GlobalRunningDataManager.Ins.RemoveUnitCardRecord(_Item.CardID);
        usingButtonList.Remove(_Item);

        Destroy(_Item.gameObject);
    }

    public void CheckButtonUpdate(bool firstTime = true)
    {
        // Input stays off until the sort timer in SortUsingButtons sets Enable back to true.
        FightSceneUI.Ins.Enable = false;
        CloseChoosePanel();
        float moveTime = 0.3f;
        float moveWidth = 0;
        if (usingButtonList.Count > 2)
        {
            // The horizontal gap between two card slots, used to close the holes left by merged
            // cards. It is 0 when there are two cards or fewer.
            moveWidth = usingButtonList[0].transform.position.x - usingButtonList[1].transform.position.x;
        }

        // Looks for the first three cards with the same monster and star. At most one merge is
        // handled per call; the timer then calls this method again with firstTime false, so chains
        // such as three 2-star cards made from merges are found on the next pass.
        for (int i = 0; i < usingButtonList.Count-2; i++)
        {
            List<UnitButton_Item> tempList = new List<UnitButton_Item>();
            tempList.Add(usingButtonList[i]);
            List<int> equalNum = new List<int>();
            for (int j = i+1; j < usingButtonList.Count; j++)
            {
                if (tempList[0].monsData.ID == usingButtonList[j].monsData.ID && tempList[0].starNum == usingButtonList[j].starNum)
                {
                    equalNum.Add(j);
                    tempList.Add(usingButtonList[j]);
                    if(tempList.Count == 3)
                    {
                        tempList[1].transform.DOMove(tempList[0].transform.position, moveTime).OnComplete(() =>
                        {
                            Destroy(tempList[1].gameObject);
                        });
                        tempList[2].transform.DOMove(tempList[0].transform.position, moveTime).OnComplete(() =>
                        {
                            Destroy(tempList[2].gameObject);
                        });
                        // Runs 100 ms after the 0.3 s move ends, so the upgrade is applied once
                        // both merged cards have been destroyed.
                        TimerSystem.Inst.AddTimer((int)(moveTime * 1000 + 100), new Callback(
                            () => {
                                int oldStarNum = tempList[0].starNum;
                                int newStarNum = oldStarNum + 1;
                                tempList[0].SetStar(newStarNum);
                                GlobalRunningDataManager.Ins.unitCardRecords[tempList[0].CardID].starNum = newStarNum;

                                CheckButtonUpdate(false);
                            }
                            ), false);
                        // Cards between the first and second removed slots move one gap; cards
                        // after both move two gaps. This keeps the row closed up during the
                        // animation.
                        for (int k = i+ 1; k < usingButtonList.Count; k++)
                        {
                            if(k> equalNum[0] && k <equalNum[1])
                            {
                                usingButtonList[k].transform.DOMove(usingButtonList[k].transform.position+ new Vector3(moveWidth, 0, 0), moveTime);
                            }
                            if (k > equalNum[0] && k > equalNum[1])
                            {
                                usingButtonList[k].transform.DOMove(usingButtonList[k].transform.position + new Vector3(moveWidth*2 , 0, 0), moveTime);

                            }
                        }
                        GlobalRunningDataManager.Ins.RemoveUnitCardRecord(usingButtonList[equalNum[0]].CardID);
                        // The earlier index is removed first, so the second index j has moved down
                        // by one, which is why j - 1 is used.
                        usingButtonList.RemoveAt(equalNum[0]);

                        GlobalRunningDataManager.Ins.RemoveUnitCardRecord(usingButtonList[j-1].CardID);
                        usingButtonList.RemoveAt(j - 1);
                        return;
                    }

                }

            }



        }
        // Only the final pass, the one that finds no more merges, sorts the cards, after a 150 ms
        // delay when it was reached through a merge chain.
        if(firstTime)
            SortUsingButtons();
        else
        TimerSystem.Inst.AddTimer((int)(moveTime * 1000 + 150), new Callback(
                            () => {
                                SortUsingButtons();
                            }
                            ), false); 
   
    }

    public void SortUsingButtons()
    {
        List<UnitButton_Item> tempList = new List<UnitButton_Item>();
        tempList.AddRange(usingButtonList);
        // Sorts by star, then quality, then cast cost, all in descending order, so the strongest
        // card comes first and becomes the default selection.
        tempList.Sort((a, b) =>
        {
            if (a.starNum < b.starNum)
            {
                return 1;
            }
            else if (a.starNum == b.starNum)
            {
                if (a.quality< b.quality)
                {
                    return 1;
                }
                else if (a.quality == b.quality)
                {
                    if (a.monsData.CastCoin < b.monsData.CastCoin)
                    {
                        return 1;
                    }
                    else if (a.monsData.CastCoin == b.monsData.CastCoin)
                    {
                        return 0;
                    }
                }
            }
            return -1;
        });


        // The new order and sibling order are applied 100 ms later, after the moves have finished.
        TimerSystem.Inst.AddTimer(100, new Callback(
            () => {
                
                for (int i = 0; i < tempList.Count; i++)
                {
                    tempList[i].transform.SetAsLastSibling();
                }
                usingButtonList = tempList;
                if (!erasing)
                {
                    RefreshUsingDemo();
                }
                FightSceneUI.Ins.Enable = true;
            }
           ), false);
    }

    public override void SelectTroop(UnitButton_Item _Item)
    {
        for (int i = 0; i < usingButtonList.Count; i++)
        {
            usingButtonList[i].SetSelectState(false);
        }
        _Item.SetSelectState(true);
        selectedItem = _Item;
        erasing = false;
        changeDemo();
        FightSceneUI.Ins.eraseButton.GetComponent<Image>().color = eraseStartColor;

    }

    public void changeDemo()
    {
        if (demoGroup != null)
        {
            demoGroup.Clear();
            Destroy(demoGroup.gameObject);
            demoGroup = null;
        }
        else if (currentDemoCharacter != null)
        {
            Destroy(currentDemoCharacter);
        }
        GameObject DemoGroup = new GameObject("demo");
        DemoGroup.tag = "Untagged";
        demoGroup = DemoGroup.AddComponent<UnitGroup_Normal>();
        demoGroup.Create(selectedItem.monsData.ID, selectedItem.starNum, demoGroup.transform);
        demoGroup.DisableAll();
        demoGroup.ChangeAllColor();

        GameObject TileNew = newTile(CommonFunction.HexToColor("62B8D4FF"));
        TileNew.transform.SetParent(demoGroup.transform, false);
        demoGroup.updateRotation(rotation);
        currentDemoCharacter = demoGroup.gameObject;
    }

    public GameObject newTile(Color color)
    {
        GameObject TileNew = Instantiate(FightSceneUI.Ins.indicator);
        TileNew.transform.localScale = new Vector3(2, 0.1f, 2);
        foreach (Renderer r in TileNew.GetComponentsInChildren<Renderer>())
        {
            // Every indicator renderer gets a fade shader so the tile colour can be changed later;
            // in erase mode the tile's first child is removed.
            r.material.shader = Shader.Find("Unlit/UnlitAlphaWithFade");
            r.material.color = color;
        }

        if (erasing)
        {
            Destroy(TileNew.transform.GetChild(0).gameObject);
        }
        return TileNew;
    }

    public void updateRotation(GameObject unit)
    {
        Vector3 newRotation = unit.transform.localEulerAngles;
        unit.transform.localEulerAngles = new Vector3(newRotation.x, rotation, newRotation.z);
    }
    public Vector3 getPosition()
    {
        if (EventSystem.current.IsPointerOverGameObject() || battleState == BattleState.Running)
        {
            if (currentDemoCharacter.gameObject.activeSelf) currentDemoCharacter.gameObject.SetActive(false);
            return new Vector3(0, 0, 0);
        }
        else
        {
            RaycastHit hit;
            if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit))
            {
                if (hit.collider != null)
                {
                    if (hit.collider.gameObject.tag == "Battle ground")
                    {
                        if (!currentDemoCharacter.gameObject.activeSelf) currentDemoCharacter.gameObject.SetActive(true);
                        // Holding Left Ctrl sets the returned position to the origin, which pauses
                        // placing and erasing.
                        if (!Input.GetKey(KeyCode.LeftControl))
                        {
                            return hit.point;
                        }
                    }
                    else if (currentDemoCharacter.gameObject.activeSelf) currentDemoCharacter.gameObject.SetActive(false);

                }
            }
            else if (currentDemoCharacter.gameObject.activeSelf) currentDemoCharacter.gameObject.SetActive(false);
            return new Vector3(0, 0, 0);
        }
    }


    public override void RestartLevel()
    {
        //重载场景
        SceneManager.UnloadSceneAsync(levelConfig.Res);
        SceneManager.LoadSceneAsync(levelConfig.Res, LoadSceneMode.Additive);

    }


    public override void NextLevel()
    {
        StartCoroutine(openLevel());

    }

    IEnumerator openLevel()
    {
        FightSceneUI.Ins.transition.SetTrigger("fade");
        yield return new WaitForSeconds(0.5f);
        if (levelConfig.Level < BaseRefDataSingleton<RefLevelConfigList, LevelConfigData>.Instance.refList.Count)
        {
            
            SceneManager.UnloadSceneAsync(levelConfig.Res);
            levelConfig = BaseRefDataSingleton<RefLevelConfigList, LevelConfigData>.Instance.Get(levelConfig.Level + 1);
            SceneManager.LoadSceneAsync(levelConfig.Res, LoadSceneMode.Additive);
        }
        else
        {
            SceneManager.LoadScene("End screen");
        }
    }

    public void menu()
    {
        SceneManager.LoadScene(0);//跳转到掘梦地牢场景
    }
    
    public override void ClearData()
    {
        // Erases the group of the first unit until none are left; each call removes that unit.
        while(placedUnits.Count>0)
        eraseGroup(placedUnits[0]);

        placedUnits.Clear();
        FightSceneUI.Ins.cameraAnimator.SetTrigger("shake");
    }
    public override void StartBattle()
    {
        if (battleState != BattleState.Ready)
        {
            return;
        }
        foreach (Unit u in placedUnits)
        {
            CommonFunction.EnableUnit(u);
        }

        FindObjectOfType<EnemyArmy>().startEnemies();
        StartCoroutine(battleUI());
        battleState = BattleState.Running;

        if (border != null)
        {
            Destroy(border);
        }

        if (FightCameraCtrl.Ins != null)
        {
            FightCameraCtrl.Ins.SetFollowState(true);
        }

        EndCheck(false);
    }

    public void endGame()
    {
        if (FightCameraCtrl.Ins != null)
        {
            FightCameraCtrl.Ins.SetFollowState(false);
        }
        FightSceneUI.Ins.gamePanel.SetBool("show", false);
    }

    public override void SetSpeed()
    {
        switch ( FightSceneUI.Ins.speedSetting.value)
        {
            case 0:
                // Speed slider steps 0 to 4 map to time scales 0, 0.5, 1, 1.5 and 2; at 0 the game
                // is paused and audio is muted.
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
        }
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

        yield return new WaitForSeconds(0.5f);

        FightSceneUI.Ins.gamePanel.SetBool("show", true);

    }

    public override void EndCheck(bool forceWin = false)
    {
        if (lockEndCheck)
        {
            return;
        }
        if (battleState == BattleState.Running)
        {
            // Defeat is checked before victory, so if both sides are empty at once, the result is
            // a defeat.
            if (RoomDataManager.Ins.GetSameTypeUnitList(UnitType.Player).Count == 0)
            {
                battleState = BattleState.Over;
                FightSceneUI.Ins.endPanel.SetTrigger("defeat");
                
                endGame();
            }
            else if (RoomDataManager.Ins.GetSameTypeUnitList(UnitType.Enemy).Count == 0)
            {
                    battleState = BattleState.Over;
                    FightSceneUI.Ins.endPanel.SetTrigger("victory");
                    // Unlocks the next level by setting the "level<N+1>" key, then raises the
                    // stored current level.
                    PlayerPrefs.SetInt("level" + (PlayerPrefs.GetInt("level") + 1), 1);
                    PlayerPrefs.SetInt("level", PlayerPrefs.GetInt("level") + 1);
                    endGame();
            }
        }
    }
    
    public override void ShowChoosePanel()
    {
        FightSceneUI.Ins.chooseUnitPanel_root.gameObject.SetActive(true);
        List<int> lastRandomIDList = new List<int>();
        List<int> recentRandomIDList = new List<int>();
        for (int i = 0; i < BaseRefDataSingleton<RefMonsterList, MonsterData>.Instance.refList.Count; i++)
        {
            recentRandomIDList.Add(BaseRefDataSingleton<RefMonsterList, MonsterData>.Instance.refList[i].ID);
        }
        // Offers 15 cards drawn with replacement, so the same monster can appear more than once.
        for (int i = 0; i < 15; i++)
        {
            int randIndex = UnityEngine.Random.Range(0, recentRandomIDList.Count);
            lastRandomIDList.Add(recentRandomIDList[randIndex]);
        }
        for (int i = 0; i < lastRandomIDList.Count; i++)
        {
            SetChooseButton(lastRandomIDList[i]);
        }
    }
    
    public override void CloseChoosePanel(bool needClear = true)
    {

        FightSceneUI.Ins.chooseUnitPanel_root.gameObject.SetActive(false);
        if (needClear)
        {
            for (int i = 0; i < chosenButtonList.Count; i++)
            {
                Destroy(chosenButtonList[i].gameObject);
            }
            chosenButtonList.Clear();
        }
    }
}
