/*
 * Shows one role card in a list: lock or level badge, icon, collection progress slider, multiplier
 * and level label, a selected mark and a separate focus frame. InitView finds the child widgets by
 * path and RefreshItem fills them from a RoleCard. RegisterEvent and CancelEvent add and remove
 * the same click and "OnSelectRoleCard" listeners as a pair. A click reports the card to
 * RoleCardView and sets focus, while the broadcast event moves the selected mark to the card ID it
 * carries.
 */
using LitJson;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// "角色卡Item"
/// </summary>
public class RoleCardItem : ItemBase
{
    #region Filed
    /// <summary>
    /// 图片-图标
    /// </summary>
    private Image picIcon;
    /// <summary>
    /// 滑动条-数量滑动条
    /// </summary>
    private Slider sldNum;
    /// <summary>
    /// 文字-滑动条文字
    /// </summary>
    private Text lblNum;
    /// <summary>
    /// 文字-属性
    /// </summary>
    private Text lblAddition;
    /// <summary>
    /// 文字-等级
    /// </summary>
    private Text lblLevel;
    /// <summary>
    /// 图片-选中状态
    /// </summary>
    private Image picSelect;
    /// <summary>
    /// 按钮-点击
    /// </summary>
    private Button btnSelect;
    /// <summary>
    /// 图片-显示锁的状态
    /// </summary>
    private Image picLock;
    /// <summary>
    /// 物体-显示等级属性
    /// </summary>
    private GameObject objAddition;
    /// <summary>
    /// 图片-聚焦图片
    /// </summary>
    private Image picFocus;
    /// <summary>
    /// Item数据
    /// </summary>
    private RoleCard data;
    /// <summary>
    /// 是否为聚焦状态
    /// </summary>
    private bool isFocus = false;
    #endregion

    #region Method

    protected override void InitView()
    {
        picFocus = GameTools.FindComponent<Image>(transform, "picFocus");
        picIcon = GameTools.FindComponent<Image>(transform, "picIcon");
        sldNum = GameTools.FindComponent<Slider>(transform, "sldNum");
        lblNum = GameTools.FindComponent<Text>(transform, "sldNum/lblNum");
        lblAddition = GameTools.FindComponent<Text>(transform, "picAddition/lblAddition");
        objAddition = transform.Find("picAddition").gameObject;
        lblLevel = GameTools.FindComponent<Text>(transform, "picLevel/lblLevel");
        picSelect = GameTools.FindComponent<Image>(transform, "picSelect");
        btnSelect = GameTools.FindComponent<Button>(transform, "btnSelect");
        picLock = GameTools.FindComponent<Image>(transform, "picLock");

    }

    protected override void RegisterEvent()
    {
        btnSelect.onClick.AddListener(OnBtnSelectClick);
        EventDispatcher.Instance.AddListenerTrigger("OnSelectRoleCard", OnSelectRoleCard);
    }
    protected override void CancelEvent()
    {
        btnSelect.onClick.RemoveAllListeners();
        EventDispatcher.Instance.RemoveListenerTrigger("OnSelectRoleCard", OnSelectRoleCard);
    }
    public RoleCard Data
    {
        get { return data; }
    }
    /// <summary>
    /// Setting IsFocus also toggles the focus frame, so assign through the property rather than the
    /// field to keep the two in step.
    /// </summary>
    public bool IsFocus
    {
        get
        {
            return isFocus;
        }

        set
        {
            isFocus = value;
            picFocus.gameObject.SetActive(isFocus);
        }
    }
    /// <summary>
    /// 刷新角色卡数据
    /// </summary>
    /// <param name="data"></param>
    public void RefreshItem(RoleCard data)
    {
        this.data = data;
        // Level 0 means locked: the lock shows and the multiplier badge hides, and any level above
        // 0 reverses both.
        picLock.gameObject.SetActive(data.Level == 0);
        objAddition.SetActive(data.Level > 0);
        picIcon.sprite = ResourceManager.LoadTexture(data.DataTemp.Data.Icon);
        // The cast to float makes the division fractional, so 3 of 10 gives 0.3 instead of integer
        // 0. A MaxNum of 0 gives infinity or NaN rather than an exception.
        sldNum.value = (float)data.NowNum / data.MaxNum;
        lblNum.text = data.NowNum + "/" + data.MaxNum;
        lblAddition.text = "x" + data.LevelDataTemp.Data.AdditionValue;
        // A missing next-level row marks the top level, so the label reads Max with no number.
        if (data.NextLevelDataTemp == null)
        {
            lblLevel.text = "Max " + "";
        }
        else
        {
            lblLevel.text = "Level " + data.Level;
        }
        // The selected mark starts from the card's IsUse flag, and later OnSelectRoleCard events
        // overwrite it.
        picSelect.gameObject.SetActive(data.IsUse);
       
    }
    /// <summary>
    /// 选中角色卡
    /// </summary>
    void OnBtnSelectClick()
    {
        PlaySoundManager.PlayButtonSound();
        // The card goes to RoleCardView before focus is set, and this item does not clear focus on
        // any other item.
        Singletons<ViewManager>.Instance.GetView<RoleCardView>().OnSelectCard(data);
        IsFocus = true;
        GuideManager.instance.StartGuide((int)GuideEnum.OpenBox,false);
    }

    /// <summary>
    /// 选中其它角色卡，改变状态
    /// </summary>
    /// <param name="value"></param>
    private void OnSelectRoleCard(object value)
    {
        // Items that have not been refreshed have no data and ignore the event. The payload must
        // be a RoleCard or the cast throws. Example: an event carrying card ID 7 shows the
        // selected mark only on the item whose own ID is 7 and hides it on every other refreshed
        // item.
        if (data != null)
        {
            var card = (RoleCard)value;
            int cardId = card.DataTemp.Data.ID;
            picSelect.gameObject.SetActive(data.DataTemp.Data.ID == cardId);
        }
    }
    #endregion
}
