/*
 * Shows one row of the administrator overview: the actor and level it belongs to, the assigned
 * administrator with skill icon, description and timer, and the total worker output. RefreshItem
 * stores a MineOverItemData and fills the fixed parts. The timer parts come from RefreshInfo,
 * which OnGameTime reruns when called from outside on each tick. UseSkill can be reached from the
 * skill button or from other code, and does nothing when the row has no administrator.
 * MineOverItemData carries the values a caller computes for one row.
 */
using UnityEngine;
using UnityEngine.UI;
using Spine.Unity;

public class MineOverItem : ItemBase
{
    //等级名称
    private Text lblActor;
    //管理员头像
    private Image picIcon;
    //管理员名称
    private Text lblName;
    //管理员等级
    private Text lblLevel;
    //管理员技能按钮
    private Button btnSkill;
    //管理员技能图标
    private Image picSkillIcon;
    //管理员技能时间
    private Text lblSkillTime;
    //管理员技能
    private Text lblSkillValue;
    //管理员CD
    private Slider sldCD;
    //管理员持续时间
    private Slider sldTime;
    //所有工人总能力
    private Text lblAllWorkerAbility;
    //矿车完成进度
    private Text lblProgress;
    //暂无管理员
    private GameObject objPrompt;
    //信息组
    private GameObject groupInfo;
    //所有工人产量组
    private GameObject groupAllWorkerAbility;

    //数据
    private MineOverItemData data;

    protected override void InitView()
    {
        lblActor = GameTools.FindComponent<Text>(transform, "lblActor");
        picIcon = GameTools.FindComponent<Image>(transform, "picIconBg/picIcon");
        lblName = GameTools.FindComponent<Text>(transform, "GroupInfo/lblName");
        lblLevel = GameTools.FindComponent<Text>(transform, "GroupInfo/lblLevel");
        btnSkill = GameTools.FindComponent<Button>(transform, "GroupInfo/btnSkill");
        picSkillIcon = GameTools.FindComponent<Image>(transform, "GroupInfo/btnSkill/picSkillIcon");
        lblSkillTime = GameTools.FindComponent<Text>(transform, "GroupInfo/GroupInfo/lblSkillTime");
        lblSkillValue = GameTools.FindComponent<Text>(transform, "GroupInfo/GroupInfo/lblSKillValue");
        sldCD = GameTools.FindComponent<Slider>(transform, "GroupInfo/GroupInfo/SliderCd");
        sldTime = GameTools.FindComponent<Slider>(transform, "GroupInfo/GroupInfo/SliderTime");
        lblAllWorkerAbility = GameTools.FindComponent<Text>(transform, "GroupAllWorkerAbility/picBg/lblValue");
        lblProgress = GameTools.FindComponent<Text>(transform, "GroupAllWorkerAbility/picBg/lblProgress");
        objPrompt = transform.Find("lblPrompt").gameObject;
        groupInfo = transform.Find("GroupInfo").gameObject;
        groupAllWorkerAbility = transform.Find("GroupAllWorkerAbility").gameObject;
    }

    protected override void RegisterEvent()
    {
        btnSkill.onClick.AddListener(OnBtnUseSkillClick);
    }

    protected override void CancelEvent()
    {
        btnSkill.onClick.RemoveAllListeners();
    }

    /// <summary>
    /// 数据
    /// </summary>
    public MineOverItemData Data
    {
        get
        {
            return data;
        }
    }

    /// <summary>
    /// 刷新进度百分比
    /// </summary>
    /// <param name="value"></param>
    public void RefreshProgress(float value)
    {
        // -1 hides the percentage. Any value above -1 is shown with two decimals, so 0.4567
        // becomes "45.67%". A value below -1 leaves the label visible with its old text.
        lblProgress.gameObject.SetActive(value == -1 ? false : true);
        if (value > -1)
            lblProgress.text = (value * 100).ToString("0.00") + "%";
    }

    /// <summary>
    /// 刷新数据
    /// </summary>
    /// <param name="data"></param>
    public void RefreshItem(MineOverItemData data)
    {
        this.data = data;

        // The info group and the prompt exclude each other, keyed on whether data.data is null.
        groupInfo.SetActive(data.data != null ? true : false);
        objPrompt.SetActive(data.data == null ? true : false);
        // Elevator and warehouse rows hide the output group; other rows show allWorkerAbility with
        // a "/s" suffix.
        if (data.actorType == ActorType.ElevatorWorker || data.actorType == ActorType.WarehouseWorker)
        {
            groupAllWorkerAbility.SetActive(false);
        }
        else
        {
            groupAllWorkerAbility.SetActive(true);
            lblAllWorkerAbility.text = GameTools.GoldToString(data.allWorkerAbility) + "/s";
        }

        // Only the mining area title includes the layer, as in "<name> 3 Level 12". Actor types
        // not listed leave the title unchanged.
        switch (data.actorType)
        {
            case ActorType.ElevatorWorker:
                lblActor.text = GameConfigs.DicActorName[data.actorType] + " Level " + data.level;
                break;
            case ActorType.MiningArea:
                lblActor.text = GameConfigs.DicActorName[data.actorType] + " " + data.layer + " Level " + data.level;
                break;
            case ActorType.WarehouseWorker:
                lblActor.text = GameConfigs.DicActorName[data.actorType] + " Level " + data.level;
                break;
        }

        if (data.data != null)
        {
            RefreshInfo();
            picIcon.sprite = ResourceManager.LoadTexture(data.data.AdministratorsTemp.Data.Icon);
            lblName.text = data.data.AdministratorsTemp.Data.Name;
            lblLevel.text = GameConfigs.DicAdminLevelName[data.data.AdministratorsTemp.AdminLevel];
            // Only a MiningArea WorkSpeed skill gets the fixed icon; every other skill looks up
            // its icon by skill type.
            if (data.data.AdministratorsTemp.ActorType == ActorType.MiningArea && data.data.AdministratorsTemp.SkillType == SkillType.WorkSpeed)
            {
                picSkillIcon.sprite = ResourceManager.LoadTexture("UI_Icon_Skill02");
            }
            else
            {
                picSkillIcon.sprite = ResourceManager.LoadTexture(GameConfigs.DicAdminSkillIcon[data.data.AdministratorsTemp.SkillType]);
            }
            #region 管理员技能描述
            string des = string.Empty;
            // "###" in the skill text is replaced with the skill value. LevelUpCost values are
            // multiplied by 100 first, so 0.25 is written as 25.
            if (data.data.AdministratorsTemp.SkillType == SkillType.LevelUpCost)
            {
                float value = data.data.AdministratorsTemp.GetSkillValue() * 100;
                des = data.data.AdministratorsTemp.Data.SkillDes.Replace("###", value.ToString());
            }
            else
            {
                des = data.data.AdministratorsTemp.Data.SkillDes.Replace("###", data.data.AdministratorsTemp.GetSkillValue().ToString());
            }
            #endregion
            lblSkillValue.text = des;
        }
        else
        {
            // Without an administrator, the portrait falls back to a fixed sprite.
            picIcon.sprite = ResourceManager.LoadTexture("UI_Icon_JGa00");
        }
    }

    /// <summary>
    /// 刷新管理员技能信息
    /// </summary>
    private void RefreshInfo()
    {
        if (data.data != null)
        {
            sldCD.gameObject.SetActive(data.data.IsCD);
            sldTime.gameObject.SetActive(data.data.IsUseSkill);

            string hour, minute, second;
            // Because && binds tighter than ||, this branch runs when the skill is active or when
            // both timers read zero. While active, the slider shows the remaining share, so 30 of
            // 120 seconds left gives 0.25, and the label shows the remaining effect time. With
            // both timers at zero, the label shows the full effect duration.
            if (data.data.SkillTime == 0 && data.data.SkillCD == 0 || data.data.IsUseSkill)
            {
                //数据未补齐                            //技能释放时间
                if (data.data.IsUseSkill)
                {
                    sldTime.value = (float)data.data.SkillTime / data.data.AdministratorsTemp.SkillTime;
                    lblSkillTime.text = "Effect：" + GameTools.TimeToString(out hour, out minute, out second, data.data.SkillTime);
                }
                else
                {
                    lblSkillTime.text = "Effect：" + GameTools.TimeToString(out hour, out minute, out second, data.data.AdministratorsTemp.SkillTime);
                }
            }
            else if (data.data.IsCD)
            {
                // During cooldown, the slider shows remaining over full cooldown and the label
                // counts down.
                sldCD.value = (float)data.data.SkillCD / data.data.AdministratorsTemp.SkillCD;
                lblSkillTime.text = "Ready in：" + GameTools.TimeToString(out hour, out minute, out second, data.data.SkillCD);
            }
            else
            {
                // When neither running nor cooling down, the label shows the full cooldown length.
                lblSkillTime.text = "Ready in：" + GameTools.TimeToString(out hour, out minute, out second, data.data.AdministratorsTemp.SkillCD);
            }

            // The button's interactable state follows IsCanUseSkill on every refresh.
            btnSkill.interactable = data.data.IsCanUseSkill;
        }
    }

    /// <summary>
    /// 游戏计时器触发
    /// </summary>
    public void OnGameTime()
    {
        RefreshInfo();
    }

    //使用管理员技能
    private void OnBtnUseSkillClick()
    {
        // The sound plays on every click, even when UseSkill finds no administrator.
        PlaySoundManager.Instance.PlayAudio("UseAdminSkill");
        UseSkill();
    }

    /// <summary>
    /// 使用技能
    /// </summary>
    public void UseSkill()
    {
        if (data.data != null)
        {
            Data.data.OnUseSkill();
        }
    }
}

/// <summary>
/// 总览界面用类
/// </summary>
public class MineOverItemData
{
    /// <summary>
    /// 可以为空
    /// </summary>
    public Administrators data;
    public ActorType actorType;
    public int layer;
    public int level;
    //能力
    public double allWorkerAbility = -1;

    /// <summary>
    /// Arguments come in the order data, actorType, allWorkerAbility, layer, level, which differs
    /// from the field order, so callers must pass layer before level.
    /// </summary>
    public MineOverItemData(Administrators data, ActorType actorType,double allWorkerAbility,int layer, int level)
    {
        this.data = data;
        this.actorType = actorType;
        this.allWorkerAbility = allWorkerAbility;
        this.level = level;
        this.layer = layer;
    }
}
