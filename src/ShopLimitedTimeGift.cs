/*
 * Gift entry that adds a countdown label, redrawn from Playerinfo.LimitedTimeGiftTime on each
 * GameTimer event, on top of ShopGiftItemBase.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// "商店限时礼包"
/// </summary>
public class ShopLimitedTimeGift : ShopGiftItemBase
{
    /// <summary>
    /// 文字-时间
    /// </summary>
    private Text lblTime;
    #region Method
    protected override void InitView()
    {
        base.InitView();
        lblTime = GameTools.FindComponent<Text>(transform, "lblTime");
    }

    protected override void RegisterEvent()
    {
        base.RegisterEvent();
        // This listener is paired with the removal in CancelEvent, so the two must change
        // together.
        EventDispatcher.Instance.AddListenerTrigger("GameTimer", OnGameTimer);
    }

    protected override void CancelEvent()
    {
        base.CancelEvent();
        EventDispatcher.Instance.RemoveListenerTrigger("GameTimer", OnGameTimer);
    }
    /// <summary>
    /// 初始化item
    /// </summary>
    /// <param name="data"></param>
    public override void RefreshItem(ShopConfigDataItem data)
    {
        base.RefreshItem(data);
        // This fills the countdown at once instead of waiting for the next GameTimer event. The
        // handler ignores its argument, so null is acceptable.
        OnGameTimer(null);
    }
    /// <summary>
    /// 游戏时间变化
    /// </summary>
    /// <param name="value"></param>
    void OnGameTimer(object value)
    {
        string hour, minute, second;
        // Only the formatted string is used, and the hour, minute and second outputs are
        // discarded.
        lblTime.text = GameTools.TimeToString(out hour, out minute, out second, Singletons<Playerinfo>.Instance.LimitedTimeGiftTime);
    }

    #endregion
}
