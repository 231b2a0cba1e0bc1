/// <summary>
/// A currency, numbered as RewardType numbers it.
/// </summary>
public enum CurrencyType
{
    Diamond = 2,
}
