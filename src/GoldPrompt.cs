/*
 * Shows the no-gold tip when the pointer presses this object's Button while it is not
 * interactable.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public class GoldPrompt : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{

    private Button btn;

    // Use this for initialization
    void Start()
    {
        btn = transform.GetComponent<Button>();
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        if(!btn.interactable)
        {
            TipsView.ShowTips(GameConfigs.Tip_NoGold);
        }
    }

    /// <summary>
    /// Empty; it is needed because the class implements IPointerUpHandler.
    /// </summary>
    public void OnPointerUp(PointerEventData eventData)
    {
    }
}
