/*
 * Shows the daily reward list and pays the selected day's reward according to its RewardType.
 * OnOpen shows the list only when GameTools.CheckNetWork passes, and the no-network panel
 * otherwise. RefreshItem builds pooled rows from DailyRewardDataModule and selects the row whose
 * Day matches the last entry of Playerinfo's ListDailyRewardDay. The SelectItem setter keeps one
 * day highlighted and enables Collect only for days in that list. DoReward marks the row rewarded,
 * pays it and clears the selection.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using System;

/// <summary>
/// Kind of reward paid by DoReward; each value has its own branch there.
/// </summary>
public enum RewardType
{
    Gold = 1,
    Diamond = 2,
    Box = 3,
    Admin = 4,
    ScienceCoin = 5,
    StrengthenItem = 6,
}

public class DailyRewardView : ViewBase
{

    private Button btnClose;
    private Transform content;

    private Button btnCollect;

    private GameObject groupList;
    private GameObject groupLoading;
    private GameObject groupNoNetWork;

    private List<DailyRewardItem> listItem = new List<DailyRewardItem>();

    private DateTime localServerTime;

    private DailyRewardItem selectItem;

    protected override void InitView()
    {
        btnClose = GameTools.FindComponent<Button>(transform, "picMask");

        content = transform.Find("GroupBackGround/GroupList/Scroll View/Viewport/Content");

        btnCollect = GameTools.FindComponent<Button>(transform, "GroupBackGround/GroupList/btnCollect");

        groupList = transform.Find("GroupBackGround/GroupList").gameObject;
        groupLoading = transform.Find("GroupBackGround/GroupLoading").gameObject;
        groupNoNetWork = transform.Find("GroupBackGround/GroupNoNetWork").gameObject;
    }

    protected override void RegisterEvent()
    {
        btnClose.onClick.AddListener(OnBtnCloseClick);
        btnCollect.onClick.AddListener(OnBtnCollectClick);
    }

    protected override void CancelEvent()
    {
        btnClose.onClick.RemoveAllListeners();
        btnCollect.onClick.RemoveAllListeners();
    }

    public override void OnOpen(object[] value)
    {
        base.OnOpen(value);

        localServerTime = (DateTime)value[0];
        // Collect starts enabled only when a row is still selected from an earlier open;
        // RefreshItem sets it again through the selection.
        btnCollect.interactable = SelectItem == null ? false : true;

        groupList.SetActive(false);
        groupLoading.SetActive(false);
        groupNoNetWork.SetActive(false);

        if (GameTools.CheckNetWork())
        {
            RefreshItem();
            groupList.SetActive(true);
        }
        else
        {
            groupNoNetWork.SetActive(true);
        }
    }

    /// <summary>
    /// Hides all pooled rows, then shows again or creates one row per data entry in order, so row i
    /// always shows entry i.
    /// </summary>
    void RefreshItem()
    {
        for (int i = 0; i < listItem.Count; i++)
        {
            listItem[i].gameObject.SetActive(false);
        }

        var allData = Singletons<DataModuleManger>.Instance.GetDataModule<DailyRewardDataModule>().listData;
        for (int i = 0; i < allData.Count; i++)
        {
            if (i >= listItem.Count)
            {
                DailyRewardItem item = Instantiate<DailyRewardItem>(ResourceManager.LoadItem<DailyRewardItem>("DailyRewardItem"));
                item.transform.parent = content;
                item.transform.localScale = Vector3.one;
                item.transform.localPosition = Vector3.zero;
                item.RefreshItem(allData[i]);
                listItem.Add(item);

                // The row for the latest day in ListDailyRewardDay becomes the selection, which
                // also sets Collect through the setter.
                if (allData[i].Data.Day == Singletons<Playerinfo>.Instance.ListDailyRewardDay[Singletons<Playerinfo>.Instance.ListDailyRewardDay.Count - 1])
                {
                    SelectItem = item;
                }
            }
            else
            {
                listItem[i].gameObject.SetActive(true);
                listItem[i].RefreshItem(allData[i]);

                if (allData[i].Data.Day == Singletons<Playerinfo>.Instance.ListDailyRewardDay[Singletons<Playerinfo>.Instance.ListDailyRewardDay.Count - 1])
                {
                    SelectItem = listItem[i];
                }
            }
        }

        groupLoading.SetActive(false);
        groupList.SetActive(true);
    }

    /// <summary>
    /// Setting a row marks it selected and unmarks rows of any other Day; Collect is enabled only
    /// when that Day is in ListDailyRewardDay. Setting null unmarks every row and disables Collect.
    /// </summary>
    public DailyRewardItem SelectItem
    {
        get
        {
            return selectItem;
        }
        set
        {
            selectItem = value;
            if (selectItem != null)
            {
                selectItem.IsSelect = true;
                for (int i = 0; i < listItem.Count; i++)
                {
                    if (listItem[i].Data.Data.Day != selectItem.Data.Data.Day)
                        listItem[i].IsSelect = false;
                }
                btnCollect.interactable = Singletons<Playerinfo>.Instance.ListDailyRewardDay.Contains(selectItem.Data.Data.Day);
            }
            else
            {
                for (int i = 0; i < listItem.Count; i++)
                {
                    listItem[i].IsSelect = false;
                }
                btnCollect.interactable = false;
            }

        }
    }

    /// <summary>
    /// Does nothing without a selection, so a click after DoReward's final clear pays nothing.
    /// </summary>
    void OnBtnCollectClick()
    {
        if (SelectItem != null)
        {
            DoReward();
        }
    }

    /// <summary>
    /// Marks the reward taken and refreshes before paying; RefreshItem reselects the current day's
    /// row, so the chosen row is selected again before it is paid.
    /// </summary>
    void DoReward()
    {
        // Kept because RefreshItem below reassigns SelectItem.
        DailyRewardItem chosen = SelectItem;
        SelectItem.Data.IsReward = true;
        Singletons<ViewManager>.Instance.GetView<MainView>().btnDailyReward.gameObject.SetActive(false);

        RefreshItem();
        SelectItem = chosen;

        // Num is added to the matching currency, or passed with RewardItemID for boxes and
        // strengthen items.
        switch (SelectItem.Data.RewardType)
        {
            case RewardType.Gold:
                Singletons<Playerinfo>.Instance.Gold += SelectItem.Data.Data.Num;
                break;
            case RewardType.Diamond:
                Singletons<Playerinfo>.Instance.Diamond += SelectItem.Data.Data.Num;
                break;
            case RewardType.Box:
                Singletons<Playerinfo>.Instance.AddBoxItem(SelectItem.Data.Data.RewardItemID, SelectItem.Data.Data.Num);
                break;
            case RewardType.Admin:
                // Admin rewards look up the manager data by RewardItemID and add it at no cost, on
                // layer 1, to the actor of the data's ActorType.
                var data = Singletons<DataModuleManger>.Instance.GetDataModule<AdministratorsDataModule>().GetDataByID(SelectItem.Data.Data.RewardItemID);
                switch (data.ActorType)
                {
                    case ActorType.ElevatorWorker:
                        GameTools.GetNowActor<ElevatorWorker>(ActorType.ElevatorWorker).AddAdministrators(0, 1, data);
                        break;
                    case ActorType.MiningArea:
                        GameTools.GetNowActor<MiningArea>(ActorType.MiningArea).AddAdministrators(0, 1, data);
                        break;
                    case ActorType.WarehouseWorker:
                        GameTools.GetNowActor<WarehouseWorker>(ActorType.WarehouseWorker).AddAdministrators(0, 1, data);
                        break;
                }
                break;
            case RewardType.ScienceCoin:
                Singletons<Playerinfo>.Instance.ScienceCoin += SelectItem.Data.Data.Num;
                break;
            case RewardType.StrengthenItem:
                Singletons<Playerinfo>.Instance.AddStrengthenItem(SelectItem.Data.Data.RewardItemID, SelectItem.Data.Data.Num);
                break;
        }

        // Ends with no selection, so Collect stays disabled until a row is chosen again.
        SelectItem = null;
    }
}
