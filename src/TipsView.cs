/*
 * Shows a single shared text tip. The first ShowTips call instantiates the loaded TipsView
 * resource under ViewManager's UIRoot, and later calls reuse that instance, only activating it and
 * replacing the text. Close only deactivates it.
 */
using UnityEngine;
using UnityEngine.UI;

public class TipsView : MonoBehaviour
{
    private static TipsView instance;

    public Text lblText;

    public static void ShowTips(string text)
    {
        if (instance == null)
        {
            instance = Object.Instantiate(ResourceManager.LoadView<TipsView>("TipsView"));
            instance.transform.parent = Singletons<ViewManager>.Instance.UIRoot;
            instance.transform.localScale = Vector2.one;
            instance.transform.localPosition = Vector2.zero;
            Canvas canvas = instance.GetComponent<Canvas>();
            // A sorting order of 5000 draws the tip above any canvas with a lower order.
            canvas.sortingOrder = 5000;
            canvas.worldCamera = Camera.main;
        }
        instance.Show(text);
    }

    private void Show(string text)
    {
        gameObject.SetActive(true);
        lblText.text = text;
    }

    public void Close()
    {
        gameObject.SetActive(false);
    }

}
