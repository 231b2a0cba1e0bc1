/*
 * Manages UI views, each keyed by its type's full name and created once from the matching prefab
 * under "Prefab/Game/UI/View/", then reused. Opening a view puts its canvas 50 above the highest
 * open order, with MoneyAnimationView fixed at 9999 and left out of that maximum. Closing resets
 * the order to baseOrder. ClearView destroys every cached view.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// UI界面管理器
/// </summary>
public class ViewManager:Singletons<ViewManager>
{
    private Transform uiRoot;

    public Transform UIRoot
    {
        get { return uiRoot; }
    }

    /// <summary>
    /// Must be set before the first OpenView or ShowLoading, or new views get a null parent.
    /// </summary>
    public void SetRoot(Transform root)
    {
        uiRoot = root;
    }
    //界面列表
    private List<ViewBase> listView = new List<ViewBase>();
    private Dictionary<string, ViewBase> dicView = new Dictionary<string, ViewBase>();
    public Gesture map;
    public Gesture ScienceCoin;
    public int baseOrder;
    public T OpenView<T>(params object[] values) where T : ViewBase
    {
        // Because the key and prefab name are the full type name, a view class inside a namespace
        // needs a prefab named with that namespace.
        string viewName = typeof(T).ToString();   
        T openView = null;
        if (dicView.ContainsKey(viewName))
        {
            openView = (T)dicView[viewName];
        }
        else
        {
            openView = ResourceManager.LoadView<T>(viewName);
            openView = Object.Instantiate(openView);
            openView.transform.parent = UIRoot;
            openView.transform.localPosition = Vector3.zero;
            openView.transform.localScale = Vector3.one;
            
            dicView[viewName] = openView;
            listView.Add(openView);
        }
        if (openView.Canvas != null)
        {
            if (openView is MoneyAnimationView)
            {
                openView.Canvas.sortingOrder = 9999;
            }
            else
            {
                // Example: with baseOrder 0 and view A at 50, opening B gives B 100. Opening A
                // again gives A 150, so reopening always brings a view to the top.
                openView.Canvas.sortingOrder = GetMaxOrder() + 50;
            }
        }
        openView.OnOpen(values);
        return openView;
    }
    public void CloseView<T>() where T : ViewBase
    {
        string viewName = typeof(T).ToString();
        if (dicView.ContainsKey(viewName))
        {
            dicView[viewName].OnClose();
            // Resetting to baseOrder takes a closed view out of the maximum used by the next open.
            dicView[viewName].Canvas.sortingOrder = baseOrder;

        }
    }
    public T GetView<T>() where T : ViewBase
    {
        string viewName = typeof(T).ToString();
        if (dicView.ContainsKey(viewName))
        {
            return (T)dicView[viewName];
           
        }
        return null;
    }

    private int GetMaxOrder()
    {
        int order = baseOrder;
        for (int i = 0; i < listView.Count; i++)
        {
            bool isMoneyAnimation = listView[i] is MoneyAnimationView;
            if (listView[i].Canvas != null && !isMoneyAnimation)
            {
                if (listView[i].Canvas.sortingOrder> order)
                {
                    order = listView[i].Canvas.sortingOrder;
                }
            }
        }
        return order;
    }
    /// <summary>
    /// 清空界面
    /// </summary>
    public void ClearView()
    {
        for (int i = 0; i < listView.Count; i++)
        {
            Object.Destroy(listView[i].gameObject);
        }
        listView.Clear();
        dicView.Clear();
    }

    /// <summary>
    /// This object is not in listView, so ClearView leaves it in place.
    /// </summary>
    private GameObject loadingView;
    //显示进度条
    public void ShowLoading(bool isShow)
    {
        if (loadingView == null)
        {
            loadingView = GameObject.Instantiate(ResourceManager.LoadView<GameObject>("Loading"));
            loadingView.transform.parent = uiRoot;
            loadingView.transform.localScale= Vector3.one;
            loadingView.transform.localPosition = Vector3.zero;
        }
        loadingView.gameObject.SetActive(isShow);
    }
}
