/*
 * Reads and writes one PlayerPrefs key as a string, int, float or bool, and stores bools as ints.
 */
using System;
using UnityEngine;

public class PrefValue<T>
{
    protected string Key;
    public PrefValue(string key)
    {
        Key = key;
    }
    public T Value
    {
        get
        {
            if (typeof(T).Equals(typeof(string)))
                return (T)Convert.ChangeType(PlayerPrefs.GetString(Key), typeof(T));
            if (typeof(T).Equals(typeof(int)))
                return (T)Convert.ChangeType(PlayerPrefs.GetInt(Key), typeof(T));
            if (typeof(T).Equals(typeof(float)))
                return (T)Convert.ChangeType(PlayerPrefs.GetFloat(Key), typeof(T));
            // A bool reads as true for any nonzero int. A missing key reads 0, so the bool is
            // false.
            if (typeof(T).Equals(typeof(bool)))
                return (T)Convert.ChangeType(PlayerPrefs.GetInt(Key), typeof(T));
            // Other types are never stored and always read as their default.
            return default(T);
        }
        set
        {
            // Setting true writes 1; a null string or an unsupported type writes nothing.
            if (value is int)
                PlayerPrefs.SetInt(Key, Convert.ToInt32(value));
            else if (value is float)
                PlayerPrefs.SetFloat(Key, Convert.ToSingle(value));
            else if (value is bool)
                PlayerPrefs.SetInt(Key, Convert.ToInt32(value));
            else if (value is string)
                PlayerPrefs.SetString(Key, Convert.ToString(value));
        }
    }
}
