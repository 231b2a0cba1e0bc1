using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Runs coroutines for code that is no MonoBehaviour: each group has its own CoroutineScript
/// object, and destroying the group stops all its coroutines.
/// </summary>
public static class CoroutineManager
{
    private static Dictionary<CoroutineManagerType, CoroutineScript> dicScript = new Dictionary<CoroutineManagerType, CoroutineScript>();

    public static Coroutine CreateCoroutine(CoroutineManagerType type, IEnumerator routine)
    {
        if (!dicScript.ContainsKey(type) || dicScript[type] == null)
        {
            GameObject scriptObject = new GameObject("CoroutineScript_" + type);
            Object.DontDestroyOnLoad(scriptObject);
            dicScript[type] = scriptObject.AddComponent<CoroutineScript>();
        }
        return dicScript[type].CreateCoroutine(routine);
    }

    public static void DestroyCoroutine(CoroutineManagerType type)
    {
        if (dicScript.ContainsKey(type) && dicScript[type] != null)
        {
            dicScript[type].DestroyCoroutine();
        }
        dicScript.Remove(type);
    }
}
