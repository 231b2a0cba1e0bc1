/*
 * Shows a boost item for sale. RefreshItem finds the item definition from the shop row's ItemID
 * and fills the icon, name and diamond price, showing a price of 0 for item 3001 while the Shop
 * guide check returns false. Clicking buy opens the shop view's info group for this item and
 * starts the Shop guide step.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// "商店强化道具Item"
/// </summary>
public class ShopStrengthenItem : ShopItemBase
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
    /// 文本-名称
    /// </summary>
    private Text lblTime;
    /// <summary>
    /// 文本-价格
    /// </summary>
    private Text lblPrice;
    /// <summary>
    /// 商店表数据
    /// </summary>
    private ShopItemData shopData;
    /// <summary>
    /// 强化道具表数据
    /// </summary>
    private StrengthenItemDataItem dataTemp;
    /// <summary>
    /// 强化道具物品数据
    /// </summary>
    public ShopItemData ShopData
    {
        get { return shopData; }
    }
    public StrengthenItemDataItem DataTemp
    {
        get { return dataTemp; }
    }
    #endregion
    #region Method
    protected override void InitView()
    {
        base.InitView();
        btnBuy = GameTools.FindComponent<Button>(transform, "btnBuy");
        picIcon = GameTools.FindComponent<Image>(transform, "picIcon");
        // This label receives the item name in RefreshItem.
        lblTime = GameTools.FindComponent<Text>(transform, "lblTime");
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
    /// 显示强化道具数量
    /// </summary>
    /// <param name="data"></param>
    public void RefreshItem(ShopItemData data)
    {
       
        this.shopData = data;
        dataTemp = Singletons<DataModuleManger>.Instance.GetDataModule<StrengthenItemDataModule>().GetDataByID(shopData.Data.ItemID);
        picIcon.sprite = ResourceManager.LoadTexture(DataTemp.Data.Icon);
        lblTime.text = DataTemp.Data.Name;
        // Item 3001 shows a price of 0 when CheckGuidePlay for the Shop guide returns false, and
        // every other case shows the shop row's diamond price. Only the label changes here.
        if(data.Data.ItemID == 3001 && !GuideManager.instance.CheckGuidePlay((int)GuideEnum.Shop))
        {
            lblPrice.text = "0";
        }
        else
        {
            lblPrice.text = shopData.Data.DiamondPrice.ToString();
        }
    }
    /// <summary>
    /// 点击弹窗打开对应强化道具购买框
    /// </summary>
    void OnBtnBuyClick()
    {

        PlaySoundManager.PlayButtonSound();
        // The item passes itself, so the view can read ShopData and DataTemp. The guide step
        // starts after the group is shown.
        Singletons<ViewManager>.Instance.GetView<ShopView>().ShowGroupInfo(true,this);
        GuideManager.instance.StartGuide((int)GuideEnum.Shop,false);
    }



    #endregion
}
