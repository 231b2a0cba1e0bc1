/*
 * Runs the game session. GameStart sets up the numerical pool, a per-second timer, event
 * listeners, player data, the purchase and payment objects and background music, and then starts
 * scene loading. After that, dispatcher events drive the class. Each GameTimer tick counts
 * administrator skill timers and player boost timers down by one second. A resume after a pause
 * subtracts the offline time from the same counters. Pausing or quitting stamps the current time
 * and saves. ChangeMine and ResetGame save, switch the mine data module, remove listeners, timer
 * coroutines and views, and reload scene 0; the listeners stay removed until RegisterEvent runs
 * again through GameStart.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameManager
{
    /// <summary>
    /// Found or created in CreateGameTimer. ClearGame stops its coroutines, so GameStart must have
    /// run before ChangeMine or ResetGame.
    /// </summary>
    private GameTimer gameTimer;

    private static GameManager instance;

    public static GameManager Instance
    {
        get { return instance; }
    }

    /// <summary>
    /// ResetGame clears its DicWorkerAbilityPool, so this field must be assigned before a reset.
    /// </summary>
    public DicPool dicPool;

    public PurchaseUnity PurchaseUnity;
    public PaymentManager PaymentManager;
    /// <summary>
    /// Each construction replaces the static instance, so Instance returns the most recently built
    /// manager and is null until one exists. The constructor also keeps the screen from sleeping.
    /// </summary>
    public GameManager()
    {
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        instance = this;
    }

    /// <summary>
    /// 游戏开始的时候调用
    /// </summary>
    public void GameStart()
    {
        //初始创建内存池
        NumericalFormula.GetPool();
        //创建游戏时间
        CreateGameTimer();
        //注册事件
        RegisterEvent();
        //初始化数据
        InitData();
       
        // Both objects are marked DontDestroyOnLoad so they survive the scene reload that
        // ChangeMine triggers.
        PurchaseUnity = new GameObject("PurchaseUnity").AddComponent<PurchaseUnity>();
        Object.DontDestroyOnLoad(PurchaseUnity);

        PaymentManager = new GameObject("PaymentManager").AddComponent<PaymentManager>();
        Object.DontDestroyOnLoad(PaymentManager);
        //播放背景音乐
        PlaySoundManager.Instance.PlayMusic("BGM", GameTools.GetNowMainland.Data.ID);
        LoadingView.Instance.LoadScene();
        
        
    }

    /// <summary>
    /// 重置游戏数据
    /// </summary>
    public void ResetGame(int mineID)
    {
        // Clears this mine's five guide flags and the saved worker ability pool, both in
        // PlayerPrefs and in memory. It then takes ChangeMine's reset path, which skips the
        // current-mine and unlock checks, so the scene reloads even when mineID is the mine
        // already in use.
        PlaySoundManager.Instance.PlayAudio("ResetSuccess");
        PlayerPrefsTools.SetData(GuideGameState.GetIsElevatorFirstWork(mineID), false);
        PlayerPrefsTools.SetData(GuideGameState.GetIsHaveThreeNowAdmin(mineID), false);
        PlayerPrefsTools.SetData(GuideGameState.GetIsMinerFirstWork(mineID), false);
        PlayerPrefsTools.SetData(GuideGameState.GetIsMinerLevelFive(mineID), false);
        PlayerPrefsTools.SetData(GuideGameState.GetIsMinerLevelTen(mineID), false);
        PlayerPrefsTools.SetData("DicWorkerAbilityPool_", string.Empty);
        dicPool.DicWorkerAbilityPool.Clear();
        ChangeMine(mineID, true);


    }
    /// <summary>
    /// 切换矿区
    /// </summary>
    public void ChangeMine(int mineID, bool isResetGame = false)
    {
        MineDataItem mine = GameTools.GetMineByID(mineID);
        // The reset path passes mineID through to DataModuleManger.SaveData; the normal path uses
        // the default of -1.
        if (isResetGame)
        {
           SaveData(mineID);
        }
        else
        {
            // Switching to the mine that is already active, or to a mine that is missing or still
            // locked, does nothing: nothing is saved and the scene is not reloaded.
            if (mineID == GameTools.GetNowMine.Data.ID)
            {
                return;
            }
            if (mine == null || !mine.IsUnlock)
            {
                return;
            }
            //保存老数据
            SaveData();
        }
        
        PlayerPrefsTools.SetData(PlayerPrefsTools.MineOffLine, GameTools.GetTime().ToString());


        MineDataModule mineDataModule = Singletons<DataModuleManger>.Instance.GetDataModule<MineDataModule>();
        mineDataModule.OnChangeMine(mine);

        // Data is saved once before OnChangeMine, while the module still holds the outgoing mine,
        // and once after it, so both states are written before the scene goes away.
        if (isResetGame)
        {
            SaveData(mineID);
        }
        else
        {
            SaveData();
        }

        //加载新场景
        ClearGame();
        // ClearGame runs first, so no listener, timer coroutine or view from the old scene reacts
        // while build index 0 loads asynchronously.
        SceneManager.LoadSceneAsync(0);
    }

    private void CreateGameTimer()
    {
        // Reuses a GameObject already named GameTimer, which must then carry a GameTimer
        // component, and otherwise creates one. A Game object is created only when none with that
        // name exists.
        GameObject gameTimerobj = GameObject.Find("GameTimer");
        if (gameTimerobj == null)
        {
            gameTimerobj = new GameObject("GameTimer");
            gameTimer = gameTimerobj.AddComponent<GameTimer>();
        }
        else
        {
            gameTimer = gameTimerobj.GetComponent<GameTimer>();
        }
        gameTimer.StartGameTimer();


        GameObject gameobj = GameObject.Find("Game");
        if (gameobj == null)
        {
            gameobj = new GameObject("Game");
            gameobj.AddComponent<Game>();
        }
    }

    private void RegisterEvent()
    {

        Singletons<DataModuleManger>.Instance.RegisterDataModule();
        // These event names and handler references must match the ones removed in CancelEvent, or
        // a handler stays subscribed after teardown.
        EventDispatcher.Instance.AddListenerTrigger("GameTimer", OnGameTimer);
        EventDispatcher.Instance.AddListenerTrigger("OnApplicationPause", OnApplicationPause);
        EventDispatcher.Instance.AddListenerTrigger("OnApplicationQuit", OnApplicationQuit);
        EventDispatcher.Instance.AddListenerTrigger("OnViewVideoCallBack", OnViewVideoCallBack);
    }

    private void InitData()
    {
        //初始化时间
        InitTime();
        Singletons<Playerinfo>.Instance.Init();
    }

    /// <summary>
    /// Stays true until the first resume notification. That first resume is ignored, so no offline
    /// catch-up runs for it.
    /// </summary>
    private bool isInit = true;

    private void OnApplicationPause(object value)
    {
        bool isPause = (bool)value;
        if (isPause)
        {
            PlayerPrefsTools.SetData(PlayerPrefsTools.MineOffLine, GameTools.GetTime().ToString());
            PlayerPrefsTools.SetData("Application_Quit_Time_", GameTools.GetTime().ToString());
            SaveData();
        }
        else
        {

            if (isInit)
            {
                isInit = false;
                return;
            }

            isInit = false;
            //打开离线奖励界面

            Singletons<ViewManager>.Instance.GetView<MainView>().CheckOfflineReward();
            // allTime, the overall offline time, drives the player-wide counters. mineTime,
            // measured for the current mine and mainland, drives that mine's administrators and
            // timed miners.
            int allTime = GameTools.GetOffLineTime();
            int mineTime = GameTools.GetOffLineTime(GameTools.GetNowMine.Data.ID, GameTools.GetNowMainland.Data.ID);
            // The setter clamps DoubleIncomeTime at zero; the per-second tick only counts it down
            // while above zero.
            Singletons<Playerinfo>.Instance.DoubleIncomeTime -= allTime;

            List<int> intkeys = new List<int>();


            // The keys are copied into a list so the values can be reassigned without changing the
            // dictionary while it is being enumerated.
            foreach (KeyValuePair<int, int> item in Singletons<Playerinfo>.Instance.DicUseStrengthenItem)
            {
                intkeys.Add(item.Key);
            }

            for (int i = 0; i < intkeys.Count; i++)
            {
                // Example: with allTime 300, an item with 120 seconds left drops to -180 and is
                // clamped to 0, while one with 500 keeps 200.
                Singletons<Playerinfo>.Instance.DicUseStrengthenItem[intkeys[i]] -= allTime;
                if (Singletons<Playerinfo>.Instance.DicUseStrengthenItem[intkeys[i]] < 0)
                {
                    Singletons<Playerinfo>.Instance.DicUseStrengthenItem[intkeys[i]] = 0;
                }
            }

            // SkillCD is reduced by the full mineTime, but SkillTime only while it is still
            // running. The same pattern repeats for warehouse and mining area administrators.
            for (int j = 0; j < GameTools.GetNowActor<ElevatorWorker>(ActorType.ElevatorWorker).ListAdmin.Count; j++)
            {
                GameTools.GetNowActor<ElevatorWorker>(ActorType.ElevatorWorker).ListAdmin[j].SkillCD -= mineTime;
                if (GameTools.GetNowActor<ElevatorWorker>(ActorType.ElevatorWorker).ListAdmin[j].SkillTime > 0)
                {
                    GameTools.GetNowActor<ElevatorWorker>(ActorType.ElevatorWorker).ListAdmin[j].SkillTime -= mineTime;
                }

            }

            for (int j = 0; j < GameTools.GetNowActor<WarehouseWorker>(ActorType.WarehouseWorker).ListAdmin.Count; j++)
            {
                GameTools.GetNowActor<WarehouseWorker>(ActorType.WarehouseWorker).ListAdmin[j].SkillCD -= mineTime;
                if (GameTools.GetNowActor<WarehouseWorker>(ActorType.WarehouseWorker).ListAdmin[j].SkillTime > 0)
                {
                    GameTools.GetNowActor<WarehouseWorker>(ActorType.WarehouseWorker).ListAdmin[j].SkillTime -= mineTime;
                }
            }

            for (int j = 0; j < GameTools.GetNowActor<MiningArea>(ActorType.MiningArea).ListAdmin.Count; j++)
            {
                GameTools.GetNowActor<MiningArea>(ActorType.MiningArea).ListAdmin[j].SkillCD -= mineTime;
                if (GameTools.GetNowActor<MiningArea>(ActorType.MiningArea).ListAdmin[j].SkillTime > 0)
                {
                    GameTools.GetNowActor<MiningArea>(ActorType.MiningArea).ListAdmin[j].SkillTime -= mineTime;
                }
            }
            for (int i = 0; i < GameTools.GetNowActor<MiningArea>(ActorType.MiningArea).ListMiner.Count; i++)
            {
                Miner miner = GameTools.GetNowActor<MiningArea>(ActorType.MiningArea).ListMiner[i];
                // Only miners unlocked by a timer and still waiting have their countdown reduced,
                // by the current mine's offline time.
                if (miner.MineLockType == MineLockType.OnTime && miner.UnLockTime > 0)
                {
                    miner.UnLockTime -= GameTools.GetOffLineTime(GameTools.GetNowMine.Data.ID, GameTools.GetNowMainland.Data.ID);
                }
            }
            // The gift countdown catches up only after the OpenThirdMiner guide flag is set, and
            // only while it is still above zero.
            if (PlayerPrefsTools.GetBool(GuideGameState.OpenThirdMiner))
            {
                if (Singletons<Playerinfo>.Instance.LimitedTimeGiftTime > 0)
                {
                    Singletons<Playerinfo>.Instance.LimitedTimeGiftTime -= allTime;
                }
            }

        }
    }
    /// <summary>
    /// Quitting stamps the time and saves before removing listeners and clearing data modules, so
    /// the save sees the live data and no handler runs afterwards.
    /// </summary>
    private void OnApplicationQuit(object value)
    {
        PlayerPrefsTools.SetData(PlayerPrefsTools.MineOffLine, GameTools.GetTime().ToString());
        PlayerPrefsTools.SetData("Application_Quit_Time_", GameTools.GetTime().ToString());
        SaveData();
        CancelEvent();
    }

    /// <summary>
    /// Runs once per GameTimer event. Each call counts every running timer down by exactly one, so
    /// a tick that never arrives is not made up here.
    /// </summary>
    private void OnGameTimer(object value)
    {
        int sec = (int)value;
        for (int i = 0; i < GameTools.GetNowActor<ElevatorWorker>(ActorType.ElevatorWorker).ListAdmin.Count; i++)
        {
            SetAdministratorsTime(GameTools.GetNowActor<ElevatorWorker>(ActorType.ElevatorWorker).ListAdmin[i]);
        }

        for (int i = 0; i < GameTools.GetNowActor<MiningArea>(ActorType.MiningArea).ListAdmin.Count; i++)
        {
            SetAdministratorsTime(GameTools.GetNowActor<MiningArea>(ActorType.MiningArea).ListAdmin[i]);
        }

        for (int i = 0; i < GameTools.GetNowActor<WarehouseWorker>(ActorType.WarehouseWorker).ListAdmin.Count; i++)
        {
            SetAdministratorsTime(GameTools.GetNowActor<WarehouseWorker>(ActorType.WarehouseWorker).ListAdmin[i]);
        }
        if (Singletons<Playerinfo>.Instance.DicUseStrengthenItem.Count > 0)
        {
            // The keys are copied to an array for the same reason as on resume. Values already at
            // 0 stay at 0.
            int[] intarr = new int[Singletons<Playerinfo>.Instance.DicUseStrengthenItem.Count];
            int keyIndex = 0;
            foreach (KeyValuePair<int, int> item in Singletons<Playerinfo>.Instance.DicUseStrengthenItem)
            {
                intarr[keyIndex] = item.Key;
                keyIndex++;
            }
            for (int i = 0; i < intarr.Length; i++)
            {
                if (Singletons<Playerinfo>.Instance.DicUseStrengthenItem[intarr[i]] > 0)
                {
                    Singletons<Playerinfo>.Instance.DicUseStrengthenItem[intarr[i]] -= 1;
                }
            }


        }
        if (Singletons<Playerinfo>.Instance.DoubleIncomeTime > 0)
        {
            Singletons<Playerinfo>.Instance.DoubleIncomeTime -= 1;
        }
        if (Singletons<Playerinfo>.Instance.LimitedTimeGiftTime > 0)
        {
            Singletons<Playerinfo>.Instance.LimitedTimeGiftTime -= 1;
        }
    }

    /// <summary>
    /// A null administrator slot is skipped. Cooldown and skill duration never tick in the same
    /// call: while IsCD is set and SkillCD is above 0, only the cooldown drops. Once SkillCD
    /// reaches 0, or IsCD is false, SkillTime drops instead if the skill is in use.
    /// </summary>
    private void SetAdministratorsTime(Administrators admin)
    {
        if (admin == null)
        {
            return;
        }
        if (admin.IsCD && admin.SkillCD > 0)
        {
            admin.SkillCD -= 1;
        }
        else
        {
            if (admin.IsUseSkill && admin.SkillTime > 0)
            {
                admin.SkillTime -= 1;
            }
        }
    }

    /// <summary>
    /// mineID stays -1 except on ChangeMine's reset path. The numerical pool is saved before the
    /// data modules and player data.
    /// </summary>
    private void SaveData(int mineID = -1)
    {
        NumericalFormula.SavePool();
      
        Singletons<DataModuleManger>.Instance.SaveData(mineID);
        
      
        Singletons<Playerinfo>.Instance.SaveUseItem();
        Singletons<Playerinfo>.Instance.SaveRoleCard();
        Singletons<Playerinfo>.Instance.SaveDailyRewardDay();
        Singletons<Playerinfo>.Instance.SaveScienceCoinData();
    }

    /// <summary>
    /// 初始化时间
    /// </summary>
    private void InitTime()
    {
    }
    private void OnViewVideoCallBack(object value)
    {
        // value must be a boxed ADTrigger. Each case hands the finished ad's reward to the view
        // that asked for it. That view must already be open, since GetView returns null for a view
        // that was never opened.
        ZALBEDORPoints.ADTrigger trigger = (ZALBEDORPoints.ADTrigger)value;
        switch (trigger)
        {
            case ZALBEDORPoints.ADTrigger.BoxItem:

                break;
            case ZALBEDORPoints.ADTrigger.DoubleUp:
                Singletons<ViewManager>.Instance.GetView<DoubleView>().DoReward();
                break;
            case ZALBEDORPoints.ADTrigger.SellAdmin:
                Singletons<ViewManager>.Instance.GetView<AdministratorsView>().groupSell.DoReward();
                break;
            case ZALBEDORPoints.ADTrigger.UnlockMineLayer:
                Singletons<ViewManager>.Instance.GetView<MainView>().groupObs.DoReward();
                break;
            case ZALBEDORPoints.ADTrigger.MapCollect:
                Singletons<ViewManager>.Instance.GetView<MapView>().DoRewardCollect();
                break;
            case ZALBEDORPoints.ADTrigger.MapDoubleUp:
                Singletons<ViewManager>.Instance.GetView<MapView>().DoRewardUpAll();
                break;
            case ZALBEDORPoints.ADTrigger.OffLine:
                Singletons<ViewManager>.Instance.GetView<OffLineRewardView>().DoReward();
                break;
        }
    }

    /// <summary>
    /// 取消事件的时候
    /// </summary>
    private void CancelEvent()
    {
        Singletons<DataModuleManger>.Instance.ClearAll();
        EventDispatcher.Instance.RemoveListenerTrigger("GameTimer", OnGameTimer);
        EventDispatcher.Instance.RemoveListenerTrigger("OnApplicationPause", OnApplicationPause);
        EventDispatcher.Instance.RemoveListenerTrigger("OnApplicationQuit", OnApplicationQuit);
        EventDispatcher.Instance.RemoveListenerTrigger("OnViewVideoCallBack", OnViewVideoCallBack);
    }

    /// <summary>
    /// 清空游戏
    /// </summary>
    private void ClearGame()
    {
        // Listeners are removed first, so no tick or pause event reaches data while the timer,
        // MainView, data modules and views are torn down.
        CancelEvent();
        gameTimer.StopAllCoroutines();
        Singletons<ViewManager>.Instance.GetView<MainView>().StopWork();
        Singletons<DataModuleManger>.Instance.ClearAll();
        Singletons<ViewManager>.Instance.ClearView();
    }
}
