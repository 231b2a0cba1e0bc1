/*
 * Drives one miner figure between startPoint and minePoint in a loop: walk out, mine, walk back,
 * then credit the mined amount to the Miner. Awake finds the spine and light marker, and Start
 * finds the slider and subscribes to role-card selection. SetData hides that slider, so it must
 * follow both. IsWorker runs a single trip and IsAutoWorker repeats trips, while Update advances
 * the Forward, Working and Reverse stages. The start and end of mining are announced through the
 * OnPlayFarmTween event with the miner's layer.
 */
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// 矿山动画
/// </summary>
public class WorkerItem : MonoBehaviour
{
    /// <summary>
    /// 是否是自动工人
    /// </summary>
    private bool isAutoWorker;
    /// <summary>
    /// Setting true also sets IsWorker, so a trip begins. Setting false lets the current trip
    /// finish, after which Update clears IsWorker.
    /// </summary>
    public bool IsAutoWorker
    {
        set
        {
            isAutoWorker = value;
            if(isAutoWorker == true)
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
    /// The light marker shows while the figure is idle and hides while it works. Setting true in
    /// the Forward stage starts the walk animation; setting it mid-trip changes no stage.
    /// </summary>
    public bool IsWorker
    {
        set
        {
            isWorker = value;
            if(isWorker == true)
            {
                if(workerState == WorkerState.Forward)
                {
                    // timeMoveScale keeps its previous value when no move-speed skill is active.
                    // It is reset to 1 only at the start of the forward leg in Update.
                    if (miner.NowWorkAdmin != null && miner.NowWorkAdmin.IsUseSkill && miner.NowWorkAdmin.AdministratorsTemp.SkillType == SkillType.MoveSpeed)
                    {
                        timeMoveScale = miner.NowWorkAdmin.AdministratorsTemp.GetSkillValue();
                    }
                    spine.OnPlay(roleData.DataTemp.Data.SpineWalkForward, timeMoveScale);
                }
                
                transform.localScale = Vector3.one;
            }

            if (PicLight != null)
            {
                PicLight.SetActive(!isWorker);
            }
        }
        get
        {
            return isWorker;
        }
    }

    private Vector2 startPoint;
    private Vector2 minePoint;
    private float moveDistance;
    private WorkerState workerState;
    private Miner miner;
    private Slider sldValue;
    private SpineOrderInView spine;
    [HideInInspector]
    public GameObject PicLight;
    private float workingTime;
    private RoleCard roleData;
    /// <summary>
    /// Gates a single 0.1-second wait before the first trip. It is never set back to true, so later
    /// trips start without that delay.
    /// </summary>
    private bool isFirst = true;
    /// <summary>
    /// False marks that the next Forward frame must recompute the speed and the animation scale for
    /// a new trip.
    /// </summary>
    private bool isForwardGetData;
    private float speedValue;
    /// <summary>
    /// Distance per second, computed once per trip and reused on the return leg.
    /// </summary>
    private float speed;

    /// <summary>
    /// False makes the next Working frame compute allTime once.
    /// </summary>
    private bool isWorkingData;
    private float allTime;
    private float firstTime;
    private float timeMoveScale = 1;
    /// <summary>
    /// Play rate of the mining animation under a WorkerAbility skill; allTime does not use it.
    /// </summary>
    private float timeWorkScale = 1;
    // Use this for initialization
    void Awake()
    {
        spine = GameTools.FindComponent<SpineOrderInView>(transform, "Spine");
        spine.canvas = Singletons<ViewManager>.Instance.GetView<MainView>().Canvas;
        PicLight = spine.transform.Find("PicLight").gameObject;
    }
    void Start()
    {
        sldValue = GameTools.FindComponent<Slider>(transform, "Slider");
        //注册选择角色事件
        EventDispatcher.Instance.AddListenerTrigger(nameof(EventNameList.OnSelectRoleCard), OnSelectRoleCard);
    }

    public void SetData(Miner miner, Vector2 startPoint, Vector2 minePoint)
    {
        this.miner = miner;
        this.startPoint = startPoint;
        this.minePoint = minePoint;
        transform.localPosition = startPoint;
        moveDistance = Vector2.Distance(startPoint, minePoint);

        // Any selected card makes it read the MiningArea entry; with none selected it falls back
        // to role card 1001.
        if (Singletons<Playerinfo>.Instance.DicNowSelectCard.Count > 0)
        {
            roleData = Singletons<Playerinfo>.Instance.DicNowSelectCard[ActorType.MiningArea];
        }
        else
        {
            roleData = Singletons<Playerinfo>.Instance.GetRoleCard(1001);
        }
        sldValue.gameObject.SetActive(false);
        //播放配置站立动作
        spine.OnChangeSkin(roleData.DataTemp.Data.SpineSkin);
        spine.OnPlay(roleData.DataTemp.Data.SpineIdle, 1);
    }
    /// <summary>
    /// 更换角色数据
    /// </summary>
    /// <param name="value"></param>
    void OnSelectRoleCard(object value)
    {
        RoleCard roleCard = (RoleCard)value;
        // Only mining-area cards change this figure; the new roleData's animation names apply from
        // the next OnPlay call.
        if (roleCard.DataTemp.ActorType == ActorType.MiningArea)
        {
            roleData = roleCard;
            //播放配置站立动作
            spine.OnChangeSkin(roleData.DataTemp.Data.SpineSkin);
        }
    }
    // Update is called once per frame
    void Update()
    {
        if (IsWorker || IsAutoWorker)
        {
            // The wait accumulates across frames, and even the frame that passes 0.1 seconds
            // returns early, so movement begins on the frame after.
            if (isFirst)
            {
                firstTime += Time.deltaTime;
                if (firstTime > 0.1f)
                {
                    isFirst = false;
                }
                return;
            }
            if (workerState == WorkerState.Forward)
            {
                if (isForwardGetData == false)
                {
                    if (miner.NowWorkAdmin != null && miner.NowWorkAdmin.IsUseSkill && miner.NowWorkAdmin.AdministratorsTemp.SkillType == SkillType.MoveSpeed)
                    {
                        timeMoveScale = miner.NowWorkAdmin.AdministratorsTemp.GetSkillValue();
                    }
                    else
                    {
                        timeMoveScale = 1;
                    }
                    isForwardGetData = true;
                    // The speed per second is worked out once per trip and reused on every frame,
                    // including the return leg, times that frame's deltaTime. A move speed of 4
                    // gives 2, which covers the distance twice a second.
                    speedValue = (miner.GetNowLevelDataTemp.GetMoveSpeed(miner.NowWorkAdmin) / 2);
                    speed = moveDistance;
                    speed *= speedValue;
                }
                sldValue.gameObject.SetActive(false);
                transform.localPosition = Vector2.MoveTowards(transform.localPosition, minePoint, speed * Time.deltaTime);
                var distance = Vector3.Distance(transform.localPosition, minePoint);
                // Arrival uses a 3-unit tolerance. Clearing isForwardGetData here makes the next
                // trip re-read the move-speed skill.
                if (distance <= 3)
                {
                    isForwardGetData = false;
                    if (miner.NowWorkAdmin != null && miner.NowWorkAdmin.IsUseSkill && miner.NowWorkAdmin.AdministratorsTemp.SkillType == SkillType.WorkerAbility)
                    {
                        timeWorkScale = miner.NowWorkAdmin.AdministratorsTemp.GetSkillValue();
                    }
                    else
                    {
                        timeWorkScale = 1;
                    }
                    spine.OnPlay(roleData.DataTemp.Data.SpineWork, timeWorkScale);
                    workerState = WorkerState.Working;
                    workingTime = 0;
                    isWorkingData = false;
                    //播放开采动画
                    EventDispatcher.Instance.InvokeTrigger(nameof(EventNameList.OnPlayFarmTween), new object[]
                    {
                        miner.Layer,true,
                    });
                }
            }
            else if (workerState == WorkerState.Working)
            {
                // The progress slider is hidden when this layer's mine has more than one worker
                // and shown for a lone worker; the lookup runs on every frame of the stage.
                if (Singletons<ViewManager>.Instance.GetView<MainView>().GetMineItemByLayer(miner.Layer).listWorker.Count > 1)
                {
                    sldValue.gameObject.SetActive(false);
                }
                else
                {
                    sldValue.gameObject.SetActive(true);
                }

                workingTime += Time.deltaTime;
                if (isWorkingData == false)
                {
                    isWorkingData = true;
                    // For example, an ability of 30 and a work speed of 10 give 3 seconds of
                    // mining.
                    allTime = (float)NumericalFormula.GetWorkerAbility(ActorType.MiningArea, miner.Layer, miner.Level) /
                          (float)NumericalFormula.GetWorkSpeed(ActorType.MiningArea, miner.Layer, miner.Level);
                }
                sldValue.value = workingTime / allTime;
                if (workingTime >= allTime)
                {
                    // The return walk plays at the timeMoveScale chosen when the trip began, and
                    // the x scale of -26 mirrors the figure.
                    spine.OnPlay(roleData.DataTemp.Data.SpineWalkReverse, timeMoveScale);
                    spine.transform.localScale = new Vector3(-26, 26, 1);
                    workerState = WorkerState.Reverse;
                    //播放开采动画
                    EventDispatcher.Instance.InvokeTrigger(nameof(EventNameList.OnPlayFarmTween), new object[]
                    {
                        miner.Layer,false,
                    });
                }
            }
            else if (workerState == WorkerState.Reverse)
            {
                sldValue.gameObject.SetActive(false);
                transform.localPosition = Vector2.MoveTowards(transform.localPosition, startPoint, speed * Time.deltaTime);
                var distance = Vector3.Distance(transform.localPosition, startPoint);
                if (distance <= 3)
                {
                    // At home the mine's admin animation plays, the figure turns back, the stage
                    // resets and the first-work flag is stored before gold is credited.
                    Singletons<ViewManager>.Instance.GetView<MainView>().GetMineItemByLayer(miner.Layer).PlayAdmin();
                    spine.transform.localScale = new Vector3(26, 26, 1);
                    workerState = WorkerState.Forward;
                    if(PlayerPrefsTools.GetBool(GuideGameState.IsMinerFirstWork) == false)
                    {
                        PlayerPrefsTools.SetData(GuideGameState.IsMinerFirstWork, true);
                    }
                    AddGold();
                    // A manual worker goes idle and stops; an auto worker walks out again at once.
                    if (IsAutoWorker == false)
                    {
                        spine.OnPlay(roleData.DataTemp.Data.SpineIdle, 1);
                        IsWorker = false;
                    }
                    else
                    {
                        spine.OnPlay(roleData.DataTemp.Data.SpineWalkForward, timeMoveScale);
                    }
                }
            }
        }
    }
    /// <summary>
    /// 获得矿山的挖矿值
    /// </summary>
    private void AddGold()
    {
        // The credit is the full ability value however long mining took, computed again here
        // rather than kept from allTime's input.
        miner.CumulativeMine += NumericalFormula.GetWorkerAbility(ActorType.MiningArea, miner.Layer, miner.Level);
        GuideManager.instance.StartGuide(3, false);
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
