/*
 * On Start, registers this transform as ViewManager's root and then opens MainView.
 */
using UnityEngine;

public class ViewRoot : MonoBehaviour
{
    private void Start()
    {
        Singletons<ViewManager>.Instance.SetRoot(transform);
        Singletons<ViewManager>.Instance.OpenView<MainView>();
    }
}
