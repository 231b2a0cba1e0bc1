/*
 * A list row that shows one manager from Administrators and lets the player fire its skill, assign
 * or unassign it, or hand it to the sell panel. RefreshItem binds the row to a data object and an
 * index and fills every label once. OnGameTime re-runs RefreshInfo so that only the countdown
 * text, the sliders and the skill button follow the changing timers. Assigning writes the manager
 * into the NowWorkAdmin slot of the matching actor, clears the flag of the manager that held that
 * slot before, and then raises OnInitAdminData.
 */
using UnityEngine;
using UnityEngine.UI;
public class AdministratorsItem : ItemBase
{
    /// <summary> 头像 </summary>
    Image picIcon;
    /// <summary> 名称 </summary>
    Text lblName;
    /// <summary> 等级 </summary>
    Text lblLevel;
    /// <summary> 技能按钮 </summary>
    Button btnUseSkill;
    /// <summary> 技能图标 </summary>
    Image picSkillIcon;
    /// <summary> 技能time </summary>
    Text lblSkillTime;
    /// <summary> 技能值 </summary>
    Text lblSkillValue;
    /// <summary> 工作状态按钮 </summary>
    Button btnWorkState;
    /// <summary> 工作状态 </summary>
    Text lblWorkState;
    /// <summary> 技能使用时间 </summary>
    Slider sldTime;
    /// <summary> 技能CD时间 </summary>
    Slider sldCD;
    /// <summary> 解雇按钮 </summary>
    Button btnSell;
    /// <summary>
    /// Set by RefreshItem; RefreshInfo and every click handler read it, so none of them may run
    /// before the first RefreshItem call.
    /// </summary>
    private Administrators data;
    public Administrators Data
    {
        get { return data; }
    }
    /// <summary>
    /// The position the caller passes in; the row only stores it for readers of Index.
    /// </summary>
    private int index;
    public int Index
    {
        get { return index; }
    }
    /// <summary>
    /// Resolves each widget by its path under this row's transform, so the paths must match the
    /// prefab hierarchy.
    /// </summary>
    protected override void InitView()
    {
        picIcon = GameTools.FindComponent<Image>(this.transform, "picIconBg/picIcon");
        lblName = GameTools.FindComponent<Text>(this.transform, "lblName");
        lblLevel = GameTools.FindComponent<Text>(this.transform, "lblLevel");
        btnUseSkill = GameTools.FindComponent<Button>(this.transform, "btnSkill");
        picSkillIcon = GameTools.FindComponent<Image>(this.transform, "btnSkill/picSkillIcon");
        lblSkillTime = GameTools.FindComponent<Text>(this.transform, "GroupInfo/lblSkillTime");
        lblSkillValue = GameTools.FindComponent<Text>(this.transform, "GroupInfo/lblSKillValue");
        btnWorkState = GameTools.FindComponent<Button>(this.transform, "btnWorkState");
        lblWorkState = GameTools.FindComponent<Text>(this.transform, "btnWorkState/lblText");
        sldTime = GameTools.FindComponent<Slider>(this.transform, "GroupInfo/SliderCd");
        sldCD = GameTools.FindComponent<Slider>(this.transform, "GroupInfo/SliderTime");
        btnSell = GameTools.FindComponent<Button>(this.transform, "btnSell");
    }

    protected override void RegisterEvent()
    {
        btnUseSkill.onClick.AddListener(OnBtnUseSkillClick);
        btnWorkState.onClick.AddListener(OnBtnWorkStateClick);
        btnSell.onClick.AddListener(OnBtnSellClick);
    }
    /// <summary>
    /// RemoveAllListeners clears every listener on these buttons, including any added outside
    /// RegisterEvent.
    /// </summary>
    protected override void CancelEvent()
    {
        btnUseSkill.onClick.RemoveAllListeners();
        btnWorkState.onClick.RemoveAllListeners();
        btnSell.onClick.RemoveAllListeners();
    }
    public void RefreshItem(Administrators data, int index)
    {
        this.data = data;
        this.index = index;
        // Timer text, sliders and the skill button come from RefreshInfo, the same routine
        // OnGameTime repeats.
        RefreshInfo();
        // A working manager has no sell button; it reappears only after the manager is unassigned
        // and the row is refreshed.
        this.btnSell.gameObject.SetActive(!data.IsWork);
        picIcon.sprite = ResourceManager.LoadTexture(data.AdministratorsTemp.Data.Icon);
        lblName.text = data.AdministratorsTemp.Data.Name;
        // Level name and colour come from dictionaries keyed by AdminLevel; a level missing from
        // either throws KeyNotFoundException.
        lblLevel.text = GameConfigs.DicAdminLevelName[data.AdministratorsTemp.AdminLevel];
        lblLevel.color = GameTools.HexToColor(GameConfigs.DicAdminLevelColor[data.AdministratorsTemp.AdminLevel]);
        // Elevator managers with a WorkSpeed skill get a fixed icon instead of the per-skill icon
        // from DicAdminSkillIcon.
        if (data.AdministratorsTemp.ActorType == ActorType.ElevatorWorker && data.AdministratorsTemp.SkillType == SkillType.WorkSpeed)
        {
            picSkillIcon.sprite = ResourceManager.LoadTexture("UI_Icon_Skill02");
        }
        else
        {
            picSkillIcon.sprite = ResourceManager.LoadTexture(GameConfigs.DicAdminSkillIcon[data.AdministratorsTemp.SkillType]);
        }
        string skillDes = string.Empty;
        // LevelUpCost values are scaled by 100 before substitution, so a skill value of 0.25 fills
        // the "###" placeholder in SkillDes with 25.
        if (data.AdministratorsTemp.SkillType == SkillType.LevelUpCost)
        {
            float skillValue = data.AdministratorsTemp.GetSkillValue() * 100;
            skillDes = data.AdministratorsTemp.Data.SkillDes.Replace("###", skillValue.ToString());
        }
        else
        {
            float skillValue = 0;
            // The listed skill types insert GetSkillValue unchanged, so 1.5 stays 1.5; a skill
            // type not listed keeps skillValue at 0 and shows 0.
            switch (data.AdministratorsTemp.SkillType)
            {
                case SkillType.MoveSpeed:
                    skillValue = data.AdministratorsTemp.GetSkillValue();
                    break;
                case SkillType.WorkerAbility:
                    skillValue = data.AdministratorsTemp.GetSkillValue();
                    break;
                case SkillType.WorkSpeed:
                    skillValue = data.AdministratorsTemp.GetSkillValue();
                    break;
            }
            skillDes = data.AdministratorsTemp.Data.SkillDes.Replace("###", skillValue.ToString());
        }
        lblSkillValue.text = skillDes;
        // The caption names the action the next click performs: Unassign while working, Assign
        // otherwise.
        lblWorkState.text = data.IsWork ? "Unassign" : "Assign";
    }
    /// <summary>
    /// Picks one of three displays from the manager's timers. While the skill runs, or when both
    /// timers are zero, it shows the effect time; during cooldown it shows the remaining cooldown;
    /// otherwise it shows the full cooldown length. Each slider is visible only while its own flag
    /// is set.
    /// </summary>
    private void RefreshInfo()
    {
        sldCD.gameObject.SetActive(data.IsCD);
        sldTime.gameObject.SetActive(data.IsUseSkill);
        string hour, min, sec;
        if ((data.SkillTime == 0 && data.SkillCD == 0) || data.IsUseSkill)
        {
            if (data.IsUseSkill)
            {
                // Remaining effect time over total effect time: 30 left of 60 gives 0.5, so the
                // slider drains as the skill runs.
                sldTime.value = (float)data.SkillTime / (float)data.AdministratorsTemp.SkillTime;
                lblSkillTime.text = "Effect：" + GameTools.TimeToString(out hour, out min, out sec, data.SkillTime);
            }
            else
            {
                lblSkillTime.text = "Effect：" + GameTools.TimeToString(out hour, out min, out sec, data.AdministratorsTemp.SkillTime);
            }
        }
        else if (data.IsCD)
        {
            // The same ratio for the cooldown: 45 left of 90 gives 0.5.
            sldCD.value = (float)data.SkillCD / (float)data.AdministratorsTemp.SkillCD;
            lblSkillTime.text = "Ready in：" + GameTools.TimeToString(out hour, out min, out sec, data.SkillCD);
        }
        else
        {
            lblSkillTime.text = "Ready in：" + GameTools.TimeToString(out hour, out min, out sec, data.AdministratorsTemp.SkillCD);
        }
        // Whether the skill can be pressed comes only from IsCanUseSkill, whichever branch ran
        // above.
        btnUseSkill.interactable = data.IsCanUseSkill;
    }
    /// <summary>
    /// Per-tick refresh that updates only the timer-dependent parts, not the icons and labels that
    /// RefreshItem set.
    /// </summary>
    public void OnGameTime()
    {
        RefreshInfo();
    }
    private void OnBtnUseSkillClick()
    {
        PlaySoundManager.Instance.PlayAudio("UseAdminSkill");
        // The row changes nothing itself here; its display catches up through a later RefreshInfo.
        Data.OnUseSkill();
    }
    /// <summary> 切换工作状态 </summary>
    private void OnBtnWorkStateClick()
    {
        PlaySoundManager.Instance.PlayAudio("AppointmentAdmin");
        // The flag flips before the switch, so data.IsWork already holds the new state there: true
        // means this manager is being assigned.
        data.IsWork = !data.IsWork;
        Administrators previousAdmin = null;
        // Each case gives the target actor one manager slot. Assigning first sets IsWork to false
        // on the manager already in NowWorkAdmin and then stores this one; unassigning empties the
        // slot. Other actor types change only the flag.
        switch (data.AdministratorsTemp.ActorType)
        {
            case ActorType.ElevatorWorker:
                if (data.IsWork)
                {
                    previousAdmin = GameTools.GetNowActor<ElevatorWorker>(data.AdministratorsTemp.ActorType).NowWorkAdmin;
                    if (previousAdmin != null)
                    {
                        previousAdmin.IsWork = false;
                    }
                    GameTools.GetNowActor<ElevatorWorker>(data.AdministratorsTemp.ActorType).NowWorkAdmin = data;
                }
                else
                {
                    GameTools.GetNowActor<ElevatorWorker>(data.AdministratorsTemp.ActorType).NowWorkAdmin = null;
                }
                break;
            case ActorType.MiningArea:
                // Mining areas hold one slot per layer, and the layer is read from the layer field
                // of AdministratorsView.
                int layer = Singletons<ViewManager>.Instance.GetView<AdministratorsView>().layer;
                if (data.IsWork)
                {
                    previousAdmin = GameTools.GetNowActor<MiningArea>(data.AdministratorsTemp.ActorType).GetMinerByLayer(layer).NowWorkAdmin;
                    if (previousAdmin != null)
                    {
                        previousAdmin.IsWork = false;
                    }
                    GameTools.GetNowActor<MiningArea>(data.AdministratorsTemp.ActorType).GetMinerByLayer(layer).NowWorkAdmin = data;
                }
                else
                {
                    GameTools.GetNowActor<MiningArea>(data.AdministratorsTemp.ActorType).GetMinerByLayer(layer).NowWorkAdmin = null;
                }
                break;
            case ActorType.WarehouseWorker:
                if (data.IsWork)
                {
                    previousAdmin = GameTools.GetNowActor<WarehouseWorker>(data.AdministratorsTemp.ActorType).NowWorkAdmin;
                    if (previousAdmin != null)
                    {
                        previousAdmin.IsWork = false;
                    }
                    GameTools.GetNowActor<WarehouseWorker>(data.AdministratorsTemp.ActorType).NowWorkAdmin = data;
                }
                else
                {
                    GameTools.GetNowActor<WarehouseWorker>(data.AdministratorsTemp.ActorType).NowWorkAdmin = null;
                }
                break;
        }
        // Raised only after the slot has changed, so OnInitAdminData listeners see the new
        // assignment.
        EventDispatcher.Instance.InvokeTrigger("OnInitAdminData", null);
    }
    /// <summary> 解雇管理员 </summary>
    private void OnBtnSellClick()
    {
        PlaySoundManager.PlayButtonSound();
        // Nothing is dismissed here; this manager is passed to the view's sell panel.
        Singletons<ViewManager>.Instance.GetView<AdministratorsView>().OpenGroupSell(data);
    }
}
