/*
 * Shows one actor type's role cards and lets the player select a card, browse between actor types,
 * open boxes, or go to the shop. OnOpen is the single refresh path: the arrow buttons and the
 * unlock button call it again with a new actor type, and it rebuilds the card slots, the title,
 * the lock gate and the box counter. Tapping a card calls OnSelectCard, which slides a bottom
 * detail panel up and fills it through RefreshSelectRoleCard. The close-bottom button clears the
 * selection and slides the panel back. Guide progress flags saved in PlayerPrefs decide which
 * buttons appear until the role cards are unlocked, and a save event reveals them live.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class RoleCardView : ViewBase
{
    private Button btnClose;
    private Button btnRole;
    /// <summary>
    /// Ten fixed slots, bound in InitView to children named RoleCardItem1 through RoleCardItem10.
    /// </summary>
    private RoleCardItem[] listRoleCard = new RoleCardItem[10];
    private Text lblActorTile;
    private Button btnLeft;
    private Button btnRight;
    private Button btnShop;
    private Button btnOpenBox;
    private Text lblBoxNum;
    private Transform groupBottom;
    private Button btnCloseBottom;
    private TweenPosition twnPos;
    private Image picSelectIcon;
    private Slider sldSelectNum;
    private Text lblSelectNum;
    private Text lblSelectGrade;
    private Text lblSelectLevel;
    private Text lblSelectAddition;
    private Text lblSelectDes;
    private Transform groupAdditional;
    private Text lblAdditionalAdditionalValue;
    private Image picAdditionalIcon;
    private Button btnStart;
    private Transform groupRole;
    private Button btnRoleClose;
    private GameObject groupLock;
    private Button btnUnlock;
    /// <summary>
    /// Public so other code can read the shown actor type, but hidden from the Inspector.
    /// </summary>
    [HideInInspector]
    public ActorType actorType;
    /// <summary>
    /// Integer form of actorType, used for arrow navigation between indices 0 and 2.
    /// </summary>
    private int actorIndex;
    protected override void InitView()
    {
        btnClose = GameTools.FindComponent<Button>(transform, "btnClose");
        btnRole = GameTools.FindComponent<Button>(transform, "GroupTop/btnRole");
        for (int i = 0; i < listRoleCard.Length; i++)
        {
            listRoleCard[i] = GameTools.FindComponent<RoleCardItem>(transform, "GroupInfo/GroupCard/CardList/RoleCardItem" + (i + 1));
        }
        lblActorTile = GameTools.FindComponent<Text>(transform, "GroupInfo/GroupCard/picTitle/lblTitle");
        btnLeft = GameTools.FindComponent<Button>(transform, "GroupInfo/GroupButton/btnLeft");
        btnRight = GameTools.FindComponent<Button>(transform, "GroupInfo/GroupButton/btnRight");
        btnShop = GameTools.FindComponent<Button>(transform, "GroupBox/btnShop");
        btnOpenBox = GameTools.FindComponent<Button>(transform, "GroupBox/btnOpenBox");
        lblBoxNum = GameTools.FindComponent<Text>(transform, "GroupBox/btnOpenBox/picNum/lblNum");
        groupBottom = transform.Find("GroupBottom");

        btnCloseBottom = GameTools.FindComponent<Button>(transform, "btnCloseBottom");
        twnPos = groupBottom.GetComponent<TweenPosition>();
        picSelectIcon = GameTools.FindComponent<Image>(transform, "GroupBottom/RoleCardItem/picIcon");
        sldSelectNum = GameTools.FindComponent<Slider>(transform, "GroupBottom/RoleCardItem/sldNum");
        lblSelectNum = GameTools.FindComponent<Text>(transform, "GroupBottom/RoleCardItem/sldNum/lblNum");
        lblSelectGrade = GameTools.FindComponent<Text>(transform, "GroupBottom/lblGrade");
        lblSelectLevel = GameTools.FindComponent<Text>(transform, "GroupBottom/lblLevel");
        lblSelectAddition = GameTools.FindComponent<Text>(transform, "GroupBottom/picAddition/lblAddition");
        lblSelectDes = GameTools.FindComponent<Text>(transform, "GroupBottom/lblDes");
        groupAdditional = transform.Find("GroupBottom/GroupAdditional");
        lblAdditionalAdditionalValue = GameTools.FindComponent<Text>(transform, "GroupBottom/GroupAdditional/lblAdditionalAdditionalValue");
        picAdditionalIcon = GameTools.FindComponent<Image>(transform, "GroupBottom/GroupAdditional/picAdditionalIcon");
        btnStart = GameTools.FindComponent<Button>(transform, "GroupBottom/btnStart");

        groupRole = transform.Find("GroupRole");
        btnRoleClose = GameTools.FindComponent<Button>(transform, "GroupRole/picMask");

        groupLock = transform.Find("GroupLock").gameObject;
        btnUnlock = GameTools.FindComponent<Button>(transform, "GroupLock/btnUnlock");
        // The tween's start is the panel's resting position and its end is 300 units higher, so
        // PlayForward slides the detail panel up and PlayReverse slides it back down.
        twnPos.from = groupBottom.localPosition;
        twnPos.to = new Vector2(groupBottom.localPosition.x, groupBottom.localPosition.y + 300);
    }

    protected override void RegisterEvent()
    {
        btnClose.onClick.AddListener(OnBtnCloseClick);
        btnCloseBottom.onClick.AddListener(OnBtnCloseBottomClick);
        btnRole.onClick.AddListener(OnBtnRoleClick);
        btnLeft.onClick.AddListener(OnBtnLeftClick);
        btnRight.onClick.AddListener(OnBtnRightClick);
        btnShop.onClick.AddListener(OnBtnShopClick);
        btnOpenBox.onClick.AddListener(OnBtnOpenBoxClick);
        btnStart.onClick.AddListener(OnBtnStartClick);
        btnRoleClose.onClick.AddListener(OnBtnRoleCloseClick);
        btnUnlock.onClick.AddListener(OnBtnUnlockClick);

        EventDispatcher.Instance.AddListenerTrigger("OnSaveData_Bool", OnSaveData_Bool);
    }

    protected override void CancelEvent()
    {
        btnClose.onClick.RemoveAllListeners();
        btnRole.onClick.RemoveAllListeners();
        btnLeft.onClick.RemoveAllListeners();
        btnRight.onClick.RemoveAllListeners();
        btnShop.onClick.RemoveAllListeners();
        btnOpenBox.onClick.RemoveAllListeners();
        btnStart.onClick.RemoveAllListeners();
        btnRoleClose.onClick.RemoveAllListeners();
        btnCloseBottom.onClick.RemoveAllListeners();
        btnUnlock.onClick.RemoveAllListeners();

        EventDispatcher.Instance.RemoveListenerTrigger("OnSaveData_Bool", OnSaveData_Bool);
    }

    /// <summary>
    /// Only value[0] is read, and it must be a boxed ActorType; the arrow and unlock handlers pass
    /// one-element arrays built that way.
    /// </summary>
    public override void OnOpen(object[] value)
    {
        base.OnOpen(value);

        actorType = (ActorType)value[0];
        actorIndex = (int)actorType;

        btnRight.interactable = actorIndex <= 2;
        btnLeft.interactable = actorIndex >= 0;

        lblActorTile.text = GameConfigs.DicActorName[actorType];

        RefreshCardList();

        // The lock overlay stays up until the unlock flag has been saved as true.
        groupLock.SetActive(!PlayerPrefsTools.GetBool("OnRoleCardUnlock_", false));

        // While the cards are still locked, each button appears only after its matching guide flag
        // has been saved.
        if (!PlayerPrefsTools.GetBool("OnRoleCardUnlock_", false))
        {
            btnUnlock.gameObject.SetActive(PlayerPrefsTools.GetBool(GuideGameState.OpenTenMiner, false));
            btnLeft.gameObject.SetActive(PlayerPrefsTools.GetBool(GuideGameState.CompleteRoleCardGuide, false));
            btnRight.gameObject.SetActive(PlayerPrefsTools.GetBool(GuideGameState.CompleteRoleCardGuide, false));
            btnShop.gameObject.SetActive(PlayerPrefsTools.GetBool(GuideGameState.CompleteRoleCardGuide, false));

            // A player who has not played the OpenBox guide and has no boxes is given one box item
            // with ID 2001, so the guide has a box to open.
            if (!GuideManager.instance.CheckGuidePlay((int)GuideEnum.OpenBox) && Singletons<Playerinfo>.Instance.GetBoxItemCount == 0)
                Singletons<Playerinfo>.Instance.AddBoxItem(2001, 1);
        }

        btnOpenBox.gameObject.SetActive(Singletons<Playerinfo>.Instance.GetBoxItemCount > 0);
        lblBoxNum.text = Singletons<Playerinfo>.Instance.GetBoxItemCount.ToString();

        // These final assignments leave left enabled only above index 0 and right only below 2,
        // limiting navigation to indices 0 to 2.
        btnLeft.interactable = actorIndex > 0;
        btnRight.interactable = actorIndex < 2;
    }

    /// <summary>
    /// The event payload is the saved PlayerPrefs key, so buttons whose guide flag is saved while
    /// the view is open appear without reopening it.
    /// </summary>
    private void OnSaveData_Bool(object value)
    {
        string key = (string)value;

        if (key == GuideGameState.OpenTenMiner)
        {
            btnUnlock.gameObject.SetActive(true);
        }
        else if (key == GuideGameState.CompleteRoleCardGuide)
        {
            btnLeft.gameObject.SetActive(true);
            btnRight.gameObject.SetActive(true);
            btnShop.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Fills slots in dictionary enumeration order, grade by grade, with the slot index running on
    /// across grades; with grade lists of 4, 3 and 3 cards, slots 0–3, 4–6 and 7–9 are used.
    /// </summary>
    private void RefreshCardList()
    {      
        Dictionary<GradeType, List<RoleCard>> listData = Singletons<Playerinfo>.Instance.DicRoleCard[actorType];

        int index = 0;
        foreach (var item in listData)
        {
            for (int i = 0; i < item.Value.Count; i++)
            {
                listRoleCard[index].RefreshItem(item.Value[i]);
                index++;
            }
        }

    }

    /// <summary>
    /// Undoes OnSelectCard: it hides the overlay button, clears the selection so Start does
    /// nothing, drops focus on every slot, and slides the panel back down.
    /// </summary>
    private void OnBtnCloseBottomClick()
    {
        PlaySoundManager.PlayButtonSound();
        btnCloseBottom.gameObject.SetActive(false);
        SelectData = null;
        for (int i = 0; i < listRoleCard.Length; i++)
        {
            listRoleCard[i].IsFocus = false;
        }
        twnPos.PlayReverse();
    }

    private void OnBtnRoleClick()
    {
        PlaySoundManager.PlayButtonSound();
        groupRole.gameObject.SetActive(true);
    }

    /// <summary>
    /// Moves to the previous actor type, clamping at 0, then reruns OnOpen, which recomputes both
    /// arrow states from the new index; from index 1, one press reaches 0 and disables the left
    /// arrow.
    /// </summary>
    private void OnBtnLeftClick()
    {
        PlaySoundManager.PlayButtonSound();
        actorIndex--;
        if(actorIndex < 0)
        {
            actorIndex = 0;
            btnLeft.interactable = false;
        }

        btnLeft.interactable = actorIndex > 0;

        OnOpen(new object[] {(ActorType)actorIndex });

    }

    /// <summary>
    /// Moves to the next actor type, clamping at 2, then reruns OnOpen with the new index.
    /// </summary>
    private void OnBtnRightClick()
    {
        PlaySoundManager.PlayButtonSound();
        actorIndex++;
        if (actorIndex > 2)
        {
            actorIndex = 2;
        }

        btnRight.interactable = actorIndex < 2;

        OnOpen(new object[] { (ActorType)actorIndex });
    }

    private void OnBtnShopClick()
    {
        PlaySoundManager.PlayButtonSound();
        // This view is closed before the shop opens, so the shop replaces it instead of stacking
        // on top.
        Singletons<ViewManager>.Instance.CloseView<RoleCardView>();
        Singletons<ViewManager>.Instance.OpenView<ShopView>();
    }

    private void OnBtnOpenBoxClick()
    {
        PlaySoundManager.PlayButtonSound();
        Singletons<ViewManager>.Instance.OpenView<OpenBoxView>();
        // Opening a box ends the Alliance guide and moves the tutorial on to the OpenBox guide.
        GuideManager.instance.CloseGuide((int)GuideEnum.Alliance);
        GuideManager.instance.StartGuide((int)GuideEnum.OpenBox, true);
        GuideManager.instance.StartGuide((int)GuideEnum.OpenBox, false);
        GuideManager.instance.StartGuide((int)GuideEnum.OpenBox, false);

    }

    /// <summary>
    /// Does nothing when no card is selected.
    /// </summary>
    private void OnBtnStartClick()
    {
        if(SelectData != null)
        {
            PlaySoundManager.PlayButtonSound();

            // The selected card is identified to Playerinfo by actor type, grade and card ID.
            Singletons<Playerinfo>.Instance.OnSelectRoleCard(SelectData.DataTemp.ActorType, SelectData.DataTemp.GradeType, SelectData.DataTemp.Data.ID);
            // Start is disabled right after use; RefreshSelectRoleCard enables it again only for a
            // card that is not in use.
            btnStart.interactable = false;

            GuideManager.instance.CloseGuide((int)GuideEnum.OpenBox);
            // The slots are redrawn so they show the new selection state.
            RefreshCardList();
        }
    }

    private void OnBtnRoleCloseClick()
    {
        PlaySoundManager.PlayButtonSound();
        groupRole.gameObject.SetActive(false);
    }

    /// <summary>
    /// Saves the unlock flag and reruns OnOpen for the same actor type, so the locked-state branch
    /// is skipped from now on.
    /// </summary>
    private void OnBtnUnlockClick()
    {
        PlaySoundManager.PlayButtonSound();
        groupLock.SetActive(false);
        PlayerPrefsTools.SetData("OnRoleCardUnlock_",true);
        OnOpen(new object[] { actorType });
    }

    /// <summary>
    /// Tapping the card that is already selected, matched by card ID, returns early, so the panel
    /// is neither reset nor animated again.
    /// </summary>
    public void OnSelectCard(RoleCard data)
    {
        if (SelectData != null && SelectData.DataTemp.Data.ID == data.DataTemp.Data.ID)
            return;

        btnCloseBottom.gameObject.SetActive(true);
        SelectData = data;
        twnPos.PlayForward();

        RefreshSelectRoleCard();

        for (int i = 0; i < listRoleCard.Length; i++)
        {
            listRoleCard[i].IsFocus = false;
        }

    }

    /// <summary>
    /// The card shown in the bottom panel; null when nothing is selected.
    /// </summary>
    RoleCard SelectData;

    /// <summary>
    /// Requires SelectData to be non-null; OnSelectCard sets it before calling this method.
    /// </summary>
    private void RefreshSelectRoleCard()
    {
        btnStart.interactable = !SelectData.IsUse;

        picSelectIcon.sprite = ResourceManager.LoadTexture(SelectData.DataTemp.Data.Icon);

        // Both counts are cast to float so the fill is a fraction: 3 of 10 gives 0.3 and the label
        // reads "3/10".
        sldSelectNum.value = (float)SelectData.NowNum / (float)SelectData.MaxNum;
        lblSelectNum.text = SelectData.NowNum + "/" + SelectData.MaxNum;
        lblSelectGrade.text = GameConfigs.DicGradeName[SelectData.DataTemp.GradeType];
        // Grade colours are stored as hex strings in config and converted to a Color here.
        lblSelectGrade.color = GameTools.HexToColor(GameConfigs.DicGradeColor[SelectData.DataTemp.GradeType]);

        lblSelectLevel.text = "Level " + SelectData.Level;
        lblSelectAddition.text = "x" + SelectData.LevelDataTemp.Data.AdditionValue;

        // The description template holds "###" as a placeholder for the level's addition value;
        // with a value of 2 it reads as that text with "2" put in its place.
        lblSelectDes.text = SelectData.DataTemp.Data.Des.Replace("###", SelectData.LevelDataTemp.Data.AdditionValue.ToString());

        groupAdditional.gameObject.SetActive(SelectData.LevelDataTemp.IsAdditional);

        // The extra bonus line appears only when the level row is marked as additional.
        if (SelectData.LevelDataTemp.IsAdditional)
        {
            // An AdditionalRound of 0 means the bonus applies to all income, giving for example
            // "x2 Global Income"; any other value is a mainland ID, and that mainland's name is
            // placed in the text.
            if (SelectData.LevelDataTemp.Data.AdditionalRound == 0)
            {
                lblAdditionalAdditionalValue.text = "x" + SelectData.LevelDataTemp.Data.AdditionalAdditionalValue + " Global Income";
            }
            else
            {
                string name = GameTools.GetMainlandByID(SelectData.LevelDataTemp.Data.AdditionalRound).Data.Name;
                lblAdditionalAdditionalValue.text = "x" + SelectData.LevelDataTemp.Data.AdditionalAdditionalValue + " " + name + " Continent Income";
            }
        }
    }

}
