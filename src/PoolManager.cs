using UnityEngine;

/// <summary>
/// Object Pool Manager Script
/// 对象池管理器
/// </summary>
public class PoolManager : MonoBehaviour {
    /// <summary>
    /// 公共对象池管理实例化
    /// </summary>
    public static PoolManager instance;

    /// <summary>
    /// 公共预制体对象
    /// </summary>
    public PoolPrefab poolPrefab;

    /// <summary>
    /// The newest instance wins, and the object survives scene loads so pooled effects and items
    /// persist.
    /// </summary>
    void Awake()
    {
        //让对象池管理器实例化
        instance = this;
        //获取PoolPrefab脚本
        poolPrefab = GetComponent<PoolPrefab>();
        //在加载场景时不删除对象池管理器对象
        DontDestroyOnLoad(gameObject);
    }
}
