using UnityEngine;

public class PurchaseUnity : MonoBehaviour
{
}
