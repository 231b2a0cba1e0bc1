/*
 * Shows a mine's prestige (restart) offer and performs the restart when the player can pay. OnOpen
 * reads the mine ID and a flag from its arguments, looks up the player's reset count, and loads
 * the rows for the current count and the next one. A gold-change listener, added on open and
 * removed on close, keeps the restart button's enabled state in step with the player's gold. A
 * restart charges gold, grants diamonds, stores the new count, logs it, and leaves the actual game
 * reset to the close callback of a confirmation window.
 */
using UnityEngine;
using UnityEngine.UI;

public class RestartGameView : ViewBase
{
    //  顶部
    private Text lblNowMultiple;
    private Text lblNextMultiple;
    private Text lblTitle;

    // 内容
    private Text lblName;
    private Text lblDiamond;
    private Text lblGoldValue;

    private Button btnRestartGame;

    private Button btnClose;

    private GameObject objResstartInfo;
    private GameObject objNone;

    /// <summary>
    /// Rows for the current reset count and the next one; a null nextData means no further prestige
    /// level exists for this mine.
    /// </summary>
    private ResetGameDataItem data;
    private ResetGameDataItem nextData;

    public ResetGameDataItem Data
    {
        get { return data;  }
    }

    private int resetCount;
    private int mineID;

    /// <summary>
    /// True when the view was opened from the main view; on close that view's reset button is then
    /// hidden.
    /// </summary>
    private bool isMainClick;
    protected override void InitView()
    {
        lblNowMultiple = GameTools.FindComponent<Text>(transform, "GroupBackGround/GroupInfo/picBG/GroupNow/lblMultiple");
        lblNextMultiple = GameTools.FindComponent<Text>(transform, "GroupBackGround/GroupInfo/picBG/GroupNext/lblMultiple");

        lblTitle = GameTools.FindComponent<Text>(transform, "GroupBackGround/lblTitle");

        lblName = GameTools.FindComponent<Text>(transform, "GroupBackGround/GroupInfo/lblName");
        lblDiamond = GameTools.FindComponent<Text>(transform, "GroupBackGround/GroupInfo/picBG/GroupNext/picDiamond/lblDiamond");
        btnRestartGame = GameTools.FindComponent<Button>(transform, "GroupBackGround/btnRestartGame");
        lblGoldValue = GameTools.FindComponent<Text>(transform, "GroupBackGround/btnRestartGame/lblGoldValue");
        // The background mask acts as the close button.
        btnClose = GameTools.FindComponent<Button>(transform, "picMask");
        objResstartInfo = transform.Find("GroupBackGround/GroupInfo").gameObject;
        objNone = transform.Find("GroupBackGround/objNone").gameObject;

    }

    protected override void RegisterEvent()
    {
        btnClose.onClick.AddListener(OnBtnCloseClick);
        btnRestartGame.onClick.AddListener(OnBtnRestartClick);

    }

    protected override void CancelEvent()
    {
        btnClose.onClick.RemoveAllListeners();
        btnRestartGame.onClick.RemoveAllListeners();
    }

    /// <summary>
    /// Expects value[0] to be the mine ID as a boxed int and value[1] a boxed bool; any other types
    /// make the casts throw.
    /// </summary>
    public override void OnOpen(object[] value)
    {
        base.OnOpen(value);

        EventDispatcher.Instance.AddListenerTrigger("OnGoldChange", OnGoldChange);

        mineID = (int)value[0];
        isMainClick = (bool)value[1];

        resetCount = Singletons<Playerinfo>.Instance.GetResetGameCount(mineID);

        // With resetCount 2, data is the row for count 2 and nextData the row for count 3, whose
        // cost and reward are what the player sees.
        data = Singletons<DataModuleManger>.Instance.GetDataModule<ResetGameDataModule>().GetDataByCount(mineID, resetCount);
        nextData = Singletons<DataModuleManger>.Instance.GetDataModule<ResetGameDataModule>().GetDataByCount(mineID, resetCount + 1);

        // Without a next level, the info group and button are hidden and the objNone panel is
        // shown instead.
        objResstartInfo.SetActive(nextData != null);
        btnRestartGame.gameObject.SetActive(nextData != null);
        objNone.gameObject.SetActive(nextData == null);

        if (nextData != null)
        {
            lblTitle.text = GameTools.GetMineByID(mineID).Data.Name + "Prestige";
            lblName.text = "Restart your " + GameTools.GetMineByID(data.Data.MineID).Data.Name;

            lblNowMultiple.text = Data.Data.ResetMultiple + "x";
            lblNextMultiple.text = nextData.Data.ResetMultiple + "x";
            lblDiamond.text = nextData.Data.RewardDiamond.ToString();
            lblGoldValue.text = GameTools.GoldToString(nextData.ResetSpend);

            // Only the enabled state is set here; OnGoldChange re-evaluates it while the view
            // stays open.
            btnRestartGame.interactable = Singletons<Playerinfo>.Instance.Gold >= nextData.ResetSpend;
        }
    }

    public override void OnClose()
    {
        base.OnClose();

        EventDispatcher.Instance.RemoveListenerTrigger("OnGoldChange", OnGoldChange);

        // GetView is checked for null first, so closing works even when the main view is absent.
        if (isMainClick && Singletons<ViewManager>.Instance.GetView<MainView>() != null)
        {
            Singletons<ViewManager>.Instance.GetView<MainView>().btnResetGame.gameObject.SetActive(false);
        }

    }

    private void OnGoldChange(object value)
    {
        // Guards nextData for null because the gold event also fires when no next level exists.
        btnRestartGame.interactable = nextData != null && Singletons<Playerinfo>.Instance.Gold >= nextData.ResetSpend;
    }

    private void OnBtnRestartClick()
    {
        // Gold is checked again here because it may have changed since the button was last
        // enabled.
        if (Singletons<Playerinfo>.Instance.Gold >= nextData.ResetSpend)
        {
            Singletons<Playerinfo>.Instance.Gold -= nextData.ResetSpend;

            Singletons<Playerinfo>.Instance.Diamond += nextData.Data.RewardDiamond;

            // Stores resetCount + 1, so reopening the view offers the level after this one.
            Singletons<Playerinfo>.Instance.SetResetGameCount(mineID, resetCount+1);

            Singletons<ViewManager>.Instance.OpenView<MoneyAnimationView>(CurrencyType.Diamond);
            SDKManager.LogEvent("resetnum", mineID + "_" + (resetCount + 1));
            SDKManager.LogQuest(resetCount + 1, QuestStatus.START, QuestType.MAIN, "resetnum", mineID.ToString());
            WindownBoxView window = Singletons<ViewManager>.Instance.OpenView<WindownBoxView>(WindowBoxType.GroupReset);
            // The game reset is deferred until the confirmation window closes, and it uses the
            // mine ID from the current row.
            window.CloseCallBack = () =>
            {
                GameManager.Instance.ResetGame(data.Data.MineID);
            };
        }
    }

}
