/*
 * A daily reward cell that shows one day's reward and, when clicked, reports itself to
 * DailyRewardView as the selected cell. RefreshItem binds a DailyRewardDataItem and draws its
 * icons, amount, day and claimed state. Claimed days get a mask and a disabled button. IsSelect
 * only toggles the highlight image, so DailyRewardView decides which cell is marked.
 */
using UnityEngine;
using UnityEngine.UI;

public class DailyRewardItem : ItemBase
{
    /// <summary> 选项按钮 </summary>
    private Button btnSelect;
    /// <summary> 类型图标 </summary>
    private Image picIcon;
    /// <summary> 项图标 </summary>
    private Image picItemIcon;
    /// <summary> 数量 </summary>
    private Text lblNum;
    /// <summary> 底框 </summary>
    private Image picBottom;
    /// <summary> D </summary>
    private Text lblDay;
    /// <summary> 领取 </summary>
    private Image picReward;
    /// <summary> 选择 </summary>
    private Image picSelect;
    /// <summary> 遮罩 </summary>
    private Image picMask;
    /// <summary> 数据 </summary>
    private DailyRewardDataItem data;
    public DailyRewardDataItem Data
    {
        get { return data; }
    }
    /// <summary> 是否选中 </summary>
    private bool isSelect;
    /// <summary>
    /// Setting the flag also shows or hides picSelect, so InitView must have found picSelect before
    /// the first set.
    /// </summary>
    public bool IsSelect
    {
        get { return isSelect; }
        set 
        { 
            isSelect = value;
            picSelect.gameObject.SetActive(isSelect);
        }
    }

    protected override void InitView()
    {
        btnSelect = GameTools.FindComponent<Button>(this.transform, "picBg");
        picIcon = GameTools.FindComponent<Image>(this.transform, "picIcon");
        picItemIcon = GameTools.FindComponent<Image>(this.transform, "GroupTop/picIcon");
        lblNum = GameTools.FindComponent<Text>(this.transform, "GroupTop/lblNum");
        picBottom = GameTools.FindComponent<Image>(this.transform, "picBottom");
        lblDay = GameTools.FindComponent<Text>(this.transform, "picBottom/lblDay");
        picReward = GameTools.FindComponent<Image>(this.transform, "picReward");
        picSelect = GameTools.FindComponent<Image>(this.transform, "picSelect");
        picMask = GameTools.FindComponent<Image>(this.transform, "picMask");
    }

    protected override void RegisterEvent()
    {
        btnSelect.onClick.AddListener(OnBtnSelectClick);
    }
    protected override void CancelEvent()
    {
        btnSelect.onClick.RemoveAllListeners();
    }
    /// <summary> 刷新Item </summary>
    public void RefreshItem(DailyRewardDataItem data)
    {
        this.data = data;
        // A claimed day cannot be selected: its button is disabled here, and OnSelect checks the
        // same flag again.
        btnSelect.interactable = !data.IsReward;
        picIcon.sprite = ResourceManager.LoadTexture(data.Data.Icon);
        // The small icon depends on the reward type. Box, admin, science coin and strengthen
        // rewards each look up their own data module by RewardItemID. A type not listed keeps the
        // sprite left from the cell's previous binding.
        switch (data.RewardType)
        {
            case RewardType.Gold:
                picItemIcon.sprite = ResourceManager.LoadTextureByMainland("UI_Icon_Cu02");
                break;
            case RewardType.Diamond:
                picItemIcon.sprite = ResourceManager.LoadTexture("UI_Icon_Cu01");
                break;
            case RewardType.Box:
                BoxItemDataItem box = Singletons<DataModuleManger>.Instance.GetDataModule<BoxItemDataModule>().GetDataByID(data.Data.RewardItemID);
                picItemIcon.sprite = ResourceManager.LoadTexture(box.Data.Icon);
                break;
            case RewardType.Admin:
                AdministratorsDataItem admin = Singletons<DataModuleManger>.Instance.GetDataModule<AdministratorsDataModule>().GetDataByID(data.Data.RewardItemID);
                picItemIcon.sprite = ResourceManager.LoadTexture(admin.Data.Icon);
                break;
            case RewardType.ScienceCoin:
                ItemDataItem item = Singletons<DataModuleManger>.Instance.GetDataModule<ItemDataModule>().GetDataByID(data.Data.RewardItemID);
                picItemIcon.sprite = ResourceManager.LoadTexture(item.Data.Icon);
                break;
            case RewardType.StrengthenItem:
                StrengthenItemDataItem strengthenItem = Singletons<DataModuleManger>.Instance.GetDataModule<StrengthenItemDataModule>().GetDataByID(data.Data.RewardItemID);
                picItemIcon.sprite = ResourceManager.LoadTexture(strengthenItem.Data.Icon);
                break;
        }
        // The amount goes through GoldToString for every reward type, not only gold.
        lblNum.text = GameTools.GoldToString(data.Data.Num);
        picBottom.sprite = ResourceManager.LoadTexture(data.Data.BottomImage);
        // The label is built from the table's Day value, so 3 gives "Day 3".
        lblDay.text = "Day "+ data.Data.Day;
        picReward.gameObject.SetActive(data.IsReward);
        // Claimed days show both the claimed mark and the mask.
        picMask.gameObject.SetActive(data.IsReward);
    }
    private void OnBtnSelectClick()
    {
        OnSelect();
    }
    /// <summary> 选择该项 </summary>
    private void OnSelect()
    {
        // Clicks on claimed days are ignored; otherwise the view's SelectItem setter receives this
        // cell.
        if (!data.IsReward)
        {
            Singletons<ViewManager>.Instance.GetView<DailyRewardView>().SelectItem = this;
        }
    }
}
