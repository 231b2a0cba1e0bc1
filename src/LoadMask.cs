/*
 * Draws a full-screen black mask that fades in, runs a callback at full opacity, then fades out
 * and deactivates itself. Load creates one shared instance under the UI root on first use and
 * reuses it later. A Load during a fade restarts from transparent and replaces any pending
 * callback.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 过渡视图
/// </summary>
public class LoadMask : MonoBehaviour
{
    public static LoadMask instance;
    /// <summary>
    /// 背景赋值
    /// </summary>
    private Image picMask;
    /// <summary>
    /// 回调
    /// </summary>
    private Action callBack;

    private bool isPlay;
    private bool isAdd;
    /// <summary>
    /// 变化值
    /// </summary>
    private float alpha = 1;
    public float addTime = 0.5f;
    public float reduceTime = 0.3f;
    public static void Load(Action callBack)
    {
        if (instance == null)
        {
            instance = Instantiate(ResourceManager.LoadView<LoadMask>("LoadMask"));
            instance.transform.SetParent(Singletons<ViewManager>.Instance.UIRoot);
            instance.transform.localPosition = Vector3.zero;
            instance.transform.localScale = Vector3.one;
        }
        instance.gameObject.SetActive(true);
        instance.Play(callBack);
    }
    private void Awake()
    {
    }

    /// <summary>
    /// The Image is looked up on the first Play only. Moving to the last sibling draws the mask
    /// above the other views under the UI root.
    /// </summary>
    private void Play(Action callBack)
    {
        if (picMask == null)
        {
            picMask = transform.GetComponentInChildren<Image>();
        }
        transform.SetAsLastSibling();
        this.callBack = callBack;
        picMask.color = new Color(0, 0, 0, 0f);
        alpha = 0;
        isPlay = true;
        isAdd = true;
    }

    private void Update()
    {
        if (isPlay)
        {
            float tweenTime = 0;
            float tweenSpeed = 0;
            if (isAdd)
            {
                // The alpha step per frame is deltaTime divided by the duration: addTime 0.5 at a
                // deltaTime of 0.02 adds 0.04, about 25 frames to opaque.
                tweenTime = addTime / Time.deltaTime;
                tweenSpeed = 1f / tweenTime;
                alpha += tweenSpeed;
                if (alpha >= 1)
                {
                    alpha = 1;
                    isAdd = false;
                    // The callback fires only once, at full opacity, before the fade-out starts.
                    // It is cleared before it runs, so it may start another fade.
                    OnTweenFinish();
                }
            }
            else
            {
                tweenTime = reduceTime / Time.deltaTime;
                tweenSpeed = 1f / tweenTime;
                alpha -= tweenSpeed;
                if (alpha <= 0)
                {
                    alpha = 0;
                    isPlay = false;
                    gameObject.SetActive(false);
                }
            }
            picMask.color = new Color(0, 0, 0, alpha);
        }
    }

    private void OnTweenFinish()
    {
        if (callBack != null)
        {
            Action action = callBack;
            callBack = null;
            action();
        }
    }
}
