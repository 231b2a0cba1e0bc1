/// <summary>
/// The two categories of EventDispatcher's events.
/// </summary>
public enum RSEventType
{
    eUIEvent,
    eTriggerEvent,
}
