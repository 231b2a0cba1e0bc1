/*
 * Counts whole seconds on an object that survives scene loads. After each second it raises the
 * "GameTimer" event through EventDispatcher with the running total.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameTimer : MonoBehaviour
{
    private int gameTime;
    void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }
    public void StartGameTimer()
    {
        // Each call starts another coroutine on the same counter, so calling this twice makes the
        // count rise by two every second.
        StartCoroutine(OnGameTimer());
    }
    private IEnumerator OnGameTimer()
    {
        while (true)
        {
            yield return new WaitForSeconds(1);
            gameTime ++;
            EventDispatcher.Instance.InvokeTrigger("GameTimer", gameTime);
        }
    }
}
