/*
 * Lists one boost item the player holds. RefreshItem finds its definition by ID and shows the
 * icon, name and the player's held count. Clicking use opens StrengthenItemView's use group for
 * that ID and then starts the OpenOther guide step.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// "强化道具Item"
/// </summary>
public class StrengthenItem : ItemBase
{

    #region Filed
    /// <summary>
    /// 文字-名字
    /// </summary>
    private Text lblName;
    /// <summary>
    /// 图片-图标
    /// </summary>
    private Image picIcon;
    /// <summary>
    /// 文本-数量
    /// </summary>
    private Text lblCount;
    /// <summary>
    /// 按钮-使用
    /// </summary>
    private Button btnUse;
    /// <summary>
    /// 强化道具表数据
    /// </summary>
    private StrengthenItemDataItem data;
    /// <summary>
    /// 强化道具ID
    /// </summary>
    private int itemID;
    #endregion
    #region Method
    protected override void InitView()
    {
        lblName = GameTools.FindComponent<Text>(transform, "picTitle/lblName");
        picIcon = GameTools.FindComponent<Image>(transform, "picIcon");
        lblCount = GameTools.FindComponent<Text>(transform, "picCount/picCountBg/lblCount");
        btnUse = GameTools.FindComponent<Button>(transform, "btnUse");
    }

    protected override void RegisterEvent()
    {
        btnUse.onClick.AddListener(OnBtnUseClick);

    }
    protected override void CancelEvent()
    {
        btnUse.onClick.RemoveAllListeners();
    }
    /// <summary>
    /// 刷新强化道具Item
    /// </summary>
    /// <param name="itemID"></param>
    public void RefreshItem(int itemID)
    {
        // The ID is kept for the click handler, which passes it to the use group.
        this.itemID = itemID;
        data = Singletons<DataModuleManger>.Instance.GetDataModule<StrengthenItemDataModule>().GetDataByID(itemID);
        picIcon.sprite = ResourceManager.LoadTexture(data.Data.Icon);
        // The held count is read from Playerinfo's DicStrengthenItem at the same ID, once per
        // refresh, so the label does not follow later count changes until RefreshItem runs again.
        lblCount.text = Singletons<Playerinfo>.Instance.DicStrengthenItem[itemID].ToString();
        lblName.text =data.Data.Name;
    }
    /// <summary>
    /// 打开使用界面
    /// </summary>
    void OnBtnUseClick()
    {
       
        PlaySoundManager.PlayButtonSound();
      
        // The use group opens before the guide step starts.
        Singletons<ViewManager>.Instance.GetView<StrengthenItemView>().OnGroupUseShow(true,itemID);
        GuideManager.instance.StartGuide((int)GuideEnum.OpenOther,false);
    }


    #endregion
}
