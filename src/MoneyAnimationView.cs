using UnityEngine;

public class MoneyAnimationView : ViewBase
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
