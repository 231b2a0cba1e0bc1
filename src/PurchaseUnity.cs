using System;
using UnityEngine;

/// <summary>
/// 内购: puts the shop's products on sale in the app store and buys one of them.
/// </summary>
public class PurchaseUnity : MonoBehaviour
{
    /// <summary>
    /// Made after the data modules are registered, so the products come from the shop tables.
    /// The offers are matched by their Android store ID (ShopConfigModule.GetConfigDataByProductID).
    /// </summary>
    private void Awake()
    {
        foreach (string[] item in Singletons<DataModuleManger>.Instance.GetDataModule<ShopConfigModule>().GetConsumeItemID(true))
        {
            AppStore.AddProduct(item[1], item[0] == "1");
        }
    }

    /// <summary>
    /// Buys a product; onPaid gets its ID once the store answers paid.
    /// </summary>
    public void BuyProductID(string productId, Action<string> onPaid)
    {
        AppStore.Purchase(productId, (id, paid) =>
        {
            if (paid)
            {
                onPaid(id);
            }
            else
            {
                TipsView.ShowTips("Purchase failed");
            }
        });
    }
}
