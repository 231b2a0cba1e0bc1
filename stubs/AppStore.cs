// Stand-in for the app store's billing service, which can't be had here: it takes the products
// on sale and answers every purchase unpaid. Only a test's own call to SetPaid makes it answer
// paid.
using System;
using System.Collections.Generic;

public static class AppStore
{
    private static readonly Dictionary<string, bool> products = new Dictionary<string, bool>();
    private static bool paid;

    /// <summary>
    /// Puts a product on sale, consumable or not.
    /// </summary>
    public static void AddProduct(string productId, bool consumable)
    {
        products[productId] = consumable;
    }

    /// <summary>
    /// Answers the purchase of a product: paid (true) or not.
    /// </summary>
    public static void Purchase(string productId, Action<string, bool> onResult)
    {
        onResult(productId, paid && products.ContainsKey(productId));
    }

    /// <summary>
    /// For tests only: the answer that the store gives from now on.
    /// </summary>
    public static void SetPaid(bool value)
    {
        paid = value;
    }
}
