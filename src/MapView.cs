/*
 * Drives the world-map screen: three mainlands with five mine slots each, where every slot shows
 * either an unlock cost or the offline gold it has built up, plus per-mainland unlock buttons, a
 * gold bar and two slide-out panels for reset and collect. Opening the view registers the timer
 * and gold listeners, runs RefreshMap, RefeshGold and OnGoldChange, and each GameTimer tick runs
 * RefreshMap again. Unlock clicks take gold from Playerinfo, mark the data item unlocked and
 * switch mines through GameManager. The panels and the gold bar reuse pooled item lists that are
 * hidden and then refilled on every refresh. SetMainlandData must be called before DoRewardUpAll
 * or DoRewardCollect, and both of them clear the stored mainland afterwards.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;


/// <summary>
/// 地图界面
/// </summary>
public class MapView : ViewBase
{
    /// <summary>
    /// Pool of gold-bar items under groupTppBg, one per unlocked mainland; items are reused and
    /// never destroyed.
    /// </summary>
    private List<MapGroupGold> listMapGold = new List<MapGroupGold>();

    //groupMainland 3组
    /// <summary>
    /// 矿山删格
    /// </summary>
    private Button[] btnMineGoArray = new Button[15];
    /// <summary>
    /// 矿山解锁格子
    /// </summary>
    private Button[] btnMineUnlockArray = new Button[15];
    /// <summary>
    /// 矿格子
    /// </summary>
    private Button[] btnMineArray = new Button[15];
    /// <summary>
    /// The 15-slot mine arrays are filled mainland by mainland: slot = (mainland - 1) * 5 + (mine -
    /// 1), so mainland 2, mine 3 lands in slot 7. Each label shows either the mine's unlock cost or
    /// its accumulated offline gold.
    /// </summary>
    private Text[] lblMineTextArray = new Text[15];
    /// <summary>
    /// Lock image per mine slot, visible only while the slot's mine is still locked.
    /// </summary>
    private Image[] picMineLock = new Image[15];
    private Image[] picMineGoldIcon = new Image[15];
    /// <summary>
    /// 解锁区域按钮
    /// </summary>
    private Button[] btnMainlandUnlock = new Button[3];
    /// <summary>
    /// Cost labels for the three mainland unlock buttons, indexed by mainland ID minus one.
    /// </summary>
    private Text[] lblMainlandUnlockGold = new Text[3];
    private Image[] picMainlandGoldIcon = new Image[3];
    private Image[] picMainlandUnlock = new Image[3];

    /// <summary>
    /// Parent transform that newly created MapGroupGold items are attached to.
    /// </summary>
    private Transform groupTppBg;

    private Button btnClose;
    /// <summary>
    /// 按扭用途是全屏遮罩，没有其他用途
    /// </summary>
    private Button btnMask;

    /// <summary>
    /// 重置页面
    /// </summary>
    private Transform groupReset;
    /// <summary>
    /// 领取页面
    /// </summary>
    private Transform groupCollect;

    /// <summary>
    /// 重置按钮
    /// </summary>
    private Button btnReset;
    /// <summary>
    /// 领取按钮
    /// </summary>
    private Button btnCollect;
    /// <summary>
    /// Scroll content that pooled ResetGameItem rows are parented under.
    /// </summary>
    private Transform resetContent;
    /// <summary>
    /// Scroll content that pooled GroupCollectItem rows are parented under.
    /// </summary>
    private Transform collectContent;

    /// <summary>
    /// Slide tween of the reset panel: PlayForward opens it and PlayReverse closes it.
    /// </summary>
    private TweenPosition twnReset;
    private TweenPosition twnCollect;

    private Button btnResetClose;
    private Button btnCollectClose;

    /// <summary>
    /// Pools of panel rows, hidden and then reused by RefreshResetGame and RefreshCollect.
    /// </summary>
    private List<ResetGameItem> listResetItem = new List<ResetGameItem>();
    private List<GroupCollectItem> listGroupCollectItem = new List<GroupCollectItem>();

    /// <summary>
    /// Shows how many mines RefreshMap counted as unlocked.
    /// </summary>
    private Text lblMineCount;

    private Button btnRoleCard;
    private Button btnScienceCoin;

    /// <summary>
    /// Mine list cached by RefreshMap and read by OnGoldChange and OnBtnMineClick; its index i is
    /// assumed to match button slot i.
    /// </summary>
    private List<MineDataItem> listData;

    /// <summary>
    /// Tracks which slide panel is out, so the mask and the panel buttons know which tween to
    /// reverse.
    /// </summary>
    OpenGroup nowOpenGroup = OpenGroup.None;

    protected override void InitView()
    {
        // Looks up every UI reference by hierarchy path; RegisterEvent and the refresh methods
        // rely on these fields being filled here first.
        groupTppBg = transform.Find("GroupTop/picBg");

        btnClose = GameTools.FindComponent<Button>(transform, "GroupTop/btnClose");
        btnMask = GameTools.FindComponent<Button>(transform, "picMask");
        groupReset = transform.Find("GroupReset");
        //重置组件获取
        groupCollect = transform.Find("GroupCollect");
        //领取组件获取

        btnReset = GameTools.FindComponent<Button>(transform, "GroupReset/btnReset");
        btnCollect = GameTools.FindComponent<Button>(transform, "GroupCollect/btnCollect");

        resetContent = transform.Find("GroupReset/picBg/Scroll View/Viewport/Content");
        collectContent = transform.Find("GroupCollect/picBg/Scroll View/Viewport/Content");

        twnReset = groupReset.GetComponent<TweenPosition>();
        twnCollect = groupCollect.GetComponent<TweenPosition>();

        btnResetClose = GameTools.FindComponent<Button>(transform, "GroupReset/picBg/btnClose");
        btnCollectClose = GameTools.FindComponent<Button>(transform, "GroupCollect/picBg/btnClose");

        // Runs across both loops, so the 15 mine arrays end up ordered mainland 1 slots 0-4,
        // mainland 2 slots 5-9, mainland 3 slots 10-14.
        int btnIndex = 0;
        for (int mainLandID = 1; mainLandID <= 3; mainLandID++)
        {
            Transform mainLandTransform = transform.Find("GroupMap/Map/GroupMainland" + mainLandID);
            for (int mineCount = 1; mineCount <= 5; mineCount++)
            {
                btnMineArray[btnIndex] = GameTools.FindComponent<Button>(mainLandTransform, "btnMine" + mineCount);
                btnMineGoArray[btnIndex] = GameTools.FindComponent<Button>(btnMineArray[btnIndex].transform, "btnGo");
                btnMineUnlockArray[btnIndex] = GameTools.FindComponent<Button>(mainLandTransform, "btnMine" + mineCount + "/btnUnlock");
                lblMineTextArray[btnIndex] = GameTools.FindComponent<Text>(btnMineArray[btnIndex].transform, "Text");
                picMineLock[btnIndex] = GameTools.FindComponent<Image>(btnMineArray[btnIndex].transform, "picLock");
                picMineGoldIcon[btnIndex] = GameTools.FindComponent<Image>(lblMineTextArray[btnIndex].transform, "picGoldIcon");
                btnIndex++;
            }
            // Each mainland's unlock button sits directly under its group, found from the view
            // root rather than from mainLandTransform.
            btnMainlandUnlock[mainLandID - 1] = GameTools.FindComponent<Button>(transform, "GroupMap/Map/GroupMainland" + mainLandID + "/btnUnlock");
            lblMainlandUnlockGold[mainLandID - 1] = GameTools.FindComponent<Text>(btnMainlandUnlock[mainLandID - 1].transform, "lblUnlockGold");
            picMainlandGoldIcon[mainLandID - 1] = GameTools.FindComponent<Image>(lblMainlandUnlockGold[mainLandID - 1].transform, "picGoldIcon");
        }
        lblMineCount = GameTools.FindComponent<Text>(transform, "GroupReset/btnReset/picMineCount/lblMineCount");

        btnRoleCard = GameTools.FindComponent<Button>(transform, "GroupMap/Map/btnRoleCard");
        btnScienceCoin = GameTools.FindComponent<Button>(transform, "GroupMap/Map/btnScienceCoin");
        // Hands the map's Gesture to ViewManager; the panel and mask handlers later toggle its
        // isFinger flag through this reference.
        Singletons<ViewManager>.Instance.map = GameTools.FindComponent<Gesture>(transform, "GroupMap/Map");
    }
    protected override void RegisterEvent()
    {
        btnClose.onClick.AddListener(OnBtnMapCloseClick);
        btnMask.onClick.AddListener(OnBtnMaskClick);

        btnReset.onClick.AddListener(OnBtnResetClick);
        btnCollect.onClick.AddListener(OnBtnCollectClick);
        btnCollectClose.onClick.AddListener(OnBtnMaskClick);
        btnResetClose.onClick.AddListener(OnBtnMaskClick);

        btnRoleCard.onClick.AddListener(OnBtnRoleCardView);
        btnScienceCoin.onClick.AddListener(OnBtnScienceCoinClick);

        // The mine button passes a zero-based slot index, while the go and unlock buttons pass a
        // one-based mine ID (slot + 1).
        for (int i = 0; i < btnMineArray.Length; i++)
        {
            // A copy is made per pass so each lambda captures its own value rather than the shared
            // loop variable.
            int index = i;
            btnMineArray[i].onClick.AddListener(() => { OnBtnMineClick(index); });
        }
        for (int i = 0; i < btnMineGoArray.Length; i++)
        {
            int id = i + 1;
            btnMineGoArray[i].onClick.AddListener(() => { OnBtnMineGoClick(id); });
        }
        for (int i = 0; i < btnMineUnlockArray.Length; i++)
        {
            int id = i + 1;
            btnMineUnlockArray[i].onClick.AddListener(() => { OnBtnMineUnlockClick(id); });
        }

        for (int i = 0; i < btnMainlandUnlock.Length; i++)
        {
            int id = i + 1;
            btnMainlandUnlock[i].onClick.AddListener(() => { OnBtnChangeMainland(id); });
        }

        // These dispatcher listeners live from registration to CancelEvent, unlike GameTimer and
        // OnGoldChange, which are added in OnOpen and dropped in OnClose.
        EventDispatcher.Instance.AddListenerTrigger("OnMainlandUnlock", OnMainlandUnlock);
        EventDispatcher.Instance.AddListenerTrigger("OnMineUnlock", OnMineUnlock);
        EventDispatcher.Instance.AddListenerTrigger("OnSaveData_Bool", OnSaveData_Bool);
    }
    protected override void CancelEvent()
    {
        btnClose.onClick.RemoveAllListeners();
        btnMask.onClick.RemoveAllListeners();
        btnCollect.onClick.RemoveAllListeners();
        btnReset.onClick.RemoveAllListeners();
        btnCollectClose.onClick.RemoveAllListeners();
        btnResetClose.onClick.RemoveAllListeners();
        btnRoleCard.onClick.RemoveAllListeners();
        btnScienceCoin.onClick.RemoveAllListeners();
        // RemoveAllListeners is needed for these buttons because the anonymous lambdas added in
        // RegisterEvent have no reference that could be removed one by one.
        for (int i = 0; i < btnMineArray.Length; i++)
        {
            btnMineArray[i].onClick.RemoveAllListeners();
        }
        for (int i = 0; i < btnMineGoArray.Length; i++)
        {
            btnMineGoArray[i].onClick.RemoveAllListeners();
        }
        for (int i = 0; i < btnMineUnlockArray.Length; i++)
        {
            btnMineUnlockArray[i].onClick.RemoveAllListeners();
        }
        for (int i = 0; i < btnMainlandUnlock.Length; i++)
        {
            btnMainlandUnlock[i].onClick.RemoveAllListeners();
        }
        EventDispatcher.Instance.RemoveListenerTrigger("OnMainlandUnlock", OnMainlandUnlock);
        EventDispatcher.Instance.RemoveListenerTrigger("OnMineUnlock", OnMineUnlock);
        EventDispatcher.Instance.RemoveListenerTrigger("OnSaveData_Bool", OnSaveData_Bool);
    }

    /// <summary>
    /// Order matters: RefreshMap caches listData, and the closing OnGoldChange(null) then uses that
    /// list to set which unlock buttons can be pressed.
    /// </summary>
    public override void OnOpen(params object[] value)
    {
        base.OnOpen(value);
        EventDispatcher.Instance.AddListenerTrigger("GameTimer", OnGameTimer);
        EventDispatcher.Instance.AddListenerTrigger("OnGoldChange", OnGoldChange);
        RefreshMap();
        RefeshGold();
        btnMask.gameObject.SetActive(false);
        for (int i = 0; i < listMapGold.Count; i++)
        {
            listMapGold[i].OnOpen();
        }

        // The reset and collect buttons appear only once the UnlockSecondMiner flag is stored as
        // true.
        btnReset.gameObject.SetActive(PlayerPrefsTools.GetBool(GuideGameState.UnlockSecondMiner, false));
        btnCollect.gameObject.SetActive(PlayerPrefsTools.GetBool(GuideGameState.UnlockSecondMiner, false));

        OnGoldChange(null);

    }

    /// <summary>
    /// Receives the key of a saved bool as a string; saving UnlockSecondMiner reveals the reset and
    /// collect buttons without reopening the view.
    /// </summary>
    private void OnSaveData_Bool(object value)
    {
        string key = (string)value;
        if (key == GuideGameState.UnlockSecondMiner)
        {
            btnReset.gameObject.SetActive(true);
            btnCollect.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Enables a mine's unlock button only when the gold of that mine's mainland covers its cost,
    /// e.g. 500 held against a cost of 800 leaves it disabled. Slot 0 and slots whose previous mine
    /// is locked are left unchanged.
    /// </summary>
    private void OnGoldChange(object value)
    {
        for (int i = 0; i < listData.Count; i++)
        {
            bool isPreviousUnlocked = true;
            if (i > 0)
            {
                isPreviousUnlocked = listData[i - 1].IsUnlock;
                if (isPreviousUnlocked)
                {
                    btnMineUnlockArray[i].interactable = (Singletons<Playerinfo>.Instance.GetGoldByMainID(listData[i].MainlandId) >= listData[i].UnlockValue);
                }
            }
        }
    }

    /// <summary>
    /// A newly unlocked mainland needs its own gold bar, so the pooled bars are rebuilt.
    /// </summary>
    private void OnMainlandUnlock(object value)
    {
        RefeshGold();
    }
    private void OnMineUnlock(object value)
    {
        RefreshResetGame();
    }


    /// <summary>
    /// 刷新地图
    /// </summary>
    private void RefreshMap()
    {
        // Mainland buttons stay visible only while that mainland is locked; each one shows its
        // cost and the icon of its unlock currency.
        for (int i = 0; i < Singletons<DataModuleManger>.Instance.GetDataModule<MainlandDataModule>().listData.Count; i++)
        {
            btnMainlandUnlock[i].gameObject.SetActive(!Singletons<DataModuleManger>.Instance.GetDataModule<MainlandDataModule>().listData[i].IsUnlock);
            if (!Singletons<DataModuleManger>.Instance.GetDataModule<MainlandDataModule>().listData[i].IsUnlock)
            {
                lblMainlandUnlockGold[i].text = GameTools.GoldToString(Singletons<DataModuleManger>.Instance.GetDataModule<MainlandDataModule>().listData[i].UnlockValue);
                picMainlandGoldIcon[i].sprite = ResourceManager.LoadTextureByMainland("UI_Icon_Cu02", Singletons<DataModuleManger>.Instance.GetDataModule<MainlandDataModule>().listData[i].Data.UnlockCurrency);
            }
        }

        // A mine slot is shown only when the mine before it in the list is unlocked, and the first
        // slot is always shown. With mines 0 and 1 unlocked and mine 2 locked, slots 0 to 2 are
        // visible, slot 2 shows its cost and lock, and slot 3 is hidden. The chain carries across
        // mainland borders, since slot 5 depends on slot 4.
        listData = Singletons<DataModuleManger>.Instance.GetDataModule<MineDataModule>().listData;
        int nowMineCount = 0;
        for (int i = 0; i < listData.Count; i++)
        {
            bool isPreviousUnlocked = true;
            if (i > 0)
            {
                isPreviousUnlocked = listData[i - 1].IsUnlock;
            }
            btnMineArray[i].gameObject.SetActive(isPreviousUnlocked);
            if (isPreviousUnlocked)
            {
                btnMineUnlockArray[i].gameObject.SetActive(!listData[i].IsUnlock);
                btnMineGoArray[i].gameObject.SetActive(listData[i].IsUnlock);
                btnMineArray[i].interactable = listData[i].IsUnlock;
                if (listData[i].IsUnlock)
                {
                    nowMineCount++;
                    // The current mine has no offline-gold label; every other unlocked mine shows
                    // per-second gold times its offline time, e.g. 12 per second over 300 seconds
                    // gives 3600.
                    lblMineTextArray[i].gameObject.SetActive(!(listData[i].Data.ID == GameTools.GetNowMine.Data.ID));
                    if (listData[i].Data.ID != GameTools.GetNowMine.Data.ID)
                    {
                        double mineGold = NumericalFormula.GetScendGoldByMine(listData[i].Data.ID, true) * GameTools.GetOffLineTime(listData[i].Data.ID, listData[i].MainlandId);
                        lblMineTextArray[i].text = GameTools.GoldToString(mineGold);
                    }
                    picMineLock[i].gameObject.SetActive(false);
                }
                else
                {
                    lblMineTextArray[i].text = GameTools.GoldToString(listData[i].UnlockValue);
                    picMineLock[i].gameObject.SetActive(true);
                }
                picMineGoldIcon[i].sprite = ResourceManager.LoadTextureByMainland("UI_Icon_Cu02", listData[i].MainlandId);
            }
        }
        lblMineCount.text = nowMineCount.ToString();
    }

    /// <summary>
    /// 刷新区域金币显示
    /// </summary>
    private void RefeshGold()
    {
        // Hides the whole pool first, then reactivates or creates one bar per unlocked mainland in
        // list order. With mainlands 1 and 3 unlocked, pool slots 0 and 1 show mainlands 1 and 3,
        // and any extra bars stay hidden.
        for (int i = 0; i < listMapGold.Count; i++)
        {
            listMapGold[i].gameObject.SetActive(false);
        }
        List<MainlandDataItem> listData = Singletons<DataModuleManger>.Instance.GetDataModule<MainlandDataModule>().listData;
        int index = 0;
        for (int i = 0; i < listData.Count; i++)
        {
            if (listData[i].IsUnlock)
            {
                if (index >= listMapGold.Count)
                {
                    MapGroupGold mapGold = GameObject.Instantiate(ResourceManager.LoadItem<MapGroupGold>("MapGroupGold"));
                    mapGold.transform.parent = groupTppBg;
                    mapGold.transform.localScale = Vector2.one;
                    mapGold.transform.localPosition = Vector2.zero;
                    mapGold.RefreshItem(listData[i].Data.ID);
                    listMapGold.Add(mapGold);
                }
                else
                {
                    listMapGold[index].gameObject.SetActive(true);
                    listMapGold[index].RefreshItem(listData[i].Data.ID);
                }
                index++;
            }
        }
    }

    /// <summary>
    /// 全屏按扭点击
    /// </summary>
    private void OnBtnMaskClick()
    {
        // Closes whichever panel is out, sets the map gesture's isFinger back to true and hides
        // the full-screen mask.
        PlaySoundManager.PlayButtonSound();
        switch (nowOpenGroup)
        {
            case OpenGroup.Collect:
                twnCollect.PlayReverse();
                break;
            case OpenGroup.ResetGame:
                twnReset.PlayReverse();
                break;
        }
        Singletons<ViewManager>.Instance.map.isFinger = true;
        nowOpenGroup = OpenGroup.None;
        btnMask.gameObject.SetActive(false);
    }
    //重置按钮
    private void OnBtnResetClick()
    {
        Singletons<ViewManager>.Instance.map.isFinger = false;
        PlaySoundManager.PlayButtonSound();

        // If the collect panel is out, it slides back first, so only one panel is open at a time.
        if (nowOpenGroup == OpenGroup.Collect)
        {
            twnCollect.PlayReverse();
        }
        // The mine list is rebuilt each time the panel opens, so it reflects any unlocks made
        // since the last open.
        twnReset.PlayForward();
        nowOpenGroup = OpenGroup.ResetGame;
        btnMask.gameObject.SetActive(true);
        RefreshResetGame();
    }
    private void OnBtnCollectClick()
    {
        Singletons<ViewManager>.Instance.map.isFinger = false;
        PlaySoundManager.PlayButtonSound();

        // Mirrors OnBtnResetClick: the reset panel slides back before the collect panel slides
        // out.
        if (nowOpenGroup == OpenGroup.ResetGame)
        {
            twnReset.PlayReverse();
        }
        twnCollect.PlayForward();
        nowOpenGroup = OpenGroup.Collect;
        btnMask.gameObject.SetActive(true);
        RefreshCollect();
    }

    /// <summary>
    /// 玩家卡点击按扭，打开玩家卡界面
    /// </summary>
    private void OnBtnRoleCardView()
    {
        PlaySoundManager.PlayButtonSound();
        Singletons<ViewManager>.Instance.OpenView<RoleCardView>(ActorType.ElevatorWorker);
        GuideManager.instance.StartGuide((int)GuideEnum.Alliance, false);
    }

    /// <summary>
    /// 矿点击按扭
    /// </summary>
    private void OnBtnMineClick(int index)
    {
        // The tapped mine's go button plays in reverse and every other unlocked mine's plays
        // forward, so at most one shows at a time.
        for (int i = 0; i < listData.Count; i++)
        {
            // Only unlocked mines have a go button to animate; index here is the zero-based slot,
            // not a mine ID.
            if (listData[i].IsUnlock)
            {
                TweenScale ts = btnMineGoArray[i].GetComponent<TweenScale>();
                if (index != i)
                {
                    ts.PlayForward();
                }
                else
                {
                    ts.PlayReverse();
                }
            }
        }
    }

    /// <summary>
    /// 矿解锁按扭
    /// </summary>
    private void OnBtnMineUnlockClick(int mineID)
    {
        // Stops early while the mine's mainland is still locked or the mine is the one being
        // played.
        if (!GameTools.GetMainlandByID(GameTools.GetMineByID(mineID).MainlandId).IsUnlock)
        {
            return;
        }
        if (GameTools.GetNowMine.Data.ID == mineID)
        {
            return;
        }

        PlaySoundManager.PlayButtonSound();
        // Pays the cost in the currency of the mine's own mainland, e.g. 1000 held minus a cost of
        // 600 leaves 400. If the gold is short, nothing more happens.
        if (!GameTools.GetMineByID(mineID).IsUnlock)
        {
            MineDataItem mine = GameTools.GetMineByID(mineID);
            double unlockGold = mine.UnlockValue;
            if (Singletons<Playerinfo>.Instance.GetGoldByMainID(mine.MainlandId) >= unlockGold)
            {
                Singletons<Playerinfo>.Instance.SetGoldByMainID(mine.MainlandId, Singletons<Playerinfo>.Instance.GetGoldByMainID(mine.MainlandId) - unlockGold);
                PlaySoundManager.Instance.PlayAudio("UnlockMine", -1);
                mine.IsUnlock = true;
                SDKManager.LogEvent("farmnum", mineID.ToString());
                SDKManager.LogQuest(mineID, QuestStatus.START, QuestType.MAIN, "farmnum", string.Empty);
                // Unlocking mine 2 sets the flag that controls the reset and collect buttons, and
                // it is only written if it was not set already.
                if (mineID == 2 && !PlayerPrefsTools.GetBool(GuideGameState.UnlockSecondMiner, false))
                {
                    PlayerPrefsTools.SetData(GuideGameState.UnlockSecondMiner, true);
                }
                //解锁提示
                WindownBoxView window = Singletons<ViewManager>.Instance.OpenView<WindownBoxView>(WindowBoxType.GroupNewMine);
                // The switch to the new mine is deferred until the player closes the unlock
                // notice.
                window.CloseCallBack = () =>
                {
                    GameManager.Instance.ChangeMine(mineID, false);
                };
            }
        }
    }
    /// <summary>
    /// 矿区域按扭点击事件
    /// </summary>
    private void OnBtnChangeMainland(int mainlandID)
    {
        // Only a locked mainland other than the current one goes on, and IsAllUnlockByMainland is
        // checked with the mainland's unlock currency before any gold is taken.
        if (mainlandID == GameTools.GetNowMainland.Data.ID)
        {
            return;
        }
        if (GameTools.GetMainlandByID(mainlandID).IsUnlock)
        {
            return;
        }

        MainlandDataItem mainland = GameTools.GetMainlandByID(mainlandID);
        if (mainland == null)
        {
            return;
        }
        if (!GameTools.IsAllUnlockByMainland(mainland.Data.UnlockCurrency))
        {
            return;
        }
        // The cost is paid in the currency named by the mainland's UnlockCurrency, not necessarily
        // its own ID.
        double mainlandUnlockGoldValue = GameTools.GetMainlandByID(mainlandID).UnlockValue;
        int currency = GameTools.GetMainlandByID(mainlandID).Data.UnlockCurrency;
        double nowGold = Singletons<Playerinfo>.Instance.GetGoldByMainID(currency);
        if (nowGold >= mainlandUnlockGoldValue)
        {
            PlaySoundManager.Instance.PlayAudio("UnlockMainland", -1);
            double updateGold = nowGold - mainlandUnlockGoldValue;
            Singletons<Playerinfo>.Instance.SetGoldByMainID(currency, updateGold);
            GameTools.GetMainlandByID(mainlandID).IsUnlock = true;
            // Unlocking a mainland also unlocks its first mine and moves play there at once.
            GameTools.GetMainlandByID(mainlandID).ListMine[0].IsUnlock = true;
            GameManager.Instance.ChangeMine(GameTools.GetMainlandByID(mainlandID).ListMine[0].Data.ID, false);
        }
    }
    /// <summary>
    /// 打开矿区事件
    /// </summary>
    private void OnBtnMineGoClick(int mineID)
    {
        // Going to the current mine just closes the map; any other mine triggers a mine change.
        if (mineID == GameTools.GetNowMine.Data.ID)
        {
            OnClose();
        }
        else
        {
            GameManager.Instance.ChangeMine(mineID, false);
        }
    }

    /// <summary>
    /// Drops the listeners added in OnOpen, so timer ticks and gold changes stop refreshing the map
    /// while it is closed.
    /// </summary>
    public override void OnClose()
    {
        base.OnClose();
        EventDispatcher.Instance.RemoveListenerTrigger("GameTimer", OnGameTimer);
        for (int i = 0; i < listMapGold.Count; i++)
        {
            listMapGold[i].OnClose();
        }
        EventDispatcher.Instance.RemoveListenerTrigger("OnGoldChange", OnGoldChange);
    }

    /// <summary>
    /// 重置游戏的刷新
    /// </summary>
    private void RefreshResetGame()
    {
        // Uses the same pooling as RefeshGold, with one row for each unlocked mine.
        for (int i = 0; i < listResetItem.Count; i++)
        {
            listResetItem[i].gameObject.SetActive(false);
        }
        List<MineDataItem> listData = Singletons<DataModuleManger>.Instance.GetDataModule<MineDataModule>().listData;
        int index = 0;
        for (int i = 0; i < listData.Count; i++)
        {
            if (listData[i].IsUnlock)
            {
                if (index >= listResetItem.Count)
                {
                    ResetGameItem ResetGame = GameObject.Instantiate(ResourceManager.LoadItem<ResetGameItem>("ResetGameItem"));
                    ResetGame.transform.parent = resetContent;
                    ResetGame.transform.localScale = Vector2.one;
                    ResetGame.transform.localPosition = Vector2.zero;
                    ResetGame.RefreshItem(listData[i]);
                    listResetItem.Add(ResetGame);
                }
                else
                {
                    listResetItem[index].gameObject.SetActive(true);
                    listResetItem[index].RefreshItem(listData[i]);
                }
                index++;
            }
        }
    }

    /// <summary>
    /// 领取奖励刷新
    /// </summary>
    private void RefreshCollect()
    {
        List<MainlandDataItem> listData = Singletons<DataModuleManger>.Instance.GetDataModule<MainlandDataModule>().listData;
        int index = 0;
        for (int i = 0; i < listGroupCollectItem.Count; i++)
        {
            listGroupCollectItem[i].gameObject.SetActive(false);
        }
        for (int i = 0; i < listData.Count; i++)
        {
            if (listData[i].IsUnlock)
            {
                if (index >= listGroupCollectItem.Count)
                {
                    GroupCollectItem group = GameObject.Instantiate(ResourceManager.LoadItem<GroupCollectItem>("GroupCollectItem"));
                    group.transform.parent = collectContent;
                    group.transform.localScale = Vector2.one;
                    group.transform.localPosition = Vector2.zero;
                    group.RefreshItem(listData[i]);
                    listGroupCollectItem.Add(group);
                }
                else
                {
                    listGroupCollectItem[index].gameObject.SetActive(true);
                    listGroupCollectItem[index].RefreshItem(listData[i]);
                }
                index++;
            }
        }
        // Switching the content off and on makes Unity run OnDisable and OnEnable on it and its
        // children after the rows change.
        collectContent.gameObject.SetActive(false);
        collectContent.gameObject.SetActive(true);
    }

    /// <summary>
    /// Mainland chosen for the next reward call; it is null until SetMainlandData runs and is
    /// cleared again by each reward method.
    /// </summary>
    MainlandDataItem mainlandData;

    public void SetMainlandData(MainlandDataItem mainlandData)
    {
        this.mainlandData = mainlandData;
    }

    /// <summary>
    /// Adds the double-income time value to every unlocked mine of the stored mainland. Needs
    /// SetMainlandData first, since the field is read without a null check.
    /// </summary>
    public void DoRewardUpAll()
    {
        for (int i = 0; i < mainlandData.ListMine.Count; i++)
        {
            if (mainlandData.ListMine[i].IsUnlock)
            {
                Singletons<Playerinfo>.Instance.SetDoubleIncomeTime(mainlandData.ListMine[i].Data.ID, Singletons<Playerinfo>.Instance.AddDoubleIncomeTimeValue);
            }
        }
        mainlandData = null;
    }

    /// <summary>
    /// Each tick redraws the map, so offline-gold labels grow while the view is open, and passes
    /// the tick on to the collect rows.
    /// </summary>
    private void OnGameTimer(object value)
    {
        RefreshMap();
        for (int i = 0; i < listGroupCollectItem.Count; i++)
        {
            listGroupCollectItem[i].OnGameTimer();
        }
    }

    /// <summary>
    /// Adds up offline gold for the stored mainland's unlocked mines other than the current one.
    /// For example, 100 seconds at 5 per second plus 60 seconds at 10 per second gives 1100, paid
    /// into the gold keyed by the mainland's ID. Each counted mine's offline timestamp is set to
    /// now, so its count starts again from zero. The reward window opens even when the sum is zero.
    /// </summary>
    public void DoRewardCollect()
    {
        double gold = 0;
        for (int i = 0; i < mainlandData.ListMine.Count; i++)
        {
            if (mainlandData.ListMine[i].IsUnlock && mainlandData.ListMine[i].Data.ID != GameTools.GetNowMine.Data.ID)
            {
                int offLineTime = GameTools.GetOffLineTime(mainlandData.ListMine[i].Data.ID, mainlandData.Data.ID);
                gold += offLineTime * NumericalFormula.GetScendGoldByMine(mainlandData.ListMine[i].Data.ID, true);
                PlayerPrefsTools.SetData(PlayerPrefsTools.GetMineOffLine(mainlandData.ListMine[i].Data.ID, mainlandData.Data.ID), GameTools.GetTime(true, false).ToString());
            }
        }
        if (gold > 0)
        {
            Singletons<Playerinfo>.Instance.SetGoldByMainID(mainlandData.Data.ID, Singletons<Playerinfo>.Instance.GetGoldByMainID(mainlandData.Data.ID) + gold);
        }
        mainlandData = null;
        Singletons<ViewManager>.Instance.OpenView<WindownBoxView>(WindowBoxType.GroupVideoCollect);
    }

    /// <summary>
    /// The actual close is run from LoadMask's callback rather than directly.
    /// </summary>
    private void OnBtnMapCloseClick()
    {
        LoadMask.Load(() =>
        {
            OnBtnCloseClick();
        });
    }

    private void OnBtnScienceCoinClick()
    {
        Singletons<ViewManager>.Instance.OpenView<ScienceCoinView>();

    }

    /// <summary>
    /// Which slide panel is out; None means the mask is hidden and the map gesture flag is back on.
    /// </summary>
    enum OpenGroup
    {
        None,
        ResetGame,
        Collect
    }

}
