using System;
using UnityEngine;

public abstract class EventDetailBase : MonoBehaviour
{
		public GameObject btnClose;

		private Action closeCallback;
		public virtual void Awake()
		{
				btnClose.SetClickEvent(CloseOnExit);
				OnInit();
		}
		public virtual void OnDestroy()
		{
		}
		protected virtual void OnInit()
		{

		}
		protected virtual void CloseOnExit()
		{
				// Asks for confirmation before closing; subclasses can override this to block
				// closing.
				FightSceneUI.Ins.confirmPanel.Show(2200, CloseOnFinish);
		}

		protected virtual void CloseOnFinish()
		{
				gameObject.SetActive(false);

				FightSceneUI.Ins.console.RefreshChoice(false);
				FightSceneUI.Ins.console.RefreshGold();
				if (FightData.CombatAfterEvent)
				{
						FightSceneUI.Ins.EnterLevelStatus2(false);
				}
				else
				{
						FightSceneUI.Ins.EnterLevel(true);
				}
				// The callback is cleared after it runs, so it fires only once for each Open.
				if (closeCallback != null)
				{
						closeCallback();
						closeCallback = null;
				}
		}
		public void Open(FightData.GameEvent data,Action closeCallback)
		{
				this.closeCallback = closeCallback;
				// OnOpen runs while the object may still be inactive, before it is shown.
				OnOpen(data);
				gameObject.SetActive(true);
		}

		protected abstract void OnOpen(FightData.GameEvent data);


		public bool Contains(int id)
		{
				// Maps event ids to panels: 2 to 5 are card operations, 6 to 8 are chests, 9 and
				// above are normal events.
				if (this is Ed_UnitOperation && id >= 2 && id <= 5)
						return true;
				if (this is Ed_UnitChest && id >= 6 && id <= 8)
						return true;
				if (this is Ed_Normal && id >= 9)
						return true;

				return false;
		}
}
