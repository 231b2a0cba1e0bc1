/*
 * Central store of fixed game data read by other classes: resource folder prefixes, tip texts,
 * sprite names, and dictionaries mapping skill, admin level, grade and actor enums to icon names,
 * display names and colors. The colors are eight-digit RRGGBBAA hex strings, the form
 * GameTools.HexToColor parses. Tuning values cover worker base ability and speed, mainland unlock
 * multipliers, and per-actor hire costs keyed by an integer starting at 0. Durations are in
 * seconds, so 20 * 60 * 60 is 72000 seconds, twenty hours. Const members are copied into callers
 * at compile time, while the static fields and dictionaries are shared mutable instances that any
 * code can change.
 */
using System.Collections.Generic;

/// <summary>
/// Every member is const or static, so callers read them through the type name without an instance.
/// </summary>
public class GameConfigs
{
    //预制件路径
    public const string ResourcesPath_Effect = "Prefab/Game/Effect/";

    /// <summary>
    /// Each prefix ends in a slash, so a prefab or asset name can be appended directly to form the
    /// full load path.
    /// </summary>
    public const string ResourcesPath_UIView = "Prefab/Game/UI/View/";

    public const string ResourcesPath_UIItem = "Prefab/Game/UI/Item/";

    //资源路径
    public const string ResourcesPath_Music = "Music/";

    public const string ResourcesPath_Texture = "Texture/";

    //提示语
    public static string Tip_LackOfDiamonds = "Not enough supercash";
    /// <summary>
    /// The tips are static fields rather than const, so their text can be replaced at runtime.
    /// </summary>
    public static string Tip_NoMoreViedo = "No more viedo, try later please";
    public static string Tip_NoGold = "Not enough Cash";

    //图标
    public const string GoldIcon = "UI_Icon_Cu02";

    /// <summary>
    /// These are sprite names, not paths. GetImageIcon loads GoldIcon through
    /// ResourceManager.LoadTextureByMainland and DiamondIcon through ResourceManager.LoadTexture.
    /// </summary>
    public const string DiamondIcon = "UI_Icon_Cu01";

    public const string MineIcon = "UI_Icon_ZJM04";

    public const string MainlandIcon = "UI_Map_Icon";

    public const string ScienceCoinIcon = "ScienceCoinIcon";
    /// <summary>
    /// 管理员技能icon
    /// </summary>
    public static Dictionary<SkillType, string> DicAdminSkillIcon = new Dictionary<SkillType, string>
    {
        { SkillType.LevelUpCost , "UI_Icon_Skill03"},
        { SkillType.MoveSpeed , "UI_Icon_Skill01" },
        { SkillType.WorkerAbility , "UI_Icon_Skill05" },
        { SkillType.WorkSpeed , "UI_Icon_Skill04" },
    };
    /// <summary>
    /// 管理员名
    /// </summary>
    public static Dictionary<AdminLevel, string> DicAdminLevelName = new Dictionary<AdminLevel, string>()
    {
        { AdminLevel.Implement,  "Implement"},
        { AdminLevel.Primary,  "Primary" },
        { AdminLevel.Senior,  "Senior" },
    };
    /// <summary>
    /// 管理员Level颜色
    /// </summary>
    public static Dictionary<AdminLevel, string> DicAdminLevelColor = new Dictionary<AdminLevel, string>()
    {
         { AdminLevel.Primary,    "30D7E7FF"},
         { AdminLevel.Senior,     "F7D534FF" },
         { AdminLevel.Implement,  "5CD83BFF"},
    };
    /// <summary>
    /// 强化道具icon
    /// </summary>
    public static Dictionary<int, string> DicStrengthenItemIcon = new Dictionary<int, string>()
    {
        { 2, "UI_Icon_daoju01" },
        { 4, "UI_Icon_daoju02" },
        { 10, "UI_Icon_daoju03" },
        { 50, "UI_Icon_daoju04" }
    };
    /// <summary>
    /// 十连抽卡片icon
    /// </summary>
    public static Dictionary<GradeType, string> DicCardIcon = new Dictionary<GradeType, string>()
    {
        { GradeType.Normal,     "UI_ICON_bx1" },
        { GradeType.Rare,       "UI_ICON_bx2" },
        { GradeType.Epic,       "UI_ICON_bx3" },
        { GradeType.Legend,     "UI_ICON_bx4" },
    };
    /// <summary>
    /// 十连抽卡片名
    /// </summary>
    public static Dictionary<GradeType, string> DicGradeName = new Dictionary<GradeType, string>()
    {
        { GradeType.Normal, "Common" },
        { GradeType.Rare,   "Rare" },
        { GradeType.Epic,   "Epic" },
        { GradeType.Legend, "Legend" },
    };
    /// <summary>
    /// 十连抽卡片名颜色
    /// </summary>
    public static Dictionary<GradeType, string> DicGradeColor = new Dictionary<GradeType, string>()
    {
        { GradeType.Normal, "DEDFDEFF" },
        { GradeType.Rare,   "6BA2FFFF" },
        { GradeType.Epic,   "EF41EFFF" },
        { GradeType.Legend, "FFBA39FF" },
    };
    /// <summary>
    /// 十连抽卡片背景
    /// </summary>
    public static Dictionary<GradeType, string> DicBgImageName = new Dictionary<GradeType, string>()
    {
        { GradeType.Normal, "UI_shoucang_11" },
        { GradeType.Rare,   "UI_shoucang_10" },
        { GradeType.Epic,   "UI_shoucang_09" },
        { GradeType.Legend, "UI_shoucang_08" },
    };

    /// <summary>
    /// 游戏基础曲线系数
    /// </summary>
    public const int MineLayer = 30;
    /// <summary>
    /// Base values for the three worker roles. As const ints they are compiled into every caller,
    /// so changing one means rebuilding those callers.
    /// </summary>
    public const int NormalMineWorkerAbility = 20;//挖矿者的初始能量
    public const int NormalElevtorWorkerAbility = 600;//运输者的初始能量
    public const int NormalWarehouseWorkerAbility = 1000;//搬运工的初始能量
    public const int NormalMineWorkerMoveSpeed = 2;//挖矿者的移动速度
    public const int NormalElevtorWorkerMoveSpeed = 1;//运输者的移动速度
    public const int NormalWarehouseWorkerMoveSpeed = 10;//搬运工的移动速度
    /// <summary>
    /// Unlike the const values around it, WorkTime is a mutable static, so it can change while the
    /// game runs.
    /// </summary>
    public static int WorkTime = 4; //工作时间
    public const float MoveIntervalTime = 0.05f;

    /// <summary>
    /// 解锁矿山CD系数
    /// </summary>
    public static Dictionary<int, float> DicMainlandUnlockSpend = new Dictionary<int, float>()
    {
        { 1, 1f },
        { 2, 1.2f },
        { 3, 1.5f}

    };

    /// <summary>
    /// 建立矿车花费
    /// </summary>
    public static Dictionary<ActorType, Dictionary<int, int>> DicCreateAdminSpend = new Dictionary<ActorType, Dictionary<int, int>>
    {
        { ActorType.MiningArea,          new Dictionary<int, int>()
        {
            { 0, 100 },
            { 1, 200 },
            { 2, 400 },
            { 3, 800 },
            { 4, 3200 },
         }
        },

        { ActorType.ElevatorWorker,       new Dictionary<int, int>()
        {
            { 0, 100 },
            { 1, 500 },
            { 2, 2500 },
            { 3, 12500 },

         }
        },

        { ActorType.WarehouseWorker,          new Dictionary<int, int>()
        {
            { 0, 100 },
            { 1, 500 },
            { 2, 2500 },
            { 3, 12500 },

        }
        },
    };

    //双倍收益领取的最大时间值（20小时）
    public const int MaxDoubleUpTime = 20 * 60 * 60;
    //科技币单价
    public const double ScienceCoinNormalGoldPrice = 8470000000000000;
    /// <summary>
    /// The diamond price is an int, while the gold price above is a double, the type
    /// GameTools.GoldToString takes for display.
    /// </summary>
    public const int ScienceCoinNormalDiamondPrice = 200;
    //增加双倍收益时间为4小时
    public const int NormalAddDoubleIncomeTimeValue = 4 * 60 * 60;
    //双倍收益时间的最大值为20个小时
    public const int NormalMaxDoubleIncomeTime = 20 * 60 * 60;

    /// <summary>
    /// 技能点的名字
    /// </summary>
    public static Dictionary<int, string> DicScienceCoinName = new Dictionary<int, string>()
    {
        { 1, "SkillPoint 1" },
        { 2, "SkillPoint 2" },
        { 3, "SkillPoint 3" },
    };

    /// <summary>
    /// 没有汉化的文本(已经汉化的不用到这)
    /// </summary>
    public static Dictionary<ActorType,string> DicActorName = new Dictionary<ActorType, string>()
    {
        { ActorType.ElevatorWorker,          "Haulier"},
        { ActorType.WarehouseWorker,   "Warehouse" },
        { ActorType.MiningArea,   "Farmer" },
    };
}
