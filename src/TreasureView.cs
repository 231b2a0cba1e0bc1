/*
 * Four UI panels built on ItemBase for boxes, map collection and the elevator. GroupBoxInfo shows
 * a box's contents and sells it for diamonds. GroupBoxItem plays Spine animations for one owned
 * box and asks OpenBoxView to open it. GroupCollectItem keeps a pool of CollectItem rows, one per
 * unlocked mine, and totals their gold. GroupElevator reflects the elevator's admin, skill and
 * cooldown state through EventDispatcher events. Each panel looks up its children by path in
 * InitView, adds listeners in RegisterEvent and removes the same ones in CancelEvent.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Popup for one box. OnOpen must run before the buy button is used, because OnBtnBuyClick reads
/// the data and price fields that OnOpen sets.
/// </summary>
public class GroupBoxInfo : ItemBase
{
    private Button btnClose;
    Image picName;
    Text lblName;
    Text lblNum;
    /// <summary>
    /// Fixed at three slots. InitView fills them from the children GroupHave1 to GroupHave3, and
    /// OnOpen shows one slot per description entry.
    /// </summary>
    private GroupHave[] groupHaveArray = new GroupHave[3];

    Image picIcon;
    Text lblHaveTitle;

    Button btnBuy;
    Text lblPrice;

    private BoxItemDataItem data;
    /// <summary>
    /// The price comes from the caller of OnOpen, not from data. OnBtnBuyClick compares it with the
    /// player's diamonds and subtracts it.
    /// </summary>
    private int price;
    protected override void InitView()
    {
        // The close button is the background mask object, so a click on the mask closes the popup.
        btnClose = GameTools.FindComponent<Button>(transform, "picMask");
        picName = GameTools.FindComponent<Image>(transform, "GroupInfo/GroupBoxName/picBg");
        lblName = GameTools.FindComponent<Text>(transform, "GroupInfo/GroupBoxName/lblName");
        lblNum = GameTools.FindComponent<Text>(transform, "GroupInfo/GroupNum/lblNum");
        for (int i = 0; i < groupHaveArray.Length; i++)
        {
            groupHaveArray[i] = new GroupHave();
            // Transform.Find returns null for a missing child, and reading .gameObject from it
            // then throws, so all three GroupHave children must exist.
            groupHaveArray[i].obj = transform.Find("GroupInfo/GroupInfo/GroupHave" + (i + 1)).gameObject;
            groupHaveArray[i].lblHave = GameTools.FindComponent<Text>(groupHaveArray[i].obj.transform, "lblHave");
            groupHaveArray[i].picIcon = GameTools.FindComponent<Image>(groupHaveArray[i].obj.transform, "picIcon");
        }
        picIcon = GameTools.FindComponent<Image>(transform, "GroupInfo/picIcon");
        lblHaveTitle = GameTools.FindComponent<Text>(transform, "GroupInfo/GroupInfo/lblTitle");

        // The buy button lives under a fourth child, GroupHave4, which is not in groupHaveArray,
        // so the row-hiding loop in OnOpen never hides it.
        btnBuy = GameTools.FindComponent<Button>(transform, "GroupInfo/GroupInfo/GroupHave4/btnBuy");
        lblPrice = GameTools.FindComponent<Text>(transform, "GroupInfo/GroupInfo/GroupHave4/btnBuy/lblPrice");
    }

    protected override void RegisterEvent()
    {
        btnClose.onClick.AddListener(OnBtnCloseClick);
        btnBuy.onClick.AddListener(OnBtnBuyClick);
    }

    protected override void CancelEvent()
    {
        btnClose.onClick.RemoveAllListeners();
        btnBuy.onClick.RemoveAllListeners();
    }
    public BoxItemDataItem Data
    {
        get
        {
            return data;
        }
    }
    /// <summary>
    /// Fills the popup from the box data. Each call first hides all rows and then shows only the
    /// rows it fills, so nothing from a previously opened box stays visible.
    /// </summary>
    public void OnOpen(BoxItemDataItem data, int price)
    {
        gameObject.SetActive(true);
        this.price = price;
        this.data = data;
        lblNum.text = data.Data.CardCount.ToString();
        lblName.text = data.Data.Name;
        // The grade colour table holds hex strings keyed by grade; HexToColor turns the box's
        // grade entry into the name background tint.
        picName.color = GameTools.HexToColor(GameConfigs.DicGradeColor[data.BoxType]);
        for (int i = 0; i < groupHaveArray.Length; i++)
        {
            // All rows are hidden first, so a box with fewer entries than the previous one leaves
            // no stale rows showing.
            groupHaveArray[i].obj.SetActive(false);
        }
        // Only the first three listDes entries are shown: one row per entry fills
        // groupHaveArray[i], which has exactly three slots, and the text of each row comes from
        // listData at the same index, so listData needs at least as many entries as listDes.
        for (int i = 0; i < data.listDes.Count && i < groupHaveArray.Length; i++)
        {
            string content = string.Empty;
            // A probability of exactly 1 is shown as a plain count. Any other value is shown as a
            // percentage; for example, 0.5 with num 2 gives "50%Change to get2", then the grade
            // name and "card".
            if (data.listData[i].probability == 1)
            {
                content = data.listData[i].num + GameConfigs.DicGradeName[data.listData[i].cardType] + "card";
            }
            else
            {
                content = data.listData[i].probability * 100 + "%Change to get" + data.listData[i].num + GameConfigs.DicGradeName[data.listData[i].cardType] + "card";
            }
            groupHaveArray[i].obj.SetActive(true);
            groupHaveArray[i].lblHave.text = content;
            // Each row's icon is tinted with the colour of that entry's card grade, not the box's
            // grade.
            groupHaveArray[i].picIcon.color = GameTools.HexToColor(GameConfigs.DicGradeColor[data.listData[i].cardType]);
        }

        picIcon.sprite = ResourceManager.LoadTexture(GameConfigs.DicCardIcon[data.BoxType]);
        // Normal boxes are titled "Contains" and the other three grades "Contains at least". A
        // grade outside these four leaves the title from the previous open.
        switch (data.BoxType)
        {
            case GradeType.Normal:
                lblHaveTitle.text = "Contains：";
                break;
            case GradeType.Rare:
                lblHaveTitle.text = "Contains at least：";
                break;
            case GradeType.Epic:
                lblHaveTitle.text = "Contains at least：";
                break;
            case GradeType.Legend:
                lblHaveTitle.text = "Contains at least：";
                break;
        }

        lblPrice.text = price.ToString();
    }
    public void OnClose()
    {
        gameObject.SetActive(false);
    }
    private void OnBtnCloseClick()
    {
        PlaySoundManager.PlayButtonSound();
        OnClose();
    }
    private void OnBtnBuyClick()
    {
        // An equal balance is enough: with 100 diamonds and a price of 100 the purchase goes
        // through and leaves 0. The diamonds are deducted before the box is added.
        if (Singletons<Playerinfo>.Instance.Diamond >= price)
        {
            PlaySoundManager.PlayButtonSound();
            Singletons<Playerinfo>.Instance.Diamond -= price;
            Singletons<Playerinfo>.Instance.AddBoxItem(data.Data.ID, 1);
            // A result window opens right after the purchase. This popup closes only when that
            // window closes, through CloseCallBack, which then opens RoleCardView.
            WindownBoxView windownBoxView = Singletons<ViewManager>.Instance.OpenView<WindownBoxView>(WindowBoxType.GroupBuyBox);
            windownBoxView.CloseCallBack = () =>
            {
                OnClose();
                Singletons<ViewManager>.Instance.OpenView<RoleCardView>(ActorType.ElevatorWorker);
            };
            // Three analytics calls follow a successful purchase; a failed one logs nothing and
            // only shows the lack-of-diamonds tip.
            SDKManager.LogEvent("Buy_chest", string.Empty);
            SDKManager.LogEvent("Itemnum", data.Data.ID.ToString());
            SDKManager.LogQuest(data.Data.ID, QuestStatus.START, QuestType.MAIN, "Itemnum", string.Empty);
        }
        else
        {
            TipsView.ShowTips(GameConfigs.Tip_LackOfDiamonds);
        }
    }
}
/// <summary>
/// Widget references for one content row of the popup, filled once in GroupBoxInfo.InitView.
/// </summary>
class GroupHave
{
    public GameObject obj;
    public Image picIcon;
    public Text lblHave;
}
/// <summary>
/// One owned box in the open-box screen. RefreshItem loads the box, ShowBox plays its idle
/// animation, and a click plays the opening animations and then hands the id to OpenBoxView.
/// </summary>
public class GroupBoxItem : ItemBase
{
    Button btnBox;
    Image picIcon;
    Text lblNum;
    SpineOrderInView spine;

    int id;

    BoxItemDataItem data;
    protected override void InitView()
    {
        btnBox = GameTools.FindComponent<Button>(transform, "btnBox");
        // The icon Image is taken from the same btnBox object as the button, so the box sprite is
        // the button's own graphic.
        picIcon = GameTools.FindComponent<Image>(transform, "btnBox");
        lblNum = GameTools.FindComponent<Text>(transform, "btnBox/picNum/lblNum");

        spine = GameTools.FindComponent<SpineOrderInView>(transform, "Spine");
    }
    protected override void CancelEvent()
    {
        btnBox.onClick.RemoveAllListeners();
    }

    protected override void RegisterEvent()
    {
        btnBox.onClick.AddListener(OnBtnBoxClick);
    }
   

    public int Id
    {
        get
        {
            return id;
        }
    }
    public void RefreshItem(int id, int num)
    {
        // The Spine canvas is reassigned on every refresh from OpenBoxView, so that view must
        // already be available through ViewManager.GetView.
        spine.canvas = Singletons<ViewManager>.Instance.GetView<OpenBoxView>().Canvas;
        this.id = id;
        // The id must match a box in BoxItemDataModule, because data.Data and data.BoxType are
        // read right after this lookup.
        data = Singletons<DataModuleManger>.Instance.GetDataModule<BoxItemDataModule>().GetDataByID(id);
        picIcon.sprite = ResourceManager.LoadTexture(data.Data.Icon);
        lblNum.text = num.ToString();

        ShowBox();
    }
    /// <summary>
    /// Chooses the skin Box1 to Box4 by grade. A grade outside the four leaves the current skin,
    /// and YieldPlaySpine is started in either case.
    /// </summary>
    public void ShowBox()
    {
        switch (data.BoxType)
        {
            case GradeType.Normal:
                spine.OnChangeSkin("Box1");
                break;
            case GradeType.Rare:
                spine.OnChangeSkin("Box2");
                break;
            case GradeType.Epic:
                spine.OnChangeSkin("Box3");
                break;
            case GradeType.Legend:
                spine.OnChangeSkin("Box4");
                break;
        }
        StartCoroutine(YieldPlaySpine());
    }
    IEnumerator YieldPlaySpine()
    {
        // Waits 0.1 seconds after the skin change before playing the matching Tiao animation for
        // the grade.
        yield return new WaitForSeconds(0.1f);
        switch (data.BoxType)
        {
            case GradeType.Normal:
                spine.OnPlay("Tiao-1", 1);
                break;
            case GradeType.Rare:
                spine.OnPlay("Tiao-2", 1);
                break;
            case GradeType.Epic:
                spine.OnPlay("Tiao-3", 1);
                break;
            case GradeType.Legend:
                spine.OnPlay("Tiao-4", 1);
                break;
        }
    }
    Coroutine yieldPlaySpine;
    /// <summary>
    /// Holds the running open coroutine. While it is non-null, further clicks are ignored.
    /// </summary>
    Coroutine yieldOpenBox;
    private void OnBtnBoxClick()
    {
        // Only the first click starts the sound and the coroutine; repeated clicks within the
        // first 0.3 seconds do nothing.
        if (yieldOpenBox == null)
        {
            PlaySoundManager.Instance.PlayAudio("OpenBox", -1);
            yieldOpenBox = StartCoroutine(YieldOpenBox());
        }
    }
    IEnumerator YieldOpenBox()
    {
        switch (data.BoxType)
        {
            case GradeType.Normal:
                spine.OnPlay("DK-1", 1);
                break;
            case GradeType.Rare:
                spine.OnPlay("DK-2", 1);
                break;
            case GradeType.Epic:
                spine.OnPlay("DK-3", 1);
                break;
            case GradeType.Legend:
                spine.OnPlay("DK-4", 1);
                break;
        }
        yield return new WaitForSeconds(0.3f);
        // Cleared after the 0.3 second wait rather than at the end of the coroutine. A click after
        // that point can start another open while the DK-DJ animation is still playing.
        yieldOpenBox = null;

        switch (data.BoxType)
        {
            case GradeType.Normal:
                spine.OnPlay("DK-DJ-1", 1);
                break;
            case GradeType.Rare:
                spine.OnPlay("DK-DJ-2", 1);
                break;
            case GradeType.Epic:
                spine.OnPlay("DK-DJ-3", 1);
                break;
            case GradeType.Legend:
                spine.OnPlay("DK-DJ-4", 1);
                break;
        }
        // The open request goes to OpenBoxView only after the DK-DJ animation has started, 0.3
        // seconds after the click.
        Singletons<ViewManager>.Instance.GetView<OpenBoxView>().OpenBox(id);
    }
}
/// <summary>
/// Map row for one mainland. It shows a CollectItem per unlocked mine, the total gold of those
/// items, and two buttons that start rewarded ads.
/// </summary>
public class GroupCollectItem : ItemBase
{
    Transform groupAll;
    Text lblAll;

    Transform groupButton;
    Button btnCollectVideo;
    Button btnUpAllVideo;
    List<CollectItem> listItem = new List<CollectItem>();
    protected override void InitView()
    {
        groupAll = transform.Find("All");
        lblAll = GameTools.FindComponent<Text>(transform, "All/lblAll");

        groupButton = transform.Find("GroupButton");
        btnCollectVideo = GameTools.FindComponent<Button>(transform, "GroupButton/btnCollect");
        btnUpAllVideo = GameTools.FindComponent<Button>(transform, "GroupButton/btnUpAll");
    }
    protected override void RegisterEvent()
    {
        btnCollectVideo.onClick.AddListener(OnBtnCollectVideoClick);
        btnUpAllVideo.onClick.AddListener(OnBtnUpAllVideoClick);
    }
    protected override void CancelEvent()
    {
        btnCollectVideo.onClick.RemoveAllListeners();
        btnUpAllVideo.onClick.RemoveAllListeners();
    }
    MainlandDataItem data;
    /// <summary>
    /// Reuses pooled rows in order and creates new ones only when the pool runs out. For example,
    /// with 2 pooled rows and 3 unlocked mines, rows 0 and 1 are refreshed and a third is
    /// instantiated. Locked mines are skipped and do not advance offset.
    /// </summary>
    public void RefreshItem(MainlandDataItem data)
    {
        this.data = data;
        int offset = 0;
        for (int i = 0; i < listItem.Count; i++)
        {
            // Every pooled row is hidden first; rows beyond the number of unlocked mines stay
            // hidden but stay in the pool.
            listItem[i].gameObject.SetActive(false);
        }
        CollectItem collectItem = null;
        double goldValue = 0;
        for (int i = 0; i < data.ListMine.Count; i++)
        {
            if (data.ListMine[i].IsUnlock)
            {
                if (offset >= listItem.Count)
                {
                    collectItem = Instantiate<CollectItem>(ResourceManager.LoadItem<CollectItem>("CollectItem"));
                    // A new row is parented under this group and its scale and local position are
                    // reset after parenting.
                    collectItem.transform.parent = transform;
                    collectItem.transform.localScale = Vector2.one;
                    collectItem.transform.localPosition = Vector2.zero;
                    collectItem.RefreshItem(data.ListMine[i].Data.ID);
                    listItem.Add(collectItem);
                    // goldValue is read after RefreshItem, so the total uses each row's refreshed
                    // value.
                    goldValue += collectItem.goldValue;
                }
                else
                {
                    collectItem = listItem[offset];
                    collectItem.gameObject.SetActive(true);
                    collectItem.RefreshItem(data.ListMine[i].Data.ID);
                    goldValue += collectItem.goldValue;
                }
                offset++;
            }
        }
        lblAll.text = GameTools.GoldToString(goldValue);
        // The total and the buttons are moved to the end of the sibling order, so they come after
        // every row, including rows created in this call.
        groupAll.SetAsLastSibling();
        groupButton.SetAsLastSibling();
    }

    private void OnBtnCollectVideoClick()
    {
        PlaySoundManager.PlayButtonSound();
        // The mainland data is handed to MapView before the rewarded ad is requested for the
        // button's trigger.
        Singletons<ViewManager>.Instance.GetView<MapView>().SetMainlandData(data);
        SDKManager.Instance.ShowRewardAd(ZALBEDORPoints.ADTrigger.MapCollect, btnCollectVideo);
    }
    void OnBtnUpAllVideoClick()
    {
        PlaySoundManager.PlayButtonSound();
        Singletons<ViewManager>.Instance.GetView<MapView>().SetMainlandData(data);
        SDKManager.Instance.ShowRewardAd(ZALBEDORPoints.ADTrigger.MapDoubleUp, btnUpAllVideo);
    }
    /// <summary>
    /// Forwards the timer to every pooled row, hidden ones included.
    /// </summary>
    public void OnGameTimer()
    {
        for (int i = 0; i < listItem.Count; i++)
        {
            listItem[i].OnGameTimer();
        }
    }
}
/// <summary>
/// Top panel for the elevator, built on GroupTopBase with ElevatorWorker. It updates the stored
/// gold label, the admin art and the skill or cooldown timer from dispatched events.
/// </summary>
public class GroupElevator : GroupTopBase<ElevatorWorker>
{
    Text lblGoldValue;

    ElevatorItem elevatorItem;
    protected override void Awake()
    {
        // actotType is set before base.Awake runs, so the base class sees the elevator actor type
        // when it reads the field.
        actotType = ActorType.ElevatorWorker;
        base.Awake();
    }

    protected override void InitView()
    {
        base.InitView();
        lblGoldValue = GameTools.FindComponent<Text>(transform, "lblGoldValue");

        elevatorItem = GameTools.FindComponent<ElevatorItem>(transform, "ElevatorItem");
    }
    protected override void RegisterEvent()
    {
        base.RegisterEvent();
        // Four event subscriptions; CancelEvent removes exactly the same four.
        EventDispatcher.Instance.AddListenerTrigger("OnNowAdminChange", OnNowAdminChange);
        EventDispatcher.Instance.AddListenerTrigger("GameTimer", OnGameTimer);
        EventDispatcher.Instance.AddListenerTrigger("OnElevatorCumulativeLoadValueChange", OnElevatorCumulativeLoadValueChange);
        EventDispatcher.Instance.AddListenerTrigger("OnSaveData_Bool", OnSaveData_Bool);
    }
    protected override void CancelEvent()
    {
        base.CancelEvent();
        EventDispatcher.Instance.RemoveListenerTrigger("OnNowAdminChange", OnNowAdminChange);
        EventDispatcher.Instance.RemoveListenerTrigger("GameTimer", OnGameTimer);
        EventDispatcher.Instance.RemoveListenerTrigger("OnElevatorCumulativeLoadValueChange", OnElevatorCumulativeLoadValueChange);
        EventDispatcher.Instance.RemoveListenerTrigger("OnSaveData_Bool", OnSaveData_Bool);
    }
    /// <summary>
    /// After the base refresh, OnNowAdminChange(null) takes its default path (elevator, index 1),
    /// so the admin widgets are always refreshed here.
    /// </summary>
    protected override void RefeshView()
    {
        base.RefeshView();
        lblGoldValue.text = GameTools.GoldToString(Data.CumulativeLoadValue);
        btnUseSkill.gameObject.SetActive(Data.NowWorkAdmin != null);
        OnNowAdminChange(null);
        // The elevator item stays hidden until the IsMinerFirstWork guide flag has been saved as
        // true; OnSaveData_Bool shows it when that key is later saved.
        elevatorItem.gameObject.SetActive(PlayerPrefsTools.GetBool(GuideGameState.IsMinerFirstWork, false));
        
    }

    void OnSaveData_Bool(object value)
    {
        // The event payload is the saved key as a string. Only two keys are acted on, and every
        // other key is ignored.
        string key =(string)value;
        if (key==GuideGameState.IsMinerFirstWork)
        {
            elevatorItem.gameObject.SetActive(true);
        }
        else if (key == GuideGameState.IsMinerLevelFive)
        {
            btnAdmin.gameObject.SetActive(true);
        }
    }
    protected override void OnBtnUseSkillClick()
    {
        base.OnBtnUseSkillClick();
        // The skill is used only when an admin is assigned. On success, the timer handler runs at
        // once so the countdown label appears without waiting for the next tick.
        if (Data.NowWorkAdmin != null && Data.OnUseSkill())
        {
            PlaySoundManager.Instance.PlayAudio("UseAdminSkill", -1);
            OnGameTimer(null);
        }
    }
    void OnNowAdminChange(object value)
    {
        // The payload is an object array of the actor type and an index. A null payload stands for
        // the elevator at index 1, and only that combination updates this panel.
        ActorType actortype;
        int arrayIndex;
        if (value == null)
        {
            actortype = ActorType.ElevatorWorker;
            arrayIndex = 1;
        }
        else
        {
            object[] values = (object[])value;
            actortype = (ActorType)values[0];
            arrayIndex = (int)values[1];
        }
        bool isNowAdmin = Data.NowWorkAdmin != null;
        if (actortype == ActorType.ElevatorWorker && arrayIndex == 1)
        {
            RefreshAdminColor(isNowAdmin);

            btnUseSkill.gameObject.SetActive(isNowAdmin && Data.NowWorkAdmin.IsCanUseSkill);
            // The time label is visible while the skill runs or while it is cooling down; with no
            // admin both conditions are false.
            lblSkillTime.gameObject.SetActive((isNowAdmin && Data.NowWorkAdmin.IsUseSkill) || (isNowAdmin && Data.NowWorkAdmin.IsCD));

            // The elevator works automatically exactly when an admin is assigned.
            elevatorItem.IsAutoWork = isNowAdmin;
        }

    }
    void RefreshAdminColor(bool isNowAdmin)
    {
        // The empty-admin background shows only when no admin is assigned and the IsMinerLevelFive
        // guide flag is set.
        picAdminBg.gameObject.SetActive(!isNowAdmin&& PlayerPrefsTools.GetBool(GuideGameState.IsMinerLevelFive, false));

        if (isNowAdmin)
        {
            adminSpine.OnChangeSkin(Data.NowWorkAdmin.AdministratorsTemp.Data.SpineSkin);
            picSkillIcon.sprite = ResourceManager.LoadTexture(GameConfigs.DicAdminSkillIcon[Data.NowWorkAdmin.AdministratorsTemp.SkillType]);

            adminSpine.gameObject.SetActive(true);
            if (Data.NowWorkAdmin.IsCD)
            {
                // During cooldown the portrait is dimmed to a grey of 85/255 per channel. With no
                // admin it is half-transparent white instead.
                picAdmin.color = new Color(85f / 255f, 85f / 255f, 85f / 255f, 1);
            }
            else
            {
                picAdmin.color = new Color(1, 1, 1, 1);
            }

        }
        else
        {
            adminSpine.gameObject.SetActive(false);
            picAdmin.color = new Color(1, 1, 1, 0.5f);
        }
    }
    /// <summary>
    /// Runs on each GameTimer event. Skill running: white countdown and effect on. Cooldown: grey
    /// "CD:" countdown and effect off. Otherwise: label and effect hidden. The skill button's
    /// visibility is recomputed only when the label's visibility changes.
    /// </summary>
    void OnGameTimer(object value)
    {
        bool isNowAdmin = Data.NowWorkAdmin != null;
        if (isNowAdmin && Data.NowWorkAdmin.IsUseSkill)
        {
            if (!lblSkillTime.gameObject.activeSelf)
            {
                lblSkillTime.gameObject.SetActive(true);
                btnUseSkill.gameObject.SetActive(isNowAdmin && Data.NowWorkAdmin.IsCanUseSkill);
            }
            string hour, minute, second;
            lblSkillTime.text = GameTools.TimeToString(out hour, out minute, out second, Data.NowWorkAdmin.SkillTime);
            lblSkillTime.color = GameTools.HexToColor("FFFFFFFF");
            if (!objAdminEffect.activeSelf)
            {
                objAdminEffect.SetActive(true);
            }
        }
        else if (isNowAdmin && Data.NowWorkAdmin.IsCD)
        {
            if (!lblSkillTime.gameObject.activeSelf)
            {
                lblSkillTime.gameObject.SetActive(true);
                btnUseSkill.gameObject.SetActive(isNowAdmin && Data.NowWorkAdmin.IsCanUseSkill);
            }
            string hour, minute, second;
            lblSkillTime.text = "CD:" + GameTools.TimeToString(out hour, out minute, out second, Data.NowWorkAdmin.SkillCD);
            lblSkillTime.color = GameTools.HexToColor("969696FF");
            if (objAdminEffect.activeSelf)
            {
                objAdminEffect.SetActive(false);
            }
        }
        else
        {
            if (lblSkillTime.gameObject.activeSelf)
            {
                lblSkillTime.gameObject.SetActive(false);
                btnUseSkill.gameObject.SetActive(isNowAdmin && Data.NowWorkAdmin.IsCanUseSkill);
            }
            if (objAdminEffect.activeSelf)
            {
                objAdminEffect.SetActive(false);
            }
        }
        RefreshAdminColor(isNowAdmin);
    }
    void OnElevatorCumulativeLoadValueChange(object value)
    {
        // The payload must be a boxed double; any other type throws InvalidCastException at this
        // cast.
        double elevatorCumulativeLoadValue = (double)value;
        lblGoldValue.text = GameTools.GoldToString(elevatorCumulativeLoadValue);
    }

    /// <summary>
    /// Clears both the manual and the automatic work flags of the elevator item.
    /// </summary>
    public void StopWork()
    {
        elevatorItem.IsWork = false;
        elevatorItem.IsAutoWork = false;
    }
    Coroutine yieldPlayAdmin;

    public void PlayAdmin()
    {
    }
    /// <summary>
    /// Only when an admin is assigned, plays the chosen animation, adding the "b" suffix for the
    /// leader4 skin, then waits one second and calls PlayNormal.
    /// </summary>
    IEnumerator YieldPlayAdmin()
    {
        if (Data.NowWorkAdmin != null)
        {
            int index = GameTools.GetRandomForInt(0, 2);
            string aniName = (index == 0 ? "01DJ3" : "01DJ3");
            if (adminSpine.GetSkinName == "leader4")
            {
                adminSpine.OnPlay(aniName + "b", 1);
            }
            else
            {
                adminSpine.OnPlay(aniName, 1);
            }
            yield return new WaitForSeconds(1);
            PlayNormal();
        }
    }
    /// <summary>
    /// Plays the 01DJ1 animation matching the skin and turns looping off when an admin is assigned.
    /// yieldPlayAdmin is cleared either way.
    /// </summary>
    private void PlayNormal()
    {
        if (Data.NowWorkAdmin != null)
        {
            if (adminSpine.GetSkinName == "leader4")
            {
                adminSpine.OnPlay("01DJ1b", 1);
            }
            else
            {
                adminSpine.OnPlay("01DJ1", 1);
            }
            adminSpine.SetPlayLoop(false);
        }
        yieldPlayAdmin = null;
    }

}
