/*
 * Caches assets loaded from Resources in a static dictionary keyed by path. Load fetches
 * synchronously. LoadAsync runs a coroutine through CoroutineManager and reports through a
 * callback. The helper methods build folder paths from fixed prefixes and the current or a given
 * mainland and mine ID, then go through Load, so every asset they return is cached.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class ResourceManager
{
    /// <summary>
    /// 版本类型(默认为debug)
    /// </summary>
    public static VersionType m_versionType = VersionType.DEBUG;

    /// <summary>
    /// 资源数据
    /// </summary>
    private static Dictionary<string, Object> m_resourcesDatas = new Dictionary<string, Object>();
    /// <summary>
    /// 加载resources路径指定资源(Ienumerator倒计时的协程资源获取，记的缓存下来后面创建需要用到)
    /// </summary>
    /// <param name="path">加载的路径</param>
    public static T Load<T>(string path) where T : Object
    {
        // A path cached as null, as when Resources.Load found nothing, is retried on the next
        // call.
        if (!m_resourcesDatas.ContainsKey(path))
        {
            m_resourcesDatas.Add(path, Resources.Load<T>(path));
        }
        else if (m_resourcesDatas[path] == null)
        {
            m_resourcesDatas[path] = Resources.Load<T>(path);
        }
        // The cache ignores T, so Load<GameObject>("X") followed by Load<Sprite>("X") returns
        // null, because the cached GameObject fails the as cast.
        return m_resourcesDatas[path] as T;
    }
    /// <summary>
    /// 异步加载
    /// </summary>
    /// <param name="path">路径</param>
    /// <param name="finished">回掉函数</param>
    public static void LoadAsync<T>(string path, ResourcesFinished finished) where T : Object
    {
        // When the path is cached, the callback runs at once and synchronously. When it is missing
        // or null, a coroutine loads it and calls back later. Overlapping requests for one path
        // each start their own load.
        if (!m_resourcesDatas.ContainsKey(path))
        {
            CoroutineManager.CreateCoroutine(CoroutineManagerType.ResourcesLoad, OnLoadAsync<T>(path, finished));
        }
        else if (m_resourcesDatas[path] == null)
        {
            CoroutineManager.CreateCoroutine(CoroutineManagerType.ResourcesLoad, OnLoadAsync<T>(path, finished));
        }
        else if (finished != null)
        {
            finished(path, m_resourcesDatas[path] as T);
        }
    }

    private static IEnumerator OnLoadAsync<T>(string path, ResourcesFinished finished) where T : Object
    {
        ResourceRequest request = Resources.LoadAsync<T>(path);
        yield return request;
        T asset = request.asset as T;
        // An entry filled by another load is kept, but the callback still receives this load's
        // asset.
        if (!m_resourcesDatas.ContainsKey(path))
        {
            m_resourcesDatas.Add(path, asset);
        }
        else if (m_resourcesDatas[path] == null)
        {
            m_resourcesDatas[path] = asset;
        }
        if (finished != null)
        {
            finished(path, asset);
        }
    }
    /// <summary>
    /// 销毁异步加载
    /// </summary>
    public static void UnLoadAsync(int key)
    {
        CoroutineManager.DestroyCoroutine(CoroutineManagerType.ResourcesLoad);
    }
    /// <summary>
    /// 销毁指定路径的数据
    /// </summary>
    public static void Unload(params string[] paths)
    {
        // Only the cache entry is forgotten. The asset itself is released by a later
        // UnloadUnusedAssets if nothing else references it.
        for (int i = 0; i < paths.Length; i++)
        {
            if (m_resourcesDatas.ContainsKey(paths[i]))
            {
                m_resourcesDatas.Remove(paths[i]);
            }
        }

    }
    /// <summary>
    /// 直接清空所有缓存的ab
    /// </summary>
    public static void UnloadUnusedAssets()
    {
        // Assets still held in the cache dictionary count as referenced and survive this call.
        Resources.UnloadUnusedAssets();
    }

    #region 加载方法

    /// <summary>
    /// 获取UIView预制体
    /// </summary>
    public static T LoadView<T>(string name) where T : Object
    {
        return Load<T>("Prefab/Game/UI/View/" + name);
    }
    /// <summary>
    /// 获取UIItem预制体
    /// </summary>
    public static T LoadItem<T>(string name) where T : Object
    {
        return Load<T>("Prefab/Game/UI/Item/" + name);
    }
    /// <summary>
    /// 获取当前矿区的预制体
    /// </summary>
    public static T LoadItemByMine<T>(string name) where T : Object
    {
        // Example: mainland 1, mine 3 and name "Ore" give
        // "Prefab/Game/FarmPrefab/Mainland1/Mine3/Ore".
        string minePath = "Mainland" + GameTools.GetNowMainland.Data.ID + "/Mine" + GameTools.GetNowMine.Data.ID + "/";
       return Load<T>("Prefab/Game/FarmPrefab/" +minePath+ name);
    }
    /// <summary>
    /// 获取音效路径
    /// </summary>
    public static AudioClip LoadMusic(string name,int mainland = -1)
    {
        // Example: LoadMusic("BGM") loads "Music/BGM", and LoadMusic("BGM", 2) loads
        // "Music/Mainland2/BGM".
        if (mainland == -1)
        {
            return Load<AudioClip>("Music/" + name);
        }
        else
        {
            return Load<AudioClip>("Music/" + "Mainland" + mainland +"/" +name);
        }
    }
   
    public static Sprite LoadTexture(string name)
    {
        return Load<Sprite>("Texture/Public/" + name);
    }

    /// <summary>
    /// 获取Sprite路径(当前大陆)
    /// </summary>
    public static Sprite LoadTextureByMainland(string name)
    {
        string path = "Texture/" + string.Format("Mainland{0}/", Singletons<DataModuleManger>.Instance.GetDataModule<MainlandDataModule>().GetNowMainland().Data.ID);
        return Load<Sprite>(path + name);
    }
    /// <summary>
    /// 获取Sprite路径(指定大陆)
    /// </summary>
    public static Sprite LoadTextureByMainland(string name,int mainlanId)
    {
        string path = "Texture/" + string.Format("Mainland{0}/", mainlanId);
        return Load<Sprite>(path + name);
    }
    /// <summary>
    /// 获取Sprite路径(当前矿区)
    /// </summary>
    public static Sprite LoadTextureByMine(string name)
    {
        string path = "Texture/" + string.Format("Mainland{0}/Mine{1}/", GameTools.GetNowMainland.Data.ID, GameTools.GetNowMine.Data.ID);
        return Load<Sprite>(path + name);
    }
    /// <summary>
    /// 获取Sprite路径(指定矿区)
    /// </summary>
    public static Sprite LoadTextureByMine(string name,int mineId)
    {
        // The mainland folder comes from the mine's own MainlandId, not from the current mainland.
        string path = "Texture/" + string.Format("Mainland{0}/Mine{1}/", GameTools.GetMineByID(mineId).MainlandId, mineId);
        return Load<Sprite>(path + name);
    }
    
    public static Texture2D LoadTextureByBytes(string path)
    {
        // Each call decodes into a new Texture2D; only the TextAsset is cached. LoadImage resizes
        // the 0x0 texture to the image's size, and Compress(true) compresses it in place at high
        // quality.
        var textAsset = Load<TextAsset>(path);
        var tex = new Texture2D(0, 0, TextureFormat.ARGB32, false);
        tex.LoadImage(textAsset.bytes);
        tex.Compress(true);
        return tex;
    }
    
    
    #endregion
}
