/*
 * Shows the daily diamond delivery's progress, read from the saved "DiamondGiftDay" count out of
 * 30, and pays it when the view closes. OnOpen takes today's key from value[0]. OnClose, reached
 * from the Yes button, adds 100 diamonds when fewer than 30 days are counted and
 * "IsBuyDiamondGift" is saved as true; it then advances the count, hides the main view's gift
 * button and records today's key.
 */
using UnityEngine;
using UnityEngine.UI;

public class DailyDiamondView : ViewBase
{
    private Button btnYes;
    private Button btnClose;

    private Text lblNowDay;

    /// <summary>
    /// Key suffix from OnOpen, used to mark that today's delivery was paid.
    /// </summary>
    private string nowDay = string.Empty;
    private int day;

    protected override void InitView()
    {
        lblNowDay = GameTools.FindComponent<Text>(transform, "GroupBackGround/lblNowDay");
        btnYes = GameTools.FindComponent<Button>(transform, "GroupBackGround/btnYes");
        btnClose = GameTools.FindComponent<Button>(transform, "picMask");
    }

    protected override void RegisterEvent()
    {
        btnYes.onClick.AddListener(OnBtnYesClick);
        btnClose.onClick.AddListener(OnBtnCloseClick);
    }

    protected override void CancelEvent()
    {
        btnYes.onClick.RemoveAllListeners();
        btnClose.onClick.RemoveAllListeners();
    }

    public override void OnOpen(object[] value)
    {
        base.OnOpen(value);

        nowDay = (string)value[0];

        day = PlayerPrefsTools.GetInt("DiamondGiftDay", 0);

        lblNowDay.text = "Daily Delivery send you 100 Super Cash\n" + day + "/30";
    }

    void OnBtnYesClick()
    {

        PlaySoundManager.PlayButtonSound();
        OnClose();
    }

    public override void OnClose()
    {
        base.OnClose();
        // Example: a count of 29 is saved as 30, so the next open shows 30/30 and pays nothing
        // more.
        if (day < 30)
        {
            if (PlayerPrefsTools.GetBool("IsBuyDiamondGift", false))
            {

                PlayerPrefsTools.SetData("DiamondGiftDay", day + 1);

                Singletons<Playerinfo>.Instance.Diamond += 100;

                Singletons<ViewManager>.Instance.OpenView<MoneyAnimationView>(CurrencyType.Diamond);

                bool isToDayGift = PlayerPrefsTools.HasKey("ToDayDiamondGiftDay" + nowDay);

                if (Singletons<ViewManager>.Instance.GetView<MainView>() != null)
                {
                    Singletons<ViewManager>.Instance.GetView<MainView>().btnDiamondGift.gameObject.SetActive(false);
                }

                // Today's key is written only when it is not already stored.
                if (!isToDayGift)
                {
                    PlayerPrefsTools.SetData("ToDayDiamondGiftDay" + nowDay, 1);
                }
            }
        }
    }
}
