/*
 * Pools Transforms for effects and UI items, loading prefabs from two fixed Resources folders,
 * with an optional timed return. DoSpawn records each auto-return coroutine per Transform, and
 * DoDeSpawn stops and forgets it, so an early return leaves no timer that could later despawn the
 * object after it has been reused.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
[Serializable]
public class PoolPrefab : GameObjectPool<Transform>{
    /// <summary>
    /// The auto-despawn timer of each object out of the pool, stopped when it comes back early.
    /// </summary>
    private Dictionary<Transform, Coroutine> despawnTimers = new Dictionary<Transform, Coroutine>();

    void Start () {
        
    }


    /// <summary>
    /// 产生一个特效
    /// </summary>
    /// <param name="spawnName">特效名称</param>
    /// <param name="mParent">父物体</param>
    /// <param name="mAutoDestroyTime">播放结束后自动消掉</param>
    public Transform DoSpawnEffect(string spawnName, Transform mParent, Vector3 pos, float mAutoDestroyTime = 0)
    {
        return DoSpawn<Transform>(spawnName,mParent,"Prefab/Game/Effect/", pos, mAutoDestroyTime);
    }
    /// <summary>
    /// 直接产生一个物品
    /// </summary>
    public T DoSpawnItem<T>(string spawnName, Transform mParent, Vector3 pos, float mAutoDestroyTime = 0)
    {
        return DoSpawn<T>(spawnName, mParent, "Prefab/Game/UI/Item/", pos, mAutoDestroyTime);
    }

    private T DoSpawn<T>(string spawnName, Transform mParent, string path, Vector3 pos, float mAutoDestroyTime = 0)
    {
        Transform s_Item = Spwan(spawnName, mParent, pos, Quaternion.identity, path);
        // A time of 0 means the object stays out until DoDeSpawn is called.
        if (mAutoDestroyTime != 0)
        {
            despawnTimers[s_Item] = StartCoroutine(YieldDestory(s_Item, mAutoDestroyTime));
        }
        // With T as Transform, GetComponent returns the spawned Transform itself.
        return s_Item.GetComponent<T>();
    }

    IEnumerator YieldDestory(Transform mObj, float mTime)
    {
        yield return new WaitForSeconds(mTime);
        // Goes through DoDeSpawn so this finished timer's entry is removed.
        DoDeSpawn(mObj);
    }


    /// <summary>
    /// 播放完毕销毁方法
    /// </summary>
    /// <param name="trans">子节点下的对象</param>
    public void DoDeSpawn(Transform trans)
    {
        Coroutine timer;
        if (despawnTimers.TryGetValue(trans, out timer))
        {
            StopCoroutine(timer);
            despawnTimers.Remove(trans);
        }
        Despwan(trans, true);
    }


}
