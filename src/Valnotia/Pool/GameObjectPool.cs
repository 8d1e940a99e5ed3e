/*
 * Keeps inactive scene objects in lists keyed by name. Spawn reuses and reactivates the last
 * stored object for that name, or instantiates a new one from the asset Loader.Get returns.
 * UnSpawn stores an object and deactivates it, and OnShutdown destroys everything still stored.
 */
namespace Valnotia.Pool
{
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    public class GameObjectPool
    {
        protected Dictionary<string, List<GameObject>> lst = new Dictionary<string, List<GameObject>>();
        public GameObject Spawn(string name)
        {
            GameObject _curGO = null;
            if (!lst.ContainsKey(name))
            {
                lst.Add(name, new List<GameObject>());
            }
            // An empty list means a new instance. It is returned without a call to SetActive, so
            // it keeps the loaded asset's active state.
            if (lst[name].Count <= 0)
            {
                GameObject _temp = Create(name);
                if (_temp == null)
                {
                    Debug.LogError("对象池里无法创建此物 : " + name);
                    return null;
                }
                _curGO = _temp;
                return _curGO;
            }
            _curGO = lst[name][lst[name].Count - 1];
            // A stored entry that compares equal to null, such as an object destroyed while
            // pooled, is dropped and replaced with a new instance.
            if (_curGO == null)
            {
                lst[name].RemoveAt(lst[name].Count - 1);
                _curGO = Create(name);
                return _curGO;
            }
            lst[name].RemoveAt(lst[name].Count - 1);
            _curGO.gameObject.SetActive(true);
            return _curGO;
        }

        public void UnSpawn(string name, GameObject obj, bool isResetParent = false)
        {
            if (obj == null)
            {
                Debug.LogError("null无法回收! : " + name);
                return;
            }
            if (!lst.ContainsKey(name))
            {
                lst.Add(name, new List<GameObject>());
            }
            // An object already in the list is not added twice, but it is still deactivated.
            if (!lst[name].Contains(obj))
            {
                lst[name].Add(obj);
            }
            if (isResetParent)
            {
                obj.transform.SetParent(null);
            }

            obj.gameObject.SetActive(false);
        }

        private GameObject Create(string name)
        {
            GameObject _obj = null;
            GameObject _temp = Loader.Get<GameObject>(name);

            if (_temp != null)
            {
                _obj = GameObject.Instantiate(_temp) as GameObject;
            }
            // Returns null when Loader.Get finds nothing, which Spawn reports as an error.
            return _obj;
        }

        /// <summary>
        /// Only stored objects are destroyed. Objects currently spawned are not tracked and stay in
        /// the scene.
        /// </summary>
        public void OnShutdown()
        {
            foreach (var item in lst)
            {
                for (int i = 0; i < item.Value.Count; i++)
                {
                    if (item.Value[i].gameObject != null)
                    {
                        GameObject.Destroy(item.Value[i].gameObject);
                    }
                }
            }
            lst.Clear();
        }
    }
}
