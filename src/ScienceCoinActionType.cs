/// <summary>
/// What a research node changes; numbered in the order ScienceCoinAttribute saves them.
/// </summary>
public enum ScienceCoinActionType
{
    MineIncome = 1,
    RemoveObsTime = 2,
    RemoveObsSpend = 3,
    DoubleVideoTime = 4,
    DoubleVideoIncome = 5,
    DoubleVideoMaxTime = 6,
    ResetGameSpend = 7,
    OffLineRewardGold = 8,
    AdmiMoveSpeed = 9,
    AdmiWorkSpeed = 10,
    AdmiWorkAbility = 11,
    AdmiSkillTime = 12,
    AdmiCDTime = 13,
    HireAdminSpend = 14,
    AdmiLevelUpSpend = 15,
}
