/*
 * Common base for shop entries, with empty InitView, RegisterEvent and CancelEvent, so a
 * subclass's base calls do nothing.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// "商店Item基类"
/// </summary>
public class ShopItemBase : ItemBase
{
    #region Method
    protected override void InitView()
    {

    }

    protected override void RegisterEvent()
    {

    }

    protected override void CancelEvent()
    {

    }

    #endregion
}
