/*
 * Key names and typed wrappers around Unity's PlayerPrefs. Constant keys are shared by all saves.
 * The property and method keys embed the current mainland, and often the current mine, from
 * GameTools, so a current mainland and mine must exist when they are built. The SetData overloads
 * and Get methods pair by type: bools are stored as 1 or 0, doubles as invariant-culture strings,
 * and a bool write also raises an event naming its key.
 */
using System.Globalization;
using UnityEngine;

/// <summary>
/// PlayerPerfes储存工具
/// </summary>
public static  class  PlayerPrefsTools
{
    //储存键

    /// <summary>
    /// 储存游戏启动次数
    /// </summary>
    public const string GameStartCount = "GameStartCount";


    //选项部分储存
    /// <summary>
    /// 音效开关
    /// </summary>
    public const string Option_Sound = "Option_Sound_";
    /// <summary>
    /// 音乐开关
    /// </summary>
    public const string Option_Music = "Option_Music_";

    /// <summary>
    /// 音量大小
    /// </summary>
    public const string Option_Volume = "Option_Volume";

    //核心数据储存
    /// <summary>
    /// 辅助数据退出时间
    /// </summary>
    public const string Application_Quit_Time = "Application_Quit_Time_";

    /// <summary>
    /// 储存等级提示所花总金额
    /// </summary>
    public const string DicLevelUpSpendPool = "DicLevelUpSpendPool_";
    /// <summary>
    /// 储存等级提示所加成的挖矿量
    /// </summary>
    public const string DicWorkerAbilityPool = "DicWorkerAbilityPool_";


    /// <summary>
    /// 科研币数据存储
    /// </summary>
    public const string ListScienceCoinData = "ListScienceCoinData";

    /// <summary>
    /// 存储科研币属性
    /// </summary>
    public const string ScienceCoinAttribute = "ScienceCoinAttribute";

    /// <summary>
    /// 每日登录奖励存储
    /// </summary>
    public const string DailyRewardDataKey = "DailyRewardDataKey_";

    //储存每日奖励领取状态
    public const string ListDailyRewardDay = "ListDailyRewardDay_";

    //储存连续登录天数
    public const string LoginDay = "LoginDay_";

    /// <summary>
    /// 存储大陆全部信息
    /// </summary>
    public const string MainlandData = "MainlandData_";

    //储存矿区全部数据
    public const string MineData = "MineData_";


    /// <summary>
    /// 限时礼包数据存储
    /// </summary>
    public const string LimitedTimeGiftTime = "LimitedTimeGiftTime";

    //储存道具商店购买是否触发第一次
    public const string IsBuyStrengthenItemGift = "IsBuyStrengthenItemGift";

    //储存钻石商店购买是否触发第一次
    public const string IsBuyDiamondGift = "IsBuyDiamondGift";

    //储存购买限时礼包是否触发第一次
    public const string IsBuyLimitedTimeGiftTime = "IsBuyLimitedTimeGiftTime";

    //储存钻石可免费开始次数
    public const string DiamondGiftDay = "DiamondGiftDay";

    //储存每日钻石次数
    public const string ToDayDiamondGiftDay = "ToDayDiamondGiftDay";


    //储存金币数量
    public static string PlayerInfo_Gold
    {
        // Current mainland 2 gives "PlayerInfo_Gold_2_", the same key that
        // PlayerInfo_GoldByMain(2) builds.
        get { return "PlayerInfo_Gold_" + GameTools.GetNowMainland.Data.ID + "_"; }
    }

    //储存钻石数量
    public const string PlayerInfo_Diamond = "PlayerInfo_Diamond_";


    //储存道具
    public const string PlayerInfo_BoxItem = "PlayerInfo_BoxItem_";

    //储存强化道具
    public const string PlayerInfo_StrengthenItem = "PlayerInfo_StrengthenItem_";

    //储存正在使用的强化道具
    public const string PlayerInfo_UseStrengthenItem = "PlayerInfo_UseStrengthenItem_";

    //储存宠物卡片存储
    public const string PlayerInfo_ListRoleCard = "PlayerInfo_ListRoleCard_";


    //储存宠物卡片解锁触发情况 可解锁，不可解锁，已解锁
    public const string OnRoleCardUnlock = "OnRoleCardUnlock_";

    //储存科研币开启情况
    public const string OnScienceCoinUnlock = "OnScienceCoinUnlock";


    /// <summary>
    /// 储存矿区基础金额
    /// </summary>
    public static string PlayerInfo_GoldByMine(int mineID)
    {
        // Uses the current mainland with the given mine, e.g. mainland 2 and mine 5 give
        // "PlayerInfo_Gold_2_5_".
        return "PlayerInfo_Gold_" + GameTools.GetNowMainland.Data.ID + "_" + mineID + "_";
    }
    /// <summary>
    /// 储存大陆基础金额
    /// </summary>
    public static string PlayerInfo_GoldByMain(int mainlandID)
    {
        return "PlayerInfo_Gold_" + mainlandID + "_";
    }


    //储存当前已重开次数
    public static string PlayerInfo_ResetGameCount
    {
        // Keyed by the current mainland and mine, e.g. "PlayerInfo_ResetGameCount_2_5_".
        // PlayerInfo__ResetGameCountByMine builds the same key for a mine in the current mainland.
        get { return "PlayerInfo_ResetGameCount_" + GameTools.GetNowMainland.Data.ID + "_" + GameTools.GetNowMine.Data.ID + "_"; }
    }

    public static string PlayerInfo__ResetGameCountByMine(int mineID)
    {
        // The mine's own mainland, so a mine reset from another mainland keeps its count.
        return "PlayerInfo_ResetGameCount_" + GameTools.GetMineByID(mineID).MainlandId + "_" + mineID + "_";
    }

    //保存矿井离线标志
    public static string MineOffLine
    {
        // This property and GetMineOffLine build the same shape, "MineOffLine2_5_" for mainland 2
        // and mine 5. The property targets the current mine, the method any mine.
        get { return "MineOffLine" + GameTools.GetNowMainland.Data.ID + "_" + GameTools.GetNowMine.Data.ID + "_"; }
    }

    //获取矿井离线标志 
    public static string GetMineOffLine(int mineID, int mainlandID)
    {
        return "MineOffLine" + mainlandID + "_" + mineID + "_";
    }


    //储存双倍收益的相关数据
    //添加的双倍收益时间
    public static string PlayerInfo_AddDoubleIncomeTimeValue
    {
        // These double-income keys are fixed strings with no mainland or mine part, so every mine
        // reads the same entries.
        get { return "PlayerInfo_AddDoubleIncomeTimeValue_"; }
    }

    //双倍收益相应倍数
    public static string PlayerInfo_IncomeMultiple
    {
        get { return "PlayerInfo_IncomeMultiple_"; }
    }

    /// <summary>
    /// 最大双倍收益时长
    /// </summary>
    public static string PlayerInfo_MaxDoubleIncomeTime
    {
        get { return "PlayerInfo_MaxDoubleIncomeTime_"; }
    }
    //储存双倍收益时间
    public static string PlayerInfo_DoubleIncomeTime
    {
        get
        {
            // Double-income time is kept per mainland and mine. GetPlayerInfo_DoubleIncomeTime
            // takes the mine but still uses the current mainland.
            return "PlayerInfo_DoubleIncomeTime_" + GameTools.GetNowMainland.Data.ID + "_"
                                                    + GameTools.GetNowMine.Data.ID + "_";
        }
    }

    public static string GetPlayerInfo_DoubleIncomeTime(int mineID)
    {
        return "PlayerInfo_DoubleIncomeTime_" + GameTools.GetNowMainland.Data.ID + "_" + mineID + "_";
    }

    //储存科研币数量
    public static string PlayerInfo_ScienceCoin
    {
        // Science-coin keys are per mainland only. Each property uses the current mainland, and
        // the method beside it builds the same key for any mainland ID.
        get { return "PlayerInfo_ScienceCoin_" + GameTools.GetNowMainland.Data.ID + "_"; }
    }

    public static string GetPlayerInfo_ScienceCoin(int mainlandID)
    {
        return "PlayerInfo_ScienceCoin_" + mainlandID + "_";
    }

    //储存购买科研点次数
    public static string PlayerInfo_BuyScienceCoinCont
    {
        get { return "PlayerInfo_BuyScienceCoinCont_" + GameTools.GetNowMainland.Data.ID + "_"; }
    }

    public static string GetPlayerInfo_BuyScienceCoinCont(int mainlandID)
    {
        return "PlayerInfo_BuyScienceCoinCont_" + mainlandID + "_";
    }

    //储存已经消耗的科研点
    public static string PlayerInfo_ConsumeScienceCoin
    {
        // There is no underscore before the mainland ID here, e.g. mainland 2 gives
        // "PlayerInfo_ConsumeScienceCoin2_"; the method below builds the same shape.
        get { return "PlayerInfo_ConsumeScienceCoin" + GameTools.GetNowMainland.Data.ID + "_"; }
    }

    public static string GetPlayerInfo_ConsumeScienceCoin(int mainlandID)
    {
        return "PlayerInfo_ConsumeScienceCoin" + mainlandID + "_";
    }

    /// <summary>
    /// 储存引导id
    /// </summary>
    public static string GetGuideKey(int id, bool isStartByMine = false)
    {
        // Guide keys are global unless isStartByMine adds the current mine, e.g. id 4 in mine 5
        // gives "GuideID_5_4_" instead of "GuideID_4_".
        if (isStartByMine)
        {
            return "GuideID_" + GameTools.GetNowMine.Data.ID + "_" + id + "_";
        }
        return "GuideID_" + id + "_";
    }

    //储存设置
    public static void SetData(string key, string value)
    {
        PlayerPrefs.SetString(key, value);
    }

    public static void SetData(string key, int value)
    {
        PlayerPrefs.SetInt(key, value);
    }

    public static void SetData(string key, float value)
    {
        PlayerPrefs.SetFloat(key, value);
    }

    public static void SetData(string key, double value)
    {
        // Doubles are stored as strings because PlayerPrefs has no double type, written and read
        // back in the invariant culture, so a change of the device's culture keeps them.
        PlayerPrefs.SetString(key, value.ToString(CultureInfo.InvariantCulture));
    }

    public static void SetData(string key, bool value)
    {
        // True is stored as 1 and false as 0. The event fires after the write, so a handler that
        // reads the key sees the new value.
        PlayerPrefs.SetInt(key, value ? 1 : 0);
        EventDispatcher.Instance.InvokeTrigger("OnSaveData_Bool", key);
    }


    //获取储存
    public static string GetString(string key, string defaultValue = "")
    {
        return PlayerPrefs.GetString(key, defaultValue);
    }

    public static int GetInt(string key, int defaultValue = 0)
    {
        return PlayerPrefs.GetInt(key, defaultValue);
    }

    public static float GetFloat(string key, float defaultValue = 0f)
    {
        return PlayerPrefs.GetFloat(key, defaultValue);
    }

    public static double GetDouble(string key, double defaultValue = 0)
    {
        // The default also goes through the string path, so an absent key returns defaultValue,
        // but a stored empty string returns 0.
        string str = PlayerPrefs.GetString(key, defaultValue.ToString(CultureInfo.InvariantCulture));
        if (string.IsNullOrEmpty(str))
        {
            return 0;
        }
        else
        {
            return double.Parse(str, CultureInfo.InvariantCulture);
        }
    }

    public static bool GetBool(string key, bool defaultValue = false)
    {
        // HasKey decides: an absent key gives the default, and any stored value other than 1 reads
        // as false.
        if (PlayerPrefs.HasKey(key))
        {
            return PlayerPrefs.GetInt(key) == 1;
        }
        else
        {
            return defaultValue;
        }
    }

    public static  long GetLong(string key, long defaultValue = 0)
    {
        // The default is turned into a string first, so an absent key parses back to it.
        string str = PlayerPrefs.GetString(key, defaultValue.ToString());
        return long.Parse(str);
    }


    public static bool HasKey(string key)
    {
        return PlayerPrefs.HasKey(key);
    }
}
