/*
 * Keeps one persistent component whose per-frame Update drives Timer.UpdateAllTimer. Get finds an
 * existing instance in the scene or creates one on first use.
 */
using UnityEngine;

public class TimerDriver : MonoBehaviour
{
    private static TimerDriver _instance;
    public static TimerDriver Get
    {
        get {
            if (null == _instance)
            {
                _instance = FindObjectOfType<TimerDriver>() ?? new GameObject("TimerEntity").AddComponent<TimerDriver>();
            }
            return _instance;
        }
    }

    void Awake()
    {
        _instance = this;
        DontDestroyOnLoad(gameObject);
    }
    void Update()
    {
        Timer.UpdateAllTimer();
    }
}
