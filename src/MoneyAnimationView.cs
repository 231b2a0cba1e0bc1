using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 货币动画: the earned currency flies up to the top bar, then the view closes itself.
/// ViewManager keeps it above every other view.
/// </summary>
public class MoneyAnimationView : ViewBase
{
    private Image picIcon;
    private Text lblName;
    private TweenPosition twnIcon;

    protected override void InitView()
    {
        picIcon = GameTools.FindComponent<Image>(transform, "picIcon");
        lblName = GameTools.FindComponent<Text>(transform, "picIcon/lblName");
        twnIcon = picIcon.GetComponent<TweenPosition>();
    }

    protected override void RegisterEvent()
    {
    }

    protected override void CancelEvent()
    {
    }

    /// <summary>
    /// value[0] is the CurrencyType earned.
    /// </summary>
    public override void OnOpen(params object[] value)
    {
        base.OnOpen(value);
        if ((CurrencyType)value[0] == CurrencyType.Diamond)
        {
            picIcon.sprite = ResourceManager.LoadTexture(GameConfigs.DiamondIcon);
            lblName.text = "Super Cash";
        }
        else
        {
            picIcon.sprite = ResourceManager.LoadTextureByMainland(GameConfigs.GoldIcon);
            lblName.text = "Cash";
        }
        twnIcon.ResetToBeginning(false);
        twnIcon.PlayForward();
        StopAllCoroutines();
        StartCoroutine(YieldClose());
    }

    private IEnumerator YieldClose()
    {
        yield return new WaitForSeconds(twnIcon.duration);
        OnClose();
    }
}
