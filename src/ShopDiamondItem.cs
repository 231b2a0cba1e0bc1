/*
 * Shows a diamond pack. RefreshItem fills the title and icon from a shop config row, then fetches
 * its price row by pointID and shows that row's PriceName text. Clicking buy sends the config ID
 * to PaymentManager.BuyShopItem with null as the second argument.
 */
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// "商店钻石Item"
/// </summary>
public class ShopDiamondItem : ShopItemBase
{

    #region Filed
    /// <summary>
    /// 按钮-购买
    /// </summary>
    private Button btnBuy;
    /// <summary>
    /// 图片-图标
    /// </summary>
    private Image picIcon;
    /// <summary>
    /// 文字-标题
    /// </summary>
    private Text lblTitle;
    /// <summary>
    /// 文字-价格
    /// </summary>
    private Text lblPrice;
    /// <summary>
    /// 价钱配置表数据
    /// </summary>
    private ShopPointDataItem pointData;
    /// <summary>
    /// 商店表数据
    /// </summary>
    private ShopConfigDataItem configData;
    #endregion
    #region Method
    protected override void InitView()
    {
        // The InitView, RegisterEvent and CancelEvent in ShopItemBase are empty, so these base
        // calls add nothing.
        base.InitView();
        btnBuy = GameTools.FindComponent<Button>(transform, "btnBuy");
        picIcon = GameTools.FindComponent<Image>(transform, "picIcon");
        lblTitle = GameTools.FindComponent<Text>(transform, "lblTitle");
        lblPrice = GameTools.FindComponent<Text>(transform, "picPriceBg/lblPrice");
    }
    protected override void RegisterEvent()
    {
        base.RegisterEvent();
        btnBuy.onClick.AddListener(OnBtnBuyClick);

    }
    protected override void CancelEvent()
    {
        base.CancelEvent();
        btnBuy.onClick.RemoveAllListeners();
    }

    /// <summary>
    /// 刷新钻石Item
    /// </summary>
    public void RefreshItem(ShopConfigDataItem data)
    {
        configData = data;
        lblTitle.text = data.Data.Name;
        picIcon.sprite = ResourceManager.LoadTexture(data.Data.Icon);
        pointData = Singletons<DataModuleManger>.Instance.GetDataModule<ShopConfigModule>().GetPointDataByID(data.Data.pointID);
        // The price appears as the price row's display string, not as a number formatted here.
        lblPrice.text = pointData.Data.PriceName;

    }
    /// <summary>
    /// 购买钻石
    /// </summary>
    void OnBtnBuyClick()
    {
        // This reads configData from the last RefreshItem, so a refresh must come before any
        // click.
        GameManager.Instance.PaymentManager.BuyShopItem(configData.Data.ID, null);
    }

    #endregion
}
