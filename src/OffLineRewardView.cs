using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 离线奖励: the gold the mine earned while the game was away, raised by the offline research;
/// collect it, or watch an ad to collect twice as much.
/// </summary>
public class OffLineRewardView : ViewBase
{
    /// <summary>
    /// A watched ad doubles the reward.
    /// </summary>
    private const int VideoMultiple = 2;

    private Text lblGoldValue;
    private Image picGoldIcon;
    private Button btnCollect;
    private Button btnVideo;
    private Text lblVideoGoldValue;

    private double offlineGold;

    protected override void InitView()
    {
        lblGoldValue = GameTools.FindComponent<Text>(transform, "GroupBackGround/lblGoldValue");
        picGoldIcon = GameTools.FindComponent<Image>(transform, "GroupBackGround/lblGoldValue/picGoldIcon");
        btnCollect = GameTools.FindComponent<Button>(transform, "GroupBackGround/btnCollect");
        btnVideo = GameTools.FindComponent<Button>(transform, "GroupBackGround/btnVideo");
        lblVideoGoldValue = GameTools.FindComponent<Text>(transform, "GroupBackGround/btnVideo/lblGoldValue");
    }

    protected override void RegisterEvent()
    {
        btnCollect.onClick.AddListener(OnBtnCollectClick);
        btnVideo.onClick.AddListener(OnBtnVideoClick);
    }

    protected override void CancelEvent()
    {
        btnCollect.onClick.RemoveAllListeners();
        btnVideo.onClick.RemoveAllListeners();
    }

    /// <summary>
    /// value[0] is the offline gold as a double; OffLineRewardGold is the research's added share,
    /// e.g. 0.1 gives 110%.
    /// </summary>
    public override void OnOpen(params object[] value)
    {
        base.OnOpen(value);
        offlineGold = (double)value[0] * (1 + Singletons<Playerinfo>.Instance.ScienceCoinAttribute.OffLineRewardGold);
        picGoldIcon.sprite = ResourceManager.LoadTextureByMainland(GameConfigs.GoldIcon);
        lblGoldValue.text = GameTools.GoldToString(offlineGold);
        lblVideoGoldValue.text = GameTools.GoldToString(offlineGold * VideoMultiple);
    }

    private void OnBtnCollectClick()
    {
        PlaySoundManager.PlayButtonSound();
        Singletons<Playerinfo>.Instance.Gold += offlineGold;
        OnClose();
    }

    private void OnBtnVideoClick()
    {
        PlaySoundManager.PlayButtonSound();
        SDKManager.Instance.ShowRewardAd(ZALBEDORPoints.ADTrigger.OffLine, btnVideo);
    }

    /// <summary>
    /// Ad reward callback: pays the doubled reward instead of the plain one.
    /// </summary>
    public void DoReward()
    {
        Singletons<Playerinfo>.Instance.Gold += offlineGold * VideoMultiple;
        OnClose();
    }
}
