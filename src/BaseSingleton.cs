using UnityEngine;
using System;



public class BaseSingleton<T>
{
    private static T ins;
    public static T Ins
    {
        get
        {
            if (ins == null)
            {
                // T must have a public parameterless constructor. For value types, ins is never
                // null, so this line never runs.
                ins = Activator.CreateInstance<T>();
            }
            return ins;
        }
    }
}
