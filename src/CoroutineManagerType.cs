/// <summary>
/// The groups of coroutines that CoroutineManager starts and stops together.
/// </summary>
public enum CoroutineManagerType
{
    ResourcesLoad,
}
