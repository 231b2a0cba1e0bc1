/*
 * Shows one mine's entry in the reset screen. RefreshItem reads how many times this mine has been
 * reset and uses that count to pick a row of the reset table. It then fills the icon, reset
 * multiple, count and secondary gold. The button opens RestartGameView for the same mine ID, so
 * RefreshItem must run before it is clicked.
 */
using UnityEngine;
using UnityEngine.UI;

public class ResetGameItem : ItemBase
{
    //图片
    private Image picIcon;
    //总体倍数
    private Text lblMultiple;
    //次等倍数
    private Text lblScendGold;
    //重生次数
    private Text lblResetCount;
    //重生按钮
    private Button btnResetGame;

    //数据
    private MineDataItem data;
    //重置游戏表数据
    private ResetGameDataItem resetGameData;

    protected override void InitView()
    {
        picIcon = GameTools.FindComponent<Image>(transform, "picIconBg/picIcon");
        lblMultiple = GameTools.FindComponent<Text>(transform, "Group1/lblValue");
        lblScendGold = GameTools.FindComponent<Text>(transform, "Group2/lblValue");
        lblResetCount = GameTools.FindComponent<Text>(transform, "Group3/picIcon/lblValue");
        btnResetGame = GameTools.FindComponent<Button>(transform, "Group3/btnResetGame");
    }

    protected override void RegisterEvent()
    {
        btnResetGame.onClick.AddListener(OnBtnResetGameClick);
    }

    protected override void CancelEvent()
    {
        btnResetGame.onClick.RemoveAllListeners();
    }

    /// <summary>
    /// 刷新状态
    /// </summary>
    /// <param name="data"></param>
    public void RefreshItem(MineDataItem data)
    {
        this.data = data;
        // The count and the table row both key on the mine ID. A count of 3 is shown as "3x" and
        // selects the table row for count 3.
        int count = Singletons<Playerinfo>.Instance.GetResetGameCount(data.Data.ID);
        resetGameData = Singletons<DataModuleManger>.Instance.GetDataModule<ResetGameDataModule>().GetDataByCount(data.Data.ID,count);

        picIcon.sprite = ResourceManager.LoadTextureByMine("UI_Icon_ZJM04", data.Data.ID);
        lblMultiple.text = resetGameData.Data.ResetMultiple.ToString();
        lblResetCount.text = count.ToString() + "x";
        // The secondary gold figure comes from NumericalFormula for this mine, with its second
        // argument true.
        lblScendGold.text = GameTools.GoldToString(NumericalFormula.GetScendGoldByMine(data.Data.ID, true));
    }

    private void OnBtnResetGameClick()
    {
        PlaySoundManager.PlayButtonSound();
        // Passes the mine ID stored by RefreshItem together with false.
        Singletons<ViewManager>.Instance.OpenView<RestartGameView>(data.Data.ID,false);
    }
}
