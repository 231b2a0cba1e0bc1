/*
 * Diamond gift entry that reuses all ShopGiftItemBase behavior unchanged.
 */
using UnityEngine;

public class ShopDiamondGift : ShopGiftItemBase
{



}
