/// <summary>
/// Quest states reported to analytics.
/// </summary>
public enum QuestStatus
{
    START,
}
