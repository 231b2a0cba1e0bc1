/*
 * Provides the base types that data modules and scene objects build on. DataModuleBase gives each
 * data module a key, its runtime type name, plus register and unregister hooks that
 * DataModuleManger calls. ItemBase and ViewBase are MonoBehaviour bases: Awake runs InitView and
 * then RegisterEvent, and OnDestroy runs CancelEvent, so subclasses pair each subscription with
 * its removal. ViewBase also binds its Canvas to the main camera. When a view opens or closes, it
 * sets its active state and clears or restores isFinger on ViewManager's map and ScienceCoin.
 * CoroutineScript hosts coroutines on its own GameObject.
 */
using System.Collections.Generic;
using UnityEngine;


public class DataItemBase
{
    protected bool isInit = true;
}

public class DataModuleBase
{
    public virtual string GetName()
    {
        // The full type name, namespace included, is the dictionary key, and it must equal
        // typeof(T).ToString() in GetDataModule<T>.
        return this.GetType().ToString();
    }
    public virtual void OnRegister()
    {

    }

    public virtual void OnUnregister()
    {

    }
}

public abstract class ItemBase:MonoBehaviour
{
    private void Awake()
    {
        this.InitView();
        this.RegisterEvent();
    }
    // Start is called before the first frame update
    void Start()
    {

    }

    /// <summary>
    /// Awake之后执行
    /// </summary>
    protected abstract void InitView();
    /// <summary>
    /// 注册事件
    /// </summary>
    protected abstract void RegisterEvent();


    /// <summary>
    /// 移除事件
    /// </summary>
    protected abstract void CancelEvent();

    protected void OnEnable()
    {
    }
    protected void OnDisable()
    {

    }
    /// <summary>
    /// 销毁时执行
    /// </summary>
    void OnDestroy()
    {
        this.CancelEvent();
    }
}

public abstract class ViewBase : MonoBehaviour
{

    public Canvas Canvas { get { return this.canvas; } }

    private Canvas canvas;
    private bool isOpen;

    private void Awake()
    {
        // Canvas setup comes first, so a subclass's InitView can already read Canvas.
        this.InitCanvas();
        this.InitView();
        this.RegisterEvent();
    }
    private void InitCanvas()
    {
        this.canvas = transform.GetComponent<Canvas>();
        this.canvas.worldCamera = Camera.main;
    }

    /// <summary>
    /// Awake之后执行
    /// </summary>
    protected abstract void InitView();
    /// <summary>
    /// 注册事件
    /// </summary>
    protected abstract void RegisterEvent();


    /// <summary>
    /// 移除事件
    /// </summary>
    protected abstract void CancelEvent();

    public virtual void OnOpen(params object[] value)
    {
        this.isOpen = true;
        // Opening any view other than a MapView sets isFinger to false on the map, if one exists.
        // The ScienceCoin check below works the same way. OnClose reverses both.
        if (!(this is MapView) && Singletons<ViewManager>.Instance.map!=null)
        {
            Singletons<ViewManager>.Instance.map.isFinger = false;
        }
        if (!(this is ScienceCoinView) && Singletons<ViewManager>.Instance.ScienceCoin != null)
        {
            Singletons<ViewManager>.Instance.ScienceCoin.isFinger = false;
        }
        this.gameObject.SetActive(true);
    }
    public virtual void OnClose()
    {
        this.isOpen = false;
        if (!(this is MapView) && Singletons<ViewManager>.Instance.map != null)
        {
            Singletons<ViewManager>.Instance.map.isFinger = true;
        }
        if (!(this is ScienceCoinView) && Singletons<ViewManager>.Instance.ScienceCoin != null)
        {
            Singletons<ViewManager>.Instance.ScienceCoin.isFinger = true;
        }
        // Every close, including the one from OnDestroy, passes true to StopShowRewardAD.
        SDKManager.Instance.StopShowRewardAD(true);
        this.gameObject.SetActive(false);
    }
    protected void OnEnable()
    {
    }
    protected void OnDisable()
    {
        

    }
    /// <summary>
    /// 销毁时执行
    /// </summary>
    void OnDestroy()
    {
        // If a view is destroyed while still open, it closes first, so the isFinger flags are
        // restored before its events are removed.
        if (this.isOpen)
        {
            this.OnClose();
        }
        this.CancelEvent();
    }

    protected void OnBtnCloseClick()
    {
        PlaySoundManager.PlayButtonSound();
        this.OnClose();
    }
}

public class CoroutineScript : MonoBehaviour
{
    public Coroutine CreateCoroutine(System.Collections.IEnumerator routine)
    {
        return this.StartCoroutine(routine);
    }
    public void DestroyCoroutine()
    {
        // Ending coroutines means destroying the whole host GameObject, and Unity stops every
        // coroutine it was running.
        GameObject.Destroy(this.gameObject);
    }
}
