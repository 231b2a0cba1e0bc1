/*
 * Drives one warehouse worker figure through a repeating four-stage trip: walk from startPoint to
 * endPoint, load for a time set by the amount taken, walk back, then unload for the same time and
 * credit gold. Start looks up the child UI parts and subscribes to role-card selection. SetData
 * must come after Start, because it uses the slider and spine found there. Setting IsWorker to
 * true runs one trip, and setting IsAutoWorker to true repeats trips until it is cleared. Update
 * advances the stage each frame, and AddGold applies the multipliers when unloading ends.
 */
using UnityEngine;
using UnityEngine.UI;

//仓库内小人
public class WarehouseItem : MonoBehaviour
{
    /// <summary>
    /// The three card slots whose income bonus AddGold checks; each is read from DicNowSelectCard
    /// by this type.
    /// </summary>
    ActorType[] actorTypeArray = {
                                 ActorType.MiningArea,
                                 ActorType.ElevatorWorker,
                                 ActorType.WarehouseWorker,
                             };
    /// <summary>
    /// 是否是自动工人
    /// </summary>
    private bool isAutoWorker;
    /// <summary>
    /// Setting true also sets IsWorker, so a trip begins at once. Setting false leaves IsWorker
    /// alone, so the current trip runs to its end, where Update clears IsWorker because this flag
    /// is off.
    /// </summary>
    public bool IsAutoWorker
    {
        set
        {
            isAutoWorker = value;
            if (isAutoWorker == true)
            {
                IsWorker = true;
            }
        }
        get
        {
            return isAutoWorker;
        }
    }
    /// <summary>
    /// 是否是工人
    /// </summary>
    private bool isWorker;

    /// <summary>
    /// Setting true while in the Forward stage starts the walk animation and resets the root scale;
    /// setting it mid-trip changes no stage. Update moves the figure only while this or
    /// IsAutoWorker is true.
    /// </summary>
    public bool IsWorker
    {
        set
        {
            isWorker = value;
            if (isWorker == true)
            {
                if (workerState == WorkerState.Forward)
                {
                    float timeMoveScale = 1;
                    // The move-speed skill only scales how fast the animation plays. Travel speed
                    // comes from GetMoveSpeed in Update.
                    if (data.NowWorkAdmin != null && data.NowWorkAdmin.IsUseSkill && data.NowWorkAdmin.AdministratorsTemp.SkillType == SkillType.MoveSpeed)
                    {
                        timeMoveScale = data.NowWorkAdmin.AdministratorsTemp.GetSkillValue();
                    }
                    // The negative x scale mirrors the figure for the outward leg; the return leg
                    // uses positive 25.
                    spine.transform.localScale = new Vector2(-25, 25);
                    spine.OnPlay(roleData.DataTemp.Data.SpineWalkForward, timeMoveScale);
                }
                transform.localScale = new Vector2(1, 1);
            }

            // The light marker is hidden whichever value is set, and the null check covers calls
            // made before Start assigns it.
            if (PicLight != null)
            {
                PicLight.SetActive(false);
            }
        }
        get
        {
            return isWorker;
        }
    }
    private Vector2 startPoint;
    private Vector2 endPoint;
    /// <summary>
    /// Used as a factor on speed in Update, so a leg takes the same time whatever the distance.
    /// </summary>
    private float moveDistance;
    private WorkerState workerState;
    private WarehouseWorker data;
    private Slider sldValue;
    private Text lblGoldValue;
    private SpineOrderInView spine;
    private RoleCard roleData;
    private Text lblGoldValueTweeen;
    private Image picBoxImage;
    [HideInInspector]
    public GameObject PicLight;
    /// <summary>
    /// Seconds spent in the loading stage, compared against loadAllTime each frame.
    /// </summary>
    private double loadWorkingTime;
    private double loadAllTime;
    private bool isGetData;
    /// <summary>
    /// Seconds spent unloading; unloadAllTime is copied from loadAllTime, so both stages last
    /// equally long.
    /// </summary>
    private double unloadWorkingTime;
    private double unloadAllTime;
    private double workerAbility;
    private double workerSpeed;
    private double elevatorCumulativeLoadValue;
    private ElevatorWorker elevatorWorker;
    /// <summary>
    /// Amount reported by OnPreLoad for this trip; AddGold scales it, credits it and sets it back
    /// to zero.
    /// </summary>
    private double nowLoadVlaue;
    private bool isLoad;
    void Awake()
    {

    }
    // Use this for initialization
    void Start()
    {
        spine = GameTools.FindComponent<SpineOrderInView>(transform, "Spine");
        spine.canvas = Singletons<ViewManager>.Instance.GetView<MainView>().Canvas;
        sldValue = GameTools.FindComponent<Slider>(transform, "Slider");
        lblGoldValue = GameTools.FindComponent<Text>(transform, "lblGoldValue");

        lblGoldValueTweeen = GameTools.FindComponent<Text>(transform, "lblGoldValueTweeen");
        picBoxImage = GameTools.FindComponent<Image>(spine.transform, "picBoxImage");
        PicLight = spine.transform.Find("PicLight").gameObject;
        //注册选择角色事件
        EventDispatcher.Instance.AddListenerTrigger(nameof(EventNameList.OnSelectRoleCard), OnSelectRoleCard);
    }
    /// <summary>
    /// 更换角色数据
    /// </summary>
    /// <param name="value"></param>
    void OnSelectRoleCard(object value)
    {
        // The payload is cast without a check. Only warehouse-worker cards replace roleData, and
        // their animation names take effect the next time an OnPlay call reads roleData.
        RoleCard roleCard = (RoleCard)value;
        if (roleCard.DataTemp.ActorType == ActorType.WarehouseWorker)
        {
            roleData = roleCard;
            //播放配置站立动作
            spine.OnChangeSkin(roleData.DataTemp.Data.SpineSkin);
        }
    }
    public void SetData(WarehouseWorker data, Vector2 startPoint, Vector2 endPoint)
    {
        this.data = data;
        this.startPoint = startPoint;
        this.endPoint = endPoint;
        transform.localPosition = startPoint;
        moveDistance = Vector2.Distance(startPoint, endPoint);
        sldValue.gameObject.SetActive(false);
        elevatorWorker = GameTools.GetNowActor<ElevatorWorker>(ActorType.ElevatorWorker);
        // Any selected card at all makes it read the WarehouseWorker entry; with none selected it
        // falls back to role card 1021.
        if (Singletons<Playerinfo>.Instance.DicNowSelectCard.Count > 0)
        {
            roleData = Singletons<Playerinfo>.Instance.DicNowSelectCard[ActorType.WarehouseWorker];
        }
        else
        {
            roleData = Singletons<Playerinfo>.Instance.GetRoleCard(1021);
        }
        //播放配置站立动作
        spine.OnChangeSkin(roleData.DataTemp.Data.SpineSkin);
    }
    // Update is called once per frame
    void Update()
    {
        if (IsWorker || IsAutoWorker)
        {
            // Each frame moves moveDistance × deltaTime × speed/10, so a leg lasts 10 / move speed
            // seconds. For example, a move speed of 5 gives 0.5 and a two-second walk each way.
            float speedValue = (data.GetNowLevelDataTemp.GetMoveSpeed(data.NowWorkAdmin) / 10);
            var actualSpeed = moveDistance * Time.deltaTime;
            actualSpeed *= speedValue;
            if (workerState == WorkerState.Forward)
            {
                if (sldValue.gameObject.activeSelf == true)
                {
                    sldValue.gameObject.SetActive(false);
                }
                if (lblGoldValue.gameObject.activeSelf == true)
                {
                    lblGoldValue.gameObject.SetActive(false);
                }
                transform.localPosition = Vector2.MoveTowards(transform.localPosition, endPoint, actualSpeed);
                var distance = Vector3.Distance(transform.localPosition, endPoint);
                // Arrival uses a 3-unit tolerance rather than exact equality.
                if (distance <= 3)
                {
                    spine.OnPlay(roleData.DataTemp.Data.SpineIdle, 1);
                    spine.transform.localScale = new Vector2(-25, 25);
                    workerState = WorkerState.Working;
                    loadWorkingTime = 0;
                    // isGetData makes the next Working frame read the load amount once, so the
                    // values stay fixed for the whole loading stage.
                    isGetData = true;
                }
            }
            else if (workerState == WorkerState.Working)
            {
                if (sldValue.gameObject.activeSelf == false)
                {
                    sldValue.gameObject.SetActive(true);
                }

                loadWorkingTime += Time.deltaTime;
                if (isGetData)
                {
                    isGetData = false;
                    workerAbility = NumericalFormula.GetWorkerAbility(ActorType.WarehouseWorker, 1, data.Level);
                    workerSpeed = NumericalFormula.GetWorkSpeed(ActorType.WarehouseWorker, 1, data.Level);
                    elevatorCumulativeLoadValue = elevatorWorker.CumulativeLoadValue;
                    // The returned flag decides whether the box and gold label show, and the
                    // amount sets the load time.
                    isLoad = data.OnPreLoad(out nowLoadVlaue);
                    // For example, 100 loaded at a work speed of 20 gives 5 seconds. With nothing
                    // loaded the time is 0, so the stage ends on its first frame.
                    loadAllTime = nowLoadVlaue / workerSpeed;
                }
                sldValue.value = (float)loadWorkingTime / (float)loadAllTime;
                if (loadWorkingTime >= loadAllTime)
                {
                    // The label and box appear only when the load succeeded with a positive
                    // amount.
                    lblGoldValue.gameObject.SetActive(isLoad && nowLoadVlaue > 0);
                    if(isLoad)
                    {
                        lblGoldValue.text = GameTools.GoldToString(nowLoadVlaue);
                        data.UnPreLoad(nowLoadVlaue);
                    }
                    picBoxImage.gameObject.SetActive(isLoad && nowLoadVlaue > 0);
                    unloadAllTime = loadAllTime;
                    float timeMoveScale = 1;
                    if (data.NowWorkAdmin != null && data.NowWorkAdmin.IsUseSkill && data.NowWorkAdmin.AdministratorsTemp.SkillType == SkillType.MoveSpeed)
                    {
                        timeMoveScale = data.NowWorkAdmin.AdministratorsTemp.GetSkillValue();
                    }
                    // Positive scale mirrors the figure back for the return leg.
                    spine.transform.localScale = new Vector2(25, 25);
                    spine.OnPlay(roleData.DataTemp.Data.SpineWalkForward, timeMoveScale);
                    workerState = WorkerState.Reverse;
                }
            }
            else if (workerState == WorkerState.Reverse)
            {
                if (sldValue.gameObject.activeSelf == true)
                {
                    sldValue.gameObject.SetActive(false);
                }
                transform.localPosition = Vector2.MoveTowards(transform.localPosition, startPoint, actualSpeed);
                var distance = Vector3.Distance(transform.localPosition, startPoint);
                if (distance <= 3)
                {
                    unloadWorkingTime = 0;
                    spine.OnPlay(roleData.DataTemp.Data.SpineIdle, 1);
                    workerState = WorkerState.UnWorking;
                }
            }
            else if (workerState == WorkerState.UnWorking)
            {
                if (sldValue.gameObject.activeSelf == false)
                {
                    sldValue.gameObject.SetActive(true);
                }
                unloadWorkingTime += Time.deltaTime;
                sldValue.value = (float)unloadWorkingTime / (float)unloadAllTime;
                if (unloadWorkingTime >= unloadAllTime)
                {
                    // Order here: the admin animation plays, gold is credited, the load visuals
                    // are hidden and the stage resets to Forward.
                    Singletons<ViewManager>.Instance.GetView<MainView>().groupWarehouse.PlayAdmin();
                    sldValue.gameObject.SetActive(false);
                    AddGold();
                    lblGoldValue.gameObject.SetActive(false);
                    picBoxImage.gameObject.SetActive(false);
                    workerState = WorkerState.Forward;
                    // A manual worker stops after one trip by clearing IsWorker; an auto worker
                    // starts the next outward walk straight away.
                    if (IsAutoWorker == false)
                    {
                        IsWorker = false;
                        lblGoldValue.gameObject.SetActive(false);
                    }
                    else
                    {
                        float timeMoveScale = 1;
                        if (data.NowWorkAdmin != null && data.NowWorkAdmin.IsUseSkill && data.NowWorkAdmin.AdministratorsTemp.SkillType == SkillType.MoveSpeed)
                        {
                            timeMoveScale = data.NowWorkAdmin.AdministratorsTemp.GetSkillValue();
                        }
                        spine.OnPlay(roleData.DataTemp.Data.SpineWalkForward, timeMoveScale);
                        spine.transform.localScale = new Vector2(-25, 25);
                    }
                    // Runs after every completed trip, for manual and auto workers alike.
                    GuideManager.instance.StartGuide(5, true);
                }
            }
        }
    }
    /// <summary>
    /// Scales the trip's load by the global multiplier and the summed bonus factor, credits it to
    /// Gold and shows a floating label when it is positive. For example, 100 loaded with
    /// AllMultiple 2 and a factor of 1.3 gives 260 gold.
    /// </summary>
    private void AddGold()
    {
        nowLoadVlaue *= Singletons<Playerinfo>.Instance.AllMultiple;
        // Each card's income factor adds its part above 1 to a base of 1.
        float additionalAdditionalValue = 1;
        // Card bonuses are counted only when at least three cards are selected.
        if (Singletons<Playerinfo>.Instance.DicNowSelectCard.Count >= 3)
        {
            for (int i = 0; i < actorTypeArray.Length; i++)
            {
                if (Singletons<Playerinfo>.Instance.DicNowSelectCard[actorTypeArray[i]].LevelDataTemp.IsAdditional)
                {
                    int additionalRound = Singletons<Playerinfo>.Instance.DicNowSelectCard[actorTypeArray[i]].LevelDataTemp.Data.AdditionalRound;
                    // An AdditionalRound of 0 applies the card's bonus on every mainland; any
                    // other value applies it only when it equals the current mainland's ID.
                    if (additionalRound == 0)
                    {
                        additionalAdditionalValue += Singletons<Playerinfo>.Instance.DicNowSelectCard[actorTypeArray[i]].LevelDataTemp.Data.AdditionalAdditionalValue - 1f;
                    }
                    else if(additionalRound == GameTools.GetNowMainland.Data.ID)
                    {
                        additionalAdditionalValue += Singletons<Playerinfo>.Instance.DicNowSelectCard[actorTypeArray[i]].LevelDataTemp.Data.AdditionalAdditionalValue - 1f;
                    }
                }
            }
        }
        // For example, no card bonus and a mine income of 0.2 give ×1.2, while a card of 1.1 and
        // 0.2 give ×1.3.
        // The current mine's ID must be a key in DicMineIncome, or the lookup throws.
        additionalAdditionalValue += Singletons<Playerinfo>.Instance.ScienceCoinAttribute.DicMineIncome[GameTools.GetNowMine.Data.ID];
        nowLoadVlaue *= additionalAdditionalValue;
        Singletons<Playerinfo>.Instance.Gold += nowLoadVlaue;
        if (nowLoadVlaue > 0)
        {
            lblGoldValueTweeen.text = GameTools.GoldToString(nowLoadVlaue);
            lblGoldValueTweeen.gameObject.SetActive(true);
        }
        // Zeroing here keeps this trip's amount from carrying into the next one.
        nowLoadVlaue = 0;
    }
    /// <summary>
    /// Hides the floating gold label that AddGold shows.
    /// </summary>
    public void CloseTweenText()
    {
        lblGoldValueTweeen.gameObject.SetActive(false);
    }
    /// <summary>
    /// Removes the listener added in Start, so the dispatcher drops this destroyed object.
    /// </summary>
    void OnDestroy()
    {
        //移除监听
        EventDispatcher.Instance.RemoveListenerTrigger(nameof(EventNameList.OnSelectRoleCard), OnSelectRoleCard);
    }
}
