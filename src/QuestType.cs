/// <summary>
/// Quest kinds reported to analytics.
/// </summary>
public enum QuestType
{
    MAIN,
}
