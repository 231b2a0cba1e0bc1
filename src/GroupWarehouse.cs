/*
 * Runs the warehouse workers' panel on top of GroupTopBase. RefeshView and OnLevelUp start
 * LoadWarehouseItem, which adds WarehouseItem workers one frame apart until the level's
 * WorkerCount is reached. OnWork turns the workers on in a staggered way, either as a click on
 * btnWork or as auto-work that follows whether an admin is assigned. The GameTimer event redraws
 * the admin skill timer, the admin effect and the strip of active boost cards. Guide flags stored
 * through PlayerPrefsTools decide when workers and admin controls become visible. listItem,
 * madeCount and nowAddPos are shared by every call that loads workers.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// 仓库面板
/// </summary>
public class GroupWarehouse : GroupTopBase<WarehouseWorker>
{
    /// <summary>开始位置</summary>
    Transform startPint;
    /// <summary>结束位置</summary>
    Transform endPint;
    /// <summary>管理员组</summary>
    Transform groupWarehouse;
    /// <summary>每层存储数据</summary>
    List<WarehouseItem> listItem = new List<WarehouseItem>();
    /// <summary>当前位置</summary>
    int nowAddPos = 0;
    /// <summary>Workers made so far, counted before each waits a frame to join listItem</summary>
    int madeCount = 0;
    /// <summary>总倍数</summary>
    Text lblAllMultiple;
    /// <summary>增益卡组</summary>
    RectTransform groupStrengthenItem;
    /// <summary>背景</summary>
    Image picGroupStrengthenItemBg;
    /// <summary>增益卡图标</summary>
    Image[] picStrengthenItemArray = new Image[4];
    /// <summary>点击增益卡按钮</summary>
    Button btnStrengthenItem;
    /// <summary>工作按钮</summary>
    Button btnWork;
    /// <summary>管理员动画协程</summary>
    UnityEngine.Coroutine yieldPlayAdmin;

    protected override void Awake()
    {
        // Assigned before base.Awake, so the type is already set when the base setup runs.
        actotType = ActorType.WarehouseWorker;
        base.Awake();
    }

    protected override void InitView()
    {
        base.InitView();
        // Workers are parented to the sibling GroupWarehouseItem under the same parent, not to
        // this panel; the start and end points are looked up inside it.
        groupWarehouse = transform.parent.Find("GroupWarehouseItem");
        startPint = groupWarehouse.Find("StartPoint");
        endPint = groupWarehouse.Find("EndPoint");
        lblAllMultiple = GameTools.FindComponent<Text>(transform, "GroupStrengthenItem/lblAllMultiple");
        groupStrengthenItem = GameTools.FindComponent<RectTransform>(transform, "GroupStrengthenItem");
        picGroupStrengthenItemBg = GameTools.FindComponent<Image>(transform, "GroupStrengthenItem/picBg");
        // The boost strip's background image is also the button that opens StrengthenItemView.
        btnStrengthenItem = GameTools.FindComponent<Button>(transform, "GroupStrengthenItem/picBg");
        btnWork = GameTools.FindComponent<Button>(transform, "btnWork");

        for (int i = 0; i < picStrengthenItemArray.Length; i++)
        {
            // Slots are found as picItem1 to picItem4, one per array entry.
            picStrengthenItemArray[i] = GameTools.FindComponent<Image>(transform, "GroupStrengthenItem/picItem" + (i + 1));
        }
    }

    protected override void RegisterEvent()
    {
        base.RegisterEvent();
        btnStrengthenItem.onClick.AddListener(OnBtnStrengthenItemClick);
        EventDispatcher.Instance.AddListenerTrigger("OnNowAdminChange", OnNowAdminChange);
        EventDispatcher.Instance.AddListenerTrigger("GameTimer", OnGameTimer);
        EventDispatcher.Instance.AddListenerTrigger("OnSaveData_Bool", OnSaveData_Bool);
        btnWork.onClick.AddListener(OnBtnWorkClick);
    }

    protected override void CancelEvent()
    {
        base.CancelEvent();
        btnStrengthenItem.onClick.RemoveAllListeners();
        EventDispatcher.Instance.RemoveListenerTrigger("OnNowAdminChange", OnNowAdminChange);
        EventDispatcher.Instance.RemoveListenerTrigger("GameTimer", OnGameTimer);
        EventDispatcher.Instance.RemoveListenerTrigger("OnSaveData_Bool", OnSaveData_Bool);
        btnWork.onClick.RemoveAllListeners();
    }

    /// <summary>
    /// Reacts when a guide flag is saved. The value is the flag's key string, and keys other than
    /// these two are ignored.
    /// </summary>
    private void OnSaveData_Bool(object value)
    {
        string key = (string)value;
        if (key == GuideGameState.IsElevatorFirstWork)
        {
            for (int i = 0; i < listItem.Count; i++)
            {
                // Only workers already in listItem are shown here; workers still being created get
                // their visibility from the saved flag when LoadWarehouseItem ends.
                listItem[i].gameObject.SetActive(true);
            }
        }
        else if (key == GuideGameState.IsMinerLevelFive)
        {
            btnAdmin.gameObject.SetActive(true);
            picAdminBg.gameObject.SetActive(true);
        }
    }

    protected override void RefeshView()
    {
        base.RefeshView();
        btnUseSkill.gameObject.SetActive(Data.NowWorkAdmin != null);
        // A null argument makes OnNowAdminChange refresh this warehouse as if its own layer-1
        // event had arrived.
        OnNowAdminChange(null);
        StartCoroutine(LoadWarehouseItem(Data.GetNowLevelDataTemp.Data.WorkerCount));
    }

    protected override void OnLevelUp(object value)
    {
        base.OnLevelUp(value);
        // A level-up may raise WorkerCount; only the workers above madeCount are created.
        StartCoroutine(LoadWarehouseItem(Data.GetNowLevelDataTemp.Data.WorkerCount));
    }

    /// <summary>
    /// Creates count minus the workers made so far, also those an earlier call is still adding; a
    /// count at or below that creates none but still reapplies visibility.
    /// </summary>
    IEnumerator LoadWarehouseItem(int count)
    {
        // madeCount rises right after Instantiate and before the first yield, so a second running
        // coroutine counts this worker too. For example, with madeCount 1 and count 3, two workers
        // are made; a later call with 3 makes none.
        while (madeCount < count)
        {
            WarehouseItem workItem = Instantiate(ResourceManager.LoadItem<WarehouseItem>("WarehouseItem"));
            madeCount++;
            workItem.transform.SetParent(groupWarehouse);
            workItem.transform.localScale = Vector3.one;
            // Waits one frame after parenting before placing the worker and calling SetData.
            yield return null;
            // Each worker is shifted 10 units right of the previous one: +0, +10, +20. nowAddPos
            // is never reset, so the shift keeps growing across calls.
            Vector2 startPos = new Vector2(startPint.localPosition.x + nowAddPos, startPint.localPosition.y);
            Vector2 endPos = new Vector2(endPint.localPosition.x + nowAddPos, endPint.localPosition.y);
            nowAddPos += 10;
            workItem.SetData(Data, startPos, endPos);
            // A worker joins listItem only after the frame wait, so loops over listItem can miss
            // workers that are still pending.
            listItem.Add(workItem);
            yield return new WaitForSeconds(0.05f);
            // Auto-work follows whether an admin is present 0.05 seconds after the worker is
            // added.
            workItem.IsAutoWorker = Data.NowWorkAdmin == null ? false : true;
        }
        // Visibility is reapplied to every listed worker. They stay hidden until the
        // elevator-first-work flag is saved, because the flag defaults to false.
        bool isShow = PlayerPrefsTools.GetBool(GuideGameState.IsElevatorFirstWork, false);
        for (int i = 0; i < listItem.Count; i++)
        {
            listItem[i].gameObject.SetActive(isShow);
        }
    }

    protected override void OnBtnUseSkillClick()
    {
        base.OnBtnUseSkillClick();
        // The skill is tried only with an admin. Only when OnUseSkill reports success does the
        // sound play and the admin display refresh.
        if (Data.NowWorkAdmin != null && Data.OnUseSkill())
        {
            PlaySoundManager.Instance.PlayAudio("UseAdminSkill", -1);
            OnNowAdminChange(null);
        }
    }

    private void OnBtnWorkClick()
    {
        bool isPlaySound = false;
        // Looks for any worker that is already working.
        for (int i = 0; i < listItem.Count; i++)
        {
            if (listItem[i].IsWorker)
            {
                isPlaySound = true;
                break;
            }
        }
        // The button sound plays only when no worker was working at the time of the click.
        if (isPlaySound == false)
        {
            PlaySoundManager.Instance.PlayAudio("SettingButton", -1);
        }
        // Passing false runs the IsWorker branch, so the second argument is ignored here. Guide
        // step 4 is closed right away, without waiting for the coroutine.
        StartCoroutine(OnWork(false, false));
        GuideManager.instance.CloseGuide(4);
    }

    /// <summary>
    /// Changes one worker every 0.05 seconds, so with five workers the last one changes after 0.25
    /// seconds. listItem.Count is read on every pass, so workers added while it runs are included.
    /// </summary>
    IEnumerator OnWork(bool isAuto, bool autoValue)
    {
        if (isAuto == true)
        {
            for (int i = 0; i < listItem.Count; i++)
            {
                yield return new WaitForSeconds(0.05f);
                // Auto mode writes autoValue and can turn auto-work off as well as on.
                listItem[i].IsAutoWorker = autoValue;
            }
        }
        else
        {
            for (int i = 0; i < listItem.Count; i++)
            {
                yield return new WaitForSeconds(0.05f);
                // A manual click only switches work on; it never turns IsWorker off.
                listItem[i].IsWorker = true;
            }
        }
    }

    private void OnNowAdminChange(object value)
    {
        ActorType type;
        int layer;
        // A null value means a local refresh and is treated as this warehouse, whose events pass
        // layer 1.
        if (value == null)
        {
            type = ActorType.WarehouseWorker;
            layer = 1;
        }
        else
        {
            // An event value is an object array holding an ActorType followed by an int layer.
            object[] array = (object[])value;
            type = (ActorType)array[0];
            layer = (int)array[1];
        }
        bool isNowAdmin = Data.NowWorkAdmin == null ? false : true;

        // Only changes for the warehouse worker at layer 1 update this panel.
        if (type == ActorType.WarehouseWorker && layer == 1)
        {
            RefreshAdminColor(isNowAdmin);
            // The skill button needs an admin that can use its skill; the timer label shows while
            // the skill is running or in CD.
            btnUseSkill.gameObject.SetActive(isNowAdmin && Data.NowWorkAdmin.IsCanUseSkill);
            lblSkillTime.gameObject.SetActive((isNowAdmin && Data.NowWorkAdmin.IsUseSkill) || (isNowAdmin && Data.NowWorkAdmin.IsCD));
            // The auto-work of all workers is set to match whether an admin is present, one worker
            // at a time.
            StartCoroutine(OnWork(true, isNowAdmin));
        }
    }

    /// <summary>
    /// Each tick picks one of three states: skill running shows the remaining SkillTime and the
    /// effect; CD shows "CD:" plus SkillCD in grey and hides the effect; otherwise the label and
    /// effect are hidden. The skill button is refreshed only when the label's visibility changes.
    /// </summary>
    private void OnGameTimer(object value)
    {
        bool isNowAdmin = Data.NowWorkAdmin == null ? false : true;
        if (isNowAdmin == true && Data.NowWorkAdmin.IsUseSkill)
        {
            if (lblSkillTime.gameObject.activeSelf == false)
            {
                lblSkillTime.gameObject.SetActive(true);
                btnUseSkill.gameObject.SetActive(isNowAdmin && Data.NowWorkAdmin.IsCanUseSkill);
            }
            string hour, minute, second;
            lblSkillTime.text = GameTools.TimeToString(out hour, out minute, out second, Data.NowWorkAdmin.SkillTime);
            lblSkillTime.color = GameTools.HexToColor("FFFFFFFF");

            //开启管理员特效
            if (objAdminEffect.activeSelf == false)
            {
                objAdminEffect.SetActive(true);
            }
        }
        else if (isNowAdmin == true && Data.NowWorkAdmin.IsCD)
        {
            if (lblSkillTime.gameObject.activeSelf == false)
            {
                lblSkillTime.gameObject.SetActive(true);
                btnUseSkill.gameObject.SetActive(isNowAdmin && Data.NowWorkAdmin.IsCanUseSkill);
            }
            string hour, minute, second;
            lblSkillTime.text = "CD:" + GameTools.TimeToString(out hour, out minute, out second, Data.NowWorkAdmin.SkillCD);
            lblSkillTime.color = GameTools.HexToColor("969696FF");

            //关闭管理员特效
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
                btnUseSkill.gameObject.SetActive(isNowAdmin && Data.NowWorkAdmin.IsCanUseSkill);
            }
            if (objAdminEffect.activeSelf == true)
            {
                objAdminEffect.SetActive(false);
            }
        }

        // The boost strip shows only when the player's total multiple is above 1.
        groupStrengthenItem.gameObject.SetActive(Singletons<Playerinfo>.Instance.AllMultiple > 1);
        if (Singletons<Playerinfo>.Instance.AllMultiple > 1)
        {
            lblAllMultiple.text = "x" + Singletons<Playerinfo>.Instance.AllMultiple;
            int shownCount = 0;
            for (int i = 0; i < picStrengthenItemArray.Length; i++)
            {
                // All slots are hidden first, then active cards fill them from the first slot on,
                // in dictionary order, so no gaps are left.
                picStrengthenItemArray[i].gameObject.SetActive(false);
            }
            foreach (var item in Singletons<Playerinfo>.Instance.DicUseStrengthenItem)
            {
                if (item.Value > 0)
                {
                    picStrengthenItemArray[shownCount].gameObject.SetActive(true);
                    picStrengthenItemArray[shownCount].sprite = ResourceManager.LoadTexture(GameConfigs.DicStrengthenItemIcon[item.Key]);
                    shownCount++;
                }
            }
            picGroupStrengthenItemBg.gameObject.SetActive(shownCount > 0);
            if (shownCount >= 0)
            {
                // The background grows 20 units per shown card from a base of 90. For example, two
                // cards give a size of 88 by 130.
                picGroupStrengthenItemBg.rectTransform.sizeDelta = new Vector2(88, 90 + shownCount * 20);
            }
        }
    }

    private void RefreshAdminColor(bool isNowAdmin)
    {
        // The empty-admin background shows only when no admin is assigned and the miner-level-five
        // guide flag is saved.
        picAdminBg.gameObject.SetActive(!isNowAdmin && PlayerPrefsTools.GetBool(GuideGameState.IsMinerLevelFive, false));
        if (isNowAdmin)
        {
            adminSpine.gameObject.SetActive(true);
            picSkillIcon.sprite = ResourceManager.LoadTexture(GameConfigs.DicAdminSkillIcon[Data.NowWorkAdmin.AdministratorsTemp.SkillType]);
            adminSpine.OnChangeSkin(Data.NowWorkAdmin.AdministratorsTemp.Data.SpineSkin);
            if (Data.NowWorkAdmin.IsCD)
            {
                // During CD the admin picture is dimmed to a third of its brightness; with no
                // admin it is shown at half opacity instead.
                picAdmin.color = new Color(1f / 3f, 1f / 3f, 1f / 3f, 1f);
            }
            else
            {
                picAdmin.color = new Color(1f, 1f, 1f, 1f);
            }
        }
        else
        {
            adminSpine.gameObject.SetActive(false);
            picAdmin.color = new Color(1f, 1f, 1f, 0.5f);
        }
    }

    /// <summary>停止工作</summary>
    public void StopWork()
    {
        // Clears both the auto and manual flags, but only on workers already in listItem.
        for (int i = 0; i < listItem.Count; i++)
        {
            listItem[i].IsAutoWorker = false;
            listItem[i].IsWorker = false;
        }
    }

    /// <summary>点击增益卡按钮</summary>
    private void OnBtnStrengthenItemClick()
    {
        PlaySoundManager.PlayButtonSound();
        Singletons<ViewManager>.Instance.OpenView<StrengthenItemView>();
    }
    /// <summary>播放管理员动画</summary>
    public void PlayAdmin()
    {
    }

    IEnumerator YieldPlayAdmin()
    {
        if (Data.NowWorkAdmin != null)
        {
            int index = GameTools.GetRandomForInt(0, 2);
            string aniName = index == 0 ? "01DJ3" : "01DJ3";
            // The leader4 skin uses clips whose names end in b.
            if (adminSpine.GetSkinName == "leader4")
            {
                adminSpine.OnPlay(aniName + "b", 1f);
            }
            else
            {
                adminSpine.OnPlay(aniName, 1f);
            }
            // After one second PlayNormal switches to the 01DJ1 clip and clears yieldPlayAdmin.
            yield return new WaitForSeconds(1f);
            PlayNormal();
        }
    }

    private void PlayNormal()
    {
        if (Data.NowWorkAdmin != null)
        {
            if (adminSpine.GetSkinName == "leader4")
            {
                adminSpine.OnPlay("01DJ1b", 1f);
            }
            else
            {
                adminSpine.OnPlay("01DJ1", 1f);
            }
            adminSpine.SetPlayLoop(false);
        }
        yieldPlayAdmin = null;
    }
}
