/// <summary>
/// A worker's trip: out, at work, back, unloading.
/// </summary>
public enum WorkerState
{
    Forward = 0,
    Working,
    Reverse,
    UnWorking,
}
