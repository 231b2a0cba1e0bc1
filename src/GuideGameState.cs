/*
 * Builds the PlayerPrefs key strings that mark guide and progress steps. Per-mine keys append a
 * mine ID, e.g. "IsMinerFirstWork" with mine 3 gives "IsMinerFirstWork3". Each property reads the
 * current mine's ID from GameTools.GetNowMine, while the matching Get method takes an explicit ID.
 * Both forms give the same key for the same mine. The remaining properties are fixed strings
 * shared by all mines.
 */
using UnityEngine;

/// <summary>
/// 记录游戏进度的 PlayerPrefs keys
/// </summary>
public static class GuideGameState
{
    /// <summary>
    /// 表示第一次派遣第一个矿工
    /// </summary>
    public static string IsMinerFirstWork
    {
        // The current mine is read on every access, so the key follows whichever mine is current
        // when it is read.
        get { return "IsMinerFirstWork" + GameTools.GetNowMine.Data.ID; }
    }

    /// <summary>
    /// Builds the key for a mine other than the current one, matching the property's format.
    /// </summary>
    public static string GetIsMinerFirstWork(int mineID)
    {
        return "IsMinerFirstWork" + mineID;
    }

    /// <summary>
    /// 表示第一次派遣升降机
    /// </summary>
    public static string IsElevatorFirstWork
    {
        get { return "IsElevatorFirstWork" + GameTools.GetNowMine.Data.ID; }
    }

    public static string GetIsElevatorFirstWork(int mineID)
    {
        return "IsElevatorFirstWork" + mineID;
    }

    /// <summary>
    /// 表示第一个矿工升到五级的引导
    /// </summary>
    public static string IsMinerLevelFive
    {
        get { return "IsMinerLevelFive" + GameTools.GetNowMine.Data.ID; }
    }

    public static string GetIsMinerLevelFive(int mineID)
    {
        return "IsMinerLevelFive" + mineID;
    }

    /// <summary>
    /// 拥有三个可派遣的管理员
    /// </summary>
    public static string IsHaveThreeNowAdmin
    {
        get { return "IsHaveThreeNowAdmin" + GameTools.GetNowMine.Data.ID; }
    }

    public static string GetIsHaveThreeNowAdmin(int mineID)
    {
        return "IsHaveThreeNowAdmin" + mineID;
    }

    /// <summary>
    /// 第一个矿工升到十级的引导
    /// </summary>
    public static string IsMinerLevelTen
    {
        get { return "IsMinerLevelTen" + GameTools.GetNowMine.Data.ID; }
    }

    public static string GetIsMinerLevelTen(int mineID)
    {
        return "IsMinerLevelTen" + mineID;
    }

    /// <summary>
    /// 解锁第二个矿工引导
    /// </summary>
    public static string OpenSecondMiner
    {
        // No mine ID is appended, so there is one key for the whole game.
        get { return "OpenSecondMiner"; }
    }

    /// <summary>
    /// 解锁第三个矿工引导
    /// </summary>
    public static string OpenThirdMiner
    {
        get { return "OpenThirdMiner"; }
    }

    /// <summary>
    /// 解锁第四个矿工引导
    /// </summary>
    public static string OpenFourthMiner
    {
        get { return "OpenFourthMiner"; }
    }

    /// <summary>
    /// 解锁第五个矿工引导
    /// </summary>
    public static string OpenFiveMiner
    {
        get { return "OpenFiveMiner"; }
    }

    /// <summary>
    /// 解锁第十个矿工引导
    /// </summary>
    public static string OpenTenMiner
    {
        get { return "OpenTenMiner"; }
    }

    /// <summary>
    /// 解锁第二矿区
    /// </summary>
    public static string UnlockSecondMiner
    {
        get { return "UnlockSecondMiner"; }
    }

    /// <summary>
    /// 是否完成了名片引导
    /// </summary>
    public static string CompleteRoleCardGuide
    {
        // GuideManager.CloseGuide sets this to true when the OpenBox guide is closed.
        get { return "CompleteRoleCardGuide"; }
    }
}
