/*
 * Gives the Renderer of every ParticleSystem on this object or its children the reference canvas's
 * sortingOrder plus orderInView, so effects draw at a fixed offset from that canvas.
 */
using UnityEngine;

public class EffectOrderInView : OrderInView
{
    private ParticleSystem[] eft;
    void Start()
    {
        eft = transform.GetComponentsInChildren<ParticleSystem>();
        for (int i = 0; i < eft.Length; i++)
        {
            eft[i].GetComponent<Renderer>().sortingOrder = canvas.sortingOrder + orderInView;
        }
    }
    protected override void OnEnable()
    {
        base.OnEnable();
        // The children are searched again on each enable, so particle systems added since the last
        // search also get the order.
        eft = transform.GetComponentsInChildren<ParticleSystem>();
        for (int i = 0; i < eft.Length; i++)
        {
            eft[i].GetComponent<Renderer>().sortingOrder = canvas.sortingOrder + orderInView;
        }
    }
}
