/*
 * Shows the double-income offer: two sliders for the boost time already held and the time a
 * rewarded ad would add, the countdown, and a line naming the reward. InitView binds the widgets
 * and RegisterEvent wires the ad button and the background mask. OnOpen draws the view once and
 * subscribes to the "GameTimer" event, so RefreshTime keeps the view in step with Playerinfo until
 * OnClose unsubscribes. The ad button requests a reward ad, and DoReward grants the time and opens
 * a follow-up window.
 */
using UnityEngine;
using UnityEngine.UI;

public class DoubleView : ViewBase
{
    private Text lblText;
    private Slider sldTime;
    private Slider sldAddTime;
    private Image picIcon;
    private Button btnVideo;
    private Button btnClose;

    private Text lblTime;
    private Text lblPrompt;

    public DoubleView()
    { }

    protected override void InitView()
    {
        this.lblText = GameTools.FindComponent<Text>(transform, "GroupBackGround/GroupInfo/lblText");
        this.sldTime= GameTools.FindComponent<Slider>(transform, "GroupBackGround/GroupInfo/sldTime");
        this.sldAddTime = GameTools.FindComponent<Slider>(transform, "GroupBackGround/GroupInfo/sldAddTime");
        this.picIcon= GameTools.FindComponent<Image>(transform, "GroupBackGround/GroupInfo/picIcon");
        this.btnVideo= GameTools.FindComponent<Button>(transform, "GroupBackGround/btnVideo");
        this.lblTime = GameTools.FindComponent<Text>(transform, "GroupBackGround/GroupInfo/lblTime");
        this.lblPrompt = GameTools.FindComponent<Text>(transform, "GroupBackGround/GroupInfo/lblPrompt");
        // The close button is the full-screen mask, so a tap outside the panel closes the view.
        this.btnClose = GameTools.FindComponent<Button>(transform, "picMask");
    }

    protected override void RegisterEvent()
    {
        btnVideo.onClick.AddListener(OnBtnVideoClick);
        btnClose.onClick.AddListener(OnBtnCloseClick);
    }

    protected override void CancelEvent()
    {
        btnVideo.onClick.RemoveAllListeners();
        btnClose.onClick.RemoveAllListeners();
    }

    public override void OnOpen(params object[] value)
    {
        base.OnOpen(value);
        RefreshTime();
        // This subscription must stay paired with the removal in OnClose, or the handler keeps
        // firing after the view is closed.
        EventDispatcher.Instance.AddListenerTrigger("GameTimer", OnGameTimer);
    }

    /// <summary>
    /// 刷新倒计时
    /// </summary>
    private void RefreshTime()
    {
        // The float cast keeps this from being integer division, which would give 0 for any
        // partial time.
        this.sldTime.value = (float)Playerinfo.Instance.DoubleIncomeTime / Playerinfo.Instance.MaxDoubleIncomeTime;
        // The add slider shows held time plus the ad's bonus, capped at the maximum. Example: held
        // 3600, bonus 7200, max 14400 gives 10800/14400 = 0.75; held 10000 gives 17200, clamped to
        // 14400, so 1.0.
        int time = Playerinfo.Instance.DoubleIncomeTime + Playerinfo.Instance.AddDoubleIncomeTimeValue;
        if (time > Playerinfo.Instance.MaxDoubleIncomeTime)
        {
            time = Playerinfo.Instance.MaxDoubleIncomeTime;
        }
        this.sldAddTime.value = (float)time / Playerinfo.Instance.MaxDoubleIncomeTime;

        // Countdown and prompt show only while boost time remains; at zero both are hidden.
        this.lblTime.gameObject.SetActive(Playerinfo.Instance.DoubleIncomeTime>0);
        this.lblPrompt.gameObject.SetActive(Playerinfo.Instance.DoubleIncomeTime > 0);
        // The hour/minute/second out values are not used here; the variables are reused for the
        // two calls below.
        lblTime.text = GameTools.TimeToString(out string hour, out string minute, out string second, Playerinfo.Instance.DoubleIncomeTime);

        // When every mainland is unlocked the text names the current mainland, otherwise the
        // current mine; the duration shown is the ad's bonus, not the time remaining.
        if(GameTools.IsAllUnlockByMainland())
            this.lblText.text = "<color=#64CA0F>x" + Playerinfo.Instance.IncomeMultiple + " income</color> in the " + GameTools.GetNowMainland.Data.Name+ "for " + GameTools.TimeToString(out hour, out minute, out second, Playerinfo.Instance.AddDoubleIncomeTimeValue);
        else
            this.lblText.text = "<color=#64CA0F>x" + Playerinfo.Instance.IncomeMultiple + " income</color> in the " + GameTools.GetNowMine.Data.Name + "for " + GameTools.TimeToString(out hour, out minute, out second, Playerinfo.Instance.AddDoubleIncomeTimeValue);
    }

    public override void OnClose()
    {
        base.OnClose();
        EventDispatcher.Instance.RemoveListenerTrigger("GameTimer", OnGameTimer);
    }

    private void OnBtnVideoClick()
    {
        PlaySoundManager.PlayButtonSound();
        SDKManager.Instance.ShowRewardAd(ZALBEDORPoints.ADTrigger.DoubleUp, btnVideo);
        GuideManager.instance.CloseGuide((int)GuideEnum.OpenDouble);
    }

    /// <summary>
    /// Opens the follow-up window, then credits the bonus time for the current mainland. The view
    /// is not redrawn here; the next "GameTimer" event does that while the view is open.
    /// </summary>
    public void DoReward()
    {
        ViewManager.Instance.OpenView<WindownBoxView>(WindowBoxType.GroupVideoUp);
        Playerinfo.Instance.AddDoubleIncomeTime(GameTools.GetNowMainland.Data.ID);
    }

    private void OnGameTimer(object value)
    {
        // Once the timer reaches zero one last refresh hides the countdown; then the view is left
        // as drawn.
        if (Playerinfo.Instance.DoubleIncomeTime > 0 || lblTime.gameObject.activeSelf)
        {
            RefreshTime();
        }
    }

}
