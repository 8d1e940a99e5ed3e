using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;


/// <summary>
/// Object pool keyed by name. Preloaded fx use the prefab name; GetGO uses "PoolType_name", for
/// example "Prefab_Hit".
/// </summary>
public class GamePool : MonoBehaviour
{
    public static GamePool Ins;

    Dictionary<string, Queue<Transform>> _pools;
    public Transform PoolObjStay;//池对象预约处

    int _allObjCount;//总数

    public float LoadSpeed = 0.1f;

    [HideInInspector]
    public float LoadPercent;
    public bool LoadFinish;

    List<GameObject> _runningFxs = new List<GameObject>();



    public System.Action OnSoundLoaded;
    void Awake()
    {
        if (Ins == null)
        {
            Ins = this;
            // Every scene load sends all running objects back to the pool.
            SceneManager.sceneLoaded += LoadCallBack;
        }
        // Runs for every instance, including duplicates that did not become Ins.
        StartCoroutine(LoadRes());
    }
    void Start()
    {

    }
    IEnumerator LoadRes()
    {
        LoadFinish = false;
        _pools = new Dictionary<string, Queue<Transform>>();
        int tempCount = 0;
        //大厅特效
        ResourceRequest resouceRequest = Resources.LoadAsync<MyFxPath>("SOData/MyFxPathSO");

        yield return resouceRequest;
        MyFxPath paths = resouceRequest.asset as MyFxPath;


        // Sounds are only loaded here, not kept in the pool.
        foreach (var item in paths.SoundPaths)
        {
            ResourceRequest soundReuest = Resources.LoadAsync<AudioClip>(item);
            yield return soundReuest;
        }
        if (OnSoundLoaded != null)
        {
            OnSoundLoaded();
        }
        _allObjCount = paths.FxPaths.Count;


        for (int i = 0; i < _allObjCount; i++)
        {

            ResourceRequest fxRequest = Resources.LoadAsync<GameObject>(paths.FxPaths[i]);
            yield return fxRequest;
            if (fxRequest.asset == null)
            {
                continue;
            }

            GameObject go = fxRequest.asset as GameObject;

            // Preloaded fx are keyed by their bare prefab name, while GetGO looks up
            // "PoolType_name", so these keys differ from GetGO's keys.
            if (!_pools.ContainsKey(go.name))
            {
                _pools.Add(go.name, new Queue<Transform>());
            }

            GameObject fxGo = GameObject.Instantiate(go);
            _pools[go.name].Enqueue(fxGo.transform);
            fxGo.transform.SetParent(PoolObjStay);
            fxGo.name = go.name;
            fxGo.SetActive(false);
            // Failed loads are skipped without counting, so LoadPercent can end below 1.
            LoadPercent = (++tempCount) / (float)_allObjCount;
        }
        LoadFinish = true;
    }

    /// <summary>
    /// Returns null for an empty name, before loading finishes, or when the resource is missing.
    /// Every returned object is tracked as running.
    /// </summary>
    public GameObject GetGO(string name, bool active = true, PoolType poolType = PoolType.Prefab)
    {
        if (string.IsNullOrEmpty(name) || _pools == null)
        {
            return null;
        }
        GameObject fxGo = null;
        var modelName = poolType + "_" + name;
        if (_pools.ContainsKey(modelName) && _pools[modelName].Count > 0)
        {
            Transform temp = _pools[modelName].Dequeue();
            if (temp != null)
            {
                fxGo = temp.gameObject;
            }
        }
        // Falls back to a synchronous load from the type's folder when the pool is empty.
        if (fxGo == null)
        {
            string itemTypeUrl = "";
            switch (poolType)
            {
                case PoolType.Audio:
                    itemTypeUrl = "Audio/";
                    break;
                case PoolType.Prefab:
                    itemTypeUrl = "Prefab/";
                    break;
                case PoolType.Model:
                    itemTypeUrl = "Model_L/";
                    break;
                case PoolType.UIModel:
                    itemTypeUrl = "UIModel/";
                    break;
            }


            GameObject loadGo = Resources.Load(itemTypeUrl + name) as GameObject;
            if (loadGo == null)
            {
                Debug.LogError("缺乏资源" + name);

                return null;
            }
            fxGo = GameObject.Instantiate(loadGo, Vector3.zero, Quaternion.identity);
            // The instance is named with the pool key so RecycleRunningFxs can recycle it by
            // go.name.
            fxGo.name = modelName;
        }

        if (!_runningFxs.Contains(fxGo))
        {
            _runningFxs.Add(fxGo);
        }
        fxGo.SetActive(active);

        return fxGo;
    }

    public void RecycleGO(string name, Transform trans, bool donotSetPos = false)
    {
        if (trans != null)
        {
            // SkillCollider is removed so a reused object carries no skill hits.
            SkillCollider sc = trans.GetComponent<SkillCollider>();
            if (sc != null)
            {
                Destroy(sc);
            }

            trans.localScale = Vector3.one;
            trans.SetParent(PoolObjStay);
            trans.gameObject.SetActive(false);
            if (!donotSetPos)
            {
                trans.position = Vector3.zero;
            }
            if (_pools.ContainsKey(name))
            {
                // An object already in the queue is not added twice.
                if (!_pools[name].Contains(trans))
                {
                    _pools[name].Enqueue(trans);
                }
            }
            else
            {
                _pools.Add(name, new Queue<Transform>());
                _pools[name].Enqueue(trans);
            }

        }
        if (trans != null && _runningFxs.Contains(trans.gameObject))
        {
            _runningFxs.Remove(trans.gameObject);
        }
    }



    public void RecycleRunningFxs()
    {
        // Each pass removes index 0 either by recycling or by dropping a destroyed entry, so the
        // loop ends.
        while (_runningFxs.Count > 0)
        {
            GameObject go = _runningFxs[0];
            if (go != null)
            {
                RecycleGO(go.name, go.transform);
            }
            else
            {
                _runningFxs.RemoveAt(0);
            }
        }

    }

    /// <summary>
    /// 除了预设里的对象池，还有场景所需特效
    /// </summary>
    public void DestroyAll()
    {
        //回收场景特效
        RecycleRunningFxs();
        foreach (var pool in _pools)
        {
            while (pool.Value.Count > 0)
            {
                Transform tempTransform = pool.Value.Dequeue();
                if (tempTransform != null)
                {
                    Destroy(tempTransform.gameObject);
                }
            }
        }
        _pools.Clear();
        _runningFxs.Clear();

    }


    private void LoadCallBack(Scene scene, LoadSceneMode sceneType){
        RecycleRunningFxs();
    }

    /// <summary>
    /// 池对象类型
    /// </summary>
    public enum PoolType
    {
        Prefab,
        Audio,
        Model,
        UIModel
    }

}
