/*
 * Gives each config table type one lazily created instance that reads a JSON array from a
 * Resources text asset into refList. Init loads the asset, Load turns it into rows and calls
 * OnLoaded, and InitLogout empties the rows again. The static field belongs to each closed generic
 * type, so every T1/T2 pair keeps its own instance.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public abstract class BaseRefDataSingleton<T1, T2> : RefBase
{
    private static T1 instance = default(T1);

    private bool isLoaded = false;

    protected abstract string AssetPath
    {
        get;
    }

    public static T1 Instance
    {
        get
        {
            // Created on first access with T1's parameterless constructor, so T1 needs one.
            if (BaseRefDataSingleton<T1, T2>.instance == null)
            {
                BaseRefDataSingleton<T1, T2>.instance = Activator.CreateInstance<T1>();
            }
            return BaseRefDataSingleton<T1, T2>.instance;
        }
    }

    public override bool IsLoaded
    {
        get
        {
            return this.isLoaded;
        }
    }

    public List<T2> refList = new List<T2>();

    public override void Init()
    {
        // Looks the asset up under a RefData folder in Resources, using the subclass's AssetPath.
        TextAsset textAsset = Resources.Load("RefData/" + this.AssetPath, typeof(TextAsset)) as TextAsset;
        if (textAsset == null || textAsset.text.Equals(""))
        {
            DebugGame.Log("this json data is null!file :" + this.AssetPath, DebugColor.Red);
            this.isLoaded = true;
            return;
        }
        string jsonString = textAsset.text;
        if (jsonString.Length > 0)
        {
            try
            {
                this.Load(jsonString);
            }
            catch (Exception ex)
            {
                DebugGame.LogError(string.Concat(new string[]
                {
                    "加载",
                    this.AssetPath,
                    "异常：",
                    ex.ToString()
                }));
                DebugGame.LogError("_jsonData=" + jsonString);
            }
        }
        else
        {
            DebugGame.Log("this json length is 0!!!", DebugColor.Red);
            this.isLoaded = true;
            return;
        }
        // IsLoaded turns true on every path, including a missing asset or a parse exception, so it
        // means the attempt finished, not that rows exist.
        this.isLoaded = true;
    }

    protected virtual void Load(string dt)
    {
        T2[] jsonArray = JsonHelper.getJsonArray<T2>(dt, true);
        this.refList = jsonArray != null ? new List<T2>(jsonArray) : new List<T2>();
        // OnLoaded runs only once a parsed array is in refList.
        if (jsonArray != null)
        {
            this.OnLoaded();
        }
    }

    protected virtual void OnLoaded()
    {
    }

    /// <summary>
    /// Replaces refList with the items of an object array, casting each to T2; any other argument
    /// leaves the list unchanged.
    /// </summary>
    protected virtual void LoadByArray(object array)
    {
        if (array is object[])
        {
            this.refList.Clear();
            foreach (T2 t in (array as object[]))
            {
                this.refList.Add(t);
            }
        }
    }

    public virtual void InitLogout()
    {
        this.refList.Clear();
    }
}
