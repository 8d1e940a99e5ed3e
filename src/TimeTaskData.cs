using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

public class TimeTaskData : BasePrefData<TimeTaskData>
{
    [Serializable]
    public class Info
    {
        public int  Id;
        public long Time;
        public int  Number;
        public bool Cooling;
        public bool Limit;

        /// <summary>
        /// Fills Id, Number and Limit from the task row; Time and Cooling are left at their
        /// defaults.
        /// </summary>
        public Info(TaskData data)
        {
            ParseData(data);
        }

        public void ParseData(TaskData data)
        {
            Id = data.Id;
            if (!string.IsNullOrEmpty(data.Condition))
            {
                // A non-empty Condition must be a plain integer, or int.Parse throws and the Info
                // is never built.
                Number = int.Parse(data.Condition);
            }
            else
            {
                Number = 0;
            }

            // Limit is true only for a positive Number; an empty Condition, zero or a negative
            // value all mean no limit.
            if (Number > 0)
            {
                Limit = true;
            }
            else
            {
                Limit = false;
            }
        }

        /// <summary>
        /// True only for a limited task whose Number is 1 to 5; unlimited tasks and Number above 5
        /// return false.
        /// </summary>
        public bool CheckCooling()
        {
            if (Number > 5 || !Limit)
            {
                return false;
            }

            return true;
        }
    }

    public List<Info> Data = new List<Info>();

    /// <summary>
    /// Linear scan returning the first match, so a duplicate Id after it is never returned; null
    /// when none matches.
    /// </summary>
    public Info Get(int Id)
    {
        foreach (var info in Data)
        {
            if (info.Id == Id)
            {
                return info;
            }
        }

        return null;
    }

    public void Add(Info info)
    {
        Data.Add(info);
    }
}
