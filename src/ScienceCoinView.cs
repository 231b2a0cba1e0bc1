/*
 * Runs a panel where the player spends science coins, counted separately per mainland, to unlock
 * and level up research items. It can also buy missing coins with diamonds, pay diamonds to reset
 * every item, or pay gold once to unlock the whole panel. InitView looks up each widget by
 * hierarchy path and RegisterEvent wires the buttons. OnOpen subscribes to dispatcher events and
 * fills the coin labels and item list, and OnClose removes those subscriptions. Setting SelectItem
 * fills and slides up a bottom detail panel. Unlocking there spends coins, or when coins are short
 * opens a buy dialog whose purchase re-runs the same unlock step through the shared selectItem and
 * buyCount fields.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
public class ScienceCoinView : ViewBase
{
    Text lblScienceCoin1Value;
    Text lblScienceCoin2Value;
    Text lblScienceCoin3Value;
    Button btnClose;
    Button btnReset;
    TweenPosition twnPosBottom;
    Image picSelectItemIconBg;
    Image picSelectItemIcon;
    Image picSelectItemLevelBg;
    Text lblSelectItemLevel;
    Text lblSelectItemDes;
    Text lblNextLevel;
    Button btnUnlock;
    Text lblUnlockText;
    Text lblUnlockSpend;
    Image picSpendIcon;
    GameObject objStart;
    /// <summary>
    /// Five star images for the selected item, two levels per star, filled in RefreshSelectItem.
    /// </summary>
    Image[] picSelectItemSart = new Image[5];
    GameObject groupReset;
    Button btnCloseReset;
    Text lblDiamondValue;
    Text lblResetDes;
    Button btnResetYse;
    Button btnCloseBottom;
    /// <summary>
    /// Items found under GroupScienceCoin/ScienceCoin; each item's id is the key used to fetch its
    /// data from Playerinfo, and its mainlandID picks which coin pays for it.
    /// </summary>
    ScienceCoinItem[] listItem;

    GameObject groupBuy;
    Button btnCloseBuy;
    Text lblBuyDiamondValue;
    Text lblBuyCount;
    Image picBuyIcon;
    Button btnBuy;
    Text lblPrice;
    
    GameObject groupLock;
    Button btnUnlockSystem;
    /// <summary>
    /// Every path is resolved against this view's transform, so renaming or moving a child in the
    /// prefab breaks the matching lookup here.
    /// </summary>
    protected override void InitView()
    {
        lblScienceCoin1Value = GameTools.FindComponent<Text>(transform, "GroupTop/GroupScienceCoin1/picBg/lblValue");
        lblScienceCoin2Value = GameTools.FindComponent<Text>(transform, "GroupTop/GroupScienceCoin2/picBg/lblValue");
        lblScienceCoin3Value = GameTools.FindComponent<Text>(transform, "GroupTop/GroupScienceCoin3/picBg/lblValue");
        btnClose = GameTools.FindComponent<Button>(transform, "btnClose");
        btnReset = GameTools.FindComponent<Button>(transform, "GroupTop/btnReset");
        twnPosBottom = GameTools.FindComponent<TweenPosition>(transform, "GroupBottom");
        picSelectItemIconBg = GameTools.FindComponent<Image>(transform, "GroupBottom/ScienceCoinItem/picBg");
        picSelectItemIcon = GameTools.FindComponent<Image>(transform, "GroupBottom/ScienceCoinItem/picIcon");
        picSelectItemLevelBg = GameTools.FindComponent<Image>(transform, "GroupBottom/ScienceCoinItem/picLevelBg");
        lblSelectItemLevel = GameTools.FindComponent<Text>(transform, "GroupBottom/ScienceCoinItem/picLevelBg/lblLevel");
        lblSelectItemDes = GameTools.FindComponent<Text>(transform, "GroupBottom/lblDes");
        lblNextLevel = GameTools.FindComponent<Text>(transform, "GroupBottom/lblNextLevel");
        btnUnlock = GameTools.FindComponent<Button>(transform, "GroupBottom/btnUnlock");
        lblUnlockText = GameTools.FindComponent<Text>(transform, "GroupBottom/btnUnlock/lblUnlock");
        lblUnlockSpend = GameTools.FindComponent<Text>(transform, "GroupBottom/btnUnlock/lblSpend");
        picSpendIcon = GameTools.FindComponent<Image>(transform, "GroupBottom/btnUnlock/lblSpend/picIcon");
        btnCloseBottom = GameTools.FindComponent<Button>(transform, "GroupScienceCoin/ScienceCoin/picBg");
        // The star container is also toggled as a whole in RefreshSelectItem, hiding all stars for
        // locked items.
        objStart = transform.Find("GroupBottom/ScienceCoinItem/GroupStart").gameObject;
        for (int i = 0; i < picSelectItemSart.Length; i++)
        {
            // Children are expected to be named objStart1 to objStart5, matching the array's
            // length of five.
            picSelectItemSart[i] =  GameTools.FindComponent<Image>(objStart.transform, "objStart" + (i+1) + "/picStart");
        }
        // The tween runs from the panel's current local position to a point 308 units higher, so
        // this must run while the bottom panel sits at its hidden rest position; PlayForward
        // raises it and PlayReverse lowers it.
        twnPosBottom.from = twnPosBottom.transform.localPosition;
        twnPosBottom.to = new Vector2(twnPosBottom.transform.localPosition.x, twnPosBottom.transform.localPosition.y + 308);
        listItem = transform.Find("GroupScienceCoin/ScienceCoin").GetComponentsInChildren<ScienceCoinItem>();

        groupReset = transform.Find("GroupReset").gameObject;
        btnCloseReset = GameTools.FindComponent<Button>(transform, "GroupReset/picMask");
        lblDiamondValue = GameTools.FindComponent<Text>(transform, "GroupReset/GroupInfo/GroupDiamond/picBg/lblValue");
        lblResetDes = GameTools.FindComponent<Text>(transform, "GroupReset/GroupInfo/lblDes");
        btnResetYse = GameTools.FindComponent<Button>(transform, "GroupReset/GroupInfo/btnYes");

        groupBuy = transform.Find("GroupBuy").gameObject;
        btnCloseBuy = GameTools.FindComponent<Button>(transform, "GroupBuy/picMask");
        lblBuyDiamondValue = GameTools.FindComponent<Text>(transform, "GroupBuy/GroupInfo/GroupDiamond/picBg/lblValue");
        lblBuyCount = GameTools.FindComponent<Text>(transform, "GroupBuy/GroupInfo/lblBuyCount");
        picBuyIcon = GameTools.FindComponent<Image>(transform, "GroupBuy/GroupInfo/lblBuyCount/picIcon");
        btnBuy = GameTools.FindComponent<Button>(transform, "GroupBuy/GroupInfo/btnBuy");
        lblPrice = GameTools.FindComponent<Text>(transform, "GroupBuy/GroupInfo/btnBuy/lblPrice");
        // Publishes the item area's Gesture on the ViewManager singleton so code outside this view
        // can reach it.
        Singletons<ViewManager>.Instance.ScienceCoin = GameTools.FindComponent<Gesture>(transform, "GroupScienceCoin/ScienceCoin");
       
        groupLock = transform.Find("GroupLock").gameObject;
        btnUnlockSystem = GameTools.FindComponent<Button>(transform, "GroupLock/btnUnlock");
        
    }
    protected override void RegisterEvent()
    {
        btnClose.onClick.AddListener(OnBtnCloseClick);
        btnReset.onClick.AddListener(OnBtnResetClick);
        btnUnlock.onClick.AddListener(OnBtnUnlockClick);
        btnResetYse.onClick.AddListener(OnBtnResetYesClick);
        btnCloseReset.onClick.AddListener(OnBtnResetCloseClick);
        btnCloseBottom.onClick.AddListener(OnBtnCloseBottomClick);
        btnCloseBuy.onClick.AddListener(OnBtnCloseBuyClick);
        btnBuy.onClick.AddListener(OnBtnBuyClick);
        btnUnlockSystem.onClick.AddListener(OnBtnUnlockSystemClick);
    }
    /// <summary>
    /// RemoveAllListeners clears every handler on these buttons, not only the ones RegisterEvent
    /// added.
    /// </summary>
    protected override void CancelEvent()
    {
        btnClose.onClick.RemoveAllListeners();
        btnReset.onClick.RemoveAllListeners();
        btnUnlock.onClick.RemoveAllListeners();
        btnResetYse.onClick.RemoveAllListeners();
        btnCloseReset.onClick.RemoveAllListeners();
        btnCloseBottom.onClick.RemoveAllListeners();
        btnCloseBuy.onClick.RemoveAllListeners();
        btnBuy.onClick.RemoveAllListeners();
        btnUnlockSystem.onClick.RemoveAllListeners();
    }

    public override void OnOpen(object[] value)
    {
        base.OnOpen(value);
        // Each of these five subscriptions has a matching removal in OnClose.
        EventDispatcher.Instance.AddListenerTrigger("OnDiamondChange", OnDiamondChange);
        EventDispatcher.Instance.AddListenerTrigger("OnGoldChange", OnGoldChange);
        EventDispatcher.Instance.AddListenerTrigger("OnScienceCoinChange", OnScienceCoinChange);
        EventDispatcher.Instance.AddListenerTrigger("OnScienceCoinUnlock", OnScienceCoinUnlock);
        EventDispatcher.Instance.AddListenerTrigger("OnSaveData_Bool", OnSaveData_Bool);
        lblScienceCoin1Value.text = Singletons<Playerinfo>.Instance.GetScienceCoin(1).ToString();
        lblScienceCoin2Value.text = Singletons<Playerinfo>.Instance.GetScienceCoin(2).ToString();
        lblScienceCoin3Value.text = Singletons<Playerinfo>.Instance.GetScienceCoin(3).ToString();
        RefreshItem();
        // The lock overlay stays up until the saved flag "OnScienceCoinUnlock" is true, which only
        // OnBtnUnlockSystemClick writes.
        groupLock.SetActive(!PlayerPrefsTools.GetBool("OnScienceCoinUnlock", false));
        if (!PlayerPrefsTools.GetBool("OnScienceCoinUnlock", false))
        {
            // Uses the same gold threshold that OnBtnUnlockSystemClick checks and OnGoldChange
            // recomputes.
            btnUnlockSystem.interactable = Singletons<Playerinfo>.Instance.Gold >= 2.88e+18;
            // The unlock button appears only once the OpenFiveMiner guide flag is saved; if it is
            // saved while the panel is open, OnSaveData_Bool shows it.
            btnUnlockSystem.gameObject.SetActive(PlayerPrefsTools.GetBool(GuideGameState.OpenFiveMiner, false));
        }
    }

    /// <summary>
    /// Redraws every item from its current Playerinfo data and shows the reset button only when at
    /// least one item is unlocked; an empty list leaves the button hidden.
    /// </summary>
    void RefreshItem()
    {
        bool isOpenReset = false;
        for (int i = 0; i < listItem.Length; i++)
        {
            if (Singletons<Playerinfo>.Instance.GetScienceCoinDataByID(listItem[i].id).IsUnlock)
            {
                isOpenReset = true;
            }
            listItem[i].RefreshItem(Singletons<Playerinfo>.Instance.GetScienceCoinDataByID(listItem[i].id));
        }
        btnReset.gameObject.SetActive(isOpenReset);
    }

    private void OnSaveData_Bool(object value)
    {
        // The payload is cast straight to string, so a non-string payload throws
        // InvalidCastException.
        string key = (string)value;
        if (key == GuideGameState.OpenFiveMiner)
        {
            btnUnlockSystem.gameObject.SetActive(true);
        }
    }
   
    ScienceCoinItem selectItem;

    /// <summary>
    /// Setting null lowers the detail panel. A non-null item is drawn first, then the panel rises,
    /// then every item's IsSelect is cleared before the chosen one is set, so exactly the chosen
    /// item stays highlighted.
    /// </summary>
    public ScienceCoinItem SelectItem
    {
        get { return selectItem; }
        set
        {
            selectItem = value;
            if (selectItem == null)
            {
                twnPosBottom.PlayReverse();
            }
            else
            {
                RefreshSelectItem();
                twnPosBottom.PlayForward();
                for (int i = 0; i < listItem.Length; i++)
                {
                    listItem[i].IsSelect = false;
                }
                selectItem.IsSelect = true;
            }
        }
    }

    /// <summary>
    /// Fills the bottom panel from selectItem, which must be non-null; when its Data is null
    /// nothing is changed.
    /// </summary>
    void RefreshSelectItem()
    {
        if (selectItem.Data != null)
        {
            picSelectItemIcon.sprite = ResourceManager.LoadTexture( selectItem.Data.GetNowDataTempByLevel.Data.Icon);
            picSelectItemIconBg.sprite = ResourceManager.LoadTextureByMainland("UI_jineng_04", selectItem.mainlandID);
            picSelectItemLevelBg.sprite=ResourceManager.LoadTextureByMainland("UI_jineng_02", selectItem.mainlandID);
            picSpendIcon.sprite =ResourceManager.LoadTextureByMainland("ScienceCoinIcon", selectItem.mainlandID);
            lblUnlockSpend.text = selectItem.Data.GetNowDataTempByLevel.Data.Spend.ToString();
            // Level 0 means the item has not been bought yet, so the button reads Unlock instead
            // of Level Up.
            lblUnlockText.text = selectItem.Data.Level == 0 ? "Unlock" : "Level Up";
            bool isHaveNext = selectItem.Data.GetNextDataTempLevel != null;
            // Replaces the "###" placeholder with the value as a percentage; for example ShowValue
            // 0.5 gives "50%".
            string desStr = selectItem.Data.GetNowDataTempByLevel.Data.Des.Replace("###", selectItem.Data.GetNowDataTempByLevel.Data.ShowValue * 100 + "%");
            //科学币功能增加一个未解锁时候的描述（未解锁展示下一级的数值）
            if (selectItem.Data.Level==0)
            {
                // At level 0 the next-level template is read without a null check, so this relies
                // on every level-0 item having a next level.
                desStr= selectItem.Data.GetNowDataTempByLevel.Data.Des.Replace("###",  selectItem.Data.GetNextDataTempLevel.Data.ShowValue * 100 + "%");
            }
            
            lblSelectItemDes.text = desStr;
            objStart.SetActive(selectItem.Data.IsUnlock);
            picSelectItemLevelBg.gameObject.SetActive(selectItem.Data.IsUnlock);
            if (selectItem.Data.IsUnlock)
            {

                lblSelectItemLevel.text = "Level" + selectItem.Data.Level;
                // Two levels make one star. For example, Level 5 gives fullStarCount 2: stars 0
                // and 1 are full, star 2 is half because the level is odd, and stars 3 and 4 are
                // empty. Level 4 leaves star 2 empty, and Level 10 fills all five.
                int fullStarCount = selectItem.Data.Level / 2;
                for (int i = 0; i < picSelectItemSart.Length; i++)
                {
                    if (i < fullStarCount)
                    {
                        picSelectItemSart[i].fillAmount = 1;
                    }
                    else if (i == fullStarCount && selectItem.Data.Level % 2 == 0)
                    {
                        picSelectItemSart[i].fillAmount = 0;
                    }
                    else if (i == fullStarCount)
                    {
                        picSelectItemSart[i].fillAmount = 0.5f;
                    }
                    else
                    {
                        picSelectItemSart[i].fillAmount = 0;
                    }
                }
                // When no next level exists the item is at its top level, so both the next-level
                // text and the upgrade button are hidden.
                lblNextLevel.gameObject.SetActive(isHaveNext);
                if (isHaveNext)
                {
                    lblNextLevel.text = "Next Level Add" + selectItem.Data.GetNextDataTempLevel.Data.ActionValue * 100 + "%"; 
                }
                btnUnlock.gameObject.SetActive(isHaveNext);
            }
            else
            {
                lblNextLevel.gameObject.SetActive(false);
                // A locked item can be bought when it has no prerequisite (PrepositionID 0) or
                // when the prerequisite item is already unlocked.
                if (selectItem.Data.GetNowDataTempByLevel.Data.PrepositionID == 0)
                {
                    btnUnlock.gameObject.SetActive(true);
                }
                else
                {
                    if (Singletons<Playerinfo>.Instance.GetScienceCoinDataByID(selectItem.Data.GetNowDataTempByLevel.Data.PrepositionID).IsUnlock)
                    {
                        btnUnlock.gameObject.SetActive(true);
                    }
                    else
                    {
                        btnUnlock.gameObject.SetActive(false);
                    }

                }
            }
        }
    }

    /// <summary>
    /// Opens the reset dialog with the current diamond count; OnDiamondChange keeps it current
    /// afterwards.
    /// </summary>
    void OnBtnResetClick()
    {
	    PlaySoundManager.PlayButtonSound();
        groupReset.SetActive(true);
        lblDiamondValue.text = Singletons<Playerinfo>.Instance.Diamond.ToString();
    }
    void OnBtnUnlockClick()
    {
        PlaySoundManager.PlayButtonSound();
        OnUnlock();
    }

    /// <summary>
    /// Compares the coins of the item's own mainland with the current level's Spend. With enough
    /// coins they are deducted and recorded as consumed, and then the level rises only if a next
    /// level exists. Otherwise the buy dialog opens for the shortfall.
    /// </summary>
    void OnUnlock()
    {
        if (SelectItem != null)
        {
            if (Singletons<Playerinfo>.Instance.GetScienceCoin(SelectItem.mainlandID) >= SelectItem.Data.GetNowDataTempByLevel.Data.Spend)
            {
                Singletons<Playerinfo>.Instance.AddScienceCoin(SelectItem.mainlandID, -SelectItem.Data.GetNowDataTempByLevel.Data.Spend);
                //统计科学硬币消耗
                Singletons<Playerinfo>.Instance.AddConsumeScienceCoin(SelectItem.mainlandID, SelectItem.Data.GetNowDataTempByLevel.Data.Spend);
                if (selectItem.Data.GetNextDataTempLevel != null)
                {
                    selectItem.Data.Level++;
                    // Redraws both the item in the list and the bottom panel so they show the new
                    // level.
                    selectItem.RefreshItem(selectItem.Data);
                    RefreshSelectItem();
                }
            }
            else
            {
                groupBuy.SetActive(true);
                lblBuyDiamondValue.text = Singletons<Playerinfo>.Instance.Diamond.ToString();
                // Shortfall example: Spend 30 with 12 coins owned gives buyCount 18, priced at 18
                // times ScienceCoinNormalDiamondPrice diamonds.
                buyCount = SelectItem.Data.GetNowDataTempByLevel.Data.Spend - Singletons<Playerinfo>.Instance.GetScienceCoin(SelectItem.mainlandID);
                lblBuyCount.text = "Buy the missing " + buyCount;
                picBuyIcon.sprite = ResourceManager.LoadTextureByMainland("ScienceCoinIcon", SelectItem.mainlandID);
                lblPrice.text = (buyCount * GameConfigs.ScienceCoinNormalDiamondPrice).ToString();
            } 
        }
    }
   

    void OnBtnResetCloseClick()
    {     
        PlaySoundManager.PlayButtonSound();
        groupReset.SetActive(false);
    }

    /// <summary>
    /// Resetting costs 400 diamonds. After ResetScienceCoin the list is redrawn and the selection
    /// is cleared, which lowers the detail panel.
    /// </summary>
    void OnBtnResetYesClick()
    {
        
        PlaySoundManager.PlayButtonSound();
        if (Singletons<Playerinfo>.Instance.Diamond >= 400)
        {
            Singletons<Playerinfo>.Instance.Diamond -= 400;
            Singletons<Playerinfo>.Instance.ResetScienceCoin();
            RefreshItem();
            SelectItem = null;
        }
        else
        {
            TipsView.ShowTips(GameConfigs.Tip_LackOfDiamonds);
        }
       
        
    }

    void OnBtnCloseBottomClick()
    {
        PlaySoundManager.PlayButtonSound();
        SelectItem = null;
    }
    void OnBtnCloseBuyClick()
    { 
        PlaySoundManager.PlayButtonSound();
        groupBuy.SetActive(false);
    }

    /// <summary>
    /// 购买科学币种类数量
    /// </summary>
    private int buyCount = 0;
    /// <summary>
    /// Uses the buyCount set by the last shortfall in OnUnlock and needs SelectItem non-null. It
    /// adds exactly the missing coins and then calls OnUnlock, which spends them at once and
    /// applies the level-up.
    /// </summary>
    void OnBtnBuyClick()
    {
        
        PlaySoundManager.PlayButtonSound();
        if (Singletons<Playerinfo>.Instance.Diamond >= buyCount * GameConfigs.ScienceCoinNormalDiamondPrice)
        {
             Singletons<Playerinfo>.Instance.Diamond -= buyCount * GameConfigs.ScienceCoinNormalDiamondPrice;
            Singletons<Playerinfo>.Instance.AddScienceCoin(SelectItem.mainlandID, buyCount);
            OnUnlock();
            // The dialog closes only after a successful purchase; with too few diamonds it stays
            // open behind the tip.
            groupBuy.SetActive(false);
        }
        else
        {
            TipsView.ShowTips(GameConfigs.Tip_LackOfDiamonds);
        }
    }

    /// <summary>
    /// One-time gold payment; saving the flag keeps the lock overlay hidden on later OnOpen calls.
    /// </summary>
    private void OnBtnUnlockSystemClick()
    {
        PlaySoundManager.PlayButtonSound();
        if (Singletons<Playerinfo>.Instance.Gold >= 2.88e+18)
        {
           Singletons<Playerinfo>.Instance.Gold -= 2.88e+18;
            groupLock.SetActive(false);
            PlayerPrefsTools.SetData("OnScienceCoinUnlock", true);
        }
    }

    /// <summary>
    /// Updates both diamond labels whether or not their dialogs are showing.
    /// </summary>
    void OnDiamondChange(object value)
    {
        lblDiamondValue.text = Singletons<Playerinfo>.Instance.Diamond.ToString();
        lblBuyDiamondValue.text = Singletons<Playerinfo>.Instance.Diamond.ToString();
    }

    void OnScienceCoinChange(object value)
    {
        // Whichever mainland changed, all three coin labels are reread from Playerinfo.
        int mainlandID = (int)value;
        lblScienceCoin1Value.text = Singletons<Playerinfo>.Instance.GetScienceCoin(1).ToString();
        lblScienceCoin2Value.text = Singletons<Playerinfo>.Instance.GetScienceCoin(2).ToString();
        lblScienceCoin3Value.text = Singletons<Playerinfo>.Instance.GetScienceCoin(3).ToString();
    }

    /// <summary>
    /// Applies the same reset-button rule as RefreshItem but stops at the first unlocked item and
    /// does not redraw the items.
    /// </summary>
    void OnScienceCoinUnlock(object value)
    {
        bool isOpenReset = false;
        for (int i = 0; i < listItem.Length; i++)
        {
            if (Singletons<Playerinfo>.Instance.GetScienceCoinDataByID(listItem[i].id).IsUnlock)
            {
                isOpenReset = true;
                break;
            }
        }
        btnReset.gameObject.SetActive(isOpenReset);
    }
    void OnGoldChange(object value)
    {
        // Keeps the unlock button's enabled state in step with gold while the panel is open.
        btnUnlockSystem.interactable = Singletons<Playerinfo>.Instance.Gold >= 2.88e+18;
    }
    /// <summary>
    /// Removes the same five dispatcher subscriptions OnOpen added, so a closed view no longer
    /// reacts to these events.
    /// </summary>
    public override void OnClose()
    {
        base.OnClose();
        EventDispatcher.Instance.RemoveListenerTrigger("OnDiamondChange", OnDiamondChange);
        EventDispatcher.Instance.RemoveListenerTrigger("OnScienceCoinChange", OnScienceCoinChange);
        EventDispatcher.Instance.RemoveListenerTrigger("OnScienceCoinUnlock", OnScienceCoinUnlock);
        EventDispatcher.Instance.RemoveListenerTrigger("OnSaveData_Bool", OnSaveData_Bool);
        EventDispatcher.Instance.RemoveListenerTrigger("OnGoldChange", OnGoldChange);
    }
}
