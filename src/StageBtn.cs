using System.Collections.Generic;
using Valnotia.Timer;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One stage button on the campaign map: picks its icon and label from stage type and day, and
/// draws curved lines to the buttons in the previous row that lead to it.
/// </summary>
public class StageBtn : MonoBehaviour
{
	private StageConfigData stageConfigData;

	private StageStateType stateType;

	public TMP_Text Text_StageId;

	protected StageFloor manager;

	public GameObject ImgIcon;

	private GameObject imgIconObj;

	private GameObject pickFx;

	public Transform LineRoot;

	private bool _createLine;

	public Dictionary<int, LineMono> lines = new Dictionary<int, LineMono>();

	public StageConfigData StageConfigData => stageConfigData;

	public void SetData(StageConfigData stageConfigData, StageFloor manager)
	{
		this.stageConfigData = stageConfigData;
		this.manager = manager;
		UpdateUI();
		// Lines are drawn on a short timer, presumably so the previous row's buttons exist and are
		// placed before their positions are read.
		TimerManager.Instance.Excute(0.01f, CreateLines, "");
	}

	public void UpdateUI()
	{
		if (stageConfigData.Day > BasePrefData<FightData>.Instance.Day)
		{
			stateType = StageStateType.Lock;
		}
		else if (stageConfigData.Day == BasePrefData<FightData>.Instance.Day)
		{
			stateType = StageStateType.CanPick;
			// On the current day, only stages listed as next from the last finished stage can be
			// picked; the rest lock. With nothing finished yet, every stage of the day is
			// pickable.
			if (BasePrefData<FightData>.Instance.FinishedStageIds.Count > 0)
			{
				StageBtn stageBtn = manager.Manager.FindStageBtn(BasePrefData<FightData>.Instance.FinishedStageIds[BasePrefData<FightData>.Instance.FinishedStageIds.Count - 1]);
				if (stageBtn != null && !stageBtn.StageConfigData.NextIdList.Contains(StageConfigData.Id))
				{
					stateType = StageStateType.Lock;
				}
			}
		}
		else
		{
			stateType = StageStateType.Finished;
		}
		// The pick effect belongs to the map, so it is released here and fetched again only if
		// this button is still pickable.
		if (pickFx != null)
		{
			pickFx.gameObject.SetActive(false);
			pickFx = null;
		}
		string path = ((StageType)stageConfigData.StageType).ToString();
		// Battle stages from past days use the "Fighted" icon.
		if (BasePrefData<FightData>.Instance.Day > stageConfigData.Day && stageConfigData.StageType == 1)
		{
			path = "Fighted";
		}
		// Day 20 always uses the Boss icon at full scale, whatever its stage type.
		if (stageConfigData.Day == 20)
		{
			path = "Boss";
			ImgIcon.transform.localScale = new Vector3(1f, 1f, 1f);
		}
		else
		{
			ImgIcon.transform.localScale = new Vector3(0.62f, 0.62f, 0.62f);
		}
		if (imgIconObj != null)
		{
			Object.Destroy(imgIconObj);
		}
		imgIconObj = Object.Instantiate(Loader.Get<GameObject>("Prefab/UI/StageIcon/" + path));
		imgIconObj.transform.SetParent(ImgIcon.transform);
		imgIconObj.transform.localPosition = Vector3.zero;
		imgIconObj.transform.localScale = Vector3.one;
		imgIconObj.GetComponent<RectTransform>().SetAsFirstSibling();
		// The click target is the child named "image" inside the icon prefab, so it must be
		// rebound every time the icon is recreated.
		GetBtnObj().SetButtonClick((System.Action<object>)Invoke_Click);
		if (stateType == StageStateType.Lock)
		{
			CommonFunction.SetGray(gameObject, true, true, false, true);
		}
		else if (stateType == StageStateType.CanPick)
		{
			CommonFunction.SetGray(gameObject, false, true, false, true);
			pickFx = manager.Manager.GetPickFx(transform);
			pickFx.transform.localPosition = new Vector3(0f, 0f, 0f);
			pickFx.transform.localScale = Vector3.one;
		}
		else if (stateType == StageStateType.Finished)
		{
			CommonFunction.SetGray(gameObject, false, true, false, true);
		}
		Text_StageId.gameObject.SetActive(true);
		Text_StageId.transform.localPosition = new Vector3(0f, -62f, 0f);
		Text_StageId.fontSize = 46f;
		if (stageConfigData.StageType == 1)
		{
			if (stageConfigData.Day == 20)
			{
				Text_StageId.text = BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.Get(300112);
				Text_StageId.transform.localPosition = new Vector3(0f, -63f, 0f);
				Text_StageId.fontSize = 46f;
			}
			else if (stateType == StageStateType.Finished)
			{
				Text_StageId.text = BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.Get(300110);
			}
			else
			{
				TMP_Text text_StageId = Text_StageId;
				int num = stageConfigData.Day;
				text_StageId.text = num.ToString();
			}
		}
		else if (stageConfigData.StageType == 2)
		{
			Text_StageId.text = BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.Get(300111);
		}
		else if (StageConfigData.StageType == 3)
		{
			Text_StageId.text = BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.Get(300108);
		}
		else if (stageConfigData.StageType == 4)
		{
			Text_StageId.text = BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.Get(300113);
		}
		else if (stageConfigData.StageType == 5)
		{
			Text_StageId.text = BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.Get(300114);
		}
		else
		{
			Text_StageId.gameObject.SetActive(false);
		}
	}

	public void Invoke_Click(object obj)
	{
		if (!GameModel.Instance.ExitingBattle && manager.Manager.enableClickBtn)
		{
			if (stateType != StageStateType.CanPick)
			{
				Debug.LogWarning((object)"不是pick状态不能操作");
				return;
			}
			AudioManager.Instance.PlaySound(AudioManager.Sound_Click, false);
			manager.Manager.UpdateCurPosFlagDisplay(true, Click, this);
			// The id is recorded as finished at the moment of picking, before the chosen action
			// runs.
			BasePrefData<FightData>.Instance.FinishedStageIds.Add(stageConfigData.Id);
		}
	}

	public void Click()
	{
		// Analytics event with chapter and day of the picked element.
		TapDBManager.Instance.OnEvent("战斗：点击地图元素", new Dictionary<string, object>
		{
			{
				"章节",
				BasePrefData<FightData>.Instance.Level.ToString()
			},
			{
				"层",
				stageConfigData.Day.ToString()
			}
		});
		GameControl.Instance.StageConfigData = stageConfigData;
		if (stageConfigData.StageType == 1)
		{
			if (!GameModel.Instance.Fighting)
			{
				RecruitPanel.Instance.OnStageToEnterBattle();
				AudioManager.Instance.PlaySound("fx_SCastEffB_dingshenshu", false);
				manager.Manager.OnClose();
			}
		}
		else if (stageConfigData.StageType == 2)
		{
			WndUtil.OpenWnd("WndFire", FightSceneUI.Ins.canvas.transform);
		}
		else if (StageConfigData.StageType == 3)
		{
			// With no units in the graveyard, the player is offered card 6 at its stored level;
			// accepting or declining both move on to the next day and reopen the map.
			if (BasePrefData<FightData>.Instance.UnitCemeterys == null || BasePrefData<FightData>.Instance.UnitCemeterys.Count <= 0)
			{
				FightSceneUI.Ins.confirmPanel.Show(BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.Get(40041), delegate
				{
					int num = 6;
					FightUnit param = new FightUnit(num, 1, BasePrefData<CardData>.Instance.Get(num).Lv, CardType.Monster);
					FightSceneUI.Ins.GetNewCard(param, delegate
					{
						BasePrefData<FightData>.Instance.NextDay();
						WndUtil.OpenWnd("WndStage", FightSceneUI.Ins.console.transform);
						BaseWndSingleton<WndStage, WndStageMono>.Instance.SetData(false, null);
					});
				}, delegate
				{
					BasePrefData<FightData>.Instance.NextDay();
					WndUtil.OpenWnd("WndStage", FightSceneUI.Ins.console.transform);
					BaseWndSingleton<WndStage, WndStageMono>.Instance.SetData(false, null);
				});
			}
			else
			{
				WndUtil.OpenWnd("WndCemetery", FightSceneUI.Ins.canvas.transform);
				BaseWndSingleton<WndCemetery, WndCemeteryMono>.Instance.SetData(true);
			}
		}
		else if (stageConfigData.StageType == 4)
		{
			List<int> list = new List<int>();
			list.Add(6);
			list.Add(7);
			list.Add(8);
			List<int> list2 = list;
			// Random event chosen from 6, 7 or 8; stage type 5 below draws from 2, 4 or 5 instead.
			BaseWndSingleton<WndEvent, WndEventMono>.Instance.Excute(list2[Random.Range(0, list2.Count)], delegate
			{
				BasePrefData<FightData>.Instance.NextDay();
				WndUtil.OpenWnd("WndStage", FightSceneUI.Ins.console.transform);
				BaseWndSingleton<WndStage, WndStageMono>.Instance.SetData(false, null);
			});
		}
		else if (stageConfigData.StageType == 5)
		{
			List<int> list3 = new List<int>();
			list3.Add(2);
			list3.Add(4);
			list3.Add(5);
			List<int> list4 = list3;
			BaseWndSingleton<WndEvent, WndEventMono>.Instance.Excute(list4[Random.Range(0, list4.Count)], delegate
			{
				BasePrefData<FightData>.Instance.NextDay();
				WndUtil.OpenWnd("WndStage", FightSceneUI.Ins.console.transform);
				BaseWndSingleton<WndStage, WndStageMono>.Instance.SetData(false, null);
			});
		}
	}

	public void CreateLines()
	{
		// Lines are built only once per button, even if SetData is called again.
		if (!_createLine)
		{
			_createLine = true;
			DestroyLine();
			List<StageBtn> preStageBtns = manager.Manager.GetPreStageBtns(this);
			for (int i = 0; i < preStageBtns.Count; i++)
			{
				LineMono lineMono = CreateLine();
				// The previous button is briefly reparented under this one to read its position in
				// this button's local space, then returned to its own row.
				preStageBtns[i].transform.SetParent(transform);
				lineMono.startPoint = preStageBtns[i].transform.localPosition;
				preStageBtns[i].transform.SetParent(preStageBtns[i].manager.transform);
				lineMono.endPoint = Vector3.zero;
				float num = 0.1f;
				float num2 = 3f;
				// The control point is pushed sideways by up to ±100. With more than one source,
				// the first bends left (-133 to -33) and the last bends right (33 to 133), so the
				// curves spread apart.
				num = Random.Range((0f - 300f) / num2, 300f / num2);
				if (preStageBtns.Count > 1)
				{
					if (i == 0)
					{
						num = Random.Range((0f - 400f) / num2, -100f / num2);
					}
					else if (i == preStageBtns.Count - 1)
					{
						num = Random.Range(100f / num2, 400f / num2);
					}
				}
				lineMono.controlPoint.x = (lineMono.startPoint.x + lineMono.endPoint.x) / 2f + num;
				lineMono.controlPoint.y = (lineMono.startPoint.y + lineMono.endPoint.y) / 2f;
				lineMono.Excute();
				if (!lines.ContainsKey(preStageBtns[i].stageConfigData.Id))
				{
					lines.Add(preStageBtns[i].stageConfigData.Id, null);
				}
				lines[preStageBtns[i].stageConfigData.Id] = lineMono;
				// Lines are moved to the map's shared line root after they are built.
				lineMono.transform.SetParent(manager.Manager.mono.LineRoot);
			}
		}
	}

	private void DestroyLine()
	{
		foreach (KeyValuePair<int, LineMono> line in lines)
		{
			Object.Destroy(line.Value.gameObject);
		}
		lines.Clear();
	}

	private LineMono CreateLine()
	{
		LineMono component = Object.Instantiate(Loader.Get<GameObject>("Prefab/UI/line")).GetComponent<LineMono>();
		component.transform.SetParent(LineRoot);
		component.transform.localScale = Vector3.one;
		component.transform.localPosition = Vector3.zero;
		return component;
	}

	public LineMono FindLine(int preId)
	{
		if (lines.ContainsKey(preId))
		{
			return lines[preId];
		}
		return null;
	}

	public List<StageBtn> FindPreBtns()
	{
		List<StageBtn> list = new List<StageBtn>();
		StageFloor stageFloor = manager.Manager.FindPreFloor(StageConfigData.Day);
		if (stageFloor == null)
		{
			return list;
		}
		// Previous-row buttons whose next list contains this stage.
		list = stageFloor.Items.FindAll((StageBtn o) => o.StageConfigData.NextIdList.Contains(StageConfigData.Id));
		return list;
	}

	public GameObject GetBtnObj()
	{
		GameObject result = null;
		RectTransform[] componentsInChildren = ImgIcon.gameObject.GetComponentsInChildren<RectTransform>(true);
		foreach (RectTransform val in componentsInChildren)
		{
			if (val.gameObject.name == "image")
			{
				result = val.gameObject;
				break;
			}
		}
		return result;
	}
}
