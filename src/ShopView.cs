/*
 * Runs the shop window. It looks up its UI parts once. On each open it fills the currency labels,
 * the gift cards and the item lists from player data and config modules, and hides any section
 * whose unlock flag or data is missing. Item rows are pooled in four lists: on each refresh they
 * are hidden, then reused by index, and new rows are instantiated only when the pool runs short.
 * The public ShowGroupInfo stores a row in preBuyShopItem and fills the confirm panel, and the Yes
 * button then charges diamonds and grants the item from that stored row. Event listeners added in
 * OnOpen are removed in OnClose, and button listeners are paired between RegisterEvent and
 * CancelEvent.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ShopView : ViewBase
{
    /// <summary>
    /// 金币文本
    /// </summary>
    private Text lblGold;
    /// <summary>
    /// 钻石文本
    /// </summary>
    private Text lblDiamond;
    /// <summary>
    /// 关闭按钮
    /// </summary>
    private Button btnClose;
    /// <summary>
    /// 限时礼包
    /// </summary>
    private Transform groupLimitedTimeGift;
    /// <summary>
    /// Card inside groupLimitedTimeGift. RefreshGift toggles the group rather than this card, so
    /// YieldSetPos checks the group's active state.
    /// </summary>
    private ShopLimitedTimeGift LimitedTimeGift;
    /// <summary>
    /// 最高礼包
    /// </summary>
    private Transform groupDiamond;
    /// <summary>
    /// Parent for the pooled ShopDiamondItem rows built by RefreshDiamond.
    /// </summary>
    private Transform diamondParent;
    /// <summary>
    /// Diamond gift card, filled from shop config ID 8. It is hidden once Playerinfo reports it
    /// bought.
    /// </summary>
    private ShopDiamondGift DiamondGift;
    /// <summary>
    /// 加速礼包
    /// </summary>
    private Transform groupStrengthenItem;
    /// <summary>
    /// Strengthen gift card, filled from shop config ID 9. It is hidden once Playerinfo reports it
    /// bought.
    /// </summary>
    private ShopStrengthenItemGift StrengthenItemGift;
    /// <summary>
    /// 箱子
    /// </summary>
    private Transform groupBoxItem;
    private Transform groupScienceCoinItem;
    private Transform strengthenItemParent;
    private Transform boxItemParent;
    private Transform scienceCoinItemParent;
    /// <summary>
    /// Row pools kept for the life of the view. Rows are reused across opens, so a refresh only
    /// hides the extras and never destroys them.
    /// </summary>
    private List<ShopDiamondItem> listShopDiamondItem = new List<ShopDiamondItem>();
    private List<ShopStrengthenItem> listShopStrengthenItem = new List<ShopStrengthenItem>();
    private List<ShopBoxItem> listShopBoxItem = new List<ShopBoxItem>();
    private List<ShopScienceCoinItem> listShopScienceCoinItem = new List<ShopScienceCoinItem>();
    /// <summary>
    /// 购买界面
    /// </summary>
    private Transform groupInfo;
    /// <summary>
    /// The mask behind the buy panel acts as its close button.
    /// </summary>
    private Button btnInfoClose;
    private Text lblInfoDes;
    private Image picInfoIcon;
    private Text lblInfoBuy;
    private Button btnInfoYes;
    /// <summary>
    /// Quantity block, shown only for science coin purchases. The description label is shown only
    /// for strengthen purchases.
    /// </summary>
    private GameObject groupInfoNum;
    private Text lblInfoNum;
    private GroupBoxInfo groupBoxInfo;

    private GroupUsePrompt groupUsePrompt;

    private RectTransform content;

    /// <summary>
    /// Stays true until the first YieldSetPos run, which makes only the first scroll adjustment of
    /// this instance wait longer.
    /// </summary>
    private bool isFirst = true;

    /// <summary>
    /// Resolves every child by a fixed hierarchy path, so renaming or moving a node in the prefab
    /// breaks the matching lookup here.
    /// </summary>
    protected override void InitView()
    {
        lblGold = GameTools.FindComponent<Text>(transform, "GroupTop/GroupGold/picBg/lblValue");
        lblDiamond = GameTools.FindComponent<Text>(transform, "GroupTop/GroupDiamond/picBg/lblValue");
        groupLimitedTimeGift = transform.Find("Scroll View/Viewport/Content/GroupLimitedTimeGift");
        LimitedTimeGift = GameTools.FindComponent<ShopLimitedTimeGift>(transform, "Scroll View/Viewport/Content/GroupLimitedTimeGift/LimitedTimeGift");
        groupDiamond = transform.Find("Scroll View/Viewport/Content/GroupDiamond");
        diamondParent = transform.Find("Scroll View/Viewport/Content/GroupDiamond/GroupList");
        DiamondGift = GameTools.FindComponent<ShopDiamondGift>(transform, "Scroll View/Viewport/Content/GroupDiamond/DiamondGift");
        StrengthenItemGift = GameTools.FindComponent<ShopStrengthenItemGift>(transform, "Scroll View/Viewport/Content/GroupStrengthenItem/StrengthenItemGift");
        btnClose = GameTools.FindComponent<Button>(transform, "GroupTop/btnClose");
        groupStrengthenItem = transform.Find("Scroll View/Viewport/Content/GroupStrengthenItem");
        groupBoxItem = transform.Find("Scroll View/Viewport/Content/GroupBoxItem");
        groupScienceCoinItem = transform.Find("Scroll View/Viewport/Content/GroupScienceCoinItem");
        strengthenItemParent = transform.Find("Scroll View/Viewport/Content/GroupStrengthenItem/GroupList");

        boxItemParent = transform.Find("Scroll View/Viewport/Content/GroupBoxItem/GroupList");
        scienceCoinItemParent = transform.Find("Scroll View/Viewport/Content/GroupScienceCoinItem/GroupList");
        content = GameTools.FindComponent<RectTransform>(transform,"Scroll View/Viewport/Content");
        groupInfo = transform.Find("GroupBuyInfo");
        btnInfoClose = GameTools.FindComponent<Button>(transform, "GroupBuyInfo/picMask");
        lblInfoDes = GameTools.FindComponent<Text>(transform, "GroupBuyInfo/GroupInfo/lblDes");
        picInfoIcon = GameTools.FindComponent<Image>(transform, "GroupBuyInfo/GroupInfo/picIcon");
        lblInfoBuy = GameTools.FindComponent<Text>(transform, "GroupBuyInfo/GroupInfo/lblBuy");
        btnInfoYes = GameTools.FindComponent<Button>(transform, "GroupBuyInfo/GroupInfo/btnYes");
        // Takes .gameObject directly on the Find result, so a missing GroupNum node throws here
        // instead of leaving a null field.
        groupInfoNum = transform.Find("GroupBuyInfo/GroupInfo/GroupNum").gameObject;
        lblInfoNum = GameTools.FindComponent<Text>(transform, "GroupBuyInfo/GroupInfo/GroupNum/lblNum");

        groupBoxInfo = GameTools.FindComponent<GroupBoxInfo>(transform,"GroupBoxInfo");

        groupUsePrompt = GameTools.FindComponent<GroupUsePrompt>(transform, "GroupUsePrompt");
    }

    protected override void RegisterEvent()
    {
        btnClose.onClick.AddListener(OnBtnShopCloseClick);
        btnInfoYes.onClick.AddListener(OnBtnInfoYesClick);
        btnInfoClose.onClick.AddListener(OnBtnInfoCloseClick);
    }

    /// <summary>
    /// RemoveAllListeners clears every listener on these buttons, including any added outside
    /// RegisterEvent.
    /// </summary>
    protected override void CancelEvent()
    {
        btnClose.onClick.RemoveAllListeners();
        btnInfoYes.onClick.RemoveAllListeners();
        btnInfoClose.onClick.RemoveAllListeners();
    }

    public override void OnOpen(object[] value)
    {
        // Listeners are added on each open and removed in OnClose, so the labels and gifts only
        // react to events while the shop is open.
        base.OnOpen(value);
        EventDispatcher.Instance.AddListenerTrigger("OnGoldChange", OnGoldChange);
        EventDispatcher.Instance.AddListenerTrigger("OnDiamondChange", OnDiamondChange);
        EventDispatcher.Instance.AddListenerTrigger("OnSaveData_Bool", OnSaveData_Bool);
        // Passing null is fine because both handlers ignore their argument and read Playerinfo
        // directly.
        OnGoldChange(null);
        OnDiamondChange(null);
        RefreshGift();
        RefreshDiamond();
        RefreshStrengthen();
        // The box section shows only after the OpenTenMiner flag is set. RefreshBoxItem can still
        // hide it again when there is no box data, so it must run after this SetActive.
        bool isBox = PlayerPrefsTools.GetBool(GuideGameState.OpenTenMiner);
        groupBoxItem.gameObject.SetActive(isBox);
        if (isBox)
        {
            RefreshBoxItem();
        }
        // The science coin section depends on OpenFiveMiner. Its rows are rebuilt only when the
        // flag is set.
        bool isScienceCoin = PlayerPrefsTools.GetBool(GuideGameState.OpenFiveMiner);
        groupScienceCoinItem.gameObject.SetActive(isScienceCoin);
        if (isScienceCoin)
        {
            RefreshScienceCoinItem();
        }

        //新手引导
        if (!(GuideManager.instance.CheckGuidePlay((int)GuideEnum.Shop)))
        {
            // The scroll position is adjusted only when CheckGuidePlay for the shop guide returns
            // false.
            StartCoroutine(YieldSetPos());
        }
    }

    /// <summary>
    /// 位置调整
    /// </summary>
    /// <returns></returns>
    private IEnumerator YieldSetPos()
    {
        // The first run waits 0.5 s and later runs wait 0.1 s. The delay lets the refreshed
        // sections settle before content is moved.
        if (isFirst)
        {
            isFirst = false;
            yield return new WaitForSeconds(0.5f);
        }
        else
        {
            yield return new WaitForSeconds(0.1f);
        }
        // Counts how many of the three gift blocks are showing, to choose a scroll offset. For
        // example, a hidden limited-time group with both other gift cards visible gives count 2,
        // so content moves to y 2650.
        int count = 0;
        if (groupLimitedTimeGift.gameObject.activeSelf)
        {
            count++;
        }
        // Checks the gift cards themselves, since RefreshGift toggles these cards rather than
        // their parent groups.
        if (DiamondGift.gameObject.activeSelf)
        {
            count++;
        }
        if (StrengthenItemGift.gameObject.activeSelf)
        {
            count++;
        }

        switch (count)
        {
            case 0:
                content.anchoredPosition = new Vector3(0, 1580, 0);
                break;
            case 1:
                content.anchoredPosition = new Vector3(0, 2547, 0);
                break;
            case 2:
                content.anchoredPosition = new Vector3(0, 2650, 0);
                break;
            case 3:
                content.anchoredPosition = new Vector3(0, 3555, 0);
                break;
            default:
                break;
        }
    }

    public override void OnClose()
    {
        base.OnClose();
        // These must use the same event names and handlers as OnOpen for the removal to match.
        EventDispatcher.Instance.RemoveListenerTrigger("OnGoldChange", OnGoldChange);
        EventDispatcher.Instance.RemoveListenerTrigger("OnDiamondChange", OnDiamondChange);
        EventDispatcher.Instance.RemoveListenerTrigger("OnSaveData_Bool", OnSaveData_Bool);
    }
    //判断再保存Data
    private void OnSaveData_Bool(object value)
    {
        // Assumes the event payload is the key string; a payload of another type throws here.
        string key = (string)value;
        if (key == GuideGameState.OpenThirdMiner)
        {
            RefreshGift();
        }
    }

    private void OnGoldChange(object value)
    {
        // Gold is formatted through GoldToString, while diamonds are shown as a plain integer.
        lblGold.text = GameTools.GoldToString(Playerinfo.Instance.Gold);
    }

    private void OnDiamondChange(object value)
    {
        lblDiamond.text = Playerinfo.Instance.Diamond.ToString();
    }

    /// <summary>
    /// 刷新宝石
    /// </summary>
    private void RefreshDiamond()
    {
        // Only config entries with ID below 7 become diamond rows. IDs 7 to 9 feed the gift cards
        // in RefreshGift.
        List<ShopConfigDataItem> configData = DataModuleManger.Instance.GetDataModule<ShopConfigModule>().listShopConfigData;
        for (int i = 0; i < listShopDiamondItem.Count; i++)
        {
            listShopDiamondItem[i].gameObject.SetActive(false);
        }
        // index counts matching entries only, so pool slots stay contiguous. For example, configs
        // with IDs 2, 5 and 8 fill slots 0 and 1 and leave any other pooled rows hidden.
        int index = 0;
        for (int i = 0; i < configData.Count; i++)
        {
            if (configData[i].Data.ID < 7)
            {
                if (index >= listShopDiamondItem.Count)
                {
                    // A new row is filled before it joins the pool. Reused rows are reactivated
                    // and refilled in the else branch.
                    ShopDiamondItem item = GameObject.Instantiate(ResourceManager.LoadItem<ShopDiamondItem>("ShopDiamondItem"));
                    item.transform.parent = diamondParent;
                    item.transform.localPosition = Vector3.zero;
                    item.transform.localScale = Vector3.one;
                    item.RefreshItem(configData[i]);
                    listShopDiamondItem.Add(item);
                }
                else
                {
                    listShopDiamondItem[index].gameObject.SetActive(true);
                    listShopDiamondItem[index].RefreshItem(configData[i]);
                }
                index++;
            }
        }
    }

    //刷新礼包
    public void RefreshGift()
    {
        //限时礼包
        if (Playerinfo.Instance.IsBuyLimitedTimeGiftTime)
        {
            groupLimitedTimeGift.gameObject.SetActive(false);
        }
        else if (PlayerPrefsTools.GetBool(GuideGameState.OpenThirdMiner))
        {
            // After OpenThirdMiner is set, the gift shows only while LimitedTimeGiftTime is above
            // zero, and it is filled from config ID 7.
            bool isActive = Playerinfo.Instance.LimitedTimeGiftTime > 0;
            groupLimitedTimeGift.gameObject.SetActive(isActive);
            if (isActive)
            {
                LimitedTimeGift.RefreshItem(DataModuleManger.Instance.GetDataModule<ShopConfigModule>().GetConfigDataByID(7));
            }
        }
        else
        {
            groupLimitedTimeGift.gameObject.SetActive(false);
        }

        //最高礼包
        DiamondGift.gameObject.SetActive(!Playerinfo.Instance.IsBuyDiamondGift);
        if (!Playerinfo.Instance.IsBuyDiamondGift)
        {
            DiamondGift.RefreshItem(DataModuleManger.Instance.GetDataModule<ShopConfigModule>().GetConfigDataByID(8));
        }
        //加速礼包
        StrengthenItemGift.gameObject.SetActive(!Playerinfo.Instance.IsBuyStrengthenItemGift);
        if (!Playerinfo.Instance.IsBuyStrengthenItemGift)
        {
            StrengthenItemGift.RefreshItem(DataModuleManger.Instance.GetDataModule<ShopConfigModule>().GetConfigDataByID(9));
        }
    }
    /// <summary>
    /// 刷新加速
    /// </summary>
    private void RefreshStrengthen()
    {
        // ShopType.StrengthenItem rows come from ShopDataModule's dictionary, and a missing key is
        // treated like no data.
        List<ShopItemData> data = null;
        if (DataModuleManger.Instance.GetDataModule<ShopDataModule>().dicShopItem.ContainsKey(ShopType.StrengthenItem))
        {
            data = DataModuleManger.Instance.GetDataModule<ShopDataModule>().dicShopItem[ShopType.StrengthenItem];
        }
        if (data == null)
        {
            groupStrengthenItem.gameObject.SetActive(false);
            return;
        }
        // Returning early on an empty list leaves old rows active, but they are invisible because
        // their group is hidden.
        groupStrengthenItem.gameObject.SetActive(data.Count > 0);
        if (data.Count <= 0)
        {
            return;
        }
        for (int i = 0; i < listShopStrengthenItem.Count; i++)
        {
            listShopStrengthenItem[i].gameObject.SetActive(false);
        }
        // Unlike RefreshDiamond there is no filter, so list position i maps directly to pool slot
        // i.
        for (int i = 0; i < data.Count; i++)
        {
            if (i >= listShopStrengthenItem.Count)
            {
                ShopStrengthenItem item = GameObject.Instantiate(ResourceManager.LoadItem<ShopStrengthenItem>("ShopStrengthenItem"));
                item.transform.parent = strengthenItemParent;
                item.transform.localScale = Vector2.one;
                item.transform.localPosition = Vector2.zero;
                item.RefreshItem(data[i]);
                listShopStrengthenItem.Add(item);
            }
            else
            {
                listShopStrengthenItem[i].gameObject.SetActive(true);
                listShopStrengthenItem[i].RefreshItem(data[i]);
            }
        }
    }

    /// <summary>
    /// Mirrors RefreshStrengthen for ShopType.BoxItem. A missing key or an empty list hides the box
    /// group, overriding the flag check in OnOpen.
    /// </summary>
    private void RefreshBoxItem()
    {
        List<ShopItemData> data = null;
        if (DataModuleManger.Instance.GetDataModule<ShopDataModule>().dicShopItem.ContainsKey(ShopType.BoxItem))
        {
            data = DataModuleManger.Instance.GetDataModule<ShopDataModule>().dicShopItem[ShopType.BoxItem];
        }
        if (data == null)
        {
            groupBoxItem.gameObject.SetActive(false);
            return;
        }
        groupBoxItem.gameObject.SetActive(data.Count > 0);
        if (data.Count <= 0)
        {
            return;
        }
        for (int i = 0; i < listShopBoxItem.Count; i++)
        {
            listShopBoxItem[i].gameObject.SetActive(false);
        }
        for (int i = 0; i < data.Count; i++)
        {
            if (i >= listShopBoxItem.Count)
            {
                ShopBoxItem item = GameObject.Instantiate(ResourceManager.LoadItem<ShopBoxItem>("ShopBoxItem"));
                item.transform.parent = boxItemParent;
                item.transform.localScale = Vector2.one;
                item.transform.localPosition = Vector2.zero;
                item.RefreshItem(data[i]);
                listShopBoxItem.Add(item);
            }
            else
            {
                listShopBoxItem[i].gameObject.SetActive(true);
                listShopBoxItem[i].RefreshItem(data[i]);
            }
        }
    }

    /// <summary>
    /// Builds two offers per mainland, one for quantity 1 and one for 10. For example, three
    /// mainlands give six rows, in slots 0 to 5, ordered mainland 0 x1, mainland 0 x10, mainland 1
    /// x1, and so on.
    /// </summary>
    private void RefreshScienceCoinItem()
    {
        for (int i = 0; i < listShopScienceCoinItem.Count; i++)
        {
            listShopScienceCoinItem[i].gameObject.SetActive(false);
        }
        // No null or empty check here, unlike the box and strengthen lists; an empty listData just
        // leaves every row hidden.
        List<MainlandDataItem> mainlandData = DataModuleManger.Instance.GetDataModule<MainlandDataModule>().listData;
        int index = 0;
        for (int i = 0; i < mainlandData.Count; i++)
        {
            for (int j = 0; j < 2; j++)
            {
                int num = j == 0 ? 1 : 10;
                if (index >= listShopScienceCoinItem.Count)
                {
                    ShopScienceCoinItem item = GameObject.Instantiate(ResourceManager.LoadItem<ShopScienceCoinItem>("ShopScienceCoinItem"));
                    item.transform.parent = scienceCoinItemParent;
                    item.transform.localScale = Vector2.one;
                    item.transform.localPosition = Vector2.zero;
                    item.RefreshItem(mainlandData[i].Data.ID, num);
                    listShopScienceCoinItem.Add(item);
                }
                else
                {
                    listShopScienceCoinItem[index].gameObject.SetActive(true);
                    listShopScienceCoinItem[index].RefreshItem(mainlandData[i].Data.ID, num);
                }
                index++;
            }
        }
    }

    /// <summary>
    /// The row behind the open buy panel. OnBtnInfoYesClick uses it to decide what to charge and
    /// grant, and it is reset to null whenever the panel is hidden.
    /// </summary>
    private ShopItemBase preBuyShopItem;

    /// <summary>
    /// 显示购买界面
    /// </summary>
    /// <param name="isShow">是否显示</param>
    /// <param name="shop"></param>
    public void ShowGroupInfo(bool isShow, ShopItemBase shop = null)
    {
        // The row is stored even when hiding, so calling with isShow false and the default null
        // clears it.
        groupInfo.gameObject.SetActive(isShow);
        preBuyShopItem = shop;
        if (isShow)
        {
            if (shop is ShopScienceCoinItem)
            {
                groupInfoNum.SetActive(true);
                lblInfoDes.gameObject.SetActive(false);
                ShopScienceCoinItem coinItem = shop as ShopScienceCoinItem;
                // The science coin total is ScienceCoinNormalDiamondPrice times the quantity. For
                // example, with a configured price of 5 and num 10, the label asks for 50.
                lblInfoNum.text = "x" + coinItem.num;
                picInfoIcon.sprite = ResourceManager.LoadTextureByMainland("ScienceCoinIcon", coinItem.mainlandID);
                lblInfoBuy.text = "Buy for          " + GameConfigs.ScienceCoinNormalDiamondPrice * coinItem.num + "?";
            }
            else if (shop is ShopStrengthenItem)
            {
                groupInfoNum.SetActive(false);
                lblInfoDes.gameObject.SetActive(true);
                ShopStrengthenItem strengthenItem = shop as ShopStrengthenItem;
                string hour, minute, second;
                // Builds the text from the item's multiplier and duration. Only the string
                // TimeToString returns is used, and its hour, minute and second outputs are
                // ignored.
                lblInfoDes.text = strengthenItem.DataTemp.Data.Multiple + "x income for " + GameTools.TimeToString(out hour, out minute, out second, strengthenItem.DataTemp.Data.Time) + "in all farmer";
                picInfoIcon.sprite = ResourceManager.LoadTexture(strengthenItem.DataTemp.Data.Icon);
                // The strengthen price shown here is DiamondPrice even when the purchase will be
                // free.
                lblInfoBuy.text = "Buy for          " + strengthenItem.ShopData.Data.DiamondPrice + "?";
            }
        }
    }

    /// <summary>
    /// 购买按钮点击
    /// </summary>
    private void OnBtnInfoYesClick()
    {
        // Does nothing without a stored row. Row types other than the two handled here also do
        // nothing.
        if (preBuyShopItem != null)
        {
            if (preBuyShopItem is ShopScienceCoinItem)
            {
                ShopScienceCoinItem coinItem = preBuyShopItem as ShopScienceCoinItem;
                // The balance is checked against the same product that ShowGroupInfo displayed, so
                // the charge matches the label.
                if (Playerinfo.Instance.Diamond >= GameConfigs.ScienceCoinNormalDiamondPrice * coinItem.num)
                {
                    Playerinfo.Instance.Diamond -= GameConfigs.ScienceCoinNormalDiamondPrice * coinItem.num;
                    Playerinfo.Instance.AddScienceCoin(coinItem.mainlandID, coinItem.num);
                    OnBtnInfoCloseClick();
                    PlaySoundManager.Instance.PlayAudio("BuySuccess");
                    ShowGroupInfo(false, null);
                    TipsView.ShowTips("Buy success!");
                    SDKManager.LogEvent("Itemnum", coinItem.mainlandID.ToString() + "_" + coinItem.num);
                    SDKManager.LogQuest(coinItem.mainlandID, QuestStatus.START, QuestType.MAIN, "Itemnum", coinItem.num.ToString());
                }
                else
                {
                    TipsView.ShowTips(GameConfigs.Tip_LackOfDiamonds);
                }
            }
            else if (preBuyShopItem is ShopStrengthenItem)
            {
                ShopStrengthenItem item = preBuyShopItem as ShopStrengthenItem;
                int price = item.ShopData.Data.DiamondPrice;
                // Item 3001 costs nothing while CheckGuidePlay for the shop guide returns false.
                // In that same case, the use prompt further down is skipped.
                if (item.DataTemp.Data.ID == 3001 && !GuideManager.instance.CheckGuidePlay((int)GuideEnum.Shop))
                {
                    price = 0;
                }
                if (Playerinfo.Instance.Diamond >= price)
                {
                    Playerinfo.Instance.Diamond -= price;
                    Playerinfo.Instance.AddStrengthenItem(item.ShopData.Data.ItemID, 1);
                    PlaySoundManager.Instance.PlayAudio("BuySuccess");
                    // The list is refreshed only after a free purchase, so the strengthen rows are
                    // rebuilt from current shop data.
                    if (price == 0)
                    {
                        RefreshStrengthen();
                    }
                    ShowGroupInfo(false, null);
                    TipsView.ShowTips("Buy success!");
                    if (item.DataTemp.Data.ID != 3001 || GuideManager.instance.CheckGuidePlay((int)GuideEnum.Shop))
                    {
                        groupUsePrompt.Open(item.DataTemp);
                    }

                    SDKManager.LogEvent("Itemnum", item.ShopData.Data.ItemID.ToString());
                    SDKManager.LogQuest(item.ShopData.Data.ItemID, QuestStatus.START, QuestType.MAIN, "Itemnum", string.Empty);
                    // Runs after every successful strengthen purchase: the shop guide is closed
                    // and the OpenOther guide is started, whether or not the item was free.
                    GuideManager.instance.CloseGuide((int)GuideEnum.Shop);
                    GuideManager.instance.StartGuide((int)GuideEnum.OpenOther, true);
                }
                else
                {
                    TipsView.ShowTips(GameConfigs.Tip_LackOfDiamonds);
                }
            }
        }
    }

    /// <summary>
    /// 关闭购买界面
    /// </summary>
    private void OnBtnInfoCloseClick()
    {
        // Used by both the mask button and a successful coin purchase. Each hides the panel and
        // clears preBuyShopItem.
        PlaySoundManager.PlayButtonSound();
        ShowGroupInfo(false);
    }

    /// <summary>
    /// item and price are used only when opening. Closing ignores them, so callers may pass
    /// placeholders.
    /// </summary>
    public void ShowGroupBoxInfo(bool isShow,BoxItemDataItem item,int price)
    {
        if (isShow)
        {
            groupBoxInfo.OnOpen(item,price);
        }
        else
        {
            groupBoxInfo.OnClose();
        }
    }

    /// <summary>
    /// 关闭商店界面
    /// </summary>
    private void OnBtnShopCloseClick()
    {
        // Closing runs inside the LoadMask.Load callback, so the view's base close happens only
        // when that callback fires.
        LoadMask.Load(() =>
        {
            OnBtnCloseClick();
        });
    }
}
