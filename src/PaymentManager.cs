using System;
using UnityEngine;

public class PaymentManager : MonoBehaviour
{
    public static PaymentManager Instance { get; private set; }

    public void BuyShopItem(int shopConfigId, Action onDone)
    {
    }
}
