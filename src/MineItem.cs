/*
 * Drives one mine layer's row in the main view. It binds a Miner, spawns WorkerItem instances up
 * to the worker count of the miner's current level, and keeps the level label, cumulative output,
 * upgrade arrows, administrator portrait and skill timer in step with that miner. RefreshItem must
 * run first, because most handlers read the miner it stores and the farm object it creates. Events
 * raised through EventDispatcher reach every row, so several handlers compare a layer from the
 * payload with this row's layer before acting. Worker state changes go through coroutines that
 * change one worker every 0.05 seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Spine.Unity;

public class MineItem : ItemBase
{
    //升级按钮
    private Button btnLevelUp;
    //升级按钮文本
    private Text lblLevelUpText;
    //层数文本
    private Text lblLayer;
    //工人初始点
    private Transform startPoint;
    //工人矿坑点
    private Transform minePoint;
    //工人组物体
    private Transform GroupPoint;
    //累计产出组物体
    private Transform groupCumulativeMine;
    //累计产出文本
    private Text lblGoldValue;
    //累计产出图片
    private Image picGoldIcon;
    //技能按钮
    private Button btnUseSkill;
    //工作按钮
    private Button btnWork;
    //管理员按钮
    private Button btnAdmin;
    //技能CD
    private Text lblSkillTime;
    //管理员按钮底图
    private Image picAdmin;
    //管理员动画
    private SpineOrderInView adminSpine;
    //农田点
    private Transform famePoint;
    //技能图标
    private Image picSkillIcon;
    //电梯层数线
    public GameObject picElevatorEnd;
    //管理员底框
    private Image picAdminbg;
    //升级箭头
    protected GameObject objArrow;
    //箭头图片
    protected Image[] picArrowArray = new Image[3];
    //累计出金动画旋转
    private TweenRotation twnRotation;
    //累计出金箱子的图片
    private Image picBoxImage;
    //管理员技能开启关闭光效
    private GameObject objAdminEffect;

    //矿坑数据
    private Miner miner;
    //农田预设物体
    private GameObject objFarm;
    //现工人多加位置
    private int nowAddPos = 0;
    
    //播放管理员特效协程
    private Coroutine yieldPlayAdmin = null;

    //工人列表
    [HideInInspector]
    public List<WorkerItem> listWorker = new List<WorkerItem>();

    /// <summary>
    /// Caches child components by hierarchy path, so renaming or moving those children in the
    /// prefab breaks the lookups; the Transform.Find calls followed by .gameObject throw
    /// NullReferenceException when a path is missing. It also resets the worker offset so spawn
    /// positions start again from the base points.
    /// </summary>
    protected override void InitView()
    {
        btnLevelUp = GameTools.FindComponent<Button>(transform, "btnLevelUp");
        lblLevelUpText = GameTools.FindComponent<Text>(transform, "btnLevelUp/lbllevel");
        lblLayer = GameTools.FindComponent<Text>(transform,"GroupElevator/GroupLayer/picBg/lblLayer");
        startPoint = transform.Find("GroupPoint/StartPoint");
        minePoint = transform.Find("GroupPoint/MinePoint");
        GroupPoint = transform.Find("GroupPoint");
        groupCumulativeMine = transform.Find("GroupCumulativeMine");
        lblGoldValue = GameTools.FindComponent<Text>(transform,"GroupCumulativeMine/lblGoldValue");
        picGoldIcon = GameTools.FindComponent<Image>(transform, "GroupCumulativeMine/lblGoldValue/picGoldIcon");
        btnUseSkill = GameTools.FindComponent<Button>(transform, "GroupAdmin/btnUseSkill");
        picSkillIcon = GameTools.FindComponent<Image>(transform, "GroupAdmin/btnUseSkill/picSkillIcon");
        btnWork = GameTools.FindComponent<Button>(transform, "GroupPoint/btnWork");
        btnAdmin = GameTools.FindComponent<Button>(transform, "GroupAdmin/btnAdmin");
        lblSkillTime = GameTools.FindComponent<Text>(transform, "GroupAdmin/lblSkillTime");
        picAdmin = GameTools.FindComponent<Image>(transform, "GroupAdmin/btnAdmin");
        adminSpine = GameTools.FindComponent<SpineOrderInView>(transform, "GroupAdmin/btnAdmin/Spine");
        famePoint = transform.Find("FarmPoint");
        picAdminbg = GameTools.FindComponent<Image>(transform, "GroupAdmin/btnAdmin/btnAdminbg");
        picElevatorEnd = transform.Find("GroupElevator/picElevatorEnd").gameObject;
        objArrow = transform.Find("btnLevelUp/GroupArrow").gameObject;
        twnRotation = GameTools.FindComponent<TweenRotation>(transform, "GroupCumulativeMine/picBox");
        picBoxImage = GameTools.FindComponent<Image>(transform, "GroupCumulativeMine/picBox/picBoxImage");
        objAdminEffect = transform.Find("GroupAdmin/objAdminEffect").gameObject;
        // Fills the three arrows from children named picArrow1 to picArrow3. Index 0 is the arrow
        // shown for any affordable upgrade, and index 2 is the one shown only for the largest jump
        // in OnGoldChange.
        for (int i = 0; i < picArrowArray.Length; i++)
        {
            picArrowArray[i] = GameTools.FindComponent<Image>(objArrow.transform, "picArrow" + (i + 1));
        }

        adminSpine.canvas = Singletons<ViewManager>.Instance.GetView<MainView>().Canvas;
        nowAddPos = 0;
    }

    /// <summary>
    /// Each subscription here is paired with a removal in CancelEvent that uses the same event name
    /// and handler. A handler added here without its removal there would keep this item listening
    /// after it is torn down.
    /// </summary>
    protected override void RegisterEvent()
    {
        btnUseSkill.onClick.AddListener(OnBtnUseSkillClick);
        btnLevelUp.onClick.AddListener(OnBtnLevelUpClick);
        btnWork.onClick.AddListener(OnBtnWorkClick);
        btnAdmin.onClick.AddListener(OnBtnAdminClick);

        EventDispatcher.Instance.AddListenerTrigger("MinerWorkComplete",OnMinerWorkComplete);
        EventDispatcher.Instance.AddListenerTrigger("OnNowAdminChange", OnNowAdminChange);
        EventDispatcher.Instance.AddListenerTrigger("GameTimer",OnGameTimer);
        EventDispatcher.Instance.AddListenerTrigger("OnMineLevelUp",OnMineLevelUp);
        EventDispatcher.Instance.AddListenerTrigger("OnSaveData_Bool", OnSaveData_Bool);
        EventDispatcher.Instance.AddListenerTrigger("OnGoldChange",OnGoldChange);
        EventDispatcher.Instance.AddListenerTrigger("OnPlayFarmTween",OnPlayFarmTween);
    }

    protected override void CancelEvent()
    {
        // RemoveAllListeners clears every onClick listener on these buttons, not only the ones
        // added in RegisterEvent.
        btnUseSkill.onClick.RemoveAllListeners();
        btnLevelUp.onClick.RemoveAllListeners();
        btnWork.onClick.RemoveAllListeners();
        btnAdmin.onClick.RemoveAllListeners();

        EventDispatcher.Instance.RemoveListenerTrigger("MinerWorkComplete", OnMinerWorkComplete);
        EventDispatcher.Instance.RemoveListenerTrigger("OnNowAdminChange", OnNowAdminChange);
        EventDispatcher.Instance.RemoveListenerTrigger("GameTimer", OnGameTimer);
        EventDispatcher.Instance.RemoveListenerTrigger("OnMineLevelUp", OnMineLevelUp);
        EventDispatcher.Instance.RemoveListenerTrigger("OnSaveData_Bool", OnSaveData_Bool);
        EventDispatcher.Instance.RemoveListenerTrigger("OnGoldChange", OnGoldChange);
        EventDispatcher.Instance.RemoveListenerTrigger("OnPlayFarmTween", OnPlayFarmTween);
    }

    //矿坑数据
    public Miner Miner
    {
        get
        {
            return miner;
        }
    }

    /// <summary>
    /// The payload is ignored and no layer check is made, so every row reacts. Rows whose miner did
    /// not level up find no worker shortfall in AddWorker and only rewrite the same level text.
    /// </summary>
    private void OnMineLevelUp(object value)
    {
        lblLevelUpText.text = miner.Level.ToString();
        StartCoroutine(AddWorker(miner.GetNowLevelDataTemp.Data.WorkerCount));
    }

    /// <summary>
    /// The payload is a saved key string. Only the IsMinerLevelFive key reveals the admin button
    /// and starts guide step 6, with its second argument set to true.
    /// </summary>
    private void OnSaveData_Bool(object value)
    {
        string key = (string)value;
        //管理员按钮出现
        if (key == GuideGameState.IsMinerLevelFive)
        {
            btnAdmin.gameObject.SetActive(true);
            GuideManager.instance.StartGuide(6, true);
        }
    }

    // 升级箭头
    private void OnGoldChange(object value)
    {
        // Reads the level from the MiningArea actor's miner at this layer rather than from the
        // stored miner, then prices three targets; for level 7 these are levels 8, 17 and 57.
        int level = GameTools.GetNowActor<MiningArea>(ActorType.MiningArea).GetMinerByLayer(miner.Layer).Level;
        int nextLevel = level + 1;
        int tenLevelsUp = level + 10;
        int fiftyLevelsUp = level + 50;

        double nextLevelSpend = NumericalFormula.GetLevelUpSpend(miner.Layer, nextLevel, ActorType.MiningArea);
        double tenLevelsSpend = NumericalFormula.GetLevelUpSpend(miner.Layer, tenLevelsUp, ActorType.MiningArea);
        double fiftyLevelsSpend = NumericalFormula.GetLevelUpSpend(miner.Layer, fiftyLevelsUp, ActorType.MiningArea);

        // Checked from the largest jump down: gold covering the level+50 price shows three arrows,
        // the level+10 price two, the level+1 price one, and anything less hides the whole group.
        // Each visible branch sets all three arrows, so no stale arrow stays lit after gold drops.
        if (Singletons<Playerinfo>.Instance.Gold >= fiftyLevelsSpend)
        {
            objArrow.SetActive(true);
            picArrowArray[0].gameObject.SetActive(true);
            picArrowArray[1].gameObject.SetActive(true);
            picArrowArray[2].gameObject.SetActive(true);
        }
        else if (Singletons<Playerinfo>.Instance.Gold >= tenLevelsSpend)
        {
            objArrow.SetActive(true);
            picArrowArray[0].gameObject.SetActive(true);
            picArrowArray[1].gameObject.SetActive(true);
            picArrowArray[2].gameObject.SetActive(false);
        }
        else if (Singletons<Playerinfo>.Instance.Gold >= nextLevelSpend)
        {
            objArrow.SetActive(true);
            picArrowArray[0].gameObject.SetActive(true);
            picArrowArray[1].gameObject.SetActive(false);
            picArrowArray[2].gameObject.SetActive(false);
        }
        else
        {
            objArrow.SetActive(false);
        }
    }

    /// <summary>
    /// 刷新工人状态
    /// </summary>
    public void RefreshItem(Miner miner)
    {
        // Stores the miner that later handlers read. The admin button is shown only once the
        // IsMinerLevelFive flag has been saved.
        this.miner = miner;
        btnAdmin.gameObject.SetActive(PlayerPrefsTools.GetBool(GuideGameState.IsMinerLevelFive) ? true : false);
        lblLayer.text = miner.Layer.ToString();
        lblGoldValue.text = GameTools.GoldToString(miner.CumulativeMine);

        lblLevelUpText.text = miner.Level.ToString();
        // Runs as a coroutine, so workers appear over several frames; calling RefreshItem again
        // adds only the workers still missing.
        StartCoroutine(AddWorker(miner.GetNowLevelDataTemp.Data.WorkerCount));

        // The farm prefab for this layer is instantiated and placed under the farm point only on
        // the first call. Later calls keep the same farm object.
        if (objFarm == null)
        {
            objFarm = Instantiate(ResourceManager.LoadItemByMine<GameObject>("GroupFarm" + Miner.Layer));
            objFarm.transform.parent = famePoint;
            objFarm.transform.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
            objFarm.transform.localScale = Vector2.one;
        }

        // Passing null makes OnNowAdminChange treat this row's own layer as the changed one, so
        // admin visuals and worker auto-work are set at once. OnGoldChange likewise sets the
        // upgrade arrows without waiting for a gold event.
        OnNowAdminChange(null);
        OnGoldChange(null);

        // The box image shows only while cumulative output is above zero; OnMinerWorkComplete
        // applies the same rule.
        picBoxImage.gameObject.SetActive(Miner.CumulativeMine > 0 ? true : false);
    }

    //开启关闭动画效果
    private void OnPlayFarmTween(object value)
    {
        // The payload is object[] { int layer, bool on }, and the casts throw InvalidCastException
        // for any other shape. For this row's layer, every UITweener under the farm is enabled or
        // disabled together.
        object[] data = (object[])value;
        int layer = (int)data[0];
        bool isOn = (bool)data[1];

        if (layer == Miner.Layer)
        {
            UITweener[] twns = objFarm.GetComponentsInChildren<UITweener>();
            for (int i = 0; i < twns.Length; i++)
            {
                twns[i].enabled = isOn;
            }
        }
    }

    /// <summary>
    /// 添加工人
    /// </summary>
    /// <param name="count"></param>
    /// <returns></returns>
    public IEnumerator AddWorker(int count)
    {
        // Only the shortfall is created, counted at each step, so calling this again after a
        // level-up, even while an earlier call is still adding, adds workers without duplicating
        // existing ones; if the target is at or below the current count, the loop does not run and
        // nothing is removed.
        while (listWorker.Count < count)
        {
            WorkerItem workItem = Instantiate(ResourceManager.LoadItem<WorkerItem>("WorkerItem"));
            workItem.transform.SetParent(GroupPoint);
            workItem.transform.localScale = Vector3.one;
            listWorker.Add(workItem);
            //左右浮动一下位置
            nowAddPos += 10;

            // Waits one frame after the item is created and parented before its path is computed
            // and SetData is called.
            yield return null;

            // nowAddPos grows by 10 per worker and is reset only in InitView. The first worker
            // therefore walks from StartPoint.x+10 to MinePoint.x+10, the second uses +20, and so
            // on; y is taken unchanged from the base points.
            Vector2 StartPos = new Vector2(startPoint.localPosition.x + nowAddPos, startPoint.localPosition.y);
            Vector2 endPos = new Vector2(minePoint.localPosition.x + nowAddPos, minePoint.localPosition.y);

            // A worker added while an admin is assigned starts with auto work on.
            workItem.SetData(Miner, StartPos, endPos);
            //若开启管理员则自动开始工作
            workItem.IsAutoWorker = Miner.NowWorkAdmin != null;
        }
        yield break;
    }

    //使用管理员技能
    private void OnBtnUseSkillClick()
    {
        // The skill sound plays only when OnUseSkill reports success; with no admin the click does
        // nothing.
        if (Miner.NowWorkAdmin != null)
        {
            if (Miner.NowWorkAdmin.OnUseSkill())
            {
                PlaySoundManager.Instance.PlayAudio("UseAdminSkill");
            }
        }
    }

    //显示升级界面
    private void OnBtnLevelUpClick()
    {
        PlaySoundManager.PlayButtonSound();
        // Opens the level-up view for this layer, then starts guide step 5.
        Singletons<ViewManager>.Instance.OpenView<LevelUpView>(ActorType.MiningArea,Miner.Layer);
        GuideManager.instance.StartGuide(5);
    }

    //触发工作
    private void OnBtnWorkClick()
    {
        // The click sound plays only when no worker is already working, but the work command is
        // sent either way.
        bool isPlay = false;
        //判定一下是否已经在工作
        for (int i = 0; i < listWorker.Count; i++)
        {
            if (listWorker[i].IsWorker)
            {
                isPlay = true;
                break;
            }
        }

        if (!isPlay)
        {
            PlaySoundManager.Instance.PlayAudio("SettingButton");
        }


        // Manual mode sets IsWorker on each worker, then guide step 2 is closed.
        StartCoroutine(OnWork(false, false));
        GuideManager.instance.CloseGuide(2); 
    }

    /// <summary>
    /// 主动开始工作
    /// </summary>
    IEnumerator OnWork(bool isAuto,bool autoValue)
    {
        //判断是否是自动挖矿
        if (isAuto)
        {
            // With isAuto true, only IsAutoWorker is set, to autoValue. Each worker waits 0.05
            // seconds first, so with four workers the last one changes 0.2 seconds after the
            // start. Count is reread on every pass, so workers added meanwhile are included.
            for (int i = 0; i < listWorker.Count; i++)
            {
                yield return new WaitForSeconds(0.05f);
                listWorker[i].IsAutoWorker = autoValue;
            }
        }
        else
        {
            // Manual path: IsWorker is set to true with the same 0.05-second stagger, and
            // autoValue is ignored.
            for (int i = 0; i < listWorker.Count; i++)
            {
                yield return new WaitForSeconds(0.05f);
                listWorker[i].IsWorker = true;
            }
        }
    }

    //挖矿完成
    private void OnMinerWorkComplete(object value)
    {
        // The payload is the int layer whose work finished; completions on other layers are
        // ignored.
        int layer = (int)value;
        if (Miner.Layer == layer)
        {
            lblGoldValue.text = GameTools.GoldToString(Miner.CumulativeMine);
            picBoxImage.gameObject.SetActive(Miner.CumulativeMine > 0? true : false);
        }
    }

    //显示管理员界面
    private void OnBtnAdminClick()
    {
        PlaySoundManager.PlayButtonSound();
        Singletons<ViewManager>.Instance.OpenView<AdministratorsView>(ActorType.MiningArea, miner.Layer);
        GuideManager.instance.StartGuide(6);
    }

    //绑定管理员切换
    private void OnNowAdminChange(object value)
    {
        // A null value means this row's own layer. Otherwise the payload is object[] { ActorType,
        // int layer }, and only a MiningArea change at this layer is applied.
        ActorType actorType;
        int layer;
        if (value == null)
        {
            actorType = ActorType.MiningArea;
            layer = Miner.Layer;
        }
        else
        {
            object[] data = (object[])value;
            actorType = (ActorType)data[0];
            layer = (int)data[1];
        }

        bool isNowAdmin = Miner.NowWorkAdmin != null;

        if (actorType == ActorType.MiningArea && layer == Miner.Layer)
        {
            //管理员状态改变
            RefreshAdminColor(isNowAdmin);

            // The skill button shows only for an admin whose skill can be used. The timer label
            // shows while the skill runs or cools down. Then every worker's auto flag is set to
            // whether an admin is assigned.
            btnUseSkill.gameObject.SetActive(isNowAdmin && Miner.NowWorkAdmin.IsCanUseSkill);
            lblSkillTime.gameObject.SetActive((isNowAdmin && Miner.NowWorkAdmin.IsUseSkill) || (isNowAdmin && Miner.NowWorkAdmin.IsCD));
            //管理员状态改变
            StartCoroutine(OnWork(true, isNowAdmin));
        }
    }

    //绑定游戏计时器更新
    private void OnGameTimer(object value)
    {
        // Runs on every GameTimer event, for every row. There are three states: a running skill
        // shows its remaining time and the admin effect; cooldown shows "CD:" with the remaining
        // cooldown in a different tint and hides the effect; otherwise the label and effect are
        // hidden. Visibility is written only when it differs from the current state, and the skill
        // button is refreshed only at those label flips.
        bool isNowAdmin = Miner.NowWorkAdmin != null;
        //判定是否正在使用技能
        if (isNowAdmin && Miner.NowWorkAdmin.IsUseSkill)
        {
            if (lblSkillTime.gameObject.activeSelf == false)
            {
                lblSkillTime.gameObject.SetActive(true);
                btnUseSkill.gameObject.SetActive(isNowAdmin && Miner.NowWorkAdmin.IsCanUseSkill);
            }
            string timePart1, timePart2, timePart3;
            lblSkillTime.text = GameTools.TimeToString(out timePart1, out timePart2, out timePart3, Miner.NowWorkAdmin.SkillTime);
            lblSkillTime.color = GameTools.HexToColor("FFFFFFFF");

            if (objAdminEffect.activeSelf == false)
            {
                objAdminEffect.SetActive(true);
            }
        }
        else if (isNowAdmin && Miner.NowWorkAdmin.IsCD)
        {
            if (lblSkillTime.gameObject.activeSelf == false)
            {
                lblSkillTime.gameObject.SetActive(true);
                btnUseSkill.gameObject.SetActive(isNowAdmin && Miner.NowWorkAdmin.IsCanUseSkill);
            }
            string timePart1, timePart2, timePart3;
            lblSkillTime.text = "CD:" + GameTools.TimeToString(out timePart1, out timePart2, out timePart3, Miner.NowWorkAdmin.SkillCD);
            lblSkillTime.color = GameTools.HexToColor("969696FF");

            if (objAdminEffect.activeSelf == true)
            {
                objAdminEffect.SetActive(false);
            }
        }
        else
        {
            if (lblSkillTime.gameObject.activeSelf == true)
            {
                lblSkillTime.gameObject.SetActive(false);
                btnUseSkill.gameObject.SetActive(isNowAdmin && Miner.NowWorkAdmin.IsCanUseSkill);
            }
            if (objAdminEffect.activeSelf == true)
            {
                objAdminEffect.SetActive(false);
            }
        }

        // The portrait refresh runs on every tick, so the cooldown dimming follows the admin's
        // state.
        RefreshAdminColor(isNowAdmin);
    }

    /// <summary>
    /// 刷新管理员状态
    /// </summary>
    private void RefreshAdminColor(bool isNowAdmin)
    {
        // The background frame shows only when there is no admin but the admin feature is
        // unlocked. The Spine figure shows only when an admin is assigned.
        picAdminbg.gameObject.SetActive(!isNowAdmin && PlayerPrefsTools.GetBool(GuideGameState.IsMinerLevelFive) ? true : false);
        adminSpine.gameObject.SetActive(isNowAdmin);
        //管理员皮肤
        if (isNowAdmin)
        {
            // The skin comes from the admin's template. WorkSpeed skills use a fixed icon, and
            // other skill types look theirs up in DicAdminSkillIcon.
            adminSpine.OnChangeSkin(miner.NowWorkAdmin.AdministratorsTemp.Data.SpineSkin);
            //技能图标
            if(Miner.NowWorkAdmin.AdministratorsTemp.SkillType == SkillType.WorkSpeed)
            {
                picSkillIcon.sprite = ResourceManager.LoadTexture("UI_Icon_Skill02");
            }
            else
            {
                picSkillIcon.sprite = ResourceManager.LoadTexture(GameConfigs.DicAdminSkillIcon[Miner.NowWorkAdmin.AdministratorsTemp.SkillType]);
            }

            //头像CD改变图片
            if (Miner.NowWorkAdmin.IsCD)
            {
                // During cooldown the portrait's RGB is cut to a third. With no admin the portrait
                // keeps full colour at half alpha.
                picAdmin.color = new Color(1f / 3, 1f / 3, 1f / 3, 1);
            }
            else
            {
                picAdmin.color = new Color(1f, 1f, 1f, 1);
            }
        }
        else
        {
            picAdmin.color = new Color(1f, 1f, 1f, 0.5f);
        }
    }
    /// <summary>
    /// 使停止工作
    /// </summary>
    public void StopWork()
    {
        // Clears both the manual and the auto work flags on every worker at once, with no stagger
        // as in OnWork.
        for (int i = 0; i < listWorker.Count; i++)
        {
            listWorker[i].IsWorker = false;
            listWorker[i].IsAutoWorker = false;
        }
    }

    /// <summary>
    /// 播放累计出金箱子旋转
    /// </summary>
    /// <param name="isForward"></param>
    public void PlayBoxRotationAni(bool isForward)
    {
        // True plays the box rotation tween forward; false plays it in reverse.
        if (isForward)
        {
            twnRotation.PlayForward();
        }
        else
        {
            twnRotation.PlayReverse();
        }
    }

    //播放管理员动作(弃用)
    public void PlayAdmin()
    {
    }

    /// <summary>
    /// With an admin assigned, plays the chosen clip once, using the "b"-suffixed clip when the
    /// skin is leader4, then after one second hands over to PlayNormal. With no admin it ends at
    /// once.
    /// </summary>
    private IEnumerator YieldPlayAdmin()
    {
        if (Miner.NowWorkAdmin != null)
        {
            int index = GameTools.GetRandomForInt(0, 2);
            string aniName = index == 0 ? "01DJ3" : "01DJ3";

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
        yield break;
    }

    private void PlayNormal()
    {
        // Plays the base clip with looping off, again using the "b" variant for the leader4 skin.
        // yieldPlayAdmin is cleared whether or not an admin exists.
        if (Miner.NowWorkAdmin != null)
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
