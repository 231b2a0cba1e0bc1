using UnityEngine;

public class OpenBoxView : ViewBase
{
    protected override void InitView()
    {
    }

    protected override void RegisterEvent()
    {
    }

    public void OpenBox(int boxItemId)
    {
    }

    protected override void CancelEvent()
    {
    }
}
