/*
 * Previews and applies a level-up for the elevator worker, the warehouse worker or the miner on
 * one layer of the mining area. OnOpen reads the actor type and layer from its arguments and
 * restores the step last chosen for that type. RefreshSelectLevelUp turns the step into a level
 * count and then calls RefreshInfo, which fills the stat rows, progress bars, diamond reward,
 * title and gold cost. OnLevelUp charges the cost stored by the last RefreshInfo, grants the
 * diamonds of the levels crossed, raises the level and refreshes. The view stays subscribed to
 * "OnGoldChange" from OnOpen to OnClose, so the cost check follows the player's gold.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// 等级提升对话
/// </summary>
public class LevelUpView : ViewBase
{
    /// <summary>
    /// The four step choices: RefreshSelectLevelUp maps One, Ten and Fifty to 1, 10 and 50 levels,
    /// and Max to a count from NumericalFormula.GetMaxLevelUp for the current layer and actor type.
    /// </summary>
    private enum LevelUpType
    {
        One,
        Ten,
        Fifty,
        Max
    }
    /// <summary>
    /// 职业
    /// </summary>
    private Text lblTitle;
    /// <summary>
    /// 卡牌信息
    /// </summary>
    private Image picHeadIcon;
    /// <summary>
    /// Not found by path: InitView takes the Button on the same object as picHeadIcon, so tapping
    /// the card icon opens the role card view.
    /// </summary>
    private Button btnRoleCard;

    private Button btnClose;
    private Slider sdlHeadLevel;
    private Text lblSdlHeadLevelValue;
    private Text lblHeadLevel;
    private Text lblHeadAddValue;

    private Slider sldLevel;
    private Slider sldAddLevel;
    private Text lblAddDiamondValue;
    private Text lblLevelUpPrompt;

    private Button btnLevel_1;
    private Button btnLevel_10;
    private Button btnLevel_50;
    private Button btnLevel_Max;

    private Image picSelect;

    private Button btnLevelUp;

    private Text lblAddLevel;
    private Text lblGoldValue;

    private Transform groupInfo;

    private Image picHead;
    private GameObject groupHead;


    /// <summary>
    /// Row objects are created on demand under groupInfo and kept for reuse; row i always displays
    /// listLevelUpItemData[i].
    /// </summary>
    private List<LevelUpItemValue> listLevelUpItem = new List<LevelUpItemValue>();
    /// <summary>
    /// Grows to the largest row count seen and is never shrunk; existing entries are overwritten on
    /// each refresh rather than replaced.
    /// </summary>
    private List<LevelUpItemValue.LevelUpItemValueData> listLevelUpItemData = new List<LevelUpItemValue.LevelUpItemValueData>();

    //选中的升级类型
    private int selectLeveUp = 1;

    //类型
    private ActorType actorType;

    //楼层
    private int layer = 1;

    //升级花费
    private double levelUpSpend;
    //增加的钻石
    private int addDiamondVlaue;

    //记录的选中升级
    private Dictionary<ActorType, LevelUpType> dicSelectLevelUpType = new Dictionary<ActorType, LevelUpType>()
    {
        { ActorType.ElevatorWorker,LevelUpType.One},
        { ActorType.MiningArea,LevelUpType.One},
        { ActorType.WarehouseWorker,LevelUpType.One}
    };

    /// <summary>
    /// Every widget is resolved by a path under this transform, so these strings must match the
    /// prefab hierarchy exactly as written, or the lookup fails.
    /// </summary>
    protected override void InitView()
    {
        lblTitle = GameTools.FindComponent<Text>(transform, "GroupBackGround/lblTitle");
        picHeadIcon = GameTools.FindComponent<Image>(transform, "GroupBackGround/GroupTop/GroupHead/picIconBg/picIcon");
        btnRoleCard = picHeadIcon.GetComponent<Button>();
        btnClose = GameTools.FindComponent<Button>(transform, "picMask");
        lblSdlHeadLevelValue = GameTools.FindComponent<Text>(transform, "GroupBackGround/GroupTop/GroupHead/sdlLevel/lblSliderValue");
        sdlHeadLevel = GameTools.FindComponent<Slider>(transform, "GroupBackGround/GroupTop/GroupHead/sdlLevel");
        lblHeadLevel = GameTools.FindComponent<Text>(transform, "GroupBackGround/GroupTop/GroupHead/picLevelBg/lblLevel");
        lblHeadAddValue = GameTools.FindComponent<Text>(transform, "GroupBackGround/GroupTop/GroupHead/picAdd/lblAddValue");
        sldLevel = GameTools.FindComponent<Slider>(transform, "GroupBackGround/GroupTop/GroupLevel/sldLevel");
        sldAddLevel = GameTools.FindComponent<Slider>(transform, "GroupBackGround/GroupTop/GroupLevel/sldAddLevel");
        lblAddDiamondValue = GameTools.FindComponent<Text>(transform, "GroupBackGround/GroupTop/GroupLevel/sldLevel/GroupDiamond/picDiamond/lblDiamondValue");
        lblLevelUpPrompt = GameTools.FindComponent<Text>(transform, "GroupBackGround/GroupTop/GroupLevel/lblPrompt");
        btnLevel_1 = GameTools.FindComponent<Button>(transform, "GroupBackGround/GroupBottom/GorupLevel/lblLevel_1");
        btnLevel_10 = GameTools.FindComponent<Button>(transform, "GroupBackGround/GroupBottom/GorupLevel/lblLevel_10");
        btnLevel_50 = GameTools.FindComponent<Button>(transform, "GroupBackGround/GroupBottom/GorupLevel/lblLevel_50");
        btnLevel_Max = GameTools.FindComponent<Button>(transform, "GroupBackGround/GroupBottom/GorupLevel/lblLevel_Max");
        picSelect = GameTools.FindComponent<Image>(transform, "GroupBackGround/GroupBottom/GorupLevel/picSelect");
        btnLevelUp = GameTools.FindComponent<Button>(transform, "GroupBackGround/GroupBottom/GroupLevelUp/btnLevel");
        lblAddLevel = GameTools.FindComponent<Text>(transform, "GroupBackGround/GroupBottom/GroupLevelUp/btnLevel/picBg/lblLevelValue");
        lblGoldValue = GameTools.FindComponent<Text>(transform, "GroupBackGround/GroupBottom/GroupLevelUp/LevelGold/lblGoldValue");
        groupInfo = transform.Find("GroupBackGround/GroupInfo");
        picHead = GameTools.FindComponent<Image>(transform, "GroupBackGround/GroupTop/picHead");
        groupHead = transform.Find("GroupBackGround/GroupTop/GroupHead").gameObject;
    }

    /// <summary>
    /// Each step button passes its own fixed LevelUpType, so all four share OnBtnSelectLevelClick.
    /// </summary>
    protected override void RegisterEvent()
    {
        btnClose.onClick.AddListener(OnBtnCloseClick);

        btnLevel_1.onClick.AddListener(() =>
        {
            OnBtnSelectLevelClick(LevelUpType.One);
        });
        btnLevel_10.onClick.AddListener(() =>
        {
            OnBtnSelectLevelClick(LevelUpType.Ten);
        });
        btnLevel_50.onClick.AddListener(() =>
        {
            OnBtnSelectLevelClick(LevelUpType.Fifty);
        });
        btnLevel_Max.onClick.AddListener(() =>
        {
            OnBtnSelectLevelClick(LevelUpType.Max);
        });
        btnLevelUp.onClick.AddListener(OnBtnLevelUpClick);
        btnRoleCard.onClick.AddListener(OnBtnRoleCardClick);
    }

    /// <summary>
    /// RemoveAllListeners is used because the step listeners are lambdas that are not stored and so
    /// cannot be removed one by one.
    /// </summary>
    protected override void CancelEvent()
    {
        btnClose.onClick.RemoveAllListeners();
        btnLevel_1.onClick.RemoveAllListeners();
        btnLevel_10.onClick.RemoveAllListeners();
        btnLevel_50.onClick.RemoveAllListeners();
        btnLevel_Max.onClick.RemoveAllListeners();
        btnLevelUp.onClick.RemoveAllListeners();
        btnRoleCard.onClick.RemoveAllListeners();
    }

    /// <summary>
    /// value[0] must be an ActorType and value[1] an int layer, or the casts throw; the type must
    /// also be one of the three keys of dicSelectLevelUpType, or the lookup below throws
    /// KeyNotFoundException. The step choice remembered in that dictionary lasts as long as this
    /// view object.
    /// </summary>
    public override void OnOpen(params object[] value)
    {
        base.OnOpen(value);
        EventDispatcher.Instance.AddListenerTrigger("OnGoldChange", OnGoldChange);
        actorType = (ActorType)value[0];
        layer = (int)value[1];
        RefreshSelectLevelUp(dicSelectLevelUpType[actorType]);
        RefreshRoleCard();
    }

    /// <summary>
    /// Re-runs the stored step rather than only RefreshInfo, so a Max step is recomputed and the
    /// level-up button's interactable state follows the new gold amount.
    /// </summary>
    private void OnGoldChange(object value)
    {
        RefreshSelectLevelUp(dicSelectLevelUpType[actorType]);
    }

    /// <summary>
    /// With fewer than three selected cards only the plain actor icon is shown. With three or more,
    /// the card for this actor type is looked up, so the dictionary must hold that key, and its
    /// icon, level, multiplier and progress are shown. Example: NowNum 3 and MaxNum 10 give "3/10"
    /// and a slider value of 0.3; the float cast keeps the division from truncating to 0.
    /// </summary>
    private void RefreshRoleCard()
    {
        picHead.gameObject.SetActive(Singletons<Playerinfo>.Instance.DicNowSelectCard.Count < 3);
        groupHead.gameObject.SetActive(Singletons<Playerinfo>.Instance.DicNowSelectCard.Count >= 3);
        if (Singletons<Playerinfo>.Instance.DicNowSelectCard.Count >= 3)
        {
            RoleCard card = Singletons<Playerinfo>.Instance.DicNowSelectCard[actorType];
            picHeadIcon.sprite = ResourceManager.LoadTexture(card.DataTemp.Data.Icon);
            lblSdlHeadLevelValue.text = card.NowNum + "/" + card.MaxNum;
            sdlHeadLevel.value = (float)card.NowNum / card.MaxNum;
            lblHeadLevel.text = "Level " + card.Level;
            lblHeadAddValue.text = "x" + card.LevelDataTemp.Data.AdditionValue;
        }
        else
        {
            picHead.sprite = GameTools.GetActorIconSprite(actorType);
        }
    }

    /// <summary>
    /// 刷新显示
    /// </summary>
    private void RefreshInfo()
    {
        // Rows per type: four for the elevator worker, five for the mining area and the warehouse
        // worker; any other type gets no rows.
        int itemcount = 0;
        switch (actorType)
        {
            case ActorType.ElevatorWorker:
                itemcount = 4;
                break;
            case ActorType.MiningArea:
                itemcount = 5;
                break;
            case ActorType.WarehouseWorker:
                itemcount = 5;
                break;
        }
        //补充下方增加的ITEM的数据
        for (int i = 0; i < itemcount; i++)
        {
            LevelUpItemValue.LevelUpItemValueData itemData;
            // Pads the data list up to itemcount entries so the fixed indices used below exist;
            // entries already present are kept and overwritten later.
            if (i >= listLevelUpItemData.Count)
            {
                itemData = new LevelUpItemValue.LevelUpItemValueData();
                listLevelUpItemData.Add(itemData);
            }
            else
            {
                itemData = listLevelUpItemData[i];
            }
        }
        //刷新ITEM显示
        int level = 1;
        // level is the current level and addLevel the preview level, current plus selectLeveUp,
        // capped at the table maximum.
        int addLevel = 1;
        switch (actorType)
        {
            case ActorType.ElevatorWorker:
                level = GameTools.GetNowActor<ElevatorWorker>(actorType).Level;
                addLevel = level + selectLeveUp;
                ElevatorWorker elevatorWorker = GameTools.GetNowActor<ElevatorWorker>(actorType);
                // The cap keeps the preview reachable: level 45 with a step of 10 and MaxLevel 50
                // gives addLevel 50, so rows, bars and cost all show level 50.
                if (addLevel > elevatorWorker.DataTemp.MaxLevel)
                {
                    addLevel = elevatorWorker.DataTemp.MaxLevel;
                }
                // Each row pairs a current value with addValue at the preview level. Rows computed
                // through NumericalFormula are formatted with GoldToString and set goldIconName
                // "1"; speed and count rows set "0".
                listLevelUpItemData[0].iconName = "UI_Icon_Skill08";
                listLevelUpItemData[0].name = "Total Transportation";
                listLevelUpItemData[0].value = GameTools.GoldToString(NumericalFormula.GetAllWorkerAbility(actorType, layer, level)) + "/s";
                listLevelUpItemData[0].goldIconName = "1";
                listLevelUpItemData[0].addValue = GameTools.GoldToString(NumericalFormula.GetAllWorkerAbility(actorType, layer, addLevel)) + "/s";
                listLevelUpItemData[1].iconName = "UI_Icon_Skill07";
                listLevelUpItemData[1].name = "Load";
                listLevelUpItemData[1].value = GameTools.GoldToString(NumericalFormula.GetWorkerAbility(actorType, layer, level));
                listLevelUpItemData[1].goldIconName = "1";
                listLevelUpItemData[1].addValue = GameTools.GoldToString(NumericalFormula.GetWorkerAbility(actorType, layer, addLevel));
                //电梯移动速度（秒每层）
                listLevelUpItemData[2].iconName = "UI_Icon_Skill12";
                listLevelUpItemData[2].name = "Movement Speed";
                // Speeds come from the level data together with the actor's NowWorkAdmin,
                // formatted to one decimal, so a speed of 3 shows as "3.0".
                listLevelUpItemData[2].value = elevatorWorker.GetNowLevelDataTemp.GetMoveSpeed(elevatorWorker.NowWorkAdmin).ToString("0.0");
                listLevelUpItemData[2].goldIconName = "0";
                listLevelUpItemData[2].addValue = elevatorWorker.GetDataTempByLevel(addLevel).GetMoveSpeed(elevatorWorker.NowWorkAdmin).ToString("0.0");
                //装载速度（每秒 ）
                listLevelUpItemData[3].iconName = "UI_Icon_Skill15";
                listLevelUpItemData[3].name = "Loading Speed";
                listLevelUpItemData[3].value = GameTools.GoldToString(NumericalFormula.GetWorkSpeed(actorType, layer, level)) + "/s";
                listLevelUpItemData[3].goldIconName = "1";
                listLevelUpItemData[3].addValue = GameTools.GoldToString(NumericalFormula.GetWorkSpeed(actorType, layer, addLevel)) + "/s";
                break;
            case ActorType.MiningArea:
                // For the mining area the level belongs to the miner on this layer, not to the
                // area; the other two types use the actor's own Level.
                MiningArea miningArea = GameTools.GetNowActor<MiningArea>(actorType);
                level = miningArea.GetMinerByLayer(layer).Level;
                addLevel = level + selectLeveUp;
                Miner miner = GameTools.GetNowActor<MiningArea>(actorType).GetMinerByLayer(layer);
                if (addLevel > miner.DataTemp.MaxLevel)
                {
                    addLevel = miner.DataTemp.MaxLevel;
                }
                //总采集
                listLevelUpItemData[0].iconName = "UI_Icon_Skill08";
                listLevelUpItemData[0].name = "Total Collection";
                listLevelUpItemData[0].value = GameTools.GoldToString(NumericalFormula.GetAllWorkerAbility(actorType, layer, level)) + "/s";
                listLevelUpItemData[0].goldIconName = "1";
                listLevelUpItemData[0].addValue = GameTools.GoldToString(NumericalFormula.GetAllWorkerAbility(actorType, layer, addLevel)) + "/s";
                //矿工数量
                listLevelUpItemData[1].iconName = "UI_Icon_Skill11";
                listLevelUpItemData[1].name = "Farmers";
                // Worker counts are read straight from the level table for the current and preview
                // levels, not through NumericalFormula.
                listLevelUpItemData[1].value = miner.GetNowLevelDataTemp.Data.WorkerCount.ToString();
                listLevelUpItemData[1].goldIconName = "0";
                listLevelUpItemData[1].addValue = miner.GetDataTempByLevel(addLevel).Data.WorkerCount.ToString();
                listLevelUpItemData[2].iconName = "UI_Icon_Skill14";
                listLevelUpItemData[2].name = "Walking Speed";
                listLevelUpItemData[2].value = miner.GetNowLevelDataTemp.GetMoveSpeed(miner.NowWorkAdmin).ToString("0.0");
                listLevelUpItemData[2].goldIconName = "0";
                listLevelUpItemData[2].addValue = miner.GetDataTempByLevel(addLevel).GetMoveSpeed(miner.NowWorkAdmin).ToString("0.0");
                listLevelUpItemData[3].iconName = "UI_Icon_Skill15";
                listLevelUpItemData[3].name = "Collection Speed";
                listLevelUpItemData[3].value = GameTools.GoldToString(NumericalFormula.GetWorkSpeed(actorType, layer, level)) + "/s";
                listLevelUpItemData[3].goldIconName = "1";
                listLevelUpItemData[3].addValue = GameTools.GoldToString(NumericalFormula.GetWorkSpeed(actorType, layer, addLevel)) + "/s";
                listLevelUpItemData[4].iconName = "UI_Icon_Skill16";
                listLevelUpItemData[4].name = "Worker Capacity";
                listLevelUpItemData[4].value = GameTools.GoldToString(NumericalFormula.GetWorkerAbility(actorType, layer, level));
                listLevelUpItemData[4].goldIconName = "1";
                listLevelUpItemData[4].addValue = GameTools.GoldToString(NumericalFormula.GetWorkerAbility(actorType, layer, addLevel));
                break;
            case ActorType.WarehouseWorker:
                // The warehouse worker uses the same cap rule as the elevator: preview level is
                // current level plus the step, at most DataTemp.MaxLevel.
                WarehouseWorker warehouseWorker = GameTools.GetNowActor<WarehouseWorker>(actorType);
                level = warehouseWorker.Level;
                addLevel = level + selectLeveUp;
                if (addLevel > warehouseWorker.DataTemp.MaxLevel)
                {
                    addLevel = warehouseWorker.DataTemp.MaxLevel;
                }
                listLevelUpItemData[0].iconName = "UI_Icon_Skill08";
                listLevelUpItemData[0].name = "Total Transportation";
                listLevelUpItemData[0].value = GameTools.GoldToString(NumericalFormula.GetAllWorkerAbility(actorType, layer, level)) + "/s";
                listLevelUpItemData[0].goldIconName = "1";
                listLevelUpItemData[0].addValue = GameTools.GoldToString(NumericalFormula.GetAllWorkerAbility(actorType, layer, addLevel)) + "/s";
                //搬运员数量
                listLevelUpItemData[1].iconName = "UI_Icon_Skill11";
                listLevelUpItemData[1].name = "Transporters";
                listLevelUpItemData[1].value = warehouseWorker.GetNowLevelDataTemp.Data.WorkerCount.ToString();
                listLevelUpItemData[1].goldIconName = "0";
                listLevelUpItemData[1].addValue = warehouseWorker.GetDataTempByLevel(addLevel).Data.WorkerCount.ToString();
                //搬运员搬运量
                listLevelUpItemData[2].iconName = "UI_Icon_Skill13";
                listLevelUpItemData[2].name = "Load per Transporters";
                listLevelUpItemData[2].value = GameTools.GoldToString(NumericalFormula.GetWorkerAbility(actorType, layer, level));
                listLevelUpItemData[2].goldIconName = "1";
                listLevelUpItemData[2].addValue = GameTools.GoldToString(NumericalFormula.GetWorkerAbility(actorType, layer, addLevel));
                listLevelUpItemData[3].iconName = "UI_Icon_Skill15";
                listLevelUpItemData[3].name = "Loading Speed";
                listLevelUpItemData[3].value = GameTools.GoldToString(NumericalFormula.GetWorkSpeed(actorType, layer, level)) + "/s";
                listLevelUpItemData[3].goldIconName = "1";
                listLevelUpItemData[3].addValue = GameTools.GoldToString(NumericalFormula.GetWorkSpeed(actorType, layer, addLevel)) + "/s";
                listLevelUpItemData[4].iconName = "UI_Icon_Skill14";
                //搬运员移动速度
                listLevelUpItemData[4].name = "Walking Speed";
                listLevelUpItemData[4].value = warehouseWorker.GetNowLevelDataTemp.GetMoveSpeed(warehouseWorker.NowWorkAdmin).ToString("0.0");
                listLevelUpItemData[4].goldIconName = "0";
                listLevelUpItemData[4].addValue = warehouseWorker.GetDataTempByLevel(addLevel).GetMoveSpeed(warehouseWorker.NowWorkAdmin).ToString("0.0");
                break;
        }
        //先隐藏所有的ITEM//
        for (int i = 0; i < listLevelUpItem.Count; ++i)
        {
            // Hides every existing row first, so rows left over from a type with more rows stay
            // hidden: after five warehouse rows, an elevator refresh reactivates only four.
            listLevelUpItem[i].gameObject.SetActive(false);
        }
        //补充当前数值需要的ITEM数
        for (int i = 0; i < itemcount; ++i)
        {
            // Missing rows are instantiated from the LevelUpItemValue prefab; existing ones are
            // reactivated and refilled with the same data slot.
            if (i >= listLevelUpItem.Count)
            {
                LevelUpItemValue item = Instantiate(ResourceManager.LoadItem<LevelUpItemValue>("LevelUpItemValue"));
                item.transform.parent = groupInfo;
                // Setting transform.parent keeps the world transform, so scale and local position
                // are reset afterwards for the row to sit in the group's layout space.
                item.transform.localScale = Vector3.one;
                item.transform.localPosition = Vector3.zero;
                item.RefreshItem(listLevelUpItemData[i]);
                listLevelUpItem.Add(item);
            }
            else
            {
                listLevelUpItem[i].gameObject.SetActive(true);
                listLevelUpItem[i].RefreshItem(listLevelUpItemData[i]);
            }
        }
        //刷新进度条和数值//
        //等级进度
        KeyValuePair<int, int[]> bracket;
        //当前等级的数值
        float sliderValue = 0;
        //升级之后的数值
        float addsliderValue = 0;
        // Returns the fill of the current level within its bracket and outputs the bracket;
        // bracket.Value[1] is read as the next boost level and bracket.Key later indexes the
        // diamond reward table.
        sliderValue = NumericalFormula.GetLevelProgress(level, out bracket, layer, actorType);
        // Read before the preview call below overwrites bracket, so the prompt always names the
        // boost after the current level.
        int nextBoostLevel = bracket.Value[1];
        lblLevelUpPrompt.text = "Next boost at level " + nextBoostLevel + ".";
        // When the preview level reaches or passes the next boost, the added bar is shown full.
        // The call below is still needed only for its out value: bracket becomes the preview
        // level's bracket.
        if (addLevel >= nextBoostLevel)
        {
            addsliderValue = 1;
            NumericalFormula.GetLevelProgress(addLevel, out bracket, layer, actorType);
        }
        else
        {
            addsliderValue = NumericalFormula.GetLevelProgress(addLevel, out bracket, layer, actorType);
        }
        // Example: level 12, next boost 25 and a step of 10 give addLevel 22, so the added bar
        // shows the progress of level 22; a step of 50 gives 62, which reaches the boost, so the
        // added bar is full.
        sldAddLevel.value = addsliderValue;
        sldLevel.value = sliderValue;
        //获取增加的钻石的数值
        addDiamondVlaue = NumericalFormula.GetLevelUpAddDiamond(level, addLevel, layer, actorType);
        //如果为0则需要取表内的数值
        if (addDiamondVlaue == 0)
        {
            // When GetLevelUpAddDiamond yields 0, the reward is read from the actor's
            // DicRewardDiamondValue using bracket.Key, which at this point is the preview level's
            // bracket; a key missing from that table throws.
            switch (actorType)
            {
                case ActorType.ElevatorWorker:
                    ElevatorWorkerDataModule dataElevatorWorkerDataModule = GameTools.GetNowActor<ElevatorWorker>(ActorType.ElevatorWorker).DataTemp;
                    addDiamondVlaue = dataElevatorWorkerDataModule.DicRewardDiamondValue[bracket.Key];
                    break;
                case ActorType.MiningArea:
                    // The mining area reads the reward table of this layer's miner, matching the
                    // level used above.
                    MineWorkerDataModule mineWorkerDataModule = GameTools.GetNowActor<MiningArea>(ActorType.MiningArea).GetMinerByLayer(layer).DataTemp;
                    addDiamondVlaue = mineWorkerDataModule.DicRewardDiamondValue[bracket.Key];
                    break;
                case ActorType.WarehouseWorker:
                    WarehouseWorkerDataModule warehouseWorkerDataModule = GameTools.GetNowActor<WarehouseWorker>(ActorType.WarehouseWorker).DataTemp;
                    addDiamondVlaue = warehouseWorkerDataModule.DicRewardDiamondValue[bracket.Key];
                    break;
            }
        }
        // Titles join the text and numbers with no separator, so elevator level 7 shows "Haulier
        // Level7" and layer 2 at level 7 shows "Farmer Shaft2 Level7".
        switch (actorType)
        {
            case ActorType.ElevatorWorker:
                lblTitle.text = ("Haulier Level") + level;
                break;
            case ActorType.MiningArea:
                lblTitle.text = "Farmer Shaft" + layer + " Level" + level;
                break;
            case ActorType.WarehouseWorker:
                lblTitle.text = "Warehouse Level" + level;
                break;
        }
        lblAddLevel.text = "Level Up x" + selectLeveUp;
        lblAddDiamondValue.text = addDiamondVlaue + "";
        // The cost is computed from the layer and the preview level, not the current one, and is
        // kept in levelUpSpend, which OnLevelUp checks and charges.
        levelUpSpend = NumericalFormula.GetLevelUpSpend(layer, addLevel, actorType);
        lblGoldValue.text = GameTools.GoldToString(levelUpSpend);
        // Disabled when gold is short; OnLevelUp repeats the check, since it is public and can be
        // called without the button.
        btnLevelUp.interactable = Singletons<Playerinfo>.Instance.Gold >= levelUpSpend;
        sldLevel.value = sliderValue;
    }

    /// <summary>
    /// 刷新升级按钮
    /// </summary>
    private void RefreshSelectLevelUp(LevelUpType type)
    {
        // selectLeveUp is the number of levels one press adds. For Max it is recomputed on every
        // call, which is why gold changes go through this method. picSelect and the four buttons
        // share the GorupLevel parent, so copying a button's local position puts the marker on it.
        switch (type)
        {
            case LevelUpType.One:
                selectLeveUp = 1;
                SetSelectPos(btnLevel_1.transform.localPosition);
                break;
            case LevelUpType.Ten:
                selectLeveUp = 10;
                SetSelectPos(btnLevel_10.transform.localPosition);
                break;
            case LevelUpType.Fifty:
                selectLeveUp = 50;
                SetSelectPos(btnLevel_50.transform.localPosition);
                break;
            case LevelUpType.Max:
                selectLeveUp = NumericalFormula.GetMaxLevelUp(layer, actorType);
                SetSelectPos(btnLevel_Max.transform.localPosition);
                break;
        }
        RefreshInfo();
    }

    /// <summary>
    /// 选择图标位置设置
    /// </summary>
    /// <param name="pos"></param>
    private void SetSelectPos(Vector3 pos)
    {
        picSelect.transform.localPosition = pos;
    }

    /// <summary>
    /// 选择按钮点击
    /// </summary>
    private void OnBtnSelectLevelClick(LevelUpType type)
    {
        // Tapping the step already selected does nothing, with no sound or refresh; otherwise the
        // choice is stored for this actor type and restored on the next OnOpen.
        if (dicSelectLevelUpType[actorType] == type)
        {
            return;
        }
        PlaySoundManager.PlayButtonSound();
        dicSelectLevelUpType[actorType] = type;
        RefreshSelectLevelUp(type);
    }

    /// <summary>
    /// 提升按钮点击
    /// </summary>
    private void OnBtnLevelUpClick()
    {
        PlaySoundManager.PlayButtonSound();
        OnLevelUp();
    }

    /// <summary>
    /// 升级按钮点击
    /// </summary>
    public void OnLevelUp()
    {
        // Uses the cost stored by the last RefreshInfo, so RefreshInfo must have run for the
        // current step and actor before this is called.
        if (Singletons<Playerinfo>.Instance.Gold < levelUpSpend)
        {
            return;
        }
        // checkLevel is the capped target level; diamonds are summed from the level tables of each
        // level crossed. Example: level 8, step 3, MaxLevel 50 adds the Diamond values of levels
        // 9, 10 and 11.
        int checkLevel = 0;
        switch (actorType)
        {
            case ActorType.ElevatorWorker:
                ElevatorWorker elevatorWorker = GameTools.GetNowActor<ElevatorWorker>(actorType);
                int checklevelElevatorWork = elevatorWorker.Level;
                int diamondValueElevatorWork = 0;
                checkLevel = checklevelElevatorWork + selectLeveUp;
                if (checkLevel > elevatorWorker.DataTemp.MaxLevel)
                {
                    checkLevel = elevatorWorker.DataTemp.MaxLevel;
                }
                for (int i = checklevelElevatorWork + 1; i <= checkLevel; ++i)
                {
                    diamondValueElevatorWork += elevatorWorker.GetDataTempByLevel(i).Data.Diamond;
                }
                if (diamondValueElevatorWork > 0)
                {
                    Singletons<Playerinfo>.Instance.Diamond += diamondValueElevatorWork;
                    // The diamond animation view opens only when the levels crossed give a
                    // positive total.
                    Singletons<ViewManager>.Instance.OpenView<MoneyAnimationView>(CurrencyType.Diamond);
                }
                elevatorWorker.Level += selectLeveUp;
                PlaySoundManager.Instance.PlayAudio("ElevatorLevelUp", -1);//电梯升级音效
                break;
            case ActorType.WarehouseWorker:
                WarehouseWorker worker = GameTools.GetNowActor<WarehouseWorker>(actorType);
                int checklevelWork = worker.Level;
                int diamondValueWare = 0;
                checkLevel = checklevelWork + selectLeveUp;
                if (checkLevel > worker.DataTemp.MaxLevel)
                {
                    checkLevel = worker.DataTemp.MaxLevel;
                }
                for (int i = checklevelWork + 1; i <= checkLevel; ++i)
                {
                    diamondValueWare += worker.GetDataTempByLevel(i).Data.Diamond;
                }
                if (diamondValueWare > 0)
                {
                    Singletons<Playerinfo>.Instance.Diamond += diamondValueWare;
                    Singletons<ViewManager>.Instance.OpenView<MoneyAnimationView>(CurrencyType.Diamond);
                }
                worker.Level += selectLeveUp;
                PlaySoundManager.Instance.PlayAudio("WarehouseLevelUp", -1);//锻造厂升级音效
                break;
            case ActorType.MiningArea:
                MiningArea miningArea = GameTools.GetNowActor<MiningArea>(actorType);
                int checklevelMining = miningArea.GetMinerByLayer(layer).Level;
                int diamondValueMine = 0;
                checkLevel = checklevelMining + selectLeveUp;
                // Every step here looks up the miner on this layer again, so the level, cap and
                // rewards all refer to the same layer's miner.
                if (checkLevel > miningArea.GetMinerByLayer(layer).DataTemp.MaxLevel)
                {
                    checkLevel = miningArea.GetMinerByLayer(layer).DataTemp.MaxLevel;
                }
                for (int i = checklevelMining + 1; i <= checkLevel; ++i)
                {
                    diamondValueMine += miningArea.GetMinerByLayer(layer).GetDataTempByLevel(i).Data.Diamond;
                }
                if (diamondValueMine > 0)
                {
                    Singletons<Playerinfo>.Instance.Diamond += diamondValueMine;
                    Singletons<ViewManager>.Instance.OpenView<MoneyAnimationView>(CurrencyType.Diamond);
                }
                miningArea.GetMinerByLayer(layer).Level += selectLeveUp;
                PlaySoundManager.Instance.PlayAudio("FarmerLevelUp", -1);//采集矿工升级音效
                break;
        }
        // Gold is deducted after the level change, and the refresh that follows recomputes the
        // cost and the button state for the new level.
        Singletons<Playerinfo>.Instance.Gold -= levelUpSpend;
        RefreshInfo();
        GuideManager.instance.CloseGuide(5);
    }

    /// <summary>
    /// 角色卡牌按钮点击
    /// </summary>
    private void OnBtnRoleCardClick()
    {
        // Opens the role card view for the same actor type, then closes this view, whose OnClose
        // removes the gold listener.
        PlaySoundManager.PlayButtonSound();
        Singletons<ViewManager>.Instance.OpenView<RoleCardView>(actorType);
        Singletons<ViewManager>.Instance.CloseView<LevelUpView>();
    }

    /// <summary>
    /// Removes the listener added in OnOpen so a closed view no longer refreshes on gold changes.
    /// </summary>
    public override void OnClose()
    {
        base.OnClose();
        EventDispatcher.Instance.RemoveListenerTrigger("OnGoldChange", OnGoldChange);
    }
}
