/// <summary>
/// A shaft's way from locked to open; saved as its number.
/// </summary>
public enum MineLockType
{
    Lock = 0,
    OnTime = 1,
    OnTimeEnd = 2,
    RemoveObsComplete = 3,
    Unlock = 4,
}
