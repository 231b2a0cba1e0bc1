/*
 * Repeats LevelUpView.OnLevelUp while the pointer is held down: the first call comes after 0.5 s,
 * then one every 0.1 s, so a 1 s hold gives about six calls; releasing stops the coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class PressLevelUp : MonoBehaviour, IPointerUpHandler, IPointerDownHandler
{
    private bool isDown;

    public void OnPointerDown(PointerEventData eventData)
    {
        isDown = true;
        StartCoroutine(YieldPress());
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        isDown = false;
        StopAllCoroutines();
    }

    IEnumerator YieldPress()
    {
        yield return new WaitForSeconds(0.5f);
        while (isDown)
        {
            Singletons<ViewManager>.Instance.GetView<LevelUpView>().OnLevelUp();
            yield return new WaitForSeconds(0.1f);
        }
    }
}
