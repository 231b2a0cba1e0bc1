/*
 * Drives the panel shown over a locked mine layer. The layer is either unlocked directly for gold
 * or diamonds or, when it has an obstacle, taken through a removal flow first. OnOpen binds a
 * layer's data and its Miner, then SetUnlockState picks the visible sub-groups from the miner's
 * MineLockType. Each button handler changes that lock type and calls SetUnlockState again. Removal
 * runs from Lock to OnTime, while the "GameTimer" event counts UnLockTime down, then to OnTimeEnd
 * and RemoveObsComplete, after which the gold and diamond unlock buttons appear.
 */
using UnityEngine;
using UnityEngine.UI;

//开墙功能和驻留的机井
public class GroupObsItem:MonoBehaviour
{
    /// <summary>
    /// Holds the direct unlock buttons, which are visible when the layer has no obstacle or its
    /// obstacle has been removed.
    /// </summary>
    private GameObject groupButton;
    private Button btnGoldUnlock;
    private Button btnDiamondUnlock;
    private Text lblUnlockDiamondValue;
    private Text lblUnlockGoldValue;

    /// <summary>
    /// Holds the obstacle removal flow; SetUnlockState swaps its three children according to
    /// MineLockType.
    /// </summary>
    private GameObject groupTime;
	/// <summary>
	/// //开启墙按钮和消耗的钻石和金钱
	/// </summary>
    private GameObject objRemoveObs;
    private Button btnRemoveObs;
    private Text lblGoldSpend;

    private Text lblTime;

    private GameObject objSlider;
    private Slider sldTime;
    private Text lblRemoveObsTime;
    private Button btnVideo;
    private Button btnDiamond;
    private Text lblDiamondValue;

    private GameObject objUnlock;
    private Button btnUnlock;

    /// <summary>
    /// data, minerData and mainlandId are all set in OnOpen, and the handlers and the timer read
    /// them, so none of them is usable before the panel is first opened.
    /// </summary>
    private MineLayerInfoDataItem data;
    private Miner minerData;
    private int mainlandId;
    /// <summary>
    /// True while the countdown should advance; OnClose clears it, so this component only ticks
    /// UnLockTime while the panel is open.
    /// </summary>
    private bool isTimer;
    /// <summary>
    /// Awake runs once, so the view lookups and listeners exist before any OnOpen call and are kept
    /// across opens and closes.
    /// </summary>
    void Awake()
    {
        InitView();
        RegisterEvent();
    }

    private void InitView()
    {
        groupButton = transform.Find("GroupButton").gameObject;
        btnGoldUnlock = GameTools.FindComponent<Button>(transform, "GroupButton/btnGoldUnlock");
        btnDiamondUnlock = GameTools.FindComponent<Button>(transform, "GroupButton/btnDiamondUnlock");
        lblUnlockDiamondValue = GameTools.FindComponent<Text>(transform, "GroupButton/btnDiamondUnlock/lblDiamondValue");
        lblUnlockGoldValue = GameTools.FindComponent<Text>(transform, "GroupButton/btnGoldUnlock/lblGoldValue");

        groupTime = transform.Find("GroupTime").gameObject;
        objRemoveObs = transform.Find("GroupTime/picRemoveObj").gameObject;
        btnRemoveObs = GameTools.FindComponent<Button>(transform, "GroupTime/picRemoveObj/btnRemoveObs");
        lblGoldSpend = GameTools.FindComponent<Text>(transform, "GroupTime/picRemoveObj/lblGoldValue");

        lblTime = GameTools.FindComponent<Text>(transform, "GroupTime/picRemoveObj/lblGoldValue/picTimeIcon/lblTime");

        objSlider = transform.Find("GroupTime/picTimeSliderBg").gameObject;
        sldTime = GameTools.FindComponent<Slider>(transform, "GroupTime/picTimeSliderBg/sldTime");
        lblRemoveObsTime = GameTools.FindComponent<Text>(transform, "GroupTime/picTimeSliderBg/sldTime/lblTime");

        btnVideo = GameTools.FindComponent<Button>(transform, "GroupTime/picTimeSliderBg/btnVideo");
        btnDiamond = GameTools.FindComponent<Button>(transform, "GroupTime/picTimeSliderBg/btnDiamond");
        lblDiamondValue = GameTools.FindComponent<Text>(transform, "GroupTime/picTimeSliderBg/btnDiamond/lblDiamondValue");

        objUnlock = transform.Find("GroupTime/picUnlockBg").gameObject;
		// The unlock background is itself the button that finishes obstacle removal.
		btnUnlock = GameTools.FindComponent<Button>(transform, "GroupTime/picUnlockBg");
    }

    private void RegisterEvent()
    {
        btnGoldUnlock.onClick.AddListener(OnBtnGoldUnlockClick);
        btnDiamondUnlock.onClick.AddListener(OnBtnDiamondUnlockClick);
        btnRemoveObs.onClick.AddListener(OnBtnRemoveObsClick);
        btnVideo.onClick.AddListener(OnBtnVideoClick);
        btnDiamond.onClick.AddListener(OnBtnDiamondClick);
        btnUnlock.onClick.AddListener(OnBtnUnlockClick);

        // "GameTimer" drives the countdown in OnGameTimer, and "OnGoldChange" keeps the buttons'
        // interactable state current.
        EventDispatcher.Instance.AddListenerTrigger("GameTimer", OnGameTimer);
		EventDispatcher.Instance.AddListenerTrigger("OnGoldChange", OnGoldChange);
    }

    private void CancelEvent()
    {
        btnGoldUnlock.onClick.RemoveAllListeners();
        btnDiamondUnlock.onClick.RemoveAllListeners();
        btnUnlock.onClick.RemoveAllListeners();
        btnVideo.onClick.RemoveAllListeners();
        btnDiamond.onClick.RemoveAllListeners();
        EventDispatcher.Instance.RemoveListenerTrigger("GameTimer", OnGameTimer);
		EventDispatcher.Instance.RemoveListenerTrigger("OnGoldChange", OnGoldChange);
    }

    public void OnOpen(MineLayerInfoDataItem data)
    {
        gameObject.SetActive(true);
        this.data = data;
        // The miner is looked up by layer number, so state written to it, such as the lock type
        // and the remaining time, stays on the mining area after this panel closes.
        minerData = GameTools.GetNowActor<MiningArea>(ActorType.MiningArea).GetMinerByLayer(data.Data.Layer);
        mainlandId = GameTools.GetNowMainland.Data.ID;
        btnDiamondUnlock.gameObject.SetActive(data.Data.UnlockDiamond > 0);  //如果不存在毕竟不能显示
        SetUnlockState();
        // Moving the panel to the end of its parent's children makes it render above its siblings.
        transform.SetAsLastSibling();
    }
    //如果金钱变化那应该更新金钱数目
    private void OnGoldChange(object value)
    {
        // Only the interactable state changes here; the click handlers check gold again themselves
        // before spending.
        btnRemoveObs.interactable = Singletons<Playerinfo>.Instance.Gold >= data.RemoveObstaclesSpend(mainlandId);
        btnGoldUnlock.interactable = Singletons<Playerinfo>.Instance.Gold >= data.UnlockSpend(mainlandId);
    }

    private void OnBtnGoldUnlockClick()
    {
        // Gold is checked again on click rather than trusting the interactable state; if the
        // player is short, nothing happens and no tip is shown, unlike the diamond path.
        if(Singletons<Playerinfo>.Instance.Gold >= data.UnlockSpend(mainlandId))
        {
			//给用户打钱   减去数目就行
            Singletons<Playerinfo>.Instance.Gold -= data.UnlockSpend(mainlandId);
            Singletons<ViewManager>.Instance.GetView<MainView>().ShowObsEffect();
            // Setting Unlock on the shared Miner is what opens the layer; the main view refresh
            // below then redraws the mine items from it.
            minerData.MineLockType = MineLockType.Unlock;

            // Per unlock, only the first flag in this chain whose layer threshold holds and that
            // is still unset gets written. Example: unlocking layer 3 while OpenSecondMiner is
            // false sets only OpenSecondMiner, and OpenThirdMiner waits for a later unlock of
            // layer 3 or deeper. The layer 10 branch runs only once the four earlier flags are all
            // set.
            if(minerData.Layer >= 2 && PlayerPrefsTools.GetBool(GuideGameState.OpenSecondMiner, false) == false)
            {
                PlayerPrefsTools.SetData(GuideGameState.OpenSecondMiner, true);
            }
            else if (minerData.Layer >= 3 && PlayerPrefsTools.GetBool(GuideGameState.OpenThirdMiner, false) == false)
            {
                PlayerPrefsTools.SetData(GuideGameState.OpenThirdMiner, true);
            }
            else if (minerData.Layer >= 4 && PlayerPrefsTools.GetBool(GuideGameState.OpenFourthMiner, false) == false)
            {
                PlayerPrefsTools.SetData(GuideGameState.OpenFourthMiner, true);
            }
            else if (minerData.Layer >= 5 && PlayerPrefsTools.GetBool(GuideGameState.OpenFiveMiner, false) == false)
            {
                PlayerPrefsTools.SetData(GuideGameState.OpenFiveMiner, true);
            }
			else if (minerData.Layer >= 10 && PlayerPrefsTools.GetBool(GuideGameState.OpenTenMiner, false) == false)
            {
                PlayerPrefsTools.SetData(GuideGameState.OpenTenMiner, true);
                // The first time the layer 10 flag is set, three role cards are granted and at
                // once selected at Normal grade for the mining area, elevator worker and warehouse
                // worker.
                Singletons<Playerinfo>.Instance.AddRoleCard(1001, 1);
                Singletons<Playerinfo>.Instance.AddRoleCard(1011, 1);
                Singletons<Playerinfo>.Instance.AddRoleCard(1021, 1);

                Singletons<Playerinfo>.Instance.OnSelectRoleCard(ActorType.MiningArea, GradeType.Normal, 1001);
                Singletons<Playerinfo>.Instance.OnSelectRoleCard(ActorType.ElevatorWorker, GradeType.Normal, 1011);
                Singletons<Playerinfo>.Instance.OnSelectRoleCard(ActorType.WarehouseWorker, GradeType.Normal, 1021);
            }

            // Closing clears the timer flag and hides the panel before the main view rebuilds the
            // mine items.
            OnClose();
            Singletons<ViewManager>.Instance.GetView<MainView>().RefreshMineItem();
            PlaySoundManager.Instance.PlayAudio("OpenLayer", -1);


            //如果打开第二个矿井，进行隐藏
            GuideManager.instance.CloseGuide((int)GuideEnum.Miner);
        }
    }

    private void OnBtnDiamondUnlockClick()
    {
        // Diamond unlock charges the fixed UnlockDiamond from the layer data rather than a cost
        // looked up by mainland id; its guide-flag chain matches the gold path, but it does not
        // close the miner guide.
        if(Singletons<Playerinfo>.Instance.Diamond >= data.Data.UnlockDiamond)
        {
            Singletons<Playerinfo>.Instance.Diamond -= data.Data.UnlockDiamond;
            Singletons<ViewManager>.Instance.GetView<MainView>().ShowObsEffect();
            minerData.MineLockType = MineLockType.Unlock;


            if (minerData.Layer >= 2 && PlayerPrefsTools.GetBool(GuideGameState.OpenSecondMiner, false) == false)
            {
                PlayerPrefsTools.SetData(GuideGameState.OpenSecondMiner, true);
            }
            else if (minerData.Layer >= 3 && PlayerPrefsTools.GetBool(GuideGameState.OpenThirdMiner, false) == false)
            {
                PlayerPrefsTools.SetData(GuideGameState.OpenThirdMiner, true);
            }
            else if (minerData.Layer >= 4 && PlayerPrefsTools.GetBool(GuideGameState.OpenFourthMiner, false) == false)
            {
                PlayerPrefsTools.SetData(GuideGameState.OpenFourthMiner, true);
            }
            else if (minerData.Layer >= 5 && PlayerPrefsTools.GetBool(GuideGameState.OpenFiveMiner, false) == false)
            {
                PlayerPrefsTools.SetData(GuideGameState.OpenFiveMiner, true);
            }
            else if (minerData.Layer >= 10 && PlayerPrefsTools.GetBool(GuideGameState.OpenTenMiner, false) == false)
            {
                PlayerPrefsTools.SetData(GuideGameState.OpenTenMiner, true);
                Singletons<Playerinfo>.Instance.AddRoleCard(1001, 1);
                Singletons<Playerinfo>.Instance.AddRoleCard(1011, 1);
                Singletons<Playerinfo>.Instance.AddRoleCard(1021, 1);

                Singletons<Playerinfo>.Instance.OnSelectRoleCard(ActorType.MiningArea, GradeType.Normal, 1001);
                Singletons<Playerinfo>.Instance.OnSelectRoleCard(ActorType.ElevatorWorker, GradeType.Normal, 1011);
                Singletons<Playerinfo>.Instance.OnSelectRoleCard(ActorType.WarehouseWorker, GradeType.Normal, 1021);
            }

            OnClose();
            Singletons<ViewManager>.Instance.GetView<MainView>().RefreshMineItem();
            PlaySoundManager.Instance.PlayAudio("OpenLayer", -1);
        }
        else
        {
            // A diamond shortage only shows the tip and leaves every state unchanged.
            TipsView.ShowTips(GameConfigs.Tip_LackOfDiamonds);
        }
    }

    private void OnBtnRemoveObsClick()
    {
        if (Singletons<Playerinfo>.Instance.Gold >= data.RemoveObstaclesSpend(mainlandId))
        {
            PlaySoundManager.PlayButtonSound();
            Singletons<Playerinfo>.Instance.Gold -= data.RemoveObstaclesSpend(mainlandId);
            // Paying the removal cost only starts the timer; the layer stays locked until the
            // timer ends and the unlock button is pressed.
            minerData.MineLockType = MineLockType.OnTime;
            isTimer = true;
            SetUnlockState();
        }
    }

    private void OnBtnVideoClick()
    {
        // The ad call is given the button as its second argument; the time cut itself is applied
        // in DoReward.
        SDKManager.Instance.ShowRewardAd(ZALBEDORPoints.ADTrigger.UnlockMineLayer,btnVideo);
    }
    /// <summary>
    /// Cuts 1800 from the remaining time. Only if that brings it to zero or below is the time
    /// clamped to 0 and the state moved to OnTimeEnd. Example: 2000 left becomes 200 and the
    /// countdown carries on.
    /// </summary>
    public void DoReward()
    {
        minerData.UnLockTime -= 1800;
        if (minerData.UnLockTime <= 0)
        {
            minerData.UnLockTime = 0;
            PlaySoundManager.PlayButtonSound();
            isTimer = false;
            minerData.MineLockType = MineLockType.OnTimeEnd;
            SetUnlockState();
        }

    }

    private void OnBtnDiamondClick()
    {
        // The diamond price is the remaining time divided by 60 with integer division, so 150 left
        // costs 2 diamonds and anything under 60 costs 0.
        int value = minerData.UnLockTime / 60;
        if(Singletons<Playerinfo>.Instance.Diamond >= value)
        {
            PlaySoundManager.PlayButtonSound();
            Singletons<Playerinfo>.Instance.Diamond -= value;
            isTimer = false;
            minerData.UnLockTime = 0;
            minerData.MineLockType = MineLockType.OnTimeEnd;
            SetUnlockState();
        }
        else
        {
            TipsView.ShowTips(GameConfigs.Tip_LackOfDiamonds);
        }        
    }


    /// <summary>
    /// Last step of obstacle removal: marking RemoveObsComplete makes SetUnlockState show the
    /// regular gold and diamond unlock buttons.
    /// </summary>
    private void OnBtnUnlockClick()
    {
        PlaySoundManager.Instance.PlayAudio("RemoveObs", -1);
        minerData.MineLockType = MineLockType.RemoveObsComplete;
        SetUnlockState();
    }


    /// <summary>
    /// Each "GameTimer" event takes one from UnLockTime while isTimer is set, then rescales the
    /// slider and relabels the diamond price and the remaining time.
    /// </summary>
    private void OnGameTimer(object value)
    {
        if (isTimer && minerData.UnLockTime >= 0)
        {
            minerData.UnLockTime--;
            // The slider shows the share left of the layer's full removal time: 300 left of 600
            // gives 0.5.
            sldTime.value = (float)minerData.UnLockTime / (float)data.Data.RemoveObstaclesTime;

            lblDiamondValue.text = (minerData.UnLockTime / 60).ToString();
            string h, m, s;
            lblRemoveObsTime.text = GameTools.TimeToString(out h, out m, out s,minerData.UnLockTime);

            // Reaching exactly 0 stops the timer and moves the layer to OnTimeEnd, which shows the
            // unlock button.
            if (minerData.UnLockTime == 0)
            {
                isTimer = false;
                minerData.MineLockType = MineLockType.OnTimeEnd;
                SetUnlockState();
            }
        }
    }

    /// <summary>
    /// Picks the visible groups from the layer's obstacle flag and, for obstacles, from the miner's
    /// lock type; each call also refreshes the buttons' interactable state.
    /// </summary>
    private void SetUnlockState()
    {
        groupButton.SetActive(!data.IsObstacle);
        groupTime.SetActive(data.IsObstacle);
        OnGoldChange(null);

        if (data.IsObstacle)
        {
            switch (minerData.MineLockType)
            {
                case MineLockType.Lock:
                    objRemoveObs.SetActive(true);
                    objSlider.SetActive(false);
                    objUnlock.SetActive(false);
                    lblGoldSpend.text = GameTools.GoldToString(data.RemoveObstaclesSpend(mainlandId));
                    string h, m, s;
                    // Before removal starts, the panel shows the removal cost and the full removal
                    // duration.
                    lblTime.text = GameTools.TimeToString(out h, out m, out s, data.Data.RemoveObstaclesTime);
                    break;
                case MineLockType.OnTime:
                    // Setting isTimer here resumes the countdown when the panel is reopened on a
                    // layer whose removal is still running.
                    isTimer = true;
                    objRemoveObs.SetActive(false);
                    objSlider.SetActive(true);
                    objUnlock.SetActive(false);
                    break;
                case MineLockType.OnTimeEnd:
                    objRemoveObs.SetActive(false);
                    objSlider.SetActive(false);
                    objUnlock.SetActive(true);
                    break;
                case MineLockType.RemoveObsComplete:
                    // Once the obstacle is gone, the panel acts like a layer without one and shows
                    // the direct unlock buttons with their prices.
                    groupButton.SetActive(true);
                    groupTime.SetActive(false);
                    RefreshUnlockSpend();
                    break;
            }
        }
        else
        {
            RefreshUnlockSpend();
        }
    }

    private void RefreshUnlockSpend()
    {
        lblUnlockDiamondValue.text = data.Data.UnlockDiamond.ToString();
        lblUnlockGoldValue.text = GameTools.GoldToString(data.UnlockSpend(mainlandId));
    }

    /// <summary>
    /// Public so owners can hide the panel; clearing isTimer pauses this component's countdown.
    /// </summary>
    public void OnClose()
    {
        isTimer = false;
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Unhooks the dispatcher listeners so a destroyed panel no longer receives timer or gold
    /// events.
    /// </summary>
    void OnDestroy()
    {
        CancelEvent();
    }

}
