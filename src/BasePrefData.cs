/*
 * Keeps one instance per data type in PlayerPrefs as JSON under the type's name, loads it on first
 * access and writes it back on Save. T is expected to derive from BasePrefData<T>, because the
 * loaded object is cast to it to run OnLoad.
 */
using UnityEngine;

public abstract class BasePrefData<T>
{
    protected static string Key { get; private set; }

    protected static T instance;



    public static T Instance
    {
        get
        {
            if (string.IsNullOrEmpty(BasePrefData<T>.Key))
            {
                BasePrefData<T>.Key = typeof(T).Name;
            }
            if (instance == null)
            {
                if (BasePrefData<T>.Key == "ChaptersMapData")
                {
                        third = true;//地图数据需要json解析
                }
                else
                {
                    third = false;
                }
                // A missing key reads as "{}", which gives an object with default fields.
                BasePrefData<T>.instance = JsonHelper.FromJson<T>(PlayerPrefs.GetString(BasePrefData<T>.Key, "{}"), third);
                (instance as BasePrefData<T>).OnLoad();
            }
            return BasePrefData<T>.instance;
        }
        protected set
        {
            instance = value;
        }
    }

    public static bool third = true;

    public virtual void Save(bool third = false)
    {
        string val = JsonHelper.ToJson(BasePrefData<T>.instance, third);
        PlayerPrefs.SetString(BasePrefData<T>.Key, val);
    }

    protected virtual void OnLoad()
    {
    }

    public void Clear()
    {
        PlayerPrefs.DeleteKey(BasePrefData<T>.Key);
        // Resets to an empty object without calling OnLoad.
        BasePrefData<T>.instance = JsonHelper.FromJson<T>("{}");
    }
}
