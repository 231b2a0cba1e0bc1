/*
 * Downloads a JSON ad configuration once when this object starts and parses it into JsonData.
 * JsonUtility fills only fields whose names match the JSON keys. The object survives scene loads,
 * so the parsed values stay reachable later. On a network, HTTP or parse failure, the error is
 * only logged and jsonData is not assigned.
 */
using UnityEngine;
using UnityEngine.Networking;
using System.Collections;

[SerializeField]
public class JsonData
{
    //插屏广告是否打开
    public int IsOpenInterstitialAd;

    //点击广告开启最小间隔
    public int InterstitialTime;
    //广告开启最小不可点击时间（并获得时间）
    public int NoOptInterstitialTime;
    /// <summary>
    /// 插屏广告关卡最小限制
    /// </summary>
    public  int InterstitialMapLevel;
}

public class WWWJsonData : MonoBehaviour
{
    /// <summary>
    /// 使插屏广告不会断网之后依然生效
    /// </summary>
    private void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }

    /// <summary>
    /// The fetched configuration, kept with this object across scene loads.
    /// </summary>
    public JsonData jsonData;

    IEnumerator Start()

    {
        using (var www = UnityWebRequest.Get("https://config.example/JsonData"))
        {
            yield return www.SendWebRequest();
            if (www.isNetworkError || www.isHttpError)
            {
                Debug.Log(www.error);
            }
            else
            {
                try
                {
                    // Keys missing from the JSON leave their fields at 0.
                    jsonData = JsonUtility.FromJson<JsonData>(www.downloadHandler.text);
                }
                catch (System.Exception error)
                {
                    Debug.Log(error);
                }

            }
        }
        
    }


}
