/*
 * Sells a mainland's tech coins in a set quantity, paid with that mainland's gold or with
 * diamonds. RefreshItem must run first: it stores mainlandID and num, computes the gold price, and
 * fills icons, balances and both prices. The gold button buys at once when the balance covers the
 * price, and the diamond button hands the item to the shop view's info group. Gold and coin change
 * events keep the balance labels and the gold button's enabled state up to date.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// "商店科技币Item"
/// </summary>
public class ShopScienceCoinItem : ShopItemBase
{
    #region Filed
    /// <summary>
    /// 图片-图标
    /// </summary>
    private Image picIcon;
    /// <summary>
    /// 文本-num
    /// </summary>
    private Text lblNum;
    /// <summary>
    /// 文本-金币
    /// </summary>
    private Text lblGold;
    /// <summary>
    /// 图片-金币图标
    /// </summary>
    private Image picGold;
    /// <summary>
    /// 文本-科技币
    /// </summary>
    private Text lblScienceCoin;
    /// <summary>
    /// 图片-科技币图标
    /// </summary>
    private Image picScienceIcon;
    /// <summary>
    /// 科技币文本
    /// </summary>
    private Text lblTitle;
    /// <summary>
    /// 按钮-金币购买
    /// </summary>
    private Button btnGoldBuy;
    /// <summary>
    /// 按钮-钻石购买
    /// </summary>
    private Button btnDiamondBuy;
    /// <summary>
    /// 金币消耗文本
    /// </summary>
    private Text lblGoldPrice;
    /// <summary>
    /// 文本-钻石消耗文本
    /// </summary>
    private Text lblDiamondPrice;
    /// <summary>
    /// 图片-金币图标
    /// </summary>
    private Image picGoldIcon;
    /// <summary>
    /// 大陆ID
    /// </summary>
    [HideInInspector]
    public int mainlandID;
    /// <summary>
    /// 购买科技币的价格
    /// </summary>
    private double scienceCoinGoldPrice;
    /// <summary>
    /// 个数
    /// </summary>
    [HideInInspector]
    public int num;
    #endregion
    #region Method

    protected override void InitView()
    {
        base.InitView();
        picIcon = GameTools.FindComponent<Image>(transform, "picIcon");
        lblNum = GameTools.FindComponent<Text>(transform, "picNum/lblNum");
        lblTitle = GameTools.FindComponent<Text>(transform, "lblTitle");
        lblGold = GameTools.FindComponent<Text>(transform, "GroupGold/lblGold");
        picGold = GameTools.FindComponent<Image>(transform, "GroupGold/picGold");
        picScienceIcon = GameTools.FindComponent<Image>(transform, "GroupScienceCoin/picGold");
        lblScienceCoin = GameTools.FindComponent<Text>(transform, "GroupScienceCoin/lblScienceCoin");
        btnGoldBuy = GameTools.FindComponent<Button>(transform, "btnGoldBuy");
        btnDiamondBuy = GameTools.FindComponent<Button>(transform, "btnDiamondBuy");
        lblGoldPrice = GameTools.FindComponent<Text>(transform, "btnGoldBuy/lblPrice");
        lblDiamondPrice = GameTools.FindComponent<Text>(transform, "btnDiamondBuy/lblPrice");
        picGoldIcon= GameTools.FindComponent<Image>(transform, "btnGoldBuy/lblPrice/picIcon");
    }

    protected override void RegisterEvent()
    {
        base.RegisterEvent();
        btnGoldBuy.onClick.AddListener(OnBtnGoldBuyClick);
        btnDiamondBuy.onClick.AddListener(OnBtnDiamondClick);
        EventDispatcher.Instance.AddListenerTrigger("OnGoldChange",OnGoldChange);
        EventDispatcher.Instance.AddListenerTrigger("OnScienceCoinChange",OnScienceCoinChange);

    }
    protected override void CancelEvent()
    {
        base.CancelEvent();
        btnGoldBuy.onClick.RemoveAllListeners();
        btnDiamondBuy.onClick.RemoveAllListeners();
        EventDispatcher.Instance.RemoveListenerTrigger("OnGoldChange", OnGoldChange);
        EventDispatcher.Instance.RemoveListenerTrigger("OnScienceCoinChange", OnScienceCoinChange);

    }

    /// <summary>
    /// 刷新Item
    /// </summary>
    /// <param name="mainlandID"></param>
    /// <param name="num"></param>
    public void RefreshItem(int mainlandID, int num)
    {
        this.mainlandID = mainlandID;
        this.num = num;
        picScienceIcon.sprite = ResourceManager.LoadTextureByMainland("ScienceCoinIcon",mainlandID);
        // The price must be computed before OnGoldChange runs below, because that handler compares
        // the balance with it to enable the gold button.
        scienceCoinGoldPrice = NumericalFormula.GetScienceCoinPrice(mainlandID,num);
        picIcon.sprite = ResourceManager.LoadTextureByMainland("ScienceCoinIcon", mainlandID);
        lblTitle.text =  GameConfigs.DicScienceCoinName[mainlandID];
        // This calls the handler directly with null, which it ignores, to set the gold label and
        // button state for the new price.
        OnGoldChange(null);
        // A single coin hides the quantity badge. For num 5 the badge shows x5.
        if (num == 1)
        {
            lblNum.transform.parent.gameObject.SetActive(false);
        }
        else
        {
            lblNum.transform.parent.gameObject.SetActive(true);
            lblNum.text ="x" + num.ToString();
        }
        picGold.sprite= ResourceManager.LoadTextureByMainland("UI_Icon_Cu02", mainlandID);
        picGoldIcon.sprite= ResourceManager.LoadTextureByMainland("UI_Icon_Cu02", mainlandID);
        lblGold.text =  GameTools.GoldToString(Singletons<Playerinfo>.Instance.GetGoldByMainID(mainlandID));
        lblScienceCoin.text = Singletons<Playerinfo>.Instance.GetScienceCoin(mainlandID).ToString();
        lblGoldPrice.text =  GameTools.GoldToString(scienceCoinGoldPrice);
        // The diamond price scales with quantity: with a base price of 20 and num 5, the label
        // reads 100.
        lblDiamondPrice.text = (GameConfigs.ScienceCoinNormalDiamondPrice * num).ToString();

    }
    /// <summary>
    /// 用金币购买科技币
    /// </summary>
    void OnBtnGoldBuyClick()
    {
        PlaySoundManager.PlayButtonSound();
        // The purchase goes ahead only when gold covers the price, and otherwise the click just
        // plays the sound.
        if (Singletons<Playerinfo>.Instance.GetGoldByMainID(mainlandID) >= scienceCoinGoldPrice)
        {
            // Deducts the price, then adds num coins, then records the purchase count for this
            // mainland.
            Singletons<Playerinfo>.Instance.SetGoldByMainID(mainlandID, Singletons<Playerinfo>.Instance.GetGoldByMainID(mainlandID) - scienceCoinGoldPrice);
            Singletons<Playerinfo>.Instance.AddScienceCoin(mainlandID, num);
            Singletons<Playerinfo>.Instance.SetBuyScienceCoinCont(mainlandID,num);
            lblScienceCoin.text = Singletons<Playerinfo>.Instance.GetScienceCoin(mainlandID).ToString();
            // The whole row is refreshed, so the price is recomputed and the balances and gold
            // button state reflect the purchase.
            RefreshItem(mainlandID,num);
        }
    }
    /// <summary>
    /// 弹框操作选择是否用钻石购买
    /// </summary>
    void OnBtnDiamondClick()
    {
       
        PlaySoundManager.PlayButtonSound();
        // The item passes itself, so the view can read its public mainlandID and num.
        Singletons<ViewManager>.Instance.GetView<ShopView>().ShowGroupInfo(true, this);
  
    }
    /// <summary>
    /// 科技币个数价值
    /// </summary>
    /// <param name="value"></param>
    void OnScienceCoinChange(object value)
    {

        // The payload must be a boxed int mainland ID, or the unboxing throws. Events for other
        // mainlands are ignored.
        int id = (int)value;
        if (mainlandID == id)
        {
            lblScienceCoin.text = Singletons<Playerinfo>.Instance.GetScienceCoin(id).ToString();
        }
    }
    /// <summary>
    /// 黄金数量变化
    /// </summary>
    /// <param name="value"></param>
    void OnGoldChange(object value)
    {
        // The payload is ignored. The gold button is enabled only while the balance is at least
        // the current price, so 900 gold against a price of 1000 disables it.
        lblGold.text = GameTools.GoldToString(Singletons<Playerinfo>.Instance.GetGoldByMainID(mainlandID));
        btnGoldBuy.interactable = Singletons<Playerinfo>.Instance.GetGoldByMainID(mainlandID) >= scienceCoinGoldPrice;
    }
    #endregion
}
