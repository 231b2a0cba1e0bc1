/// <summary>
/// The three kinds of worker; the order is that of the game's "all actors" lists.
/// </summary>
public enum ActorType
{
    MiningArea = 0,
    ElevatorWorker = 1,
    WarehouseWorker = 2,
}
