using System;
using UnityEngine;

public class EnergyControl
{
		DateTime lastRecordTime;
		DateTime nextAddTime;
		public DateTime LastRecordTime
		{
				get
				{
						int record_year = PlayerPrefs.GetInt("Timeunit_year");
						int record_month = PlayerPrefs.GetInt("Timeunit_month");
						int record_day = PlayerPrefs.GetInt("Timeunit_day");
						int record_hour = PlayerPrefs.GetInt("Timeunit_hour");
						int record_minute = PlayerPrefs.GetInt("Timeunit_minute");
						int record_second = PlayerPrefs.GetInt("Timeunit_second");
						// A stored year of 0 means no time was ever saved: the current time is
						// stored and energy is filled to the cap.
						if (record_year==0)
						{
								LastRecordTime = DateTime.Now;
								PlayerData.Instance.Energy = MaxEnergy;
								PlayerData.Instance.Save(false);
								return lastRecordTime;
						}
						// Stored as separate fields to whole seconds, so any fraction of a second
						// is lost between sessions.
						lastRecordTime = new DateTime(record_year, record_month, record_day, record_hour, record_minute, record_second);

						return lastRecordTime;
				}
				set
				{
						lastRecordTime = value;
						PlayerPrefs.SetInt("Timeunit_year", value.Year);
						PlayerPrefs.SetInt("Timeunit_month", value.Month);
						PlayerPrefs.SetInt("Timeunit_day", value.Day);
						PlayerPrefs.SetInt("Timeunit_hour", value.Hour);
						PlayerPrefs.SetInt("Timeunit_minute", value.Minute);
						PlayerPrefs.SetInt("Timeunit_second", value.Second);
						PlayerPrefs.Save();
				}
		}

		public int MaxEnergy = 200;		// 体力上限
		public int GetOneEnergyTime = 60;    // 回复一点体力的时间

		public void Init()
		{
				// Read only for its side effect of loading or seeding lastRecordTime before the
				// first Trigger.
				var t = LastRecordTime;
				Trigger();
		}

		/// <summary>
		/// 触发，体力有人生变化的时候，都要进行计算下一次回复的时间
		/// </summary>
		public void SetNextAddTime()
		{
				if (PlayerData.Instance.Energy >= MaxEnergy)
				{
						return;
				}
				// Example: last record 10:00:00 and 60 seconds per point gives the next point at
				// 10:01:00.
				nextAddTime = lastRecordTime.AddSeconds(GetOneEnergyTime);
		}

		public void Trigger()
		{
				SetNextAddTime();
				HandleDaoJiShi();
		}
		
		/// <summary>
		/// 心跳
		/// </summary>
		public void Update()
		{
				DaoJiShiLogic();
		}

		// 计时结束
		bool daoJiShi;
		double daoJiShiTiming;

		public bool DaoJiShi => daoJiShi;
		public double DaoJiShiTiming => daoJiShiTiming;
		public void HandleDaoJiShi()
		{
				if (PlayerData.Instance.Energy >= MaxEnergy)
				{
						daoJiShi = false;
						return;
				}

				// Can be negative when the next point is already due, for example after time away;
				// the next Update then adds a point.
				daoJiShiTiming = (nextAddTime - DateTime.Now).TotalSeconds;
				daoJiShi = true;
		}
		public void DaoJiShiLogic()
		{
				if (!daoJiShi)
						return;

				// Counts down by frame time rather than rereading the clock; OnApplicationPause
				// resyncs it after a resume.
				daoJiShiTiming -= Time.deltaTime;
				if (daoJiShiTiming <= 0)
				{
						// Adds one point per tick, so time spent away is made up one point at a
						// time.
						AddEnergy(1);
						LastRecordTime = PlayerData.Instance.Energy < MaxEnergy ? lastRecordTime.AddSeconds(GetOneEnergyTime) : DateTime.Now;
						Trigger();
						Messenger.Broadcast("RefreshCurrency");
				}
		}

		/// <summary>
		/// 体力增加
		/// </summary>
		public void AddEnergy(int energy)
		{
				int energyOld = PlayerData.Instance.Energy;

				PlayerData.Instance.Energy += energy;
				PlayerData.Instance.Save(false);

				if (energyOld < MaxEnergy && PlayerData.Instance.Energy >= MaxEnergy)
				{
						LastRecordTime = DateTime.Now;
						Trigger();
				}
		}

		/// <summary>
		/// 体力消耗，返回false表示体力不足，操作无效
		/// </summary>
		public bool UseEnergy(int energy)
		{
				if (PlayerData.Instance.Energy < energy) return false;

				int energyOld = PlayerData.Instance.Energy;

				PlayerData.Instance.Energy -= energy;
				PlayerData.Instance.Save(false);

				// Refill timing restarts only when energy drops from the cap to below it;
				// otherwise the running interval continues.
				if (energyOld >= MaxEnergy && PlayerData.Instance.Energy < MaxEnergy)
				{
						LastRecordTime = DateTime.Now;
				}

				Trigger();
				Messenger.Broadcast("RefreshCurrency");
				return true;
		}

		public void OnApplicationPause(bool isPause)
		{
				if (!isPause)
				{
						Trigger();
				}
		}
}
