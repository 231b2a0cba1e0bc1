/*
 * Shows a blind-box product in the shop. RefreshItem takes a shop row, finds the box definition by
 * its ItemID, and fills the icon, name and diamond price. Clicking buy opens the shop view's box
 * info group with that definition and price. Skipping the base calls changes nothing, because
 * ShopItemBase's overrides are empty.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// "商店盲盒Item"
/// </summary>
public class ShopBoxItem : ShopItemBase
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
    /// 文本-标题
    /// </summary>
    private Text lblTitle;
    /// <summary>
    /// 文本-价格
    /// </summary>
    private Text lblPrice;
    /// <summary>
    /// 商店物品数据
    /// </summary>
    private ShopItemData data;
    /// <summary>
    /// 物品数据
    /// </summary>
    private BoxItemDataItem dataTemp;

    /// <summary>
    /// 商店物品数据
    /// </summary>
    public ShopItemData Data
    {
        get { return data; }
    }
    /// <summary>
    /// 物品数据
    /// </summary>
    public BoxItemDataItem DataTemp
    {
        get { return dataTemp; }
    }
    #endregion
    #region Method
    protected override void InitView()
    {
        btnBuy = GameTools.FindComponent<Button>(transform, "btnBuy");
        picIcon = GameTools.FindComponent<Image>(transform, "picIcon");
        lblTitle = GameTools.FindComponent<Text>(transform, "lblTitle");
        lblPrice = GameTools.FindComponent<Text>(transform, "picPriceBg/lblPrice");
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
    /// 刷新商店Item
    /// </summary>
    /// <param name="data"></param>
    public void RefreshItem(ShopItemData data)
    {

        this.data = data;
        // The box row is found from the shop row's ItemID and cached in dataTemp. The next lines
        // read it back through DataTemp, and the click handler passes it on.
        dataTemp = Singletons<DataModuleManger>.Instance.GetDataModule<BoxItemDataModule>().GetDataByID(data.Data.ItemID);
        picIcon.sprite = ResourceManager.LoadTexture(DataTemp.Data.Icon);
        lblTitle.text = DataTemp.Data.Name;
        lblPrice.text = data.Data.DiamondPrice.ToString();
    }
    /// <summary>
    /// 点击按钮打开购买信息界面
    /// </summary>
    void OnBtnBuyClick()
    {
        PlaySoundManager.PlayButtonSound();
        // This passes the cached box row and the diamond price from the shop row, so RefreshItem
        // must have run before any click.
        Singletons<ViewManager>.Instance.GetView<ShopView>().ShowGroupBoxInfo(true, dataTemp, Data.Data.DiamondPrice);
    }

    #endregion
}
