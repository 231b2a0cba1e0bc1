/*
 * Shows a confirmation popup before an income-boost item is used. Open keeps the item, shows the
 * popup, and fills the icon and a sentence built from the item's multiplier and duration. Yes uses
 * the item through Playerinfo by its ID and then hides the popup. The mask and No only hide it.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 使用增益物品提示
/// </summary>
public class GroupUsePrompt : ItemBase
{
    /// <summary>
    /// 关闭按钮
    /// </summary>
    Button btnClose;
    /// <summary>
    /// 需要激活的物品图标
    /// </summary>
    Image picIcon;
    /// <summary>
    /// 文本描述
    /// </summary>
    Text lblDes;
    /// <summary>
    /// 激活按钮
    /// </summary>
    Button btnYes;
    /// <summary>
    /// 不激活
    /// </summary>
    Button btnNo;
    /// <summary>
    /// 数据
    /// </summary>
    StrengthenItemDataItem data;

    protected override void InitView()
    {
        // The mask object is used as the close button, so tapping it hides the popup the same way
        // No does.
        btnClose = GameTools.FindComponent<Button>(transform, "picMask");
        picIcon = GameTools.FindComponent<Image>(transform, "GroupInfo/picIcon");
        lblDes = GameTools.FindComponent<Text>(transform, "GroupInfo/lblDes");
        btnYes = GameTools.FindComponent<Button>(transform, "GroupInfo/btnYes");
        btnNo = GameTools.FindComponent<Button>(transform, "GroupInfo/btnNo");
    }

    protected override void RegisterEvent()
    {
        btnClose.onClick.AddListener(OnBtnCloseClick);
        btnYes.onClick.AddListener(OnBtnYesClick);
        btnNo.onClick.AddListener(OnBtnNoClick);
    }

    protected override void CancelEvent()
    {
        btnClose.onClick.RemoveAllListeners();
        btnYes.onClick.RemoveAllListeners();
        btnNo.onClick.RemoveAllListeners();
    }

    /// <summary>数据</summary>
    public StrengthenItemDataItem Data { get { return data; } }

    public void Open(StrengthenItemDataItem data)
    {
        // Stored before anything else, because Data and OnBtnYesClick read the item from this
        // field; Yes pressed before any Open would find it null.
        this.data = data;
        gameObject.SetActive(true);
        picIcon.sprite = ResourceManager.LoadTexture(data.Data.Icon);
        // TimeToString also fills these hour, minute and second parts, but only its returned
        // string is used in the sentence.
        string hour, minute, second;
        lblDes.text = "Use your " + data.Data.Multiple + "x income boost for " + GameTools.TimeToString(out hour, out minute, out second, data.Data.Time) + " now?";
    }

    private void OnBtnCloseClick()
    {
        PlaySoundManager.PlayButtonSound();
        gameObject.SetActive(false);
    }

    private void OnBtnYesClick()
    {
        PlaySoundManager.PlayButtonSound();
        // Uses the ID of the item from the latest Open call, then hides the popup whether or not
        // the use changes anything visible here.
        Singletons<Playerinfo>.Instance.UseStrengthenItem(data.Data.ID);
        gameObject.SetActive(false);
    }

    private void OnBtnNoClick()
    {
        PlaySoundManager.PlayButtonSound();
        gameObject.SetActive(false);
    }
}
