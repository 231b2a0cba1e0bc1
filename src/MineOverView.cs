using UnityEngine;

public class MineOverView : ViewBase
{
    protected override void InitView()
    {
    }

    protected override void RegisterEvent()
    {
    }

    protected override void CancelEvent()
    {
    }
}
