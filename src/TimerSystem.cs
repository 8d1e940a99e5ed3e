using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Runs every registered timer once per frame from Update. Timers are kept in registration order,
/// and completed ones are removed on the next pass.
/// </summary>
public class TimerSystem : MonoBehaviour
{
	private static TimerSystem mInst = null;

	private List<TimerBase> list = new List<TimerBase> ();

	/// <summary>
	/// Mode timers are also in list. RemoveAllModeList only flags them complete, so they are
	/// actually dropped by the next UpdateTimer.
	/// </summary>
	private List<TimerBase> ModeList = new List<TimerBase> ();

	public static TimerSystem Inst {
		get {
			return mInst;
		}
	}

	public TimerBase AddTimer (TimerBase timer)
	{
		if (timer != null) {
			list.Add (timer);
		}
		return timer;
	}

	public TimerBase AddModeTimer (TimerBase timer)
	{
		if (timer != null) {
			list.Add (timer);
			ModeList.Add (timer);
		}
		return timer;
	}

	//lifeTime 毫秒ms, 如 5000 = 5秒钟
	public TimerBase AddTimer (int lifeTime, Callback callback, bool needTimeScale = false)
	{
		TimerBase timer = null;
		if (!needTimeScale) {
			timer = new TimerSystem.Timer ();
		} else {
			timer = new TimerSystem.Timer_Scale ();
		}
		timer.lifeTime = lifeTime;
		timer.callback = callback;
		list.Add (timer);
		return timer;
	}

	public TimerBase AddModeTimer (int lifeTime, Callback callback, bool needTimeScale = false)
	{
		TimerBase timer = null;
		if (!needTimeScale) {
			timer = new TimerSystem.Timer ();
		} else {
			timer = new TimerSystem.Timer_Scale ();
		}
		timer.lifeTime = lifeTime;
		timer.callback = callback;
		list.Add (timer);
		ModeList.Add (timer);
		return timer;
	}

	//游戏物体销毁的时候，计时器也销毁
	public TimerBase AddTimer (GameObject go, int lifeTime, Callback callback, bool needTimeScale = false)
	{
		TimerBase timer = null;
		if (!needTimeScale) {
			timer = new TimerSystem.Timer (go);
		} else {
			timer = new TimerSystem.Timer_Scale (go);
		}
		timer.lifeTime = lifeTime;
		timer.callback = callback;
		list.Add (timer);
		return timer;
	}

	public TimerBase AddTimer (int lifeTime, Callback callback, Callback<int> interval, bool needTimeScale = false)
	{
		TimerBase timer = null;
		if (!needTimeScale) {
			timer = new TimerSystem.Timer ();
		} else {
			timer = new TimerSystem.Timer_Scale ();
		}
		timer.lifeTime = lifeTime;
		timer.intervalCallback = interval;
		timer.callback = callback;
		list.Add (timer);
		return timer;
	}

	/// <summary>
	/// Removes the timer at once without calling Clear. Its callbacks stay referenced by the timer
	/// object.
	/// </summary>
	public bool Remove (TimerBase timer)
	{
		if (list.Contains (timer)) {
			list.Remove (timer);
			return true;
		}
		return false;
	}

	public void RemoveAllModeList ()
	{
		int com = ModeList.Count;
		for (int i = 0; i < com; i++) {
			if (ModeList[i] != null) {
				ModeList[i].isComplete = true;
			}
		}
		ModeList.Clear ();
	}

	public void RemoveAll ()
	{
		list.Clear ();
	}

	void Awake ()
	{
		if (mInst == null) {
			mInst = this;
		}
	}

	void Update ()
	{
		UpdateTimer ();
	}

	private void UpdateTimer ()
	{
		// i only advances when nothing was removed. RemoveAt shifts the next timer into slot i.
		for (int i = 0; i < list.Count;) {
			if (list[i].isComplete) {
				list[i].Clear ();
				list.RemoveAt (i);
			} else {
				try {
					list[i].OnUpdate ();
				} catch (Exception ex) {
					// A timer whose update throws is dropped without Clear. i is not advanced, so
					// the timer that moved into this slot still runs this frame.
					list.RemoveAt (i);
					DebugGame.LogError ("关闭了一个报错的计时器");
					DebugGame.LogError (ex.ToString ());
					continue;
				}
				i++;
			}
		}
	}

	public abstract class TimerBase
	{
		public int lifeTime;//生命周期，单位毫秒

		public Callback<int> intervalCallback;

		public Callback callback;

		public GameObject go;

		/// <summary>
		/// Setting this from outside is enough to stop a timer. UpdateTimer removes it on the next
		/// frame without invoking its callback.
		/// </summary>
		public bool isComplete { get; set; }

		/// <summary>
		/// Interval callbacks fire only when strictly more than this many ms have passed. With 1000
		/// they come every 1001+ ms, depending on frame timing.
		/// </summary>
		public int interval = 1000;//距离多少时间，调用一次，单位毫秒

		protected TimerBase ()
		{
		}

		public abstract bool canCallbak { get; }

		public abstract int surplusTime { get; }

		public abstract void Reset ();

		public abstract void OnUpdate ();

		protected abstract void Interval (int data);

		public abstract void Clear ();

		protected abstract void OnComplete ();
	}

	public class Timer : TimerBase
	{
		/// <summary>
		/// Creation time in UTC ticks. Elapsed ms is measured from here, so it is unaffected by
		/// Time.timeScale.
		/// </summary>
		private long uOffset;

		private int preSec;//之前的运行时间，单位毫秒

		private int offset;//记录本地偏移

		private bool hasGameObject;//是否绑定了游戏物体

		public Timer ()
		{
			this.uOffset = System.DateTime.UtcNow.Ticks;
			// preSec is the elapsed ms since uOffset, which is about 0 at construction. It then
			// tracks the elapsed time at the last interval callback.
			this.preSec = (int)DateHandle.GetTimeStampMs (this.uOffset);
			this.offset = this.preSec;
		}

		public Timer (GameObject go)
		{
			this.go = go;
			this.hasGameObject = true;
			uOffset = System.DateTime.UtcNow.Ticks;
			preSec = (int)DateHandle.GetTimeStampMs (this.uOffset);
			offset = preSec;
		}

		public override bool canCallbak {
			get {
				if (!hasGameObject) {
					return true;
				} else if (go != null) {
					return true;
				} else {
					return false;
				}
			}
		}

		public override int surplusTime {
			// Remaining ms. offset is the elapsed value at the last Reset (about 0), so this is
			// lifeTime minus the time run so far.
			get { return lifeTime - (int)DateHandle.GetTimeStampMs (uOffset) + offset; }
		}

		public override void Reset ()
		{
			this.isComplete = false;
			this.uOffset = System.DateTime.UtcNow.Ticks;
			this.preSec = (int)DateHandle.GetTimeStampMs (this.uOffset);
			this.offset = this.preSec;
		}

		/// <summary>
		/// Resets only go and the start tick. isComplete and offset are kept, so a timer that
		/// already completed will not run again.
		/// </summary>
		public void Reset (GameObject go)
		{
			this.go = go;
			this.uOffset = System.DateTime.UtcNow.Ticks;
			this.preSec = (int)DateHandle.GetTimeStampMs (this.uOffset);
		}

		public override void OnUpdate ()
		{
			if (!canCallbak) {
				OnComplete ();
				return;
			}
			// Elapsed ms is truncated to int. That overflows after about 24.8 days, which is far
			// beyond normal lifetimes.
			int runTime = (int)DateHandle.GetTimeStampMs (uOffset);
			if (runTime >= lifeTime) {
				if (canCallbak && callback != null) {
					callback ();
				}
				OnComplete ();
			} else {
				Interval (runTime);
			}
		}

		protected override void Interval (int data)
		{
			if (intervalCallback != null) {
				// Passes the ms since the previous interval callback, not the total elapsed time.
				int curRunTime = data - preSec;
				if (curRunTime > interval) {
					intervalCallback (curRunTime);
					this.preSec = data;
				}
			}
		}

		public override void Clear ()
		{
			this.go = null;
			this.intervalCallback = null;
			this.callback = null;
		}

		protected override void OnComplete ()
		{
			isComplete = true;
			Clear ();
		}

		public override string ToString ()
		{
			return string.Format ("[Timer: offset={0}, lifeTime={1}, interval={2}, go={3}]", offset, lifeTime, interval, go);
		}
	}

	public class Timer_Scale : TimerBase
	{
		private float _runTime;//运行时间；
		/// <summary>
		/// Elapsed ms at the last interval callback, so each callback receives the delta since
		/// then.
		/// </summary>
		private int _preRun;//上次间隔回调时的运行时间

		private bool hasGameObject;//是否绑定了游戏物体

		public Timer_Scale ()
		{
			_preRun = 0;
			_runTime = 0;
		}

		public Timer_Scale (GameObject go)
		{
			this.go = go;
			this.hasGameObject = true;
			_preRun = 0;
			_runTime = 0;
		}

		public override bool canCallbak { get { return !hasGameObject || go != null; } }

		public override int surplusTime {
			get { return (int)(lifeTime - _runTime * 1000); }
		}

		public override void Clear ()
		{
			this.intervalCallback = null;
			this.callback = null;
		}

		public override void OnUpdate ()
		{
			if (!canCallbak) {
				OnComplete ();
				return;
			}
			// Time.deltaTime is scaled, so a timeScale of 0 freezes this timer and 2 makes it run
			// twice as fast.
			this._runTime += Time.deltaTime;
			if (this._runTime * 1000 >= lifeTime) {
				if (canCallbak && callback != null) {
					callback ();
				}
				OnComplete ();
			} else {
				Interval ((int)(this._runTime * 1000));
			}
		}

		public override void Reset ()
		{
			isComplete = false;
			_preRun = 0;
			_runTime = 0;
		}

		protected override void Interval (int data)
		{
			if (intervalCallback != null) {
				int current = data - _preRun;
				if (current > this.interval) {
					this.intervalCallback (current);
					_preRun = data;
				}
			}
		}

		protected override void OnComplete ()
		{
			this.isComplete = true;
			this.Clear ();
		}
	}
}
