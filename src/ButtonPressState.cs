/*
 * While a pointer is held down on this UI element, grows the target object by AddScale. On
 * release, it puts back the scale it saved when the press began.
 */
using UnityEngine;
using UnityEngine.EventSystems;
public class ButtonPressState : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    public GameObject obj;

    private Vector3 lastScale;

    public Vector3 AddScale = Vector3.zero;
    public void OnPointerDown(PointerEventData eventData)
    {
       
        lastScale = obj.transform.localScale;
        Vector3 newScale = new Vector3(lastScale.x + AddScale.x, lastScale.y + AddScale.y, lastScale.z + AddScale.z);
        obj.transform.localScale = newScale;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        
        // This restores the scale captured at press time, so any change made to obj's scale while
        // the pointer was held is dropped.
        obj.transform.localScale = lastScale;
    }
}
