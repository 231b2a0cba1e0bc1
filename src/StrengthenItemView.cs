/*
 * Drives the boost-item panel. The panel has a list of boosts currently running, a list of boosts
 * the player still holds, a confirm popup for using one, and a breakdown popup of the combined
 * income multiplier. Every list is rebuilt from Playerinfo's DicUseStrengthenItem and
 * DicStrengthenItem, and the pooled rows are hidden and re-shown rather than destroyed. OnOpen
 * subscribes to the GameTimer event and OnClose removes that subscription; on each tick the
 * running list is rebuilt, and the breakdown is too while its popup is open. useItemID carries the
 * chosen item from OnGroupUseShow to OnBtnUseClick.
 */
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class StrengthenItemView : ViewBase
{ 
    private Button btnClose;
    private Transform groupNoUseItem;
    private Transform groupUseItem;
    private Transform useItemParent;
    private Button btnAllMultiple;
    private Text lblAllMultiple;
    /// <summary>
    /// Pool of running-boost rows. It only grows, and rows beyond the current count stay hidden.
    /// </summary>
    private List<StrengthenUseItem> listUseItem = new List<StrengthenUseItem>();
    private Transform itemParent;
    private Button btnShop;
    private Transform groupUse;
    private Button btnCloseUse;
    private Image picIcon;
    private Text lblUseItemInfo;
    private Button btnUse;
    private Transform groupInfo;
    private Transform infoParent;
    private Button btnCloseInfo;
    private Transform upInfoItem;
    private Transform resultItem;
    private Text lblAllMultipleInfo;
    /// <summary>
    /// Pool for the breakdown popup, managed the same way as listUseItem.
    /// </summary>
    private List<UpInfoItem> listUpInfoItem = new List<UpInfoItem>();
    /// <summary>
    /// Pool of held-item rows, with one row per DicStrengthenItem entry whose count is positive.
    /// </summary>
    private List<StrengthenItem> listNoUseItem = new List<StrengthenItem>();
    /// <summary>
    /// -1 means no item has been chosen, and OnBtnUseClick does nothing while it holds -1.
    /// </summary>
    private int useItemID = -1;
    /// <summary>
    /// Every widget is found by its path under this transform, so renaming or moving a node breaks
    /// the lookup. The picMask objects serve as the close buttons for the panel and for both
    /// popups.
    /// </summary>
    protected override void InitView()
    {
        btnClose = GameTools.FindComponent<Button>(transform, "picMask");
        groupNoUseItem = transform.Find("GroupBackGround/Scroll View/Viewport/Content/GroupNoUseItem");
        groupUseItem = transform.Find("GroupBackGround/Scroll View/Viewport/Content/GroupUseItem");
        useItemParent = transform.Find("GroupBackGround/Scroll View/Viewport/Content/GroupUseItem/GroupList");
        btnAllMultiple = GameTools.FindComponent<Button>(transform, "GroupBackGround/Scroll View/Viewport/Content/GroupUseItem/GroupAllMultiple/btnAllMultiple");
        lblAllMultiple = GameTools.FindComponent<Text>(transform, "GroupBackGround/Scroll View/Viewport/Content/GroupUseItem/GroupAllMultiple/btnAllMultiple/lblAllMultiple");
        itemParent = transform.Find("GroupBackGround/Scroll View/Viewport/Content/GroupBoxItem/GroupList");
        btnShop = GameTools.FindComponent<Button>(transform, "GroupBackGround/Scroll View/Viewport/Content/GroupBoxItem/GroupList/OpenShop/btnShop");
        groupUse = transform.Find("GroupUse");
        btnCloseUse = GameTools.FindComponent<Button>(transform, "GroupUse/picMask");
        picIcon = GameTools.FindComponent<Image>(transform, "GroupUse/picBg/picIcon");
        lblUseItemInfo = GameTools.FindComponent<Text>(transform, "GroupUse/picBg/lblInfo");
        btnUse = GameTools.FindComponent<Button>(transform, "GroupUse/picBg/btnUse");
        groupInfo = transform.Find("GroupInfo");
        btnCloseInfo = GameTools.FindComponent<Button>(transform, "GroupInfo/picMask");
        infoParent = transform.Find("GroupInfo/GroupBackGround/Scroll View/Viewport/Content");
        upInfoItem = transform.Find("GroupInfo/GroupBackGround/Scroll View/Viewport/Content/UpInfoItem");
        resultItem = transform.Find("GroupInfo/GroupBackGround/Scroll View/Viewport/Content/ResultItem");
        lblAllMultipleInfo = GameTools.FindComponent<Text>(transform, "GroupInfo/GroupBackGround/Scroll View/Viewport/Content/ResultItem/lblAllMultiple");
    }

    protected override void RegisterEvent()
    {
        btnClose.onClick.AddListener(OnBtnCloseClick);
        btnAllMultiple.onClick.AddListener(OnBtnAllMultipleClick);
        btnShop.onClick.AddListener(OnBtnShopClick);
        btnCloseUse.onClick.AddListener(OnBtnCloseUseClick);
        btnUse.onClick.AddListener(OnBtnUseClick);
        btnCloseInfo.onClick.AddListener(OnBtnCloseInfoClick);
    }

    /// <summary>
    /// Mirrors RegisterEvent. RemoveAllListeners also drops any other listener that was added to
    /// these buttons.
    /// </summary>
    protected override void CancelEvent()
    {
        btnClose.onClick.RemoveAllListeners();
        btnAllMultiple.onClick.RemoveAllListeners();
        btnShop.onClick.RemoveAllListeners();
        btnCloseUse.onClick.RemoveAllListeners();
        btnUse.onClick.RemoveAllListeners();
        btnCloseInfo.onClick.RemoveAllListeners();
    }

    public override void OnOpen(object[] value)
    {
        base.OnOpen(value);

        // Must stay paired with the removal in OnClose; otherwise OnGameTimer stays registered
        // after the view closes.
        EventDispatcher.Instance.AddListenerTrigger("GameTimer", OnGameTimer);

        RefreshUseItem();
        RefreshNoUseItem();
    }

    /// <summary>
    /// Shows either the empty-state group or the running list, never both, driven by whether a
    /// boost in DicUseStrengthenItem has time left (an ended one stays at 0).
    /// </summary>
    private void RefreshUseItem()
    {
        bool isUse = Singletons<Playerinfo>.Instance.DicUseStrengthenItem.Values.Any(time => time > 0);
        groupNoUseItem.gameObject.SetActive(!isUse);

        groupUseItem.gameObject.SetActive(isUse);
        if (isUse)
        {
            int index = 0;
            // Every pooled row is hidden first. The loop below re-shows only as many rows as there
            // are running entries, so rows left over from a longer earlier list stay hidden.
            for (int i = 0; i < listUseItem.Count; i++)
            {
                listUseItem[i].gameObject.SetActive(false);
            }
            int totalMultiple = 0;
            foreach (KeyValuePair<int, int> pair in Singletons<Playerinfo>.Instance.DicUseStrengthenItem)
            {
                if (pair.Value > 0)
                {
                    // When index runs past the pool, a new row is instantiated; otherwise the row
                    // at index is reused and re-shown.
                    if (index >= listUseItem.Count)
                    {
                        StrengthenUseItem item = Object.Instantiate(ResourceManager.LoadItem<StrengthenUseItem>("StrengthenUseItem"));
                        // Assigning transform.parent keeps the world transform, so local scale and
                        // position are reset afterwards to place the row in the parent's frame.
                        item.transform.parent = useItemParent;
                        item.transform.localScale = Vector2.one;
                        item.transform.localPosition = Vector2.zero;
                        item.RefreshItem(pair.Key, pair.Value);
                        listUseItem.Add(item);
                    }
                    else
                    {
                        listUseItem[index].gameObject.SetActive(true);
                        listUseItem[index].RefreshItem(pair.Key, pair.Value);
                    }
                    index++;
                    // The keys are summed, not the remaining times. For example, running entries
                    // with keys 2 and 3 give a totalMultiple of 5 and the label "=x5".
                    totalMultiple += pair.Key;
                }
            }

            lblAllMultiple.text = "=x" + totalMultiple;
            resultItem.transform.SetAsLastSibling();
        }
    }

    /// <summary>
    /// Rebuilds the breakdown popup with the same pooling and summing as RefreshUseItem. The total
    /// is written as, for example, "5x Income".
    /// </summary>
    private void RefreshMultipleInfo()
    {
        for (int i = 0; i < listUpInfoItem.Count; i++)
        {
            listUpInfoItem[i].gameObject.SetActive(false);
        }

        int index = 0;
        int totalMultiple = 0;
        foreach (KeyValuePair<int, int> pair in Singletons<Playerinfo>.Instance.DicUseStrengthenItem)
        {
            if (pair.Value > 0)
            {
                if (index >= listUpInfoItem.Count)
                {
                    UpInfoItem item = Object.Instantiate(ResourceManager.LoadItem<UpInfoItem>("UpInfoItem"));
                    item.transform.parent = infoParent;
                    item.transform.localScale = Vector2.one;
                    item.transform.localPosition = Vector2.zero;
                    item.RefreshItem(pair.Key, pair.Value);
                    listUpInfoItem.Add(item);
                }
                else
                {
                    listUpInfoItem[index].gameObject.SetActive(true);
                    listUpInfoItem[index].RefreshItem(pair.Key, pair.Value);
                }
                index++;
                totalMultiple += pair.Key;
            }
        }

        lblAllMultipleInfo.text = totalMultiple + "x Income";
        // New rows are appended as the last child of infoParent. The header is therefore moved
        // back to the top and the total row back to the bottom, with the pooled rows in between.
        upInfoItem.SetAsFirstSibling();
        resultItem.SetAsLastSibling();
    }

    /// <summary>
    /// Lists the items the player holds. Each DicStrengthenItem entry with a count above 0 gets a
    /// row refreshed with its key only; the count is not passed to the row.
    /// </summary>
    private void RefreshNoUseItem()
    {
        for (int i = 0; i < listNoUseItem.Count; i++)
        {
            listNoUseItem[i].gameObject.SetActive(false);
        }

        int index = 0;
        foreach (KeyValuePair<int, int> pair in Singletons<Playerinfo>.Instance.DicStrengthenItem)
        {
            if (pair.Value > 0)
            {
                if (index >= listNoUseItem.Count)
                {
                    StrengthenItem item = Object.Instantiate(ResourceManager.LoadItem<StrengthenItem>("StrengthenItem"));
                    item.transform.parent = itemParent;
                    item.transform.localScale = Vector2.one;
                    item.transform.localPosition = Vector2.zero;
                    item.RefreshItem(pair.Key);
                    listNoUseItem.Add(item);
                }
                else
                {
                    listNoUseItem[index].gameObject.SetActive(true);
                    listNoUseItem[index].RefreshItem(pair.Key);
                }
                index++;
            }
        }
    }

    private void OnBtnAllMultipleClick()
    {
        PlaySoundManager.PlayButtonSound();
        // The popup is shown before it is filled. From then on, OnGameTimer keeps it current for
        // as long as it stays active.
        groupInfo.gameObject.SetActive(true);
        RefreshMultipleInfo();
    }

    private void OnBtnShopClick()
    {
        PlaySoundManager.PlayButtonSound();
        // ShowView is opened before this view is closed.
        Singletons<ViewManager>.Instance.OpenView<ShopView>();
        Singletons<ViewManager>.Instance.CloseView<StrengthenItemView>();
    }

    private void OnBtnCloseUseClick()
    {
        PlaySoundManager.PlayButtonSound();
        OnGroupUseShow(false);
    }

    private void OnBtnUseClick()
    {
        // No item has been chosen yet.
        if (useItemID == -1)
        {
            return;
        }
        // With a count of 0 the click is ignored silently: no sound plays and the popup stays
        // open.
        if (Singletons<Playerinfo>.Instance.DicStrengthenItem[useItemID] > 0)
        {
            PlaySoundManager.PlayButtonSound();
            Singletons<Playerinfo>.Instance.UseStrengthenItem(useItemID);
            // Both lists are rebuilt from Playerinfo after UseStrengthenItem, so whatever it
            // changed in either dictionary appears at once.
            RefreshUseItem();
            RefreshNoUseItem();
            OnGroupUseShow(false);
            SDKManager.LogEvent("Use_boostitem", string.Empty);
            GuideManager.instance.CloseGuide((int)GuideEnum.OpenOther);
        }
    }

    private void OnBtnCloseInfoClick()
    {
        PlaySoundManager.PlayButtonSound();
        groupInfo.gameObject.SetActive(false);
    }

    /// <summary>
    /// Shows or hides the use popup. Only showing replaces useItemID, so hiding leaves the last
    /// chosen id in place. When the popup is shown, the label is built from the item's data; for
    /// example, a Multiple of 2 gives "2x income for &lt;time&gt; in all farms", with the time text
    /// from GameTools.TimeToString. The hour, min and second outputs are not used here.
    /// </summary>
    public void OnGroupUseShow(bool isShow, int useItemID = -1)
    {
        groupUse.gameObject.SetActive(isShow);
        if (isShow)
        {
            this.useItemID = useItemID;
            StrengthenItemDataItem strengthenItemData = Singletons<DataModuleManger>.Instance.GetDataModule<StrengthenItemDataModule>().GetDataByID(useItemID);
            string hour, min, second;
            lblUseItemInfo.text = strengthenItemData.Data.Multiple + "x income for " + GameTools.TimeToString(out hour, out min, out second, strengthenItemData.Data.Time) + " in all farms";
            picIcon.sprite = ResourceManager.LoadTexture(strengthenItemData.Data.Icon);
        }
    }

    /// <summary>
    /// Runs on each GameTimer event. The running list is always refreshed, and the breakdown is
    /// refreshed only while its popup is active.
    /// </summary>
    private void OnGameTimer(object value)
    {
        RefreshUseItem();
        if (groupInfo.gameObject.activeSelf)
        {
            RefreshMultipleInfo();
        }
    }

    public override void OnClose()
    {
        base.OnClose();

        // Undoes the GameTimer subscription made in OnOpen.
        EventDispatcher.Instance.RemoveListenerTrigger("GameTimer", OnGameTimer);
    }

}
