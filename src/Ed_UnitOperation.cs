using DG.Tweening;
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 更换卡牌
/// </summary>
public class Ed_UnitOperation : EventDetailBase
{
		private bool swaping;
	[Space]
		public TextMeshProUGUI txtTitle;
		public TextMeshProUGUI txtDesc;
		public ScrollRect gridView;
		public Transform Content;
		GameobjectPool pool;

		protected LevelEventType eventType;
		protected List<FightUnit> fightUnits;
		protected List<BaseCardItem> items = new List<BaseCardItem>();
		private BaseCardItemGlobal selectItem;


		private bool inited = false;

		protected override void OnOpen(FightData.GameEvent data)
		{
				// The pool is built once on first open and reused on later opens.
				Init();

				eventType = (LevelEventType)data.Id;
				CommonFunction.SetTxt(txtTitle, RefLevelEventList.Instance.Get(data.Id).LocalTitle);
				fightUnits = FightData.Instance.Units;
				if (eventType == LevelEventType.Unit_Replace)
				{
						CommonFunction.SetTxt(txtDesc, 2201);
				}
				else if (eventType == LevelEventType.Unit_Sell)
				{
						CommonFunction.SetTxt(txtDesc, 2202);
				}
				else if (eventType == LevelEventType.Unit_Upgrade)
				{
						CommonFunction.SetTxt(txtDesc, 2203);
						// 过滤三星
						fightUnits = fightUnits.FindAll(i => i.Star < 3);
				}
				else if (eventType == LevelEventType.Unit_Clone)
				{
						CommonFunction.SetTxt(txtDesc, 2204);
				}
				else
				{
						CommonFunction.SetTxt(txtDesc, string.Empty);
				}

				FillGridData();
		}

		private void FillGridData()
		{
				// 回收
				PoolClear();

				for (int i = 0; i < fightUnits.Count; ++i)
				{
						var item = pool.GetObject().GetComponent<BaseCardItemGlobal>();
						item.SetData(fightUnits[i], ItemOnClick, item, transform.parent,0.7f);
						item.transform.SetParent(Content);
						item.transform.localPosition = Vector3.zero;
						item.transform.localScale = Vector3.one;
						items.Add(item);
				}
		}

		private void ItemOnClick(object obj)
		{
				selectItem = obj as BaseCardItemGlobal;
				if (eventType == LevelEventType.Unit_Replace)
				{
						// Ignores clicks while a swap animation is still running.
						if (swaping) return;
						FightSceneUI.Ins.confirmPanel.Show(RefLanguageList.Instance.Get(2205, selectItem.Name), ReplaceOnClick);
				}
				else if (eventType == LevelEventType.Unit_Sell)
				{
						FightSceneUI.Ins.confirmPanel.Show(RefLanguageList.Instance.Get(2206, selectItem.Name), SellOnClick);
				}
				else if (eventType == LevelEventType.Unit_Upgrade)
				{
						FightSceneUI.Ins.confirmPanel.Show(RefLanguageList.Instance.Get(2207, selectItem.Name, selectItem.Unit.Star+1), UpgradeOnClick);
				}
				else if(eventType == LevelEventType.Unit_Clone)
				{
						FightSceneUI.Ins.confirmPanel.Show(RefLanguageList.Instance.Get(2208, selectItem.Name), CloneOnClick);
				}
		}

		private void ReplaceOnClick()
		{
				int unitId = selectItem.Unit.Id;
				// Candidates are every card except the one being replaced with CastCoin above
				// zero; if that leaves none, the Range index below has nothing to pick.
				var monsterListTmp = RefMonsterList.Instance.refList.FindAll(i => i.ID != unitId && i.CastCoin > 0);    // 卡牌池
				unitId = monsterListTmp[RandomTool.Range(0, monsterListTmp.Count)].ID;
				FightUnit unitNew = new FightUnit(unitId, 1, CardData.Instance.Get(unitId).Lv, CardType.Monster);

				SwadEffect(selectItem, unitNew);
		}

		public void SwadEffect(BaseCardItemGlobal item, FightUnit newUnit)
		{
				AudioManager.Instance.PlaySound("UISfx_zhandouchoupai");

				swaping = true;
				// The card turns edge-on over 0.5 s, the old unit is sold and the new data set
				// while it is hidden, then it turns back.
				item.transform.DOLocalRotate(new Vector3(0, 90, 0), 0.5f).OnComplete(() =>
				{
						GameControl.Instance.SellUnit(item.Unit.Pos,1);
						item.SetData(newUnit, null, null, transform.parent,0.7f);
						item.transform.DOLocalRotate(new Vector3(0, 0, 0), 0.5f).OnComplete(() =>
						{
								// CloseOnFinish is given as the callback and is also called right
								// after, so the event closes without waiting for the get-card
								// effect.
								FightSceneUI.Ins.GetNewCard(newUnit, CloseOnFinish);
								swaping = false;
								CloseOnFinish();	// 替换精灵直接返回
						});
				});
		}

		private void SellOnClick()
		{
				GameControl.Instance.SellUnit(selectItem.Unit.Pos,2);
				CloseOnFinish();
		}

		private void UpgradeOnClick()
		{
				FightSceneUI.Ins.recruitPanel.AllAliveCardPanel.PlayUpgradeFx(selectItem.Unit.Id, selectItem.Unit.Star, () =>
				{
						FightData.Instance.UpgardeUnit(selectItem.Unit.UId);
						FightSceneUI.Ins.recruitPanel.AllAliveCardPanel.Refresh();
						FightSceneUI.Ins.recruitPanel.BottomExtPanel.RefreshItems();
				});
				// Closes at once; the upgrade itself is applied later, in the effect's completion
				// callback.
				CloseOnFinish();
		}

		/// <summary>
		/// Blocks the close button until the swap finishes, so the panel can't close halfway
		/// through.
		/// </summary>
		protected override void CloseOnExit()
		{
				// 交换卡牌期间，等卡牌完全交换完成才能退出
				if (swaping) return;
				base.CloseOnExit();
		}

		private void CloneOnClick()
		{
				FightUnit unit = new FightUnit(selectItem.Unit.Id, selectItem.Unit.Star, CardData.Instance.Get(selectItem.Unit.Id).Lv, CardType.Monster);
				FightSceneUI.Ins.GetNewCard(unit, CloseOnFinish);
		}

		private void PoolClear()
		{
				for (int i = 0; i < items.Count; ++i)
				{
						if (items[i] != null)
						{
								pool.AddPool(items[i].gameObject);
								items[i].OnClose();
						}
				}
				items.Clear();
		}

		public void Init()
		{
				if (inited) return;
				inited = true;
				var go = Instantiate(Loader.Get<GameObject>("Prefab/UI/BaseCardItemGlobal"));
				go.transform.SetParent(transform);
				go.SetActive(false);
				pool = new GameobjectPool(go);
		}
}
