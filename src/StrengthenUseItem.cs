using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// "强化道具使用Item"
/// </summary>
public class StrengthenUseItem : ItemBase
{
    #region Filed
    /// <summary>
    /// 图片-图标
    /// </summary>
    private Image picIcon;
    /// <summary>
    /// 文本-持续时间
    /// </summary>
    private Text lblTime;
    #endregion
    #region Method
    protected override void InitView()
    {
        picIcon = GameTools.FindComponent<Image>(transform, "picIcon");
        lblTime = GameTools.FindComponent<Text>(transform, "picTimeBg/lblTime");
    }

    protected override void RegisterEvent()
    {
    }
    protected override void CancelEvent()
    {
    }
    /// <summary>
    /// 刷新强化道具使用Item
    /// </summary>
    /// <param name="type"></param>
    /// <param name="time"></param>
    public void RefreshItem(int type, int time)
    {
        // type must be a key of DicStrengthenItemIcon, otherwise the indexer throws.
        picIcon.sprite = ResourceManager.LoadTexture(GameConfigs.DicStrengthenItemIcon[type]);
        string hour, minute, second;
        // The hour, minute and second out values are discarded, and only the formatted string
        // returned is shown.
        lblTime.text = GameTools.TimeToString(out hour, out minute, out second, time);
    }




    #endregion
}
