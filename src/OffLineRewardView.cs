using UnityEngine;

public class OffLineRewardView : ViewBase
{
    protected override void InitView()
    {
    }

    protected override void RegisterEvent()
    {
    }

    public void DoReward()
    {
    }

    protected override void CancelEvent()
    {
    }
}
