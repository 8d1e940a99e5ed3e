using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

//游戏事件项，游戏的核心循环的一步颗石子
public class EventItem : MonoBehaviour
{
		public Image imgBackgroud;
		public GameObject goRoot;
		public Image imgEvent;
		public Image imgLite;
		public TextMeshProUGUI txtTitle;
		public TextMeshProUGUI txtDesc;
		[Space]
		public GameObject btnEnter;
		public TextMeshProUGUI txtEnter;

		public Coffee.UIEffects.UIDissolve dissolve;

		// 游戏事件
		public FightData.GameEvent Event { get; private set; }

		public void SetData(FightData.GameEvent data)
		{
				// 可点击
				imgBackgroud.raycastTarget = true;
				goRoot.SetVisible(true);
				// Collapses instantly first, so the expand at the end always animates from the
				// collapsed state.
				Expand(false);

				if (dissolve)
				{
						// Resets the dissolve so a recycled item shows fully again.
						dissolve.Stop(true);
						dissolve.effectFactor = 0;
				}
				Event = data;
				var levelEventData =RefLevelEventList.Instance.Get(data.Id);
				//  UI设置
				CommonFunction.SetTxt(txtTitle, levelEventData.LocalTitle);
				CommonFunction.SetTxt(txtDesc, levelEventData.LocalDesc);
				imgBackgroud.SetSprite("Event_Atlas", "Event_Panel2");
				imgEvent.SetSprite("Event_Atlas", levelEventData.Icon);
				// Ids of 9 and above get the second style and enter text, matching the panel split
				// in EventDetailBase.Contains.
				if (data.Id >= 9)
				{
						imgLite.SetSprite("Event_Atlas", "Evnet_Type2");
						imgBackgroud.SetSprite("Event_Atlas", "Event_Panel2");
						CommonFunction.SetTxt(txtEnter, 2033);
				}
				else
				{
						imgLite.SetSprite("Event_Atlas", "Evnet_Type1");
						imgBackgroud.SetSprite("Event_Atlas", "Event_Panel1");
						CommonFunction.SetTxt(txtEnter, 2038);
				}

				Expand(true);
		}

		public bool IsExpand { get; private set; }

		public void Expand(bool expand, float duration = 0.3f)
		{
				IsExpand = expand;
				// Kills running tweens first so a quick collapse and expand don't fight over the
				// same values.
				txtDesc.DOKill();
				imgEvent.transform.DOKill();
				btnEnter.transform.DOKill();
				if (expand)
				{
						txtDesc.DOFade(1, duration).SetDelay(0.1f);
						imgEvent.transform.DOLocalMoveY(100, duration);
						btnEnter.transform.DOScale(1, duration).SetEase(Ease.OutBack);
				}
				else
				{
						txtDesc.alpha = 0;
						imgEvent.SetLocalPosition(Vector3.up*25);
						btnEnter.transform.SetLocalScale(Vector3.zero);
				}
		}
		public void PlayDissolve(Sprite sprite)
		{
				if (dissolve)
				{
						goRoot.SetVisible(false);
						imgBackgroud.sprite = sprite;
						dissolve.effectPlayer.duration = FightSceneUI.Ins.duration;
						dissolve.Play(true);
				}
		}
}
