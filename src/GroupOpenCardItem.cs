/*
 * Shows one card in the card-reward panel. It flies the card from below into a three-column grid
 * slot chosen by index, then fills in the icon, the progress towards MaxNum, the level, the amount
 * added and the grade-based backgrounds.
 */
using UnityEngine;
using UnityEngine.UI;


//领取卡片面板点击之后
public class GroupOpenCardItem : ItemBase
{
    private Image picIcon;
    private Image picBg;
    private Image picBg1;
    private Slider sldNum;
    private Text lblNum;
	private Text lblLevel;
	private Text lblAddNum;
	private TweenPosition twnPos;
    protected override void InitView()
    {
        picIcon = GameTools.FindComponent<Image>(transform,"picIcon");
        picBg = GameTools.FindComponent<Image>(transform,"picBg");
        picBg1 = GameTools.FindComponent<Image>(transform,"picBg1");
        sldNum = GameTools.FindComponent<Slider>(transform, "sldNum");
        lblNum = GameTools.FindComponent<Text>(transform, "sldNum/lblNum");
        lblLevel = GameTools.FindComponent<Text>(transform, "picLevel/lblLevel");
        lblAddNum = GameTools.FindComponent<Text>(transform, "lblAddNum");
        twnPos = GetComponent<TweenPosition>();
    }

    protected override void RegisterEvent()
    {
        
    }

    protected override void CancelEvent()
    {
        
    }

    public void RefreshItem(RoleCard card, int addNum, int index)
    {
        //显示插件
        Vector3 from = new Vector3(0, -460, 0);
        transform.localPosition = from;
        // The column is index % 3 and the row is index / 3, so index 0 lands at (-340, 390) and
        // index 4 at (0, 25).
        float toX = (index % 3 - 1) * 340;
        float toY = 390 - (index / 3) * 365;
        twnPos.from = from;
        twnPos.to = new Vector3(toX, toY, 0);
        // Resetting before PlayForward restarts the tween from the start point each time the item
        // is reused.
        twnPos.ResetToBeginning(false);
        twnPos.PlayForward();

        //设置图标
        picIcon.sprite = ResourceManager.LoadTexture(card.DataTemp.Data.Icon);
        sldNum.value = (float)card.NowNum / (float)card.MaxNum;
        lblNum.text = card.NowNum + "/" + card.MaxNum;
        lblLevel.text = "Lv." + card.Level;
        lblAddNum.text = addNum + "";

        // Both background sprites come from the grade's base image name, with an "a" or "b" suffix
        // added.
        picBg.sprite = ResourceManager.LoadTexture(GameConfigs.DicBgImageName[card.DataTemp.GradeType] + "a");
        picBg1.sprite = ResourceManager.LoadTexture(GameConfigs.DicBgImageName[card.DataTemp.GradeType] + "b");
    }
}
