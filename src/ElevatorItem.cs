/*
 * Runs the elevator worker's trip as a four-state loop in Update: walk down to a layer (Forward),
 * load ore there (Working), walk back to the top (Reverse), then unload and bank the ore
 * (UnWorking). At each layer it takes as much of that layer's CumulativeMine as its remaining
 * capacity allows. It keeps going down while it has room and deeper layers remain. A trip starts
 * from the work button or from IsWork, and trips repeat only while IsAutoWork is set. Animations
 * follow the state, using skin suffix a going down and b coming back, and choosing a new role card
 * swaps the skin mid-trip.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
public class ElevatorItem : MonoBehaviour
{
    Button btnWork;
    Image picIcon;
    Slider sldWork;
    Image picImage;
    ElevatorWorker data;
    /// <summary>
    /// Fetched lazily from GameTools on first use and cached for the component's lifetime.
    /// </summary>
    public ElevatorWorker Data
    {
        get
        {
            if (data == null)
            {
                data = GameTools.GetNowActor<ElevatorWorker>(ActorType.ElevatorWorker);
            }
            return data;
        }
    }
    GameObject PicLight;
    Text lblNowLoadGold;
    SpineOrderInView spine;
    RoleCard roleData;
    /// <summary>
    /// Chosen lazily: the elevator entry of DicNowSelectCard when that dictionary has any entry,
    /// otherwise GetRoleCard(1011). OnSelectRoleCard replaces it.
    /// </summary>
    public RoleCard RoleData
    {
        get 
        {
            if (roleData == null)
            {
                if (Singletons<Playerinfo>.Instance.DicNowSelectCard.Count>0)
                {
                    roleData = Singletons<Playerinfo>.Instance.DicNowSelectCard[ActorType.ElevatorWorker];
                }
                else
                {
                    roleData = Singletons<Playerinfo>.Instance.GetRoleCard(1011);
                }
            }
            return roleData;
        }
    }
    /// <summary>
    /// Resolved from the Spine child on first access. IsWork's setter reads the backing field spine
    /// directly; that field is filled because InitView calls this property in Awake.
    /// </summary>
    public SpineOrderInView Spine
    {
        get
        {
            if (spine == null)
            {
                spine = GameTools.FindComponent<SpineOrderInView>(transform, "Spine");
            }
            return spine;
        }
    }
    /// <summary> 工作中状态 </summary>
    private bool isWork;
    /// <summary> 是否是自动工作 </summary>
    private bool isAutoWork;
    /// <summary> 工人的工作状态 </summary>
    private WorkerState workerState;
    /// <summary> 向下移动的距离 </summary>
    private float moveDistance;
    /// <summary> 装矿的时间 </summary>
    private double loadWorkingTime;
    /// <summary> 卸矿的时间 </summary>
    private double UnloadWorkingTime;
    /// <summary> 装矿所需要的总时间 </summary>
    private double loadAllTime;
    /// <summary> 卸矿所需要的总时间 </summary>
    private double UnloadAllTime;
    /// <summary> 当前层矿量 </summary>
    private double mineCumulativeMine;
    /// <summary> 工人搬运速度 </summary>
    private double workerSpeed;
    /// <summary> 工人背包上限 </summary>
    private double workerAbility;
    /// <summary> 当前搬运矿石层 </summary>
    private int nowLayer = 1;
    /// <summary> 是否可以去获取数据 </summary>
    private bool isGetData = true;
    /// <summary> 所矿车是否可以背下本层的矿石 </summary>
    private bool isAllLoad;
    /// <summary> 矿车还可以装多少矿石 </summary>
    private double surplusLoadValue;
    /// <summary>
    /// Setting true while in Forward restarts the walk-down animation, sped up by an active
    /// WorkSpeed skill of the assigned manager. Any set hides PicLight. Setting false freezes the
    /// worker where it stands unless IsAutoWork keeps Update running.
    /// </summary>
    public bool IsWork
    {
        get { return isWork; }
        set
        {
            isWork = value;
            if (isWork)
            {
                if (workerState == WorkerState.Forward)
                {
                    float timeScale = 1;
                    if (Data.NowWorkAdmin != null && Data.NowWorkAdmin.IsUseSkill && Data.NowWorkAdmin.AdministratorsTemp.SkillType == SkillType.WorkSpeed)
                    {
                        timeScale = Data.NowWorkAdmin.AdministratorsTemp.GetSkillValue();
                    }
                    Spine.OnChangeSkin(RoleData.DataTemp.Data.SpineSkin + "a");
                    Spine.OnPlay(RoleData.DataTemp.Data.SpineWalkForward, timeScale);
                }
                // The worker's scale is reset to 27 on every start, whatever the state.
                spine.transform.localScale = new Vector2(27, 27);
            }
            if (PicLight != null)
            {
                PicLight.SetActive(false);
            }
        }
    }
    /// <summary>
    /// Turning auto on also starts work. Turning it off leaves IsWork as it is, so the current trip
    /// finishes and the UnWorking step then clears IsWork.
    /// </summary>
    public bool IsAutoWork
    {
        get { return isAutoWork; }
        set
        {
            this.isAutoWork = value;
            if (isAutoWork)
            {
                IsWork = true;
            }
        }
    }

    /// <summary>
    /// InitView must run before RegisterEvent, because the button listener needs btnWork to be
    /// found.
    /// </summary>
    void Awake()
    {
        InitView();
        RegisterEvent();
        sldWork.gameObject.SetActive(false);
    }

    void Update()
    {
        if (IsWork || IsAutoWork)
        {
            moveDistance = 300;
            // Move speed comes from the current level data and the assigned manager, and it scales
            // the per-second distance below.
            float speed = Data.GetNowLevelDataTemp.GetMoveSpeed(Data.NowWorkAdmin) / 1;

            // Step per frame is 300 × deltaTime × speed; speed 1.5 at 0.02 s per frame moves 9
            // units.
            float upOrDown = moveDistance * Time.deltaTime * speed;
            if (workerState == WorkerState.Forward)
            {
                //  向下移动
                sldWork.gameObject.SetActive(false);
                // Layer n sits at y = -300n - 110, so layer 1 is at -410 and layer 3 is at -1010.
                Vector2 endPos = new Vector2(transform.localPosition.x, nowLayer * -300 - 110);
                transform.localPosition = Vector2.MoveTowards(transform.localPosition, endPos, upOrDown);
                float distance = Vector3.Distance(transform.localPosition, endPos);
                // Arrival uses a 3-unit tolerance rather than exact equality; loading then
                // restarts its timer from zero.
                if (distance <= 3)
                {
                    Spine.OnPlay(RoleData.DataTemp.Data.SpineIdle + "a", 1);
                    workerState = WorkerState.Working;
                    loadWorkingTime = 0;
                }
            }
            else if (workerState == WorkerState.Working)
            {
                sldWork.gameObject.SetActive(true);
                loadWorkingTime += Time.deltaTime;
                // Layer figures are read once per visit, on the first Working frame, and reused
                // until loading ends; isGetData is set back to true at the end of loading.
                if (isGetData)
                {
                    // 本层可领取矿石数量
                    mineCumulativeMine = GameTools.GetNowActor<MiningArea>(ActorType.MiningArea).GetMinerByLayer(nowLayer).CumulativeMine;
                    // 工人搬运的速度
                    workerSpeed = NumericalFormula.GetWorkSpeed(ActorType.ElevatorWorker, nowLayer, Data.Level, false);
                    // 获取工人搬运上限
                    workerAbility = NumericalFormula.GetWorkerAbility(ActorType.ElevatorWorker, nowLayer, Data.Level, -1);
                    // 可携带上限 - 当前携带量
                    surplusLoadValue = workerAbility - Data.NowLoadVlaue;
                    // 是否可以背下本层矿石
                    isAllLoad = surplusLoadValue >= mineCumulativeMine;
                    // 播放开箱动画
                    if (mineCumulativeMine>0)
                    {
                        Singletons<ViewManager>.Instance.GetView<MainView>().GetMineItemByLayer(nowLayer).PlayBoxRotationAni(true);
                    }
                    // Loading time is the amount taken divided by workerSpeed. Example: capacity
                    // 100, already carrying 50, layer holds 80, speed 10. The surplus of 50 is
                    // below 80, so isAllLoad is false and loading lasts 50 / 10 = 5 seconds. An
                    // empty layer gives 0 seconds and finishes on the same frame.
                    if (isAllLoad)
                    {
                        loadAllTime = mineCumulativeMine / workerSpeed;
                    }
                    else
                    {
                        loadAllTime = surplusLoadValue / workerSpeed;
                    }
                    isGetData = false;
                }
                sldWork.value = (float)(loadWorkingTime / loadAllTime);
                if (loadWorkingTime >= loadAllTime)
                {
                    if (mineCumulativeMine > 0)
                    {
                        Singletons<ViewManager>.Instance.GetView<MainView>().GetMineItemByLayer(nowLayer).PlayBoxRotationAni(false);
                    }
                    //  获取数据
                    if (isAllLoad)
                    {
                        // If the whole layer fits, all of it joins the load and the layer drops by
                        // that amount. Otherwise the worker fills up to workerAbility and the
                        // layer keeps the rest (80 − 50 = 30 in the example above).
                        Data.NowLoadVlaue += mineCumulativeMine;
                        GameTools.GetNowActor<MiningArea>(ActorType.MiningArea).GetMinerByLayer(nowLayer).CumulativeMine -= mineCumulativeMine;
                    }
                    else
                    {
                        Data.NowLoadVlaue = workerAbility;
                        GameTools.GetNowActor<MiningArea>(ActorType.MiningArea).GetMinerByLayer(nowLayer).CumulativeMine -= surplusLoadValue;
                    }
                    // 卸矿时间
                    UnloadAllTime = Data.NowLoadVlaue / workerSpeed;
                    // UnloadAllTime, set just above, divides the whole carried load by the speed
                    // read for this layer, so a load of 100 at speed 10 unloads in 10 seconds.
                    lblNowLoadGold.text = GameTools.GoldToString(Data.NowLoadVlaue);
                    // The worker goes one layer deeper only if a deeper layer exists and it still
                    // has room; a full load or the last layer sends it back up.
                    if (nowLayer < GameTools.GetNowMine.NowLayerCount && Data.NowLoadVlaue < workerAbility)
                    {
                        nowLayer++;
                        float timeScale = 1;
                        if (Data.NowWorkAdmin != null && Data.NowWorkAdmin.IsUseSkill && Data.NowWorkAdmin.AdministratorsTemp.SkillType == SkillType.WorkSpeed)
                        {
                            timeScale = Data.NowWorkAdmin.AdministratorsTemp.GetSkillValue();
                        }
                        Spine.OnChangeSkin(RoleData.DataTemp.Data.SpineSkin + "a");
                        Spine.OnPlay(RoleData.DataTemp.Data.SpineWalkForward, timeScale);
                        workerState = WorkerState.Forward;
                    }
                    else
                    {
                        float timeScale = 1;
                        if (Data.NowWorkAdmin != null && Data.NowWorkAdmin.IsUseSkill && Data.NowWorkAdmin.AdministratorsTemp.SkillType == SkillType.WorkSpeed)
                        {
                            timeScale = Data.NowWorkAdmin.AdministratorsTemp.GetSkillValue();
                        }
                        Spine.OnChangeSkin(RoleData.DataTemp.Data.SpineSkin + "b");
                        Spine.OnPlay(RoleData.DataTemp.Data.SpineWalkReverse, timeScale);
                        workerState = WorkerState.Reverse;

                        // The carried-ore image appears on the way back only when something was
                        // loaded.
                        picImage.gameObject.SetActive(data.NowLoadVlaue > 0);
                    }
                    // The next Working visit reads fresh layer data.
                    isGetData = true;
                }
            }
            else if (workerState == WorkerState.Reverse)
            {
                sldWork.gameObject.SetActive(false);
                // 向上移动返回
                Vector3 endPos = new Vector2(transform.localPosition.x, 0);
                // The top of the shaft is y = 0, and the same 3-unit tolerance ends the walk.
                transform.localPosition = Vector2.MoveTowards(transform.localPosition, endPos, upOrDown);
                float distance = Vector3.Distance(transform.localPosition, endPos);
                if (distance <= 3)
                {
                    UnloadWorkingTime = 0;
                    Spine.OnPlay(RoleData.DataTemp.Data.SpineIdle + "b", 1);
                    workerState = WorkerState.UnWorking;
                }
            }
            else if (workerState == WorkerState.UnWorking)
            {
                UnloadWorkingTime += Time.deltaTime;
                if (!sldWork.gameObject.activeSelf)
                {
                    sldWork.gameObject.SetActive(true);
                }
                sldWork.value = (float)(UnloadWorkingTime / UnloadAllTime);
                if (UnloadWorkingTime >= UnloadAllTime)
                {
                    Singletons<ViewManager>.Instance.GetView<MainView>().groupElevator.PlayAdmin();
                    picImage.gameObject.SetActive(false);
                    sldWork.gameObject.SetActive(false);
                    // The next trip starts again from layer 1.
                    nowLayer = 1;
                    //  加钱
                    AddGold();

                    // The first completed trip is recorded once in PlayerPrefs under
                    // IsElevatorFirstWork.
                    if(PlayerPrefsTools.GetBool(GuideGameState.IsElevatorFirstWork, false) == false)
                    {
                        PlayerPrefsTools.SetData(GuideGameState.IsElevatorFirstWork, true);
                    }

                    workerState = WorkerState.Forward;
                    // Without auto work the worker stops at the top after one trip; with it,
                    // Forward starts again at once.
                    if (!IsAutoWork)
                    {
                        IsWork = false;
                    }
                    float timeScale = 1;
                    if (Data.NowWorkAdmin != null && Data.NowWorkAdmin.IsUseSkill && Data.NowWorkAdmin.AdministratorsTemp.SkillType == SkillType.WorkSpeed)
                    {
                        timeScale = Data.NowWorkAdmin.AdministratorsTemp.GetSkillValue();
                    }
                    Spine.OnChangeSkin(RoleData.DataTemp.Data.SpineSkin + "a");
                    Spine.OnPlay(RoleData.DataTemp.Data.SpineWalkForward, timeScale);
                }
            }
        }
    }

    /// <summary>
    /// Banks the carried load into CumulativeLoadValue, zeroes it and updates the label, then asks
    /// GuideManager to start guide 4.
    /// </summary>
    private void AddGold()
    {
        Data.CumulativeLoadValue += Data.NowLoadVlaue;
        Data.NowLoadVlaue = 0;
        lblNowLoadGold.text = GameTools.GoldToString(Data.NowLoadVlaue);
        //发送点击外部触发引导
        GuideManager.instance.StartGuide(4, false);
    }

    void InitView()
    {
        btnWork = GameTools.FindComponent<Button>(transform, "btnWork");
        picIcon = GameTools.FindComponent<Image>(transform, "picIcon");
        sldWork = GameTools.FindComponent<Slider>(transform, "Slider");
        lblNowLoadGold = GameTools.FindComponent<Text>(transform, "lblGoldValue");
        picImage = GameTools.FindComponent<Image>(transform, "Spine/picImage");
        // Transform.Find returns null when the child is missing, and .gameObject then throws, so
        // the prefab needs Spine/PicLight.
        PicLight = transform.Find("Spine/PicLight").gameObject;
        // Starts the a skin and the walk-forward animation at normal speed before any trip begins.
        Spine.OnChangeSkin(RoleData.DataTemp.Data.SpineSkin + "a");
        Spine.OnPlay(RoleData.DataTemp.Data.SpineWalkForward, 1);
    }
    void RegisterEvent()
    {
        btnWork.onClick.AddListener(OnBtnWorkClick);
        // Listens for role card changes for the whole lifetime of the component; OnDestroy removes
        // the listener.
        EventDispatcher.Instance.AddListenerTrigger("OnSelectRoleCard", OnSelectRoleCard);
    }
    void CancelEvent()
    {
        btnWork.onClick.RemoveAllListeners();
        EventDispatcher.Instance.RemoveListenerTrigger("OnSelectRoleCard", OnSelectRoleCard);
    }
    /// <summary>
    /// Only elevator cards apply. The new card replaces roleData, and its skin and animation are
    /// replayed for the current state; the walking states keep the manager's WorkSpeed time scale.
    /// </summary>
    private void OnSelectRoleCard(object value)
    {
        RoleCard roleCard = (RoleCard)value;
        if (roleCard.DataTemp.ActorType == ActorType.ElevatorWorker)
        {
            float timeScale = 1;
            if (Data.NowWorkAdmin != null && Data.NowWorkAdmin.IsUseSkill && Data.NowWorkAdmin.AdministratorsTemp.SkillType == SkillType.WorkSpeed)
            {
                timeScale = Data.NowWorkAdmin.AdministratorsTemp.GetSkillValue();
            }
            roleData = roleCard;
            switch (workerState)
            {
                case WorkerState.Forward:
                    Spine.OnChangeSkin(RoleData.DataTemp.Data.SpineSkin + "a");
                    Spine.OnPlay(RoleData.DataTemp.Data.SpineWalkForward, timeScale);
                    break;
                case WorkerState.Reverse:
                    Spine.OnChangeSkin(RoleData.DataTemp.Data.SpineSkin + "b");
                    Spine.OnPlay(RoleData.DataTemp.Data.SpineWalkReverse, timeScale);
                    break;
                case WorkerState.UnWorking:
                    // Unloading and loading stand idle, as Update plays them.
                    Spine.OnChangeSkin(RoleData.DataTemp.Data.SpineSkin + "b");
                    Spine.OnPlay(RoleData.DataTemp.Data.SpineIdle + "b", 1);
                    break;
                case WorkerState.Working:
                    Spine.OnChangeSkin(RoleData.DataTemp.Data.SpineSkin + "a");
                    Spine.OnPlay(RoleData.DataTemp.Data.SpineIdle + "a", 1);
                    break;
            }
        }
    }
    private void OnBtnWorkClick()
    {
        // The sound plays only when starting from rest. A click during a trip just sets IsWork
        // again, which restarts the walk animation if the worker is in Forward.
        if (!isWork)
        {
            PlaySoundManager.Instance.PlayAudio("SettingButton");
        }
        IsWork = true;
        GuideManager.instance.CloseGuide(3);
    }
    private void OnDestroy()
    {
        CancelEvent();
    }
}
