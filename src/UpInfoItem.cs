/*
 * Shows one income boost as its multiplier and its duration, formatted by GameTools.TimeToString.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// "上升信息Item"
/// </summary>
public class UpInfoItem : ItemBase
{
    #region Filed
    /// <summary>
    /// 文字-倍数
    /// </summary>
    private Text lblMultiple;
    /// <summary>
    /// 文本-时间
    /// </summary>
    private Text lblTime;
    #endregion
    #region Method
    protected override void InitView()
    {
        lblMultiple = GameTools.FindComponent<Text>(transform, "lblMultiple");
        lblTime = GameTools.FindComponent<Text>(transform, "lblTime");
    }

    protected override void RegisterEvent()
    {

    }
    protected override void CancelEvent()
    {

     
    }
    /// <summary>
    /// 刷新上升信息Item
    /// </summary>
    /// <param name="multiple"></param>
    /// <param name="time"></param>
    public void RefreshItem(int multiple, int time)
    {
        // The integer multiplier goes directly in front of the text, so 3 gives a label that
        // begins with 3x.
        lblMultiple.text = multiple + "x Income Booset";
        string hour, minute, second;
        // Only the returned string is shown, and the hour, minute and second outputs are
        // discarded.
        lblTime.text = GameTools.TimeToString(out hour, out minute, out second, time);
    }



    #endregion
}
