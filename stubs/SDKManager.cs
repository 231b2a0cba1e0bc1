// Stand-in for the ad and analytics SDK: events and quests are written to the log, and a rewarded
// ad plays as watched, after which the SDK calls the game back with the ad's trigger.
using UnityEngine;
using UnityEngine.UI;

public class SDKManager : MonoBehaviour
{
    public static SDKManager Instance { get; private set; }

    /// <summary>
    /// Made once by GameApp, so it lives across scene loads.
    /// </summary>
    private void Awake()
    {
        Instance = this;
        DontDestroyOnLoad(gameObject);
    }

    public static void LogEvent(string eventName, string value)
    {
        Debug.Log("SDK event " + eventName + " " + value);
    }

    public static void LogQuest(int id, QuestStatus status, QuestType type, string eventName, string info)
    {
        Debug.Log("SDK quest " + id + " " + status + " " + type + " " + eventName + " " + info);
    }

    /// <summary>
    /// The ad is watched to its end, and the reward callback goes out at once.
    /// </summary>
    public void ShowRewardAd(ZALBEDORPoints.ADTrigger trigger, Button button)
    {
        LogEvent("RewardAd", trigger.ToString());
        EventDispatcher.Instance.InvokeTrigger("OnViewVideoCallBack", trigger);
    }

    /// <summary>
    /// A closing view cancels an ad still loading; the stand-in's ads never wait to load.
    /// </summary>
    public void StopShowRewardAD(bool b)
    {
    }
}
