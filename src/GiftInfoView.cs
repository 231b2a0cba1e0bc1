/*
 * Shows the contents and price of one shop gift, chosen by the shop id passed to OnOpen. InitView
 * binds the title, top image, buy button and seven reward rows (GroupHave1 to GroupHave7), each
 * held in a HaveInfo. OnOpen looks up the shop and price data, hides every row, then turns rows
 * back on one per reward, filling icon, label and count according to the reward type. Id 8 is
 * drawn as a single fixed row instead. The buy button hands the shop id to PaymentManager and
 * closes the view when the purchase callback runs.
 */
using UnityEngine;
using UnityEngine.UI;

public class GiftInfoView : ViewBase
{
    private Image picTitle;
    private Text lblTitle;
    private Button btnClose;
    private Button btnBuy;
    private Text lblPrice;
    private Image picTop;
    /// <summary>
    /// Seven row slots, filled in InitView from children GroupHave1 through GroupHave7; GroupHave8
    /// holds the buy button instead.
    /// </summary>
    private HaveInfo[] haveInfoArray = new HaveInfo[7];

    /// <summary>
    /// Config of the gift on show; null until the first OnOpen sets it.
    /// </summary>
    private ShopConfigDataItem data;

    public GiftInfoView()
    { }

    protected override void InitView()
    {
        btnClose = GameTools.FindComponent<Button>(transform, "GameObject/btnClose");
        picTitle = GameTools.FindComponent<Image>(transform, "GameObject/picTitle");
        lblTitle = GameTools.FindComponent<Text>(transform, "GameObject/picTitle/Text");
        btnBuy= GameTools.FindComponent<Button>(transform, "GameObject/GroupInfo/GroupHave8/btnBuy");
        lblPrice = GameTools.FindComponent<Text>(transform, "GameObject/GroupInfo/GroupHave8/btnBuy/lblPrice");
        picTop = GameTools.FindComponent<Image>(transform, "GameObject/picTop");

        for (int i = 0; i < this.haveInfoArray.Length; i++)
        {
            this.haveInfoArray[i] = new HaveInfo();
            // transform.Find returns null for a missing child, so .gameObject throws here if any
            // of the seven row objects is absent.
            haveInfoArray[i].obj = transform.Find("GameObject/GroupInfo/GroupHave" + (i + 1)).gameObject;
            haveInfoArray[i].picIcon= GameTools.FindComponent<Image>(haveInfoArray[i].obj.transform,"picIcon");
            haveInfoArray[i].lblInfo= GameTools.FindComponent<Text>(haveInfoArray[i].obj.transform,"lblHave");
            haveInfoArray[i].lblNum = GameTools.FindComponent<Text>(haveInfoArray[i].obj.transform, "lblNum");
        }
    }

    protected override void RegisterEvent()
    {
        this.btnClose.onClick.AddListener(OnBtnCloseClick);
        this.btnBuy.onClick.AddListener(OnBtnBuyClick);
    }

    protected override void CancelEvent()
    {
        btnClose.onClick.RemoveAllListeners();
        btnBuy.onClick.RemoveAllListeners();
    }

    /// <summary>
    /// Exposes the config loaded by the latest OnOpen.
    /// </summary>
    public ShopConfigDataItem Data
    {
        get
        {
            return data;
        }
    }
    public override void OnOpen(params object[] value)
    {
        base.OnOpen(value);
        // The first argument must be the shop id as a boxed int; any other type makes this
        // unboxing cast throw.
        int id = (int)value[0];
        data = Singletons<DataModuleManger>.Instance.GetDataModule<ShopConfigModule>().GetConfigDataByID(id);
        // Every row is hidden first, so rows left over from a previous gift with more rewards do
        // not stay visible.
        for (int i = 0; i < haveInfoArray.Length; i++)
        {
            haveInfoArray[i].obj.SetActive(false);
        }
        this.picTop.sprite = ResourceManager.LoadTexture(data.Data.TopImage);
        this.lblTitle.text = data.Data.Name;
        // The price label comes from a separate point record, looked up through the gift's
        // pointID.
        var pointData = Singletons<DataModuleManger>.Instance.GetDataModule<ShopConfigModule>().GetPointDataByID(data.Data.pointID);
        this.lblPrice.text = pointData.Data.PriceName;
        // Shop id 8 skips the reward list and shows one fixed row with its own text and an empty
        // count.
        if (id == 8)
        {
            haveInfoArray[0].obj.SetActive(true);
            haveInfoArray[0].picIcon.sprite = ResourceManager.LoadTexture("UI_Icon_Cu01");
            haveInfoArray[0].lblNum.text = string.Empty;
            haveInfoArray[0].lblInfo.text = "100 Super Cash every day for 30days  and 300 Super Cash now!";
        }
        else
        {
            // Rewards fill rows in list order, one row each, so the list must hold no more than
            // seven entries or the array index throws.
            for (int i = 0; i < data.listReward.Count; i++)
            {
                haveInfoArray[i].obj.SetActive(true);
                switch (data.listReward[i].rewardType)
                {
                    // Admin, Box and ScienceCoin rows show their table's icon and name, with the
                    // count in lblNum.
                    case RewardType.Admin:
                        var admin = Singletons<DataModuleManger>.Instance.GetDataModule<AdministratorsDataModule>().GetDataByID(data.listReward[i].itemId);
                        haveInfoArray[i].picIcon.sprite = ResourceManager.LoadTexture(admin.Data.Icon);
                        haveInfoArray[i].lblInfo.text = admin.Data.Name;
                        haveInfoArray[i].lblNum.text = data.listReward[i].num.ToString();
                        break;
                    case RewardType.Box:
                        var box = Singletons<DataModuleManger>.Instance.GetDataModule<BoxItemDataModule>().GetDataByID(data.listReward[i].itemId);
                        haveInfoArray[i].picIcon.sprite = ResourceManager.LoadTexture(box.Data.Icon);
                        haveInfoArray[i].lblInfo.text = box.Data.Name;
                        haveInfoArray[i].lblNum.text = data.listReward[i].num.ToString();
                        break;
                    // For Diamond the amount goes into the label and the count always reads "X 1".
                    // Example: num 300 gives "300Super Cash".
                    case RewardType.Diamond:
                        haveInfoArray[i].picIcon.sprite = ResourceManager.LoadTexture("UI_Icon_Cu01");
                        haveInfoArray[i].lblNum.text = "X 1";
                        haveInfoArray[i].lblInfo.text = data.listReward[i].num + "Super Cash";
                        break;
                    case RewardType.Gold:
                        // The Gold icon is loaded through LoadTextureByMainland rather than
                        // LoadTexture.
                        haveInfoArray[i].picIcon.sprite = ResourceManager.LoadTextureByMainland("UI_Icon_Cu02");
                        // The gold amount scales num by NumericalFormula's value for the current
                        // mine. Example: num 60 with a formula result of 50 gives 3000, formatted
                        // by GoldToString.
                        double gold = data.listReward[i].num * NumericalFormula.GetScendGoldByMine(GameTools.GetNowMine.Data.ID, true);
                        haveInfoArray[i].lblNum.text = "X 1";
                        haveInfoArray[i].lblInfo.text = GameTools.GoldToString(gold) + " Cash";
                        break;
                    case RewardType.ScienceCoin:
                        var item = Singletons<DataModuleManger>.Instance.GetDataModule<ItemDataModule>().GetDataByID(data.listReward[i].itemId);
                        haveInfoArray[i].picIcon.sprite = ResourceManager.LoadTexture(item.Data.Icon);
                        haveInfoArray[i].lblInfo.text = item.Data.Name;
                        haveInfoArray[i].lblNum.text = data.listReward[i].num.ToString();
                        break;
                    case RewardType.StrengthenItem:
                        var strengthenItem = Singletons<DataModuleManger>.Instance.GetDataModule<StrengthenItemDataModule>().GetDataByID(data.listReward[i].itemId);
                        haveInfoArray[i].picIcon.sprite = ResourceManager.LoadTexture(strengthenItem.Data.Icon);
                        // The label combines the item's Multiple and its Time, formatted by
                        // TimeToString; the out parts are not used.
                        haveInfoArray[i].lblInfo.text = strengthenItem.Data.Multiple + "x income for " + GameTools.TimeToString(out string hour, out string minute, out string second, strengthenItem.Data.Time)+" in all farm";
                        haveInfoArray[i].lblNum.text = data.listReward[i].num.ToString();
                        break;
                    default:
                        break;
                }
            }
        }
    }

    private void OnBtnBuyClick()
    {
        // The lambda closes the view once PaymentManager invokes the callback.
        PaymentManager.Instance.BuyShopItem(data.Data.ID, () => { OnClose(); });
    }
}

/// <summary>
/// Holds the widgets of one reward row: its root object, icon, description label and count label.
/// </summary>
class HaveInfo
{
    public GameObject obj;
    public Image picIcon;
    public Text lblInfo;
    public Text lblNum;
}
