/*
 * Shows scene loading progress: LoadScene starts an async load of build index 1, and Update copies
 * that operation's progress into sldLoad each frame. Awake publishes this object as the static
 * Instance.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class LoadingView : MonoBehaviour
{
    public static LoadingView Instance;

    /// <summary>
    /// 滑动条
    /// </summary>
    public Slider sldLoad;

    private AsyncOperation loadScene;
    private bool isLoadScene;


    private void Awake()
    {
        Instance = this;
        isLoadScene = true;
    }

    private void Update()
    {
        if (isLoadScene && loadScene != null)
        {
            sldLoad.value = loadScene.progress;
        }
    }

    /// <summary>
    /// 读取场景
    /// </summary>
    public void LoadScene()
    {
        if (isLoadScene)
        {
            loadScene = SceneManager.LoadSceneAsync(1);
        }
    }

}
