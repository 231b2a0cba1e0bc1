/*
 * Pools Unity objects by name, loading each prefab from Resources on first request as path plus
 * name. Objects move between two name-keyed lists: dicOpen holds those handed out and dicPool
 * holds idle ones. Spwan takes an idle object or instantiates a new one. Despwan puts an object
 * back, and addDisPool fills the idle list ahead of time. An idle object is either deactivated or
 * left active and parked high on the y axis under root. An object's name must stay equal to its
 * pool key for Despwan to find it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

[Serializable]
public class  GameObjectPool<T> : MonoBehaviour where T : Object {
	
	/// <summary>
	/// Parent for idle objects. It is created in Awake, so addDisPool and Despwan need Awake to
	/// have run.
	/// </summary>
	[HideInInspector]public Transform root;
	/// <summary>
	/// 是否GameObject伴随游戏并且存在.
	/// </summary>
	public bool dontDestroyOnLoad;

	/// <summary>
	/// 存储当前缓存池的Prefab
	/// </summary>
	private List<T> listPrefab = new List<T>();
	/// <summary>
	/// The prefab cache is keyed by name only, not by full path, so a second path with an already
	/// cached name reuses the first prefab.
	/// </summary>
	protected Dictionary<string, T> listPrefabName = new Dictionary<string, T>();
	/// <summary>
	/// 已经被打开的Prefab。
	/// </summary>
	public Dictionary<string, List<T>> dicOpen = new Dictionary<string, List<T>>();
	/// <summary>
	/// 缓存池中正在休眠的Prefab
	/// </summary>
	public Dictionary<string, List<T>> dicPool = new Dictionary<string, List<T>>();

    /// <summary>
    /// Offset for parking idle objects that stay active. Only DesPointY affects the position.
    /// </summary>
    float DesPointY = 0;
    float DesPointX = 0;

    protected virtual void initInfo()
	{
	}
	/// <summary>
	/// A subclass overriding Awake must call the base so root exists. initInfo runs after root is
	/// set.
	/// </summary>
	protected virtual void Awake()
	{
		GameObject poolRoot = AddChildNew(transform);
		poolRoot.name = string.Format("PoolRoot({0})", GetType().Name);
		root = poolRoot.transform;
		initInfo();
	}
	private GameObject AddChildNew(Transform parent)
	{
		GameObject go = new GameObject();
		go.transform.parent = parent;
		return go;
	}
	/// <summary>
	/// 从ObjectPool中返回一个可以使用的Prefab
	/// </summary>
	/// <param name="mName">产生的一个可被使用的物体名字</param>
	/// <param name="mParent">是否依附到某个节点下</param>
	/// <param name="mPosition">位置</param>
	/// <param name="mRotation">方向</param>
	public T Spwan(string mName, Transform mParent, Vector3 mPosition, Quaternion mRotation,string mPath)
	{
		if (!listPrefabName.ContainsKey(mName))
        {
            // The path is mPath followed directly by mName, so mPath needs its trailing slash:
            // "Prefab/Game/Effect/" + "X" gives "Prefab/Game/Effect/X".
            T prefab = Resources.Load<T>(string.Format("{0}{1}", mPath, mName));
            listPrefab.Add(prefab);
			listPrefabName.Add(mName, prefab);
		}
		T result = null;
		if (listPrefabName.ContainsKey(mName))
		{
			//如果缓存池中休眠的单位，多于0，直接取
			if (dicPool.ContainsKey(mName) && dicPool[mName].Count > 0)
			{
				// Idle objects are reused from the front of the list before any new instance is
				// made.
				result = dicPool[mName][0];
				dicPool[mName].RemoveAt(0);
			}
			else
			{
				//如果缓存池中没有休眠中的单位，实例化对象
				result = Instantiate(listPrefabName[mName]);
				// Renamed so the name equals the pool key, because Despwan looks lists up by name
				// and Unity would otherwise add "(Clone)".
				result.name = mName;
                //判断是否需要伴随游戏
                if (dontDestroyOnLoad)
				{
                    DontDestroyOnLoad(result);
                }
			}
            //如果已经打开的Disable中没有这个物体，就生成一个新的List<>在字典中
			if (!dicOpen.ContainsKey(mName))
            {
                dicOpen[mName] = new List<T>();
            }
			//将需要用到的物体加入到这个物体被打开的列表中。
            dicOpen[mName].Add(result);
			//设置父级和摆放位置和方向
			if (result is GameObject || result is Component)
			{
				GameObject go = null;
				if (result is GameObject)
				{
					go = result as GameObject;
				}
				else if (result is Component)
				{
					go = (result as Component).gameObject;
				}
				// Position and rotation are local to mParent. SetActive(true) also wakes objects
				// that were parked inactive.
				go.transform.parent = mParent;
				go.transform.localPosition = mPosition;
				go.transform.localRotation = mRotation;
                go.transform.localScale = Vector3.one;
				go.SetActive(true);
			}
		}
		else
		{
			Debug.LogError(string.Format("内存池中不存在名称为：{0}的预制体，请先添加后再获取。", mName));
		}
		return result;
	}

    /// <summary>
    /// 添加默认到池子里面
    /// </summary>
    public void AddDisPools(string mName, string mPath, int num)
    {
        for (int i = 0; i < num; i++)
        {
            addDisPool(mName, mPath, true);
        }
    }
    /// <summary>
    /// 直接添加在缓存池里面
    /// </summary>
    public T addDisPool(string mName, string mPath, bool useActive = false, T mObject = default(T))
	{
		if (!listPrefabName.ContainsKey(mName))
		{
            T prefab = Resources.Load<T>(string.Format("{0}{1}", mPath, mName));
            listPrefab.Add(prefab);
            listPrefabName.Add(mName, prefab);
		}
		T result = null;
		if (listPrefabName.ContainsKey(mName))
		{
			// A supplied mObject is pooled as it is instead of a fresh instance.
			if (mObject == null)
			{
				result = Instantiate(listPrefabName[mName]);
			}
			else
			{
				result = mObject;
			}
			result.name = mName;
			//缓存起来。
			if (!dicPool.ContainsKey(mName))
			{
				dicPool[mName] = new List<T>();
			}
			dicPool[mName].Add(result);

            if (result is GameObject || result is Component)
            {
                GameObject go = null;
                if (result is GameObject)
                {
                    go = result as GameObject;
                }
                else if (result is Component)
                {
                    go = (result as Component).gameObject;
                }
                go.transform.parent = root;
                // With useActive the object is deactivated. Otherwise it stays active and is moved
                // far up the y axis.
                if (useActive)
                {
                    go.SetActive(false);
                }
                else
                {
                    // Each park adds 100, so y goes 10100, 10200 and so on. The 10,000th park
                    // reaches 1,000,000, which is not above the limit; the next one wraps back to
                    // y = 10000.
                    DesPointY += 100;
                    DesPointX += 100;
                    if (DesPointY > 1000000f)
                    {
                        DesPointY = 0;
                    }
                    if (DesPointX > 1000000f)
                    {
                        DesPointX = 0;
                    }
                    go.transform.position = new Vector3(0, 10000+  DesPointY, 0);
                }
                    
            }

        }
		else
		{
			Debug.LogError(string.Format("内存池中不存在名称为：{0}的预制体，请先添加后再获取。", mName));
		}
		return result;
	}
	/// <summary>
	/// 将一个物体返回缓存池
	/// </summary>
    /// <param name="mObj">被返还的物体</param>
	public void Despwan(T mObj,bool useActive = false)
	{
		if (mObj == null)
		{
			return;
		}
		// An object is returned only when dicOpen lists it under its current name. A renamed or
		// unknown object is left untouched.
		string mName = mObj.name;
		if (dicOpen.ContainsKey(mName))
		{
			//If this object has been opened by ObjectPool.
            //确认这个物体已经在开启Prefab的集合里面时
            if (dicOpen[mName].Contains(mObj))
            {

                //将此物体从打开的Prefab中移出来
                dicOpen[mName].Remove(mObj);

                //为这个物体保存一个集合
                if (!dicPool.ContainsKey(mName))
                {
                    dicPool[mName] = new List<T>();
                }
                dicPool[mName].Add(mObj);

                //设置父级和摆放位置和方向

                if (mObj is GameObject || mObj is Component)
                {
                    GameObject go = null;
                    if (mObj is GameObject)
                    {
                        go = mObj as GameObject;
                    }
                    else if (mObj is Component)
                    {
                        go = (mObj as Component).gameObject;
                    }
                    // With useActive, the object is deactivated before being reparented. Otherwise
                    // it keeps running and is parked at the next offset.
                    if (useActive)
                    {
                        go.SetActive(false);
                    }
                    go.transform.parent = root;

                    if(!useActive)
                    {
                        DesPointY += 100;
                        DesPointX += 100;
                        if (DesPointY > 1000000f)
                        {
                            DesPointY = 0;
                        }
                        if (DesPointX > 1000000f)
                        {
                            DesPointX = 0;
                        }
                        go.transform.position = new Vector3(0, 10000 + DesPointY, 0);
                    } 
                }
            }
		}
    }
/// <summary>
/// Clear 清空OB对象池中的
/// </summary>
    public void Clear()
    {
        //清理场景中还在使用的
        ClearDic(dicOpen);
        //清空已经在休眠的单位
        ClearDic(dicPool);
    }
    /// <summary>
    /// Destroys both open and idle objects (a pooled component with its GameObject); the prefab
    /// cache stays, so later spawns can instantiate again.
    /// </summary>
    protected void ClearDic(Dictionary<string, List<T>> mDic)
    {
        foreach (var item in mDic.Values)
        {
            for (int i = 0; i < item.Count; i++)
            {
                // The null check also skips objects already destroyed elsewhere, because Unity
                // treats those as null.
                if (item[i] != null)
                {
                    Destroy(item[i] is Component ? (item[i] as Component).gameObject : (Object)item[i]);
                }
            }
            item.Clear();
        }
        mDic.Clear();
    }
}
