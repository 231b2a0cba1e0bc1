/// <summary>
/// The shop's item kinds that the shop screen lists by type.
/// </summary>
public enum ShopType
{
    StrengthenItem = 1,
    BoxItem = 2,
}
