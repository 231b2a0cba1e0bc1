/*
 * Displays one tech-coin entry: icon, mainland-themed background and level plate, a level label
 * and a five-star row in which each star stands for two levels. RefreshItem stores the
 * ScienceCoinData and Refresh draws it. mainlandID must be set first, because the background
 * sprites are loaded per mainland. A click makes this item the ScienceCoinView's SelectItem, and
 * IsSelect toggles the selected mark.
 */
using LitJson;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// "科技币 Item"
/// </summary>
public class ScienceCoinItem : ItemBase
{
    #region Filed
    /// <summary>
    /// There are always five slots, and InitView fills them from GroupStart/objStart1 through
    /// objStart5.
    /// </summary>
    private Image[] picStarts = new Image[5];
    /// <summary>
    /// 图片-背景
    /// </summary>
    private Image picBg;
    /// <summary>
    /// 图片-科技币图标
    /// </summary>
    private Image picIcon;
    /// <summary>
    /// 图片-等级图片
    /// </summary>
    private Image picLevelBg;
    /// <summary>
    /// 文字-等级
    /// </summary>
    private Text lblLevel;
    /// <summary>
    /// 【ID】
    /// </summary>
    [Tooltip("ID")]
    public int id;
    /// <summary>
    /// 图片-选中状态
    /// </summary>
    private Image picSelect;
    /// <summary>
    /// 按钮-选择
    /// </summary>
    private Button btnSelect;
    /// <summary>
    /// 图片-升级
    /// </summary>
    private Image picLevelUp;
    /// <summary>
    /// 科技币数据
    /// </summary>
    private ScienceCoinData data;
    /// <summary>
    /// 大陆ID
    /// </summary>
    [Tooltip("大陆ID")]
    public int mainlandID;
    /// <summary>
    /// 是否为选中状态
    /// </summary>
    private bool isSelect = false;
    #endregion

    #region Method
    protected override void InitView()
    {
        picBg = GameTools.FindComponent<Image>(transform, "picBg");
        picIcon = GameTools.FindComponent<Image>(transform, "picIcon");
        picLevelBg = GameTools.FindComponent<Image>(transform, "picLevelBg");
        lblLevel = GameTools.FindComponent<Text>(transform, "picLevelBg/lblLevel");
        for (int i = 0; i < picStarts.Length; i++)
        {
            picStarts[i] = GameTools.FindComponent<Image>(transform, "GroupStart/objStart" + (i + 1) + "/picStart");
        }
        // The background image is also the click target, so the button is looked up on picBg.
        btnSelect = GameTools.FindComponent<Button>(transform, "picBg");
        picSelect = GameTools.FindComponent<Image>(transform, "picSelect");
        picLevelUp = GameTools.FindComponent<Image>(transform, "picLevelUp");
    }

    protected override void RegisterEvent()
    {
        btnSelect.onClick.AddListener(OnBtnSelectClick);

    }

    protected override void CancelEvent()
    {
        btnSelect.onClick.RemoveAllListeners();
    }

    /// <summary>
    /// 科技币数据
    /// </summary>
    public ScienceCoinData Data
    {
        get { return data; }
    }
    /// <summary>
    /// 刷新Item数据
    /// </summary>
    /// <param name="data"></param>
    public void RefreshItem(ScienceCoinData data)
    {
        this.data = data;
        Refresh();
    }
    /// <summary>
    /// 刷新UI
    /// </summary>
    void Refresh()
    {
        picIcon.sprite = ResourceManager.LoadTexture(data.GetNowDataTempByLevel.Data.Icon);
        picBg.sprite = ResourceManager.LoadTextureByMainland("UI_jineng_04", mainlandID);
        picLevelBg.sprite = ResourceManager.LoadTextureByMainland("UI_jineng_02", mainlandID);
        lblLevel.text = "Level" + data.Level;
        // Every two levels fill one star, and an odd remainder adds a half star. Level 5:
        // fullStarCount is 2, so stars 0 and 1 are full, star 2 is half and stars 3 and 4 are
        // empty. Level 4: two stars are full and the rest empty. Level 10 or higher fills all
        // five.
        int fullStarCount = data.Level / 2;
        for (int i = 0; i < picStarts.Length; i++)
        {
            if (i < fullStarCount)
            {
                picStarts[i].fillAmount = 1;
                continue;
            }
            else if (i == fullStarCount && Data.Level % 2 == 0)
            {
                picStarts[i].fillAmount = 0;
                continue;
            }
            else if (i == fullStarCount)
            {
                picStarts[i].fillAmount = 0.5f;
                continue;
            }
            else
            {
                picStarts[i].fillAmount = 0;
            }
        }

    }
    /// <summary>
    /// 是否选中
    /// </summary>
    public bool IsSelect
    {
        get
        {
            return isSelect;
        }

        // Assign through the property so the selected mark always matches the flag.
        set
        {
            isSelect = value;
            picSelect.gameObject.SetActive(isSelect);
        }
    }
    /// <summary>
    /// 选中科技币
    /// </summary>
    private void OnBtnSelectClick()
    {
        // The item passes itself, so the view can read its public Data, mainlandID and IsSelect.
        Singletons<ViewManager>.Instance.GetView<ScienceCoinView>().SelectItem = this;
    }
    #endregion

}
