using DG.Tweening;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 获得卡牌
/// </summary>
public class Ed_UnitChest : EventDetailBase
{
		public Transform tranGrid;
		public Transform tranFx;

		[Space]
		public GameObject btnRefresh;
		public TextMeshProUGUI txtRefresh;
		public GameObject btnConfirm;
		public TextMeshProUGUI txtConfirm;

		protected LevelEventType eventType;
		protected List<FightUnit> fightUnits;
		protected List<BaseCardItem> items = new List<BaseCardItem>();
		protected List<MonsterData> randomPool;
		private List<int> shownPos = new List<int>();

		public Transform ChestRoot;
		private GameObject goChest;
		protected override void OnInit()
		{
				CommonFunction.SetTxt(txtRefresh, 2221);
				btnRefresh.SetClickEvent(RefreshOnClick);
				CommonFunction.SetTxt(txtConfirm, 1108);
				CommonFunction.SetButtonClick(btnConfirm, Invoke_Confirm);
		}

		protected override void OnOpen(FightData.GameEvent data)
		{
				eventType = (LevelEventType)data.Id;
				fightUnits = FightData.Instance.Units;
				btnRefresh.SetActive(false);
				btnConfirm.SetActive(false);
				// The grid starts collapsed and only appears once the sequence in PlayCardAnim
				// scales it up.
				tranGrid.SetLocalScale(Vector3.zero);
				randomPool = RefMonsterList.Instance.GetPool();	// 模拟抽卡
				RandomItems();
				PlayChestAnim();
				PlayCardAnim();
		}

		/// <summary>
		/// Destroys any cards from an earlier roll first, so a refresh replaces the offer instead
		/// of adding to it.
		/// </summary>
		private void RandomItems()
		{
				for (int i = 0; i < items.Count; ++i)
				{
						Destroy(items[i].gameObject);
				}
				items.Clear();

				CardType enforceType = CardType.None;
				// 如果身上智慧牌已经有很多了，就改为必定抽取精灵
				if (FightData.Instance.UnitBag.FindAll(i=>i.CardType == CardType.Skill).Count >= 3)
				{
						enforceType = CardType.Monster;
				}

				// This local list shadows the fightUnits field, which stays the party read in
				// OnOpen.
				var fightUnits = GameControl.Instance.RandomRoleFightUnits(quality: "2|3|4|5",  fixedCardType: enforceType);
				for (int i = 0; i < fightUnits.Count; ++i)
				{
						BaseCardItem item = null;
						if (fightUnits[i].CardType == CardType.Monster)
						{
								item = Instantiate(Loader.Get<GameObject>("Prefab/UI/CardItemMonster").GetComponent<BaseCardItem>());
						}
						else
						{
								item = Instantiate(Loader.Get<GameObject>("Prefab/UI/CardItemSkill").GetComponent<BaseCardItem>());
						}
						item.transform.SetParent(tranGrid);
						item.transform.localScale = Vector3.one;
						// Invoke_Confirm is passed as the card's click handler, so picking any
						// card runs the same confirm path.
						item.SetData(fightUnits[i], Invoke_Confirm, item, tranGrid);
						items.Add(item);
				}
		}
		void PlayChestAnim()
		{
				if (goChest == null)
				{
						var go = Loader.GetUIFx<GameObject>("Chest2_Open");
						if (go == null)
						{
								return;
						}
						goChest = Instantiate(go);
						goChest.transform.SetParent(tranFx);
						goChest.transform.SetLocalPosition(Vector3.zero);
						goChest.transform.SetLocalScale(Vector3.one);
				}
				goChest.SetActive(true);
				AudioManager.Instance.PlaySound("UISfx_kapaiduanzao");
		}
		void PlayCardAnim(float interval = 1.2f)
		{
				// After a 1.2 second wait, the grid jumps from the chest's height to 400 up while
				// scaling 0 to 1.2, then settles to 1, and only then does the confirm row pop in.
				Sequence t = DOTween.Sequence();
				t.AppendInterval(interval);
				t.Append(tranGrid.DOScale(1.2f, 0.3f).OnStart(() =>
				{
						// The scale and position are reset in OnStart rather than up front, so the
						// grid stays hidden during the chest animation.
						tranGrid.SetLocalScale(Vector3.zero);
						tranGrid.SetLocalPosition(tranFx.localPosition.y*Vector3.up);
						tranGrid.DOLocalMove(Vector3.up * 400, 0.3f);
				})) ;
				t.Append(tranGrid.DOScale(1, 0.3f));
				t.Append(btnConfirm.transform.parent.DOScale(1,0.25f).OnStart(() =>
				{
						btnConfirm.transform.parent.SetLocalScale(Vector3.zero);
						// 约定好通过接口移除visible
						btnConfirm.SetVisible(true);
				}));
				t.Play();
		}

		private void RefreshOnClick()
		{
				RandomItems();
				btnRefresh.SetActive(false);
		}

		private void OnGetItem(object data)
		{
				BaseCardItem item = data as BaseCardItem;
				// 镜头拉进，屏幕震动等一系列效果
				GameModel.Instance.ClickModelPos = tranGrid.transform.position;
				// Each card calls CloseOnFinish when its get-card effect ends, so with several
				// cards the close runs once per card.
				FightSceneUI.Ins.GetNewCard(item.Unit, () => {
						CloseOnFinish(); goChest.SetVisible(false);
				});
		}
		/// <summary>
		/// Claims every card on offer, not just the one passed in; data is ignored.
		/// </summary>
		public void Invoke_Confirm(object data)
		{
				foreach (var item in items)
				{
						OnGetItem(item);
				}
		}
		public override void Awake()
		{
				base.Awake();
				Messenger.AddListener("ON_OPEN_WNDCARDDETAIL", OnOpenWndCardDetail);
				Messenger.AddListener("ON_CLOSE_WNDCARDDETAIL", OnCloseWndCardDetail);
				Messenger.AddListener("ON_OPEN_WNDSKILLDETAIL", OnOpenWndSkillDetail);
				Messenger.AddListener("ON_CLOSE_WNDSKILLDETAIL", OnCloseWndSkillDetail);
		}
		public override void OnDestroy()
		{
				base.OnDestroy();
				Messenger.RemoveListener("ON_OPEN_WNDCARDDETAIL", OnOpenWndCardDetail);
				Messenger.RemoveListener("ON_CLOSE_WNDCARDDETAIL", OnCloseWndCardDetail);
				Messenger.RemoveListener("ON_OPEN_WNDSKILLDETAIL", OnOpenWndSkillDetail);
				Messenger.RemoveListener("ON_CLOSE_WNDSKILLDETAIL", OnCloseWndSkillDetail);
		}

		/// <summary>
		/// Moves the chest far off screen while a detail window is open, and back to the origin
		/// when it closes, instead of deactivating it.
		/// </summary>
		void OnOpenWndCardDetail()
		{
				ChestRoot.localPosition = new Vector3(10000, 0, 0);
		}
		void OnCloseWndCardDetail()
		{
				ChestRoot.localPosition = new Vector3(0,0,0);
		}
		void OnOpenWndSkillDetail()
		{
				ChestRoot.localPosition = new Vector3(10000, 0, 0);
		}
		void OnCloseWndSkillDetail()
		{
				ChestRoot.localPosition = new Vector3(0,0,0);
		}
}
