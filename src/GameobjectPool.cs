/*
 * Keeps inactive copies of one template object. GetObject reuses a stored copy, or clones the
 * template when none is stored, and returns it active; AddPool deactivates a copy and stores it.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameobjectPool
{
    private GameObject template;
    private Stack<GameObject> pool = new Stack<GameObject>();

    public GameobjectPool(GameObject template)
    {
        this.template = template;
    }

    public GameObject GetObject()
    {
        GameObject go = null;
        // Copies destroyed while stored compare equal to null and are skipped.
        while (go == null && pool.Count > 0)
        {
            go = pool.Pop();
        }
        if (go == null)
        {
            go = Object.Instantiate(template);
        }
        go.SetActive(true);
        return go;
    }

    public void AddPool(GameObject go)
    {
        go.SetActive(false);
        if (!pool.Contains(go))
        {
            pool.Push(go);
        }
    }
}
