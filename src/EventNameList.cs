/// <summary>
/// Lists the event names passed to EventDispatcher. Each constant's value equals its name, and a
/// listener and an invoker match only on the identical string. Names are keyed per channel, so the
/// same constant can have separate UI and trigger listeners. The constants themselves carry no data
/// type; each caller decides what object goes with an event.
/// </summary>
public class EventNameList
{
    public const string eEventNone = "eEventNone";
    public const string OnGoldChange = "OnGoldChange";
    public const string OnDiamondChange = "OnDiamondChange";
    public const string OnViewClose = "OnViewClose";
    public const string OnViewVideoCallBack = "OnViewVideoCallBack";
    public const string GameTimer = "GameTimer";
    /// <summary>
    /// Game invokes this on the trigger channel with null data.
    /// </summary>
    public const string OnApplicationQuit = "OnApplicationQuit";
    /// <summary>
    /// Game invokes this on the trigger channel, with the pause flag boxed as a bool.
    /// </summary>
    public const string OnApplicationPause = "OnApplicationPause";
    public const string MinerWorkComplete = "MinerWorkComplete";
    public const string OnInitAdminData = "OnInitAdminData";
    public const string OnNowAdminChange = "OnNowAdminChange";
    public const string OnMineLevelUp = "OnMineLevelUp";
    public const string OnLevelUp = "OnLevelUp";
    public const string OnElevatorCumulativeLoadValueChange = "OnElevatorCumulativeLoadValueChange";
    public const string OnMainlandUnlock = "OnMainlandUnlock";
    public const string OnMineUnlock = "OnMineUnlock";
    public const string OnSelectRoleCard = "OnSelectRoleCard";
    public const string OnSaveData_Bool = "OnSaveData_Bool";
    public const string OnPlayFarmTween = "OnPlayFarmTween";
    public const string OnScienceCoinChange = "OnScienceCoinChange";
    public const string OnScienceCoinUnlock = "OnScienceCoinUnlock";
    public const string OnBoxCountChange = "OnBoxCountChange";
}
