/*
 * Base for shop gift entries, in which one node, btnLimitedTimeGift, serves as both icon and
 * button. RefreshItem, which subclasses may override, stores the config row, fetches its price row
 * by pointID and sets the icon. A click opens GiftInfoView with the config ID.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// "商店礼包基类"
/// </summary>
public class ShopGiftItemBase : ItemBase
{
    #region Filed
    /// <summary>
    /// 图片-图标
    /// </summary>
    private Image picIcon;
    /// <summary>
    /// 按钮-购买
    /// </summary>
    private Button btnBuy;
    /// <summary>
    /// 商店配置数据
    /// </summary>
    private ShopConfigDataItem configData;
    /// <summary>
    /// 价钱数据
    /// </summary>
    private ShopPointDataItem pointData;
    #endregion
    #region Method

    protected override void InitView()
    {
        // Icon and button sit on the same node, so the gift artwork is the clickable area.
        picIcon = GameTools.FindComponent<Image>(transform, "btnLimitedTimeGift");
        btnBuy = GameTools.FindComponent<Button>(transform, "btnLimitedTimeGift");
    }

    protected override void RegisterEvent()
    {
        btnBuy.onClick.AddListener(OnBtnBuyClick);
    }

    protected override void CancelEvent()
    {
        btnBuy.onClick.RemoveAllListeners();
    }
    /// <summary>
    /// 刷新礼包Item
    /// </summary>
    /// <param name="data"></param>
    public virtual void RefreshItem(ShopConfigDataItem data)
    {
        this.configData = data;

        pointData = Singletons<DataModuleManger>.Instance.GetDataModule<ShopConfigModule>().GetPointDataByID(data.Data.pointID);

        picIcon.sprite = ResourceManager.LoadTexture(data.Data.Icon);
    }
    /// <summary>
    /// 点击打开礼包详情
    /// </summary>
    void OnBtnBuyClick()
    {
        // The ID comes from the config row stored by RefreshItem, which must therefore run first.
        Singletons<ViewManager>.Instance.OpenView<GiftInfoView>((object)configData.Data.ID);
    }

    #endregion
}
