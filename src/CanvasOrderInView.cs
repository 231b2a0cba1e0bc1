/*
 * Sets this object's Canvas sortingOrder to the reference canvas's order plus orderInView, once in
 * Start and again on every enable.
 */
using UnityEngine;

public class CanvasOrderInView : OrderInView
{
    private Canvas nowCanvas;
    void Start()
    {
        nowCanvas = transform.GetComponent<Canvas>();
        nowCanvas.sortingOrder = canvas.sortingOrder + orderInView;
    }
    protected override void OnEnable()
    {
        base.OnEnable();
        nowCanvas = transform.GetComponent<Canvas>();
        nowCanvas.sortingOrder = canvas.sortingOrder + orderInView;
    }
}
