/*
 * Survives scene loads and forwards Unity's application pause and quit callbacks as trigger
 * events, with pause carrying its bool.
 */
using UnityEngine;

public class Game : MonoBehaviour
{
    void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }

    void OnApplicationPause(bool pause)
    {
        EventDispatcher.Instance.InvokeTrigger(EventNameList.OnApplicationPause, pause);
    }

    void OnApplicationQuit()
    {
        EventDispatcher.Instance.InvokeTrigger(EventNameList.OnApplicationQuit, null);
    }
}
