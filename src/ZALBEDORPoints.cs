/// <summary>
/// The places where a rewarded ad is offered; the ad's callback names the place it was shown for.
/// </summary>
public class ZALBEDORPoints
{
    public enum ADTrigger
    {
        BoxItem,
        DoubleUp,
        SellAdmin,
        UnlockMineLayer,
        MapCollect,
        MapDoubleUp,
        OffLine,
    }
}
