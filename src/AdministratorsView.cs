/*
 * Lists the managers of one kind of worker, picked by the ActorType and layer given to OnOpen, and
 * lets the player hire more with gold. OnOpen sets the skill icons for that actor type and calls
 * InitData. InitData shows the working manager in workItem and sorts the idle ones by level into a
 * pool of reused AdministratorsItem rows. Under ten idle managers every row shows; from ten on,
 * four skill buttons filter the rows, with the choice kept in lastType. A hire is held in
 * createAdmin so the next refresh filters and scrolls to it, then cleared.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class AdministratorsView : ViewBase
{
    private Text lblTitle;
    private Button btnClose;
    /// <summary>
    /// Row for the manager now at work; filled with index -1 rather than a list position, and
    /// hidden when there is none.
    /// </summary>
    private AdministratorsItem workItem;
    /// <summary>
    /// Holder of the four skill filter buttons, shown only when ten or more idle managers are
    /// listed.
    /// </summary>
    private GameObject groupButton;
    private Button btnMoveSpeed;
    private Button btnLevelUpSpend;
    private Button btnWorkerAbility;
    private Button btnWorkSpeed;

    private Transform content;
    /// <summary>
    /// Scroll view rect whose size and position InitData switches between the filtered and
    /// unfiltered layouts.
    /// </summary>
    private RectTransform scroll;

    [HideInInspector]
    public GroupSellView groupSell;

    private Button btnCreateAdmin;
    private Text lblCreateAdminText;
    private Text lblGoldValue;
    private Image picGoldIcon;

    private ActorType actorType;
    [HideInInspector]
    public int layer;

    Administrators workItemData;
    /// <summary>
    /// Gold a hire costs, set by InitData: zero while CheckGuidePlay(6) returns false, else taken
    /// from NumericalFormula.
    /// </summary>
    double createAdminSpend;

    /// <summary>
    /// Idle managers of the actor, rebuilt by InitData; the rows in listItem are pooled and reused
    /// by position, never destroyed here.
    /// </summary>
    private List<Administrators> listData = new List<Administrators>();
    private List<AdministratorsItem> listItem = new List<AdministratorsItem>();
    /// <summary>
    /// Last filter the player chose; it stays on the view across opens, so the list reopens on it
    /// when filtering is in use.
    /// </summary>
    private SkillType lastType = SkillType.WorkSpeed;

    //刚刚雇佣的 管理员;
    private Administrators createAdmin = null;

    protected override void InitView()
    {
        lblTitle = GameTools.FindComponent<Text>(transform, "GroupBackGround/lblTitle");
        btnClose = GameTools.FindComponent<Button>(transform, "picMask");

        workItem = GameTools.FindComponent<AdministratorsItem>(transform, "GroupBackGround/GroupWork/AdministratorsItem");

        groupButton = transform.Find("GroupBackGround/GroupIdle/GroupList/GroupButton").gameObject;
        btnMoveSpeed = GameTools.FindComponent<Button>(transform, "GroupBackGround/GroupIdle/GroupList/GroupButton/btnMoveSpeed");
        btnLevelUpSpend = GameTools.FindComponent<Button>(transform, "GroupBackGround/GroupIdle/GroupList/GroupButton/btnLevelUpSpend");
        btnWorkerAbility = GameTools.FindComponent<Button>(transform, "GroupBackGround/GroupIdle/GroupList/GroupButton/btnWorkerAbility");
        btnWorkSpeed = GameTools.FindComponent<Button>(transform, "GroupBackGround/GroupIdle/GroupList/GroupButton/btnWorkSpeed");

        content = transform.Find("GroupBackGround/GroupIdle/GroupList/Scroll View/Viewport/Content");
        scroll = GameTools.FindComponent<RectTransform>(transform, "GroupBackGround/GroupIdle/GroupList/Scroll View");

        groupSell = GameTools.FindComponent<GroupSellView>(transform, "GroupSell");

        btnCreateAdmin = GameTools.FindComponent<Button>(transform, "GroupBackGround/GroupIdle/btnCreateAdmin");
        lblCreateAdminText = GameTools.FindComponent<Text>(transform, "GroupBackGround/GroupIdle/btnCreateAdmin/Text");
        lblGoldValue = GameTools.FindComponent<Text>(transform, "GroupBackGround/GroupIdle/lblGoldValue");
        picGoldIcon = GameTools.FindComponent<Image>(transform, "GroupBackGround/GroupIdle/lblGoldValue/picGoldIcon");
    }

    /// <summary>
    /// Each skill button passes its own SkillType to OnGroupButtonClick; CancelEvent clears these
    /// lambdas along with the other listeners through RemoveAllListeners.
    /// </summary>
    protected override void RegisterEvent()
    {
        btnClose.onClick.AddListener(OnBtnCloseClick);
        btnMoveSpeed.onClick.AddListener(() => { OnGroupButtonClick(SkillType.MoveSpeed); });
        btnLevelUpSpend.onClick.AddListener(() => { OnGroupButtonClick(SkillType.LevelUpCost); });
        btnWorkerAbility.onClick.AddListener(() => { OnGroupButtonClick(SkillType.WorkerAbility); });
        btnWorkSpeed.onClick.AddListener(() => { OnGroupButtonClick(SkillType.WorkSpeed); });
        btnCreateAdmin.onClick.AddListener(OnBtnCreateAdminClick);
    }

    protected override void CancelEvent()
    {
        btnClose.onClick.RemoveAllListeners();
        btnMoveSpeed.onClick.RemoveAllListeners();
        btnLevelUpSpend.onClick.RemoveAllListeners();
        btnWorkerAbility.onClick.RemoveAllListeners();
        btnWorkSpeed.onClick.RemoveAllListeners();
        btnCreateAdmin.onClick.RemoveAllListeners();
    }

    /// <summary>
    /// Expects value[0] to be an ActorType and value[1] an int layer; the three listeners added
    /// here are removed in OnClose.
    /// </summary>
    public override void OnOpen(object[] value)
    {
        base.OnOpen(value);

        EventDispatcher.Instance.AddListenerTrigger("GameTimer", OnGameTimer);
        EventDispatcher.Instance.AddListenerTrigger("OnInitAdminData", InitData);
        EventDispatcher.Instance.AddListenerTrigger("OnGoldChange", OnGoldChange);
        actorType = (ActorType)value[0];
        layer = (int)value[1];

        // Sets each skill button's icon from DicAdminSkillIcon for the actor type; other actor
        // types leave the buttons as they were.
        switch (actorType)
        {
            case ActorType.ElevatorWorker:
                btnWorkerAbility.gameObject.SetActive(true);
                GameTools.FindComponent<Image>(btnWorkerAbility.transform, "Image").sprite = ResourceManager.LoadTexture(GameConfigs.DicAdminSkillIcon[SkillType.WorkerAbility]);
                GameTools.FindComponent<Image>(btnMoveSpeed.transform, "Image").sprite = ResourceManager.LoadTexture(GameConfigs.DicAdminSkillIcon[SkillType.MoveSpeed]);
                GameTools.FindComponent<Image>(btnLevelUpSpend.transform, "Image").sprite = ResourceManager.LoadTexture(GameConfigs.DicAdminSkillIcon[SkillType.LevelUpCost]);
                GameTools.FindComponent<Image>(btnWorkSpeed.transform, "Image").sprite = ResourceManager.LoadTexture(GameConfigs.DicAdminSkillIcon[SkillType.WorkSpeed]);
                break;
            // Mine shafts have no worker-ability skill, so that filter button is hidden (a kept
            // choice of it falls back to work speed) and the work-speed button gets its own icon.
            case ActorType.MiningArea:
                btnWorkerAbility.gameObject.SetActive(false);
                if (lastType == SkillType.WorkerAbility)
                {
                    lastType = SkillType.WorkSpeed;
                }
                GameTools.FindComponent<Image>(btnMoveSpeed.transform, "Image").sprite = ResourceManager.LoadTexture(GameConfigs.DicAdminSkillIcon[SkillType.MoveSpeed]);
                GameTools.FindComponent<Image>(btnLevelUpSpend.transform, "Image").sprite = ResourceManager.LoadTexture(GameConfigs.DicAdminSkillIcon[SkillType.LevelUpCost]);

                GameTools.FindComponent<Image>(btnWorkSpeed.transform, "Image").sprite = ResourceManager.LoadTexture("UI_Icon_Skill02");
                break;
            case ActorType.WarehouseWorker:
                btnWorkerAbility.gameObject.SetActive(true);
                GameTools.FindComponent<Image>(btnWorkerAbility.transform, "Image").sprite = ResourceManager.LoadTexture(GameConfigs.DicAdminSkillIcon[SkillType.WorkerAbility]);
                GameTools.FindComponent<Image>(btnMoveSpeed.transform, "Image").sprite = ResourceManager.LoadTexture(GameConfigs.DicAdminSkillIcon[SkillType.MoveSpeed]);
                GameTools.FindComponent<Image>(btnLevelUpSpend.transform, "Image").sprite = ResourceManager.LoadTexture(GameConfigs.DicAdminSkillIcon[SkillType.LevelUpCost]);
                GameTools.FindComponent<Image>(btnWorkSpeed.transform, "Image").sprite = ResourceManager.LoadTexture(GameConfigs.DicAdminSkillIcon[SkillType.WorkSpeed]);
                break;
        }

        lblTitle.text = GameConfigs.DicActorName[actorType] + "Manager";

        picGoldIcon.sprite = ResourceManager.LoadTextureByMainland("UI_Icon_Cu02");

        InitData(null);

        // Relies on createAdminSpend having been set by InitData just above.
        OnGoldChange(null);
    }

    /// <summary>
    /// Updates the hire button from the actor's manager count and the player's gold; runs at the
    /// end of InitData and on each OnGoldChange event. At 100 managers the label changes and the
    /// button is disabled whatever the gold.
    /// </summary>
    void OnGoldChange(object value)
    {
        // On only below the hire limit and with the gold.
        bool canCreateAdmin = GameTools.GetNowActor<Actor>(actorType).ListAdmin.Count < 100;
        lblCreateAdminText.text = canCreateAdmin ? "Hire manager" : "Upper limit";
        btnCreateAdmin.interactable = canCreateAdmin && Singletons<Playerinfo>.Instance.Gold >= createAdminSpend;
    }

    void InitData(object value)
    {
        // When CheckGuidePlay(6) is false the hire is free.
        if (!GuideManager.instance.CheckGuidePlay(6))
            createAdminSpend = 0;
        else
            createAdminSpend = NumericalFormula.GetCreateAdminSpend(actorType);

        listData.Clear();

        // The working manager comes from a different object for each type; for the mining area it
        // is the miner on this view's layer.
        switch (actorType)
        {
            case ActorType.ElevatorWorker:
                workItemData = GameTools.GetNowActor<ElevatorWorker>(actorType).NowWorkAdmin;
                break;
            case ActorType.MiningArea:
                workItemData = GameTools.GetNowActor<MiningArea>(actorType).GetMinerByLayer(layer).NowWorkAdmin;
                break;
            case ActorType.WarehouseWorker:
                workItemData = GameTools.GetNowActor<WarehouseWorker>(actorType).NowWorkAdmin;
                break;
        }

        // Managers with IsWork set are left out, so the list holds only idle ones.
        var allAdmins = GameTools.GetNowActor<Actor>(actorType).ListAdmin;
        for (int i = 0; i < allAdmins.Count; i++)
        {
            if (!allAdmins[i].IsWork)
                listData.Add(allAdmins[i]);
        }

        workItem.gameObject.SetActive(workItemData != null);
        if (workItemData != null)
            workItem.RefreshItem(workItemData, -1);

        lblGoldValue.text = GameTools.GoldToString(createAdminSpend);

        // All pooled rows are hidden first; the refresh below shows again only the rows it fills,
        // and the rest stay hidden.
        for (int i = 0; i < listItem.Count; i++)
        {
            listItem[i].gameObject.SetActive(false);
        }
        // 降序排
        listData.Sort((x, y) =>
        {
            var xLevel = (int)x.AdministratorsTemp.AdminLevel;
            var yLevel = (int)y.AdministratorsTemp.AdminLevel;
            if (xLevel > yLevel)
            {
                return -1;
            }
            else if (xLevel < yLevel)
            {
                return 1;
            }
            return 0;
        });
        // Under ten idle managers the filter buttons are hidden and the scroll view grows to 870
        // high at -460; otherwise it is 770 high at -510, leaving room for the buttons.
        if (listData.Count < 10)
        {
            RefreshAllList();

            groupButton.SetActive(false);
            scroll.sizeDelta = new Vector2(883, 870);
            scroll.anchoredPosition = new Vector2(458, -460);
        }
        else
        {
            // After a hire the list filters to the new manager's skill so its row is shown,
            // without changing lastType; the next refresh goes back to lastType.
            if (createAdmin == null)
            {
                RefreshListByType(lastType);
            }
            else
            {
                RefreshListByType(createAdmin.AdministratorsTemp.SkillType);
            }

            groupButton.SetActive(true);
            scroll.sizeDelta = new Vector2(883, 770);
            scroll.anchoredPosition = new Vector2(458, -510);
        }

        // Cleared only after the refresh, because OnGoToCenter reads it inside RefreshAllList or
        // RefreshListByType; clearing it stops later refreshes from scrolling again.
        createAdmin = null;

        OnGoldChange(null);
    }

    /// <summary>
    /// Shows every idle manager in sorted order, reusing pooled row i for manager i and creating
    /// rows only past the end of the pool.
    /// </summary>
    void RefreshAllList()
    {
        for (int i = 0; i < listData.Count; i++)
        {
            if (i >= listItem.Count)
            {
                AdministratorsItem item = CreateItem(listData[i], i);
                listItem.Add(item);
            }
            else
            {
                listItem[i].gameObject.SetActive(true);
                listItem[i].RefreshItem(listData[i], i);
            }
        }

        OnGoToCenter();
    }

    /// <summary>
    /// Gives the chosen type's button one sprite and the other three another, then fills rows 0, 1,
    /// 2 and on with only the managers of that skill. Rows past the last filled one are not
    /// touched, so callers hide all rows first.
    /// </summary>
    void RefreshListByType(SkillType type)
    {
        int index = 0;
        switch (type)
        {
            case SkillType.LevelUpCost:
                btnLevelUpSpend.image.sprite = ResourceManager.LoadTexture("UI_jiangogn_08a");
                btnMoveSpeed.image.sprite = ResourceManager.LoadTexture("UI_jiangogn_8b");
                btnWorkerAbility.image.sprite = ResourceManager.LoadTexture("UI_jiangogn_8b");
                btnWorkSpeed.image.sprite = ResourceManager.LoadTexture("UI_jiangogn_8b");
                break;
            case SkillType.MoveSpeed:
                btnLevelUpSpend.image.sprite = ResourceManager.LoadTexture("UI_jiangogn_8b");
                btnMoveSpeed.image.sprite = ResourceManager.LoadTexture("UI_jiangogn_08a");
                btnWorkerAbility.image.sprite = ResourceManager.LoadTexture("UI_jiangogn_8b");
                btnWorkSpeed.image.sprite = ResourceManager.LoadTexture("UI_jiangogn_8b");
                break;
            case SkillType.WorkerAbility:
                btnLevelUpSpend.image.sprite = ResourceManager.LoadTexture("UI_jiangogn_8b");
                btnMoveSpeed.image.sprite = ResourceManager.LoadTexture("UI_jiangogn_8b");
                btnWorkerAbility.image.sprite = ResourceManager.LoadTexture("UI_jiangogn_08a");
                btnWorkSpeed.image.sprite = ResourceManager.LoadTexture("UI_jiangogn_8b");
                break;
            case SkillType.WorkSpeed:
                btnLevelUpSpend.image.sprite = ResourceManager.LoadTexture("UI_jiangogn_8b");
                btnMoveSpeed.image.sprite = ResourceManager.LoadTexture("UI_jiangogn_8b");
                btnWorkerAbility.image.sprite = ResourceManager.LoadTexture("UI_jiangogn_8b");
                btnWorkSpeed.image.sprite = ResourceManager.LoadTexture("UI_jiangogn_08a");
                break;

        }

        for (int j = 0; j < listData.Count; j++)
        {
            if (listData[j].AdministratorsTemp.SkillType == type)
            {
                if (index >= listItem.Count)
                {
                    // The row keeps its position among filtered rows, by which OnGoToCenter
                    // scrolls.
                    AdministratorsItem item = CreateItem(listData[j], index);
                    listItem.Add(item);
                }
                else
                {
                    listItem[index].gameObject.SetActive(true);
                    listItem[index].RefreshItem(listData[j], index);
                }

                index++;
            }
        }

        OnGoToCenter();
    }

    /// <summary>
    /// Scrolls the content toward the just-hired manager's row, and does nothing unless createAdmin
    /// is set. It matches rows by AdminId and uses that row's Index, its position among the shown
    /// rows.
    /// </summary>
    private void OnGoToCenter()
    {
        if (createAdmin == null)
            return;

        int goIndex = 0;

        for (int i = 0; i < listItem.Count; i++)
        {

            if (listItem[i].Data.AdminId == createAdmin.AdminId)
            {
                goIndex = listItem[i].Index;
            }
        }

        // Example: a match at Index 3 gives (3 - 1) * 260 - 330 = 190; with no match goIndex stays
        // 0, giving -590.
        float contentY = (goIndex - 1) * 260 - 330;
        content.localPosition = new Vector2(content.localPosition.x, contentY);
    }

    /// <summary>
    /// Makes a new row from the AdministratorsItem prefab under content, at zero local position and
    /// unit scale, and fills it with the data and index.
    /// </summary>
    AdministratorsItem CreateItem(Administrators data, int index)
    {
        AdministratorsItem item = Instantiate<AdministratorsItem>(ResourceManager.LoadItem<AdministratorsItem>("AdministratorsItem"));
        item.transform.parent = content;
        item.transform.localPosition = Vector3.zero;
        item.transform.localScale = Vector3.one;
        item.RefreshItem(data, index);
        return item;
    }

    /// <summary>
    /// Saves the choice in lastType so later refreshes keep it, hides all rows, then refills them
    /// with the chosen type.
    /// </summary>
    void OnGroupButtonClick(SkillType type)
    {
        PlaySoundManager.PlayButtonSound();

        lastType = type;

        for (int i = 0; i < listItem.Count; i++)
        {
            listItem[i].gameObject.SetActive(false);
        }

        RefreshListByType(type);
    }

    /// <summary>
    /// Passes the given manager to the GroupSell panel's OnOpen.
    /// </summary>
    public void OpenGroupSell(Administrators data)
    {
        groupSell.OnOpen(data);
    }

    /// <summary>
    /// Checks the gold again before charging, takes the cost, adds the manager through the actor on
    /// this view's layer and keeps it in createAdmin. Then it closes guide 6 and rebuilds the list,
    /// which scrolls to the new manager and updates the hire button.
    /// </summary>
    void OnBtnCreateAdminClick()
    {
        PlaySoundManager.PlayButtonSound();

        if (Singletons<Playerinfo>.Instance.Gold >= createAdminSpend)
        {
            PlaySoundManager.Instance.PlayAudio("HireAdmin", -1);
            Singletons<Playerinfo>.Instance.Gold -= createAdminSpend;

            createAdmin = GameTools.GetNowActor<Actor>(actorType).AddAdministrators(createAdminSpend, layer, null);

            GuideManager.instance.CloseGuide(6);

            InitData(null);
        }
    }

    /// <summary>
    /// On each GameTimer event, ticks only the active rows, plus the working manager's row when it
    /// is shown.
    /// </summary>
    void OnGameTimer(object value)
    {
        for (int i = 0; i < listItem.Count; i++)
        {
            if (listItem[i].gameObject.activeSelf)
                listItem[i].OnGameTime();
        }

        if (workItem.gameObject.activeSelf)
            workItem.OnGameTime();
    }

    /// <summary>
    /// Removes the three listeners added in OnOpen; the row pool and lastType stay for the next
    /// open.
    /// </summary>
    public override void OnClose()
    {
        base.OnClose();
        EventDispatcher.Instance.RemoveListenerTrigger("GameTimer", OnGameTimer);
        EventDispatcher.Instance.RemoveListenerTrigger("OnInitAdminData", InitData);
        EventDispatcher.Instance.RemoveListenerTrigger("OnGoldChange", OnGoldChange);
    }
}
