/*
 * A row that shows one mine's offline earnings and its income boost timer. RefreshItem sets the
 * mine and the icons, and for any mine other than the current one it computes goldValue as gold
 * per second times offline time. OnGameTimer repeats both refreshes.
 */
using UnityEngine;
using UnityEngine.UI;
public class CollectItem : ItemBase
{
    Image picIcon;
    Image picGoldIcon;
    Text lblGoldValue;
    Text lblUp;
    int mineID;
    [HideInInspector]
    public double goldValue;
    protected override void InitView()
    {
        picIcon = GameTools.FindComponent<Image>(this.transform, "picIcon");
        picGoldIcon = GameTools.FindComponent<Image>(this.transform, "picGoldIcon");
        lblGoldValue = GameTools.FindComponent<Text>(this.transform, "lblGoldValue");
        lblUp = GameTools.FindComponent<Text>(this.transform, "lblUp");
    }
    protected override void RegisterEvent()
    {
    }
    protected override void CancelEvent()
    {
    }
    public void RefreshItem(int mineID)
    {
        this.mineID = mineID;
        picIcon.sprite = ResourceManager.LoadTextureByMine("UI_Icon_ZJM04", mineID);
        picGoldIcon.sprite = ResourceManager.LoadTextureByMainland("UI_Icon_Cu02", GameTools.GetMineByID(mineID).MainlandId);
        if (mineID == GameTools.GetNowMine.Data.ID)
        {
            lblGoldValue.text = "Current farmer";
        }
        else
        {
            // For example, 12 gold per second over 3600 seconds offline gives 43200.
            goldValue = NumericalFormula.GetScendGoldByMine(mineID, true) * GameTools.GetOffLineTime(mineID, GameTools.GetMineByID(mineID).MainlandId);
            lblGoldValue.text = GameTools.GoldToString(goldValue);
        }
    }
    public void OnGameTimer()
    {
        RefreshUpState();
        RefreshItem(mineID);
    }
    /// <summary> 更新DPS加成时间 </summary>
    public void RefreshUpState()
    {
        int time = Singletons<Playerinfo>.Instance.GetDoubleIncomeTime(mineID);
        // A boost time of zero or less counts as no boost.
        if (time > 0)
        {
            string hour, min, sec;
            lblUp.text = "Boost：" + GameTools.TimeToString(out hour, out min, out sec, time);
        }
        else
        {
            lblUp.text = "Not Boosted!";
        }
    }
}
