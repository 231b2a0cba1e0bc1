/*
 * Drives the main mining screen. InitView looks up child widgets by hierarchy path, and
 * RegisterEvent and CancelEvent attach and detach the button clicks and dispatcher events. OnOpen
 * credits offline gold, refreshes the currency labels, lays out the miner rows and sets which
 * buttons show, based on saved guide flags. Later flag saves arrive through OnSaveData_Bool and
 * reveal the same buttons one step at a time, so that handler and OnOpen must stay in step. Miner
 * rows are pooled in listMine and reused on each refresh. Two coroutines fetch a remote timestamp
 * and use local date strings as PlayerPrefs keys to decide whether the daily reward and diamond
 * gift buttons show.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MainView : ViewBase
{
    /// <summary>
    /// Pool of instantiated miner rows. RefreshMineItem reuses entries by index and instantiates
    /// only when the pool runs short, so its length is the largest number of rows ever shown, not
    /// the current count; surplus rows stay hidden.
    /// </summary>
    private List<MineItem> listMine = new List<MineItem>();
    private Text lblDiamondValue;
    private Image picDiamond;
    private Text lblGoldValue;
    private Image picGold;
    private Text lblIdleGoldValue;
    private Image picIdleGold;
    private GameObject GroupIdleGold;
    private Button btnAddDiamond;
    private Button btnAddGold;
    private Transform groupMine;
    private RectTransform content;
    private Button btnMap;
    private Button btnMineOverView;
    private Button btnDouble;
    private Button btnShop;
    private Button btnProp;
    [HideInInspector]
    public GroupObsItem groupObs;
    [HideInInspector]
    public GroupElevator groupElevator;
    [HideInInspector]
    public GroupWarehouse groupWarehouse;

    private Image picButtonBg;
    private GameObject objEffect;
    private GameObject groupButton;
    [HideInInspector]
    public Button btnDailyReward;
    private Button btnBox;
    [HideInInspector]
    public Button btnResetGame;
    /// <summary>
    /// 新手礼包
    /// </summary>
    [HideInInspector]
    public Button btnNewUserGift;
    /// <summary>
    /// 钻石月卡
    /// </summary>
    [HideInInspector]
    public Button btnDiamondGift;
    /// <summary>
    /// Every lookup uses a fixed hierarchy path, so moving or renaming a child in the prefab leaves
    /// the matching field unset. The two Transform.Find calls are dereferenced directly, so a
    /// missing GroupIdleGold or ObjEffect throws a NullReferenceException here.
    /// </summary>
    protected override void InitView()
    {
        lblDiamondValue = GameTools.FindComponent<Text>(this.transform, "GroupTop/GroupDiamond/picBg/lblValue");
        picDiamond = GameTools.FindComponent<Image>(this.transform, "GroupTop/GroupDiamond/picIcon");
        lblGoldValue = GameTools.FindComponent<Text>(this.transform, "GroupTop/GroupGold/picBg/lblValue");
        picGold = GameTools.FindComponent<Image>(this.transform, "GroupTop/GroupGold/picIcon");
        lblIdleGoldValue = GameTools.FindComponent<Text>(this.transform, "GroupTop/GroupIdleGold/picBg/lblValue");
        GroupIdleGold = this.transform.Find("GroupTop/GroupIdleGold").gameObject;
        picIdleGold = GameTools.FindComponent<Image>(this.transform, "GroupTop/GroupIdleGold/picIcon");
        btnAddDiamond = GameTools.FindComponent<Button>(this.transform, "GroupTop/GroupDiamond/btnAdd");
        btnAddGold = GameTools.FindComponent<Button>(this.transform, "GroupTop/GroupGold/btnAdd");
        groupMine = this.transform.Find("Scroll View/Viewport/Content/GroupMine");
        content = GameTools.FindComponent<RectTransform>(this.transform, "Scroll View/Viewport/Content");
        btnMap = GameTools.FindComponent<Button>(this.transform, "GroupBottom/Right/btnMap");
        btnMineOverView = GameTools.FindComponent<Button>(this.transform, "GroupBottom/Right/btnMineOverView");
        btnDouble = GameTools.FindComponent<Button>(this.transform, "GroupBottom/btnDouble");
        btnShop = GameTools.FindComponent<Button>(this.transform, "GroupBottom/Left/btnShop");
        btnProp = GameTools.FindComponent<Button>(this.transform, "GroupBottom/Left/btnProp");
        picButtonBg = GameTools.FindComponent<Image>(this.transform, "GroupBottom");
        groupObs = GameTools.FindComponent<GroupObsItem>(this.transform, "Scroll View/Viewport/Content/GroupMine/GroupObs");
        groupElevator = GameTools.FindComponent<GroupElevator>(this.transform, "Scroll View/Viewport/Content/GroupTop/GroupElevator");
        groupWarehouse = GameTools.FindComponent<GroupWarehouse>(this.transform, "Scroll View/Viewport/Content/GroupTop/GroupWarehouse");
        objEffect = this.transform.Find("Scroll View/Viewport/Content/GroupMine/ObjEffect").gameObject;

        btnDailyReward = GameTools.FindComponent<Button>(this.transform, "GroupButton/btnDailyReward");
        btnBox = GameTools.FindComponent<Button>(this.transform, "GroupButton/btnBox");
        btnResetGame = GameTools.FindComponent<Button>(this.transform, "GroupButton/btnReset");
        btnNewUserGift = GameTools.FindComponent<Button>(this.transform, "GroupButton/btnNewUserGift");
        btnDiamondGift = GameTools.FindComponent<Button>(this.transform, "GroupButton/btnDiamondGift");
    }

    /// <summary>
    /// Depends on the fields set in InitView. Every listener added here has a matching removal in
    /// CancelEvent, and any new subscription needs one there too.
    /// </summary>
    protected override void RegisterEvent()
    {
        btnAddDiamond.onClick.AddListener(OnBtnAddDiamondClick);
        btnAddGold.onClick.AddListener(OnBtnAddGoldClick);
        btnMap.onClick.AddListener(OnBtnMapClick);
        btnDouble.onClick.AddListener(OnBtnDoubleClick);
        btnMineOverView.onClick.AddListener(OnBtnMineOverViewClick);
        btnShop.onClick.AddListener(OnBtnShopClick);
        btnProp.onClick.AddListener(OnBtnPropClick);
        btnDailyReward.onClick.AddListener(OnBtnDailyRewardClick);
        btnBox.onClick.AddListener(OnBtnBoxClick);
        btnResetGame.onClick.AddListener(OnBtnResetGameClick);
        btnNewUserGift.onClick.AddListener(OnBtnNewUserGiftClick);
        btnDiamondGift.onClick.AddListener(OnBtnDiamondGiftClick);
        EventDispatcher.Instance.AddListenerTrigger("OnGoldChange", OnGoldChange);
        EventDispatcher.Instance.AddListenerTrigger("OnDiamondChange", OnDiamondChange);
        EventDispatcher.Instance.AddListenerTrigger("OnSaveData_Bool", OnSaveData_Bool);
        EventDispatcher.Instance.AddListenerTrigger("GameTimer", GameTimer);
        EventDispatcher.Instance.AddListenerTrigger("OnBoxCountChange", OnBoxCountChange);
    }


    /// <summary>
    /// Button clicks are cleared with RemoveAllListeners, while dispatcher listeners are removed
    /// individually with the same event name and method they were added with.
    /// </summary>
    protected override void CancelEvent()
    {
        btnAddDiamond.onClick.RemoveAllListeners();
        btnAddGold.onClick.RemoveAllListeners();
        btnMap.onClick.RemoveAllListeners();
        btnMineOverView.onClick.RemoveAllListeners();
        btnDouble.onClick.RemoveAllListeners();
        btnShop.onClick.RemoveAllListeners();
        btnProp.onClick.RemoveAllListeners();
        btnDailyReward.onClick.RemoveAllListeners();
        btnBox.onClick.RemoveAllListeners();
        btnResetGame.onClick.RemoveAllListeners();
        btnNewUserGift.onClick.RemoveAllListeners();
        btnDiamondGift.onClick.RemoveAllListeners();
        EventDispatcher.Instance.RemoveListenerTrigger("OnGoldChange", OnGoldChange);
        EventDispatcher.Instance.RemoveListenerTrigger("OnDiamondChange", OnDiamondChange);
        EventDispatcher.Instance.RemoveListenerTrigger("OnSaveData_Bool", OnSaveData_Bool);
        EventDispatcher.Instance.RemoveListenerTrigger("GameTimer", GameTimer);
        EventDispatcher.Instance.RemoveListenerTrigger("OnBoxCountChange", OnBoxCountChange);
    }
    public override void OnOpen(params object[] value)
    {
        base.OnOpen(value);
        // Offline gold is settled before the labels refresh. When it is added straight to Gold
        // (under 60 seconds offline), RefreshPlayerInfo then shows the new total.
        CheckOfflineReward();
        RefreshPlayerInfo();
        RefreshMineItem();
        // Both handlers ignore their argument, so null just reruns the box button check and the
        // reset button and gold label update.
        OnBoxCountChange(null);
        OnGoldChange(null);
        GroupIdleGold.SetActive(PlayerPrefsTools.GetBool(GuideGameState.IsHaveThreeNowAdmin, false));

        #region 主界面按钮状态
        // Each saved guide flag reveals its group of bottom buttons. OnSaveData_Bool applies the
        // same mapping when a flag is saved while the view is open.
        bool isMinerLevelFive = PlayerPrefsTools.GetBool(GuideGameState.IsMinerLevelFive, false);
        btnMineOverView.gameObject.SetActive(isMinerLevelFive);
        bool openSecondMiner = PlayerPrefsTools.GetBool(GuideGameState.OpenSecondMiner, false);
        btnShop.gameObject.SetActive(openSecondMiner);
        btnAddDiamond.gameObject.SetActive(openSecondMiner);
        btnProp.gameObject.SetActive(openSecondMiner);
        bool OpenThirdMiner = PlayerPrefsTools.GetBool(GuideGameState.OpenThirdMiner, false);
        btnDouble.gameObject.SetActive(OpenThirdMiner);
        bool OpenFourthMiner = PlayerPrefsTools.GetBool(GuideGameState.OpenFourthMiner, false);
        btnMap.gameObject.SetActive(OpenFourthMiner);
        btnDailyReward.gameObject.SetActive(OpenFourthMiner);
        if (OpenFourthMiner)
        {
            // Passing false means the daily reward view opens by itself only on the first login of
            // a day. The coroutine may also hide the button again once the server time arrives.
            StartCoroutine(GetServerTime(false));
        }
        // The bottom bar background is shown only when at least one of the flags above makes one
        // of its buttons visible.
        if (isMinerLevelFive || openSecondMiner || OpenThirdMiner || OpenFourthMiner)
        {
            picButtonBg.enabled = true;
        }
        else
        {
            picButtonBg.enabled = false;
        }
        #endregion

        #region 引导
        GuideManager.instance.StartGuide((int)GuideEnum.Miner);
        bool openTenMiner = PlayerPrefsTools.GetBool(GuideGameState.OpenTenMiner, false);
        // The box-opening guide starts only once the tenth-miner flag is saved and only if it has
        // not already played.
        if (openTenMiner && !GuideManager.instance.CheckGuidePlay((int)GuideEnum.OpenBox))
        {
            GuideManager.instance.StartGuide((int)GuideEnum.OpenBox);
        }
        #endregion

        #region 新手礼包按钮
        // The gift button is hidden once bought. Otherwise it shows only after the third-miner
        // flag and while LimitedTimeGiftTime is above zero. GameTimer repeats this check on every
        // tick, so the button hides when the time runs out.
        if (Singletons<Playerinfo>.Instance.IsBuyLimitedTimeGiftTime == true)
        {
            btnNewUserGift.gameObject.SetActive(false);
        }
        else
        {
            bool open = PlayerPrefsTools.GetBool(GuideGameState.OpenThirdMiner, false);
            if (open == true)
            {
                bool isShow = Singletons<Playerinfo>.Instance.LimitedTimeGiftTime > 0;
                btnNewUserGift.gameObject.SetActive(isShow);
            }
            else
            {
                btnNewUserGift.gameObject.SetActive(false);
            }
        }
        #endregion

        #region 钻石月卡按钮
        // The card counts only if bought and fewer than 30 days have been counted. Even then the
        // button is not shown here: the coroutine shows it only when no claim key exists for
        // today's server date.
        if (PlayerPrefsTools.GetBool("IsBuyDiamondGift", false) == true && PlayerPrefsTools.GetInt("DiamondGiftDay", 0) < 30)
        {
            ServerTimeByDiamond();
        }
        else
        {
            btnDiamondGift.gameObject.SetActive(false);
        }
        #endregion
    }

    //矿工解锁引导
    private void OnSaveData_Bool(object value)
    {
        // The payload is cast to string, so this event must carry the saved flag's key name. The
        // first check is a separate if, so it can fire alongside any branch of the else-if chain
        // below.
        string saveValue = (string)value;
        if (saveValue == GuideGameState.IsHaveThreeNowAdmin)
        {
            GroupIdleGold.SetActive(true);
        }
        if (saveValue == GuideGameState.IsMinerLevelFive)
        {
            btnMineOverView.gameObject.SetActive(true);
            picButtonBg.enabled = true;
        }
        else if (saveValue == GuideGameState.IsMinerLevelTen)
        {
            // Uses the second miner's layer. The fixed -330 matches RefreshMineItem's rule of
            // placing the panel 330 below the last unlocked row, here the first row at y 0.
            MiningArea miningArea = GameTools.GetNowActor<MiningArea>(ActorType.MiningArea);
            groupObs.OnOpen(Singletons<DataModuleManger>.Instance.GetDataModule<MineLayerInfoDataModule>().GetDataByLayer(miningArea.ListMiner[1].Layer));
            groupObs.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -330);
            objEffect.transform.localPosition = new Vector2(0, -330);
        }
        else if (saveValue == GuideGameState.OpenSecondMiner)
        {
            btnShop.gameObject.SetActive(true);
            btnAddDiamond.gameObject.SetActive(true);
            btnProp.gameObject.SetActive(true);
            picButtonBg.enabled = true;
            // Shows the shop buttons, then starts the shop guide with its extra flag set to true.
            GuideManager.instance.StartGuide((int)GuideEnum.Shop, true);
        }
        else if (saveValue == GuideGameState.OpenThirdMiner)
        {
            btnDouble.gameObject.SetActive(true);
            picButtonBg.enabled = true;
            GuideManager.instance.StartGuide((int)GuideEnum.OpenDouble);
            btnNewUserGift.gameObject.SetActive(true);
        }
        else if (saveValue == GuideGameState.OpenFourthMiner)
        {
            btnMap.gameObject.SetActive(true);
            btnDailyReward.gameObject.SetActive(true);
            picButtonBg.enabled = true;
        }
        else if (saveValue == GuideGameState.OpenTenMiner)
        {
            // Reruns the box check so the box button can appear now that the flag is saved.
            OnBoxCountChange(null);
            GuideManager.instance.StartGuide((int)GuideEnum.Alliance, true);
        }
    }

    /// <summary>
    /// Runs on every GameTimer dispatch. It keeps the gift button in line with the remaining gift
    /// time and refreshes the per-second income label.
    /// </summary>
    private void GameTimer(object value)
    {
        if (Singletons<Playerinfo>.Instance.IsBuyLimitedTimeGiftTime == true)
        {
            btnNewUserGift.gameObject.SetActive(false);
        }
        else
        {
            bool open = PlayerPrefsTools.GetBool(GuideGameState.OpenThirdMiner, false);
            if (open == true)
            {
                bool isShow = Singletons<Playerinfo>.Instance.LimitedTimeGiftTime > 0;
                btnNewUserGift.gameObject.SetActive(isShow);
            }
            else
            {
                btnNewUserGift.gameObject.SetActive(false);
            }
        }

        // The income rate is called with true here but with false in CheckOfflineReward, so the
        // label and the offline payout can use different rates.
        double scendGold = NumericalFormula.GetScendGoldByMine(GameTools.GetNowMine.Data.ID, true);
        lblIdleGoldValue.text = GameTools.GoldToString(scendGold) + "/s";
    }

    /// <summary>
    /// Builds pairs of (multiplier, seconds): one for the boosted income time and one at multiplier
    /// 1 for the offline time. It sorts them by time, pays each span at its multiplier, and then
    /// applies the card and science bonuses. It either opens the reward view or credits the gold
    /// directly.
    /// </summary>
    public void CheckOfflineReward()
    {
        int mineId = GameTools.GetNowMine.Data.ID;
        int offLineTime = GameTools.GetOffLineTime(mineId, GameTools.GetNowMainland.Data.ID);
        int doubleUpTime = Singletons<Playerinfo>.Instance.DoubleUpTime;
        //道具的加成,用于计算道具的收益
        Dictionary<float, int> dicStrengthenItemCopy = Singletons<Playerinfo>.Instance.DicUseStrengthenItemCopy;
        // Writes into the dictionary returned by DicUseStrengthenItemCopy. The IncomeMultiple key
        // gets doubleUpTime and replaces any earlier value at that key. If IncomeMultiple is 1,
        // the next step adds the offline time on top of it.
        dicStrengthenItemCopy[Singletons<Playerinfo>.Instance.IncomeMultiple] = doubleUpTime;
        if (dicStrengthenItemCopy.ContainsKey(1) == false)
        {
            dicStrengthenItemCopy[1] = offLineTime;
        }
        else
        {
            dicStrengthenItemCopy[1] += offLineTime;
        }
        List<float[]> listValue = new List<float[]>();
        foreach (var item in dicStrengthenItemCopy)
        {
            float[] multipleAndTime = new float[2];
            // Pairs with a multiplier or time of zero or less are dropped, so an expired boost
            // adds nothing.
            if (item.Key > 0 && item.Value > 0)
            {
                multipleAndTime[0] = item.Key;
                multipleAndTime[1] = item.Value;
                listValue.Add(multipleAndTime);
            }
        }
        // Sorts by time, ascending, so the longest-lasting multiplier comes last.
        listValue.Sort((x, y) =>
        {
            if (x[1] > y[1])
            {
                return 1;
            }
            else if (x[1] < y[1])
            {
                return -1;
            }
            else
            {
                return 0;
            }
        });
        double scendGold = NumericalFormula.GetScendGoldByMine(GameTools.GetNowMine.Data.ID, false);
        double offlineGold = 0;
        // Each entry except the last is replaced by the gap to the next entry's time, capped at
        // offLineTime. The last entry uses its own time. Example with offline 600 s, boost x2 for
        // 120 s and rate s: sorted as [2,120],[1,600]; i=0 gives 600-120=480, adding 480*2*s; i=1
        // adds 600*1*s; total 1560*s.
        for (int i = 0; i < listValue.Count; i++)
        {
            //最后一个是最久的道具,计算最后一个时用基础离线时间
            if (i + 1 < listValue.Count)
            {
                listValue[i][1] = listValue[i + 1][1] - listValue[i][1];
            }
            //不能让计算出来的时间超过离线时间
            int timeValue = (int)listValue[i][1];
            if (timeValue > offLineTime)
            {
                timeValue = offLineTime;
            }
            offlineGold += timeValue * listValue[i][0] * scendGold;
        }
        //-------------员工卡牌-----------------
        // Each card's income factor adds its part above 1 to a base of 1.
        float fValue = 1;
        // The card dictionary is indexed by these three actor types, so the loop runs only when it
        // holds at least three entries. A card with AdditionalRound 0 applies on every mainland;
        // otherwise it applies only where its round equals the current mainland id. Example: cards
        // at 1.5 and 1.2 give fValue 1 + 0.5 + 0.2 = 1.7.
        ActorType[] worker = new ActorType[] { ActorType.MiningArea, ActorType.ElevatorWorker, ActorType.WarehouseWorker };
        if (Singletons<Playerinfo>.Instance.DicNowSelectCard.Count >= 3)
        {
            for (int i = 0; i < worker.Length; i++)
            {
                if (Singletons<Playerinfo>.Instance.DicNowSelectCard[worker[i]].LevelDataTemp.IsAdditional == true)
                {
                    int additionalRound = Singletons<Playerinfo>.Instance.DicNowSelectCard[worker[i]].LevelDataTemp.Data.AdditionalRound;
                    if (additionalRound == 0)
                    {
                        fValue += Singletons<Playerinfo>.Instance.DicNowSelectCard[worker[i]].LevelDataTemp.Data.AdditionalAdditionalValue - 1f;
                    }
                    else if (additionalRound == GameTools.GetNowMainland.Data.ID)
                    {
                        fValue += Singletons<Playerinfo>.Instance.DicNowSelectCard[worker[i]].LevelDataTemp.Data.AdditionalAdditionalValue - 1f;
                    }
                }
            }
        }
        //-------------科技点-------------------
        fValue += Singletons<Playerinfo>.Instance.ScienceCoinAttribute.DicMineIncome[GameTools.GetNowMine.Data.ID];
        // The science income for the current mine is added to fValue first. The final total also
        // adds one second of the boosted rate: with offlineGold 1000, rate 10 and fValue 2, the
        // result is 2000 + 20 = 2020.
        scendGold *= fValue;
        offlineGold = offlineGold * fValue + scendGold;
        // Absences of 60 seconds or more go through OffLineRewardView with the amount as its
        // argument. Shorter ones are credited to Gold directly.
        if (offLineTime >= 60)
        {
            Singletons<ViewManager>.Instance.OpenView<OffLineRewardView>(offlineGold);
        }
        else
        {
            Singletons<Playerinfo>.Instance.Gold += offlineGold;
        }
    }

    private void RefreshPlayerInfo()
    {
        // The gold icon is loaded per mainland, while the diamond icon comes from the shared
        // textures.
        picGold.sprite = ResourceManager.LoadTextureByMainland("UI_Icon_Cu02");
        picDiamond.sprite = ResourceManager.LoadTexture("UI_Icon_Cu01");
        lblGoldValue.text = GameTools.GoldToString(Singletons<Playerinfo>.Instance.Gold);
        lblDiamondValue.text = Singletons<Playerinfo>.Instance.Diamond.ToString();
    }
    private bool isRefreshLockMiner;
    /// <summary>
    /// Hides every pooled row, then shows one row per unlocked miner in list order. Below the last
    /// row it places groupObs and objEffect for the first eligible locked miner.
    /// </summary>
    public void RefreshMineItem()
    {
        isRefreshLockMiner = false;
        for (int i = 0; i < listMine.Count; i++)
        {
            listMine[i].gameObject.SetActive(false);
        }
        RectTransform rect = groupMine.GetComponent<RectTransform>();
        MiningArea miningArea = GameTools.GetNowActor<MiningArea>(ActorType.MiningArea);
        int count = miningArea.ListMiner.Count;
        // The container height allows for every miner, locked or not: 4 miners give 500 + 3*300 =
        // 1400.
        rect.sizeDelta = new Vector2(rect.sizeDelta.x, 500 + (count - 1) * 300);
        int arrIndex = 0;
        RectTransform rectItem = null;
        for (int i = 0; i < count; i++)
        {
            if (miningArea.ListMiner[i].MineLockType == MineLockType.Unlock)
            {
                // The pool is reused by index. A new row is created only when arrIndex has passed
                // the pooled count, and it is then added to the list at that same index.
                if (arrIndex >= listMine.Count)
                {
                    MineItem mineItem = Instantiate(ResourceManager.LoadItem<MineItem>("MineItem"));
                    // Sets the parent through transform.parent, then resets localScale to one.
                    mineItem.transform.parent = groupMine;
                    mineItem.transform.localScale = Vector3.one;
                    mineItem.RefreshItem(miningArea.ListMiner[i]);
                    rectItem = mineItem.GetComponent<RectTransform>();
                    listMine.Add(mineItem);
                }
                else
                {
                    rectItem = listMine[arrIndex].GetComponent<RectTransform>();
                    listMine[arrIndex].gameObject.SetActive(true);
                    listMine[arrIndex].RefreshItem(miningArea.ListMiner[i]);
                }
                listMine[arrIndex].picElevatorEnd.SetActive(false);
                rectItem.sizeDelta = new Vector2(0, 300);
                // Rows are 300 tall and stack downward: arrIndex 0 goes to y 0, 1 to -300 and 2 to
                // -600.
                rectItem.anchoredPosition = new Vector2(0, -300 - (arrIndex - 1) * 300);
                arrIndex++;
            }
            else//矿工未解锁
            {
                // isRefreshLockMiner is reset at the start and is set only right before the break
                // below, so at most one locked miner is placed per call.
                if (isRefreshLockMiner == true)
                {
                    continue;
                }
                // If no unlocked row has been placed yet, the panel goes to the origin. Otherwise
                // it goes 330 below the last placed row.
                Vector2 vec2 = Vector2.zero;
                if (rectItem != null)
                {
                    vec2 = new Vector2(rectItem.anchoredPosition.x, rectItem.anchoredPosition.y - 330);
                }
                // Locked miners on layer 2 and above are skipped until the tenth-level flag is
                // saved. The continue keeps the loop going, so later unlocked miners are still
                // laid out.
                if (miningArea.ListMiner[i].Layer >= 2)
                {
                    bool isMinerLevelTen = PlayerPrefsTools.GetBool(GuideGameState.IsMinerLevelTen, false);
                    if (isMinerLevelTen == false)
                    {
                        continue;
                    }
                }
                isRefreshLockMiner = true;
                groupObs.OnOpen(Singletons<DataModuleManger>.Instance.GetDataModule<MineLayerInfoDataModule>().GetDataByLayer(miningArea.ListMiner[i].Layer));
                groupObs.GetComponent<RectTransform>().anchoredPosition = vec2;
                objEffect.transform.localPosition = vec2;
                break;
            }
        }
        // Only the last visible row shows the elevator end piece. All the others were hidden in
        // the loop above.
        if (arrIndex > 0)
        {
            listMine[arrIndex - 1].picElevatorEnd.SetActive(true);
        }
    }

    /// <summary>
    /// Shows the effect for one second. Calls that overlap each start their own timer, and the
    /// first timer to finish hides it.
    /// </summary>
    public void ShowObsEffect()
    {
        objEffect.SetActive(true);
        StartCoroutine(YiledCloseEffect());
    }
    private IEnumerator YiledCloseEffect()
    {
        yield return new WaitForSeconds(1f);
        objEffect.SetActive(false);
    }

    /// <summary>
    /// Searches the whole pool, hidden rows included, and returns the first row whose miner has the
    /// given layer, or null.
    /// </summary>
    public MineItem GetMineItemByLayer(int layer)
    {
        for (int i = 0; i < listMine.Count; i++)
        {
            if (listMine[i].Miner.Layer == layer)
            {
                return listMine[i];
            }
        }
        return null;
    }

    //当游戏金币变化
    private void OnGoldChange(object value)
    {
        lblGoldValue.text = GameTools.GoldToString(Singletons<Playerinfo>.Instance.Gold);
        //控制重设按钮可见与不可见
        int MineId = GameTools.GetNowMine.Data.ID;
        // Looks up the next reset, at the current reset count + 1. The button is hidden when no
        // data row exists for it. Otherwise it shows only while Gold covers ResetSpend, and it is
        // rechecked on every gold change.
        ResetGameDataItem item = Singletons<DataModuleManger>.Instance.GetDataModule<ResetGameDataModule>().GetDataByCount(MineId, Singletons<Playerinfo>.Instance.GetResetGameCount(MineId) + 1);
        if (item == null)
        {
            btnResetGame.gameObject.SetActive(false);
        }
        else
        {
            btnResetGame.gameObject.SetActive(Singletons<Playerinfo>.Instance.Gold >= item.ResetSpend);
        }
    }
    //当游戏钻石变化
    private void OnDiamondChange(object value)
    {
        lblDiamondValue.text = Singletons<Playerinfo>.Instance.Diamond.ToString();
    }
    //钻石充值按钮被点击
    private void OnBtnAddDiamondClick()
    {
        PlaySoundManager.PlayButtonSound();
        Singletons<ViewManager>.Instance.OpenView<ShopView>();
    }
    //增加金币按钮被点击
    private void OnBtnAddGoldClick()
    {
        PlaySoundManager.PlayButtonSound();
        Singletons<ViewManager>.Instance.OpenView<ShopView>();
    }
    //地图按钮被点击
    private void OnBtnMapClick()
    {
        PlaySoundManager.PlayButtonSound();
        // The view and both guides start inside the LoadMask.Load callback, not on the click
        // itself.
        LoadMask.Load(() =>
        {
            PlaySoundManager.Instance.PlayAudio("MapButton");
            Singletons<ViewManager>.Instance.OpenView<MapView>();
            GuideManager.instance.StartGuide((int)GuideEnum.Alliance);//暂时放在地图页面打开联盟
            GuideManager.instance.StartGuide((int)GuideEnum.OpenBox);
        });
    }
    //营业额按钮被点击
    private void OnBtnMineOverViewClick()
    {
        PlaySoundManager.PlayButtonSound();
        Singletons<ViewManager>.Instance.OpenView<MineOverView>();
    }
    //双倍按钮被点击
    private void OnBtnDoubleClick()
    {
        PlaySoundManager.PlayButtonSound();
        Singletons<ViewManager>.Instance.OpenView<DoubleView>();
        // Closes the double-income guide started when the third-miner flag was saved.
        GuideManager.instance.CloseGuide((int)GuideEnum.OpenDouble);
    }
    //商店按钮被点击
    private void OnBtnShopClick()
    {
        PlaySoundManager.PlayButtonSound();
        LoadMask.Load(() =>
        {
            Singletons<ViewManager>.Instance.OpenView<ShopView>();
            GuideManager.instance.StartGuide((int)GuideEnum.Shop);
        });
    }

    //道具按钮被点击
    private void OnBtnPropClick()
    {
        PlaySoundManager.PlayButtonSound();
        Singletons<ViewManager>.Instance.OpenView<StrengthenItemView>();
        GuideManager.instance.StartGuide((int)GuideEnum.OpenOther);
    }

    //每日奖励
    private void OnBtnDailyRewardClick()
    {
        PlaySoundManager.PlayButtonSound();
        // Passing true opens DailyRewardView whenever a reward is still unclaimed, not only on the
        // first login of the day.
        StartCoroutine(GetServerTime(true));
    }

    //开箱子按钮被点击
    private void OnBtnBoxClick()
    {
        PlaySoundManager.PlayButtonSound();
        Singletons<ViewManager>.Instance.OpenView<OpenBoxView>();
    }
    //重设按钮被点击
    private void OnBtnResetGameClick()
    {
        PlaySoundManager.PlayButtonSound();
        Singletons<ViewManager>.Instance.OpenView<RestartGameView>(GameTools.GetNowMine.Data.ID, true);
    }
    //新手礼包按钮被点击
    private void OnBtnNewUserGiftClick()
    {
        PlaySoundManager.PlayButtonSound();
        Singletons<ViewManager>.Instance.OpenView<GiftInfoView>(7);
    }
    //钻石月卡按钮被点击
    private void OnBtnDiamondGiftClick()
    {
        // Passes the date string last stored by GetServerTimeByDiamond.
        Singletons<ViewManager>.Instance.OpenView<DailyDiamondView>(nowDay);
    }

    public override void OnClose()
    {
        base.OnClose();
    }

    //暂停游戏
    public void StopWork()
    {
        // Stops the elevator, the warehouse and every pooled miner row, hidden ones included.
        groupElevator.StopWork();
        groupWarehouse.StopWork();
        for (int i = 0; i < listMine.Count; i++)
        {
            listMine[i].StopWork();
        }
    }
    #region 获取服务器的时间
    /// <summary>
    /// Shared by both server-time coroutines. Whichever finishes last leaves its value here.
    /// </summary>
    private DateTime localServerTime;
    /// <summary>
    /// Fetches the server time, records the first login of each local calendar day as a new reward
    /// day, and shows the daily reward button while the latest day's reward is unclaimed.
    /// </summary>
    private IEnumerator GetServerTime(bool isBtn)
    {
        WWW www = new WWW("http://www.hko.gov.hk/cgi-bin/gts/time5a.pr?a=2");
        using (www)
        {
            yield return www;
            // On any failed or empty response the coroutine ends without changing the button
            // state.
            if (www != null && !string.IsNullOrEmpty(www.text) && www.error == null)
            {
            }
            else
            {
                yield break;
            }
            yield return null;
            // Takes the text after the first '=' and parses it as milliseconds since the Unix
            // epoch, then converts it to local time.
            string bjServerTimeStr = www.text.Split('=')[1];
            long bjServerTime = long.Parse(bjServerTimeStr);
            DateTime dtStart = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
            System.TimeSpan ts = new System.TimeSpan(bjServerTime * TimeSpan.TicksPerMillisecond);
            localServerTime = dtStart.Add(ts).ToLocalTime();//返回本地时间
            // Short date in the current culture. Used as part of the PlayerPrefs key, so every
            // login on the same day maps to the same key.
            string nowDay = localServerTime.ToString("d");
            bool isToDayLogin = PlayerPrefsTools.HasKey("LoginDay_" + nowDay);
            if (isToDayLogin == false)
            {
                // Appends the next day number, so the list counts distinct login days, not
                // calendar gaps.
                Singletons<Playerinfo>.Instance.ListDailyRewardDay.Add(Singletons<Playerinfo>.Instance.ListDailyRewardDay.Count + 1);
                PlayerPrefsTools.SetData("LoginDay_" + nowDay, 1);
            }
            // Checks the reward for the most recent login day only.
            DailyRewardDataItem itemData = Singletons<DataModuleManger>.Instance.GetDataModule<DailyRewardDataModule>().GetDataByDay(Singletons<Playerinfo>.Instance.ListDailyRewardDay[Singletons<Playerinfo>.Instance.ListDailyRewardDay.Count - 1]);
            if (itemData != null && itemData.IsReward == false)
            {
                btnDailyReward.gameObject.SetActive(true);
                if (isBtn == true)//如果为true，代表是手动触发按钮的，直接添加一个参数时间进去，打开界面
                {
                    Singletons<ViewManager>.Instance.OpenView<DailyRewardView>(localServerTime);
                }
                else//代表是自动
                {
                    // On the automatic path the view opens only on the first login of the day, so
                    // reopening the screen later that day does not reopen it.
                    if (isToDayLogin == false)
                    {
                        Singletons<ViewManager>.Instance.OpenView<DailyRewardView>(localServerTime);
                    }
                }
            }
            else
            {
                //每日奖励领完了
                btnDailyReward.gameObject.SetActive(false);
            }
        }
    }
    #endregion


    #region 用钻石免广告领取钻石时的接口验证
    /// <summary>
    /// 当前实际时间字符串
    /// </summary>
    private string nowDay;
    /// <summary>
    /// Fetches the server time the same way as GetServerTime, stores today's date string in nowDay
    /// for the diamond gift view, and shows the gift button when today's key is absent. It never
    /// hides the button.
    /// </summary>
    private IEnumerator GetServerTimeByDiamond()
    {
        WWW www = new WWW("http://www.hko.gov.hk/cgi-bin/gts/time5a.pr?a=2");
        using (www)
        {
            yield return www;
            if (www != null && !string.IsNullOrEmpty(www.text) && www.error == null)
            {
            }
            else
            {
                yield break;
            }
            yield return null;
            string bjServerTimeStr = www.text.Split('=')[1];
            long bjServerTime = long.Parse(bjServerTimeStr);
            DateTime dtStart = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
            System.TimeSpan ts = new System.TimeSpan(bjServerTime * TimeSpan.TicksPerMillisecond);
            localServerTime = dtStart.Add(ts).ToLocalTime();//返回本地时间
            nowDay = localServerTime.ToString("d");
            bool isToDayLogin = PlayerPrefsTools.HasKey("ToDayDiamondGiftDay" + nowDay);
            if (isToDayLogin == false)
            {
                btnDiamondGift.gameObject.SetActive(true);
            }
        }
    }
    #endregion

    /// <summary>
    /// Public entry point that starts the diamond-gift time check as a coroutine on this view.
    /// </summary>
    public void ServerTimeByDiamond()
    {
        StartCoroutine(GetServerTimeByDiamond());
    }
    #region 刷新开箱子按钮触发现象
    /// <summary>
    /// The box button shows only once the tenth-miner flag is saved and while at least one box item
    /// remains.
    /// </summary>
    private void OnBoxCountChange(object value)
    {
        bool isShow = PlayerPrefsTools.GetBool(GuideGameState.OpenTenMiner, false);
        if (isShow == true)
        {
            int boxCount = Singletons<Playerinfo>.Instance.GetBoxItemCount;
            btnBox.gameObject.SetActive(boxCount > 0);
        }
        else
        {
            btnBox.gameObject.SetActive(false);
        }
    }
    #endregion
}
