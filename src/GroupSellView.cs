/*
 * Shows a panel for selling one administrator. OnOpen fills in its portrait, name, level, skill
 * text, skill time and sell price. One button removes the administrator after a reward ad and the
 * other removes it at once, both from the actor found by the administrator's ActorType, with the
 * flag false for the full sale and true for the half sale. When a sale took place, closing raises
 * "OnInitAdminData" so listeners can rebuild their administrator data.
 */
using UnityEngine;
using UnityEngine.UI;

//广告出售界面
public class GroupSellView : MonoBehaviour
{
    private Button btnClose;
    private Image picIcon;
    private Text lblName;
    private Text lblLevel;
    private Image picSkillIcon;
    private Text lblSkillTime;
    private Text lblSkillValue;
    private Text lblGoldValue;
    private Image picGoldIcon;
    private Button btnAllSell;
    private Button btnHalfSell;

    private Administrators data;
    /// <summary>
    /// Reset on each open and set by either sale, so closing without a sale raises no event.
    /// </summary>
    private bool isSell;
    void Awake()
    {
        InitView();
        RegisterEvent();
    }

    private void InitView()
    {
        // The mask behind the panel acts as the close button, so tapping outside the panel closes
        // it.
        btnClose = GameTools.FindComponent<Button>(transform, "picMask");
        picIcon = GameTools.FindComponent<Image>(transform, "picBg/AdministratorsItem/picIconBg/picIcon");
        lblName = GameTools.FindComponent<Text>(transform, "picBg/AdministratorsItem/lblName");
        lblLevel = GameTools.FindComponent<Text>(transform, "picBg/AdministratorsItem/lblLevel");
        picSkillIcon = GameTools.FindComponent<Image>(transform, "picBg/AdministratorsItem/picSkillBg/picSkillIcon");
        lblSkillTime = GameTools.FindComponent<Text>(transform, "picBg/AdministratorsItem/GroupInfo/lblSkillTime");
        lblSkillValue = GameTools.FindComponent<Text>(transform, "picBg/AdministratorsItem/GroupInfo/lblSKillValue");
        lblGoldValue = GameTools.FindComponent<Text>(transform, "picBg/GroupGold/lblGoldValue");
        picGoldIcon = GameTools.FindComponent<Image>(transform, "picBg/GroupGold/lblGoldValue/picGoldIcon");
        btnAllSell = GameTools.FindComponent<Button>(transform, "picBg/GroupButton/btnAllSell");
        btnHalfSell = GameTools.FindComponent<Button>(transform, "picBg/GroupButton/btnHalfSell");

    }

    private void RegisterEvent()
    {
        btnClose.onClick.AddListener(OnBtnCloseClick);
        btnAllSell.onClick.AddListener(OnBtnAllSellClick);
        btnHalfSell.onClick.AddListener(OnBtnHalfSellClick);
    }

    private void CancelEvent()
    {
        btnClose.onClick.RemoveAllListeners();
        btnAllSell.onClick.RemoveAllListeners();
        btnHalfSell.onClick.RemoveAllListeners();
    }

    public Administrators Data
    {
        get { return data; }
    }

    public void OnOpen(Administrators data)
    {
        gameObject.SetActive(true);
        this.data = data;
        isSell = false;

        picIcon.sprite = ResourceManager.LoadTexture(data.AdministratorsTemp.Data.Icon);
        lblName.text = data.AdministratorsTemp.Data.Name;
        lblLevel.text = GameConfigs.DicAdminLevelName[data.AdministratorsTemp.AdminLevel];
        //只有矿井主管的技能的工作速度是特殊处理的
        if (data.AdministratorsTemp.ActorType == ActorType.MiningArea && data.AdministratorsTemp.SkillType == SkillType.WorkSpeed)
        {
            picSkillIcon.sprite = ResourceManager.LoadTexture("UI_Icon_Skill02");
        }
        else
        {
            picSkillIcon.sprite = ResourceManager.LoadTexture(GameConfigs.DicAdminSkillIcon[data.AdministratorsTemp.SkillType]);
        }

        string str = string.Empty;
        if(data.AdministratorsTemp.SkillType == SkillType.LevelUpCost)
        {
            // LevelUpCost values are shown as a percentage: a skill value of 0.2 puts 20 in place
            // of "###" in the description.
            float percent = data.AdministratorsTemp.GetSkillValue() * 100;
            str = data.AdministratorsTemp.Data.SkillDes.Replace("###", percent.ToString());
        }
        else
        {
            str = data.AdministratorsTemp.Data.SkillDes.Replace("###", data.AdministratorsTemp.GetSkillValue().ToString());
        }
        lblSkillValue.text = str;
        string h, m, s;
        lblSkillTime.text = "Effect：" + GameTools.TimeToString(out h, out m, out s, data.SkillTime);
        lblGoldValue.text = GameTools.GoldToString(data.SellPrice);
    }

    private void OnClose()
    {
        gameObject.SetActive(false);
        if (isSell)
        {
            EventDispatcher.Instance.InvokeTrigger("OnInitAdminData", null);
        }
    }

    private void OnBtnCloseClick()
    {
        PlaySoundManager.PlayButtonSound();
        OnClose();
    }


    private void OnBtnAllSellClick()
    {
        PlaySoundManager.PlayButtonSound();
        // Only starts the ad; the full sale itself runs in DoReward.
        SDKManager.Instance.ShowRewardAd(ZALBEDORPoints.ADTrigger.SellAdmin,btnAllSell);
    }
    /// <summary>
    /// Completes the full sale by removing with false instead of the half sale's true, then closes
    /// and raises the refresh event.
    /// </summary>
    public void DoReward()
    {
        isSell = true;
        GameTools.GetNowActor<Actor>(data.AdministratorsTemp.ActorType).RemoveAdministrators(data, false);
        OnClose();
    }

    private void OnBtnHalfSellClick()
    {
        PlaySoundManager.PlayButtonSound();
        // Set before OnClose, which reads it to decide whether to raise the event.
        isSell = true;
        GameTools.GetNowActor<Actor>(data.AdministratorsTemp.ActorType).RemoveAdministrators(data, true);
        OnClose();
    }


    void OnDestroy()
    {
        CancelEvent();
    }





}
