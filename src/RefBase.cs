/*
 * Common contract for config tables: Init loads data, and IsLoaded reports completion.
 */
using UnityEngine;

public abstract class RefBase
{
    public abstract void Init();

    public abstract bool IsLoaded
    {
        get;
    }
}
