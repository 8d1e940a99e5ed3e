using UnityEngine;
using Newtonsoft.Json;
public class JsonHelper
{
    protected static string jsonBuilder;

    /// <summary>
    /// JsonUtility cannot parse a top-level array, so the text is wrapped as {"array": ...} to
    /// match Wrapper. Pass false when the text is already wrapped.
    /// </summary>
    public static T[] getJsonArray<T>(string json, bool needAddHead = true)
    {
        if (needAddHead)
        {
            jsonBuilder = "{ \"array\": " + json + "}";
        }
        else
        {
            jsonBuilder = json;
        }
        Wrapper<T> wrapper = JsonUtility.FromJson<Wrapper<T>>(jsonBuilder);
        return wrapper.array;
    }

    /// <summary>
    /// third selects Newtonsoft.Json, which handles dictionaries and properties that JsonUtility
    /// ignores.
    /// </summary>
    public static T FromJson<T>(string json, bool third = false)
    {
        if (third)
        {
            return JsonConvert.DeserializeObject<T>(json);
        }
        else
        {
            return JsonUtility.FromJson<T>(json);
        }
    }

    public static string ToJson(object obj, bool third = false)
    {
        if (third)
        {
            var settings = new JsonSerializerSettings()
            {
                NullValueHandling = NullValueHandling.Ignore
            };
            return JsonConvert.SerializeObject(obj, Formatting.Indented, settings);
        }
        else
        {
            return JsonUtility.ToJson(obj);
        }
    }

    /// <summary>
    /// Deep copy by round-tripping through JsonUtility, so only fields JsonUtility serializes
    /// survive.
    /// </summary>
    public static T Clone<T>(T obj)
    {
        string json = ToJson(obj);
        return FromJson<T>(json);
    }

    [System.Serializable]
    private class Wrapper<T>
    {
        public T[] array;
    }
}
