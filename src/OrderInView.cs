/*
 * Base for components that set their sorting order to a reference canvas's order plus an offset.
 */
using UnityEngine;

public class OrderInView : MonoBehaviour
{
    public Canvas canvas;
    public int orderInView;
    public bool IsSetOrder = true;
    protected virtual void OnEnable()
    {

    }
}
