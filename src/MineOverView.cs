/*
 * Lists the current mine's warehouse, elevator and every unlocked shaft as rows, each with its
 * manager and level, and for shafts also output and level progress. The rows are rebuilt from the
 * actors each time the view opens. While the view is open, a GameTimer listener forwards every
 * tick to the visible rows. That listener is added in OnOpen and removed in OnClose, so a closed
 * view gets no ticks.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 矿区总览: one row for the warehouse, the elevator and each unlocked shaft of the current mine,
/// with its level, its working manager and the shaft's output.
/// </summary>
public class MineOverView : ViewBase
{
    private Button btnClose;
    private Transform content;

    /// <summary>
    /// Rows are created once and reused; rows beyond the current count are hidden.
    /// </summary>
    private List<MineOverItem> listItem = new List<MineOverItem>();

    protected override void InitView()
    {
        // The close handler sits on picMask, so tapping the mask closes the view.
        btnClose = GameTools.FindComponent<Button>(transform, "picMask");
        content = transform.Find("GroupBackGround/Scroll View/Viewport/Content");
    }

    protected override void RegisterEvent()
    {
        btnClose.onClick.AddListener(OnBtnCloseClick);
    }

    protected override void CancelEvent()
    {
        btnClose.onClick.RemoveAllListeners();
    }

    public override void OnOpen(params object[] value)
    {
        base.OnOpen(value);
        EventDispatcher.Instance.AddListenerTrigger("GameTimer", OnGameTimer);
        RefreshItem();
    }

    public override void OnClose()
    {
        base.OnClose();
        EventDispatcher.Instance.RemoveListenerTrigger("GameTimer", OnGameTimer);
    }

    /// <summary>
    /// 刷新总览
    /// </summary>
    private void RefreshItem()
    {
        List<MineOverItemData> listData = new List<MineOverItemData>();
        WarehouseWorker warehouse = GameTools.GetNowActor<WarehouseWorker>(ActorType.WarehouseWorker);
        // The warehouse and elevator rows pass -1 for ability and layer 1, whereas shafts pass
        // their computed ability and their own layer.
        listData.Add(new MineOverItemData(warehouse.NowWorkAdmin, ActorType.WarehouseWorker, -1, 1, warehouse.Level));
        ElevatorWorker elevator = GameTools.GetNowActor<ElevatorWorker>(ActorType.ElevatorWorker);
        listData.Add(new MineOverItemData(elevator.NowWorkAdmin, ActorType.ElevatorWorker, -1, 1, elevator.Level));
        MiningArea miningArea = GameTools.GetNowActor<MiningArea>(ActorType.MiningArea);
        for (int i = 0; i < miningArea.ListMiner.Count; i++)
        {
            Miner miner = miningArea.ListMiner[i];
            // Locked shafts get no row, so with 3 of 5 shafts unlocked the list has 2 + 3 = 5
            // entries.
            if (miner.MineLockType == MineLockType.Unlock)
            {
                double ability = NumericalFormula.GetAllWorkerAbility(ActorType.MiningArea, miner.Layer, miner.Level);
                listData.Add(new MineOverItemData(miner.NowWorkAdmin, ActorType.MiningArea, ability, miner.Layer, miner.Level));
            }
        }

        // Hiding every pooled row first means rows from an earlier, longer list stay hidden when
        // this list is shorter.
        for (int i = 0; i < listItem.Count; i++)
        {
            listItem[i].gameObject.SetActive(false);
        }
        for (int i = 0; i < listData.Count; i++)
        {
            if (i >= listItem.Count)
            {
                MineOverItem item = Instantiate(ResourceManager.LoadItem<MineOverItem>("MineOverItem"));
                // Setting parent keeps the world transform, so scale and local position are reset
                // after reparenting under content.
                item.transform.parent = content;
                item.transform.localScale = Vector3.one;
                item.transform.localPosition = Vector3.zero;
                listItem.Add(item);
            }
            listItem[i].gameObject.SetActive(true);
            listItem[i].RefreshItem(listData[i]);
            // A shaft's row shows how far its level is towards the next diamond reward.
            if (listData[i].actorType == ActorType.MiningArea)
            {
                KeyValuePair<int, int[]> bracket;
                listItem[i].RefreshProgress(NumericalFormula.GetLevelProgress(listData[i].level, out bracket, listData[i].layer, ActorType.MiningArea));
            }
            else
            {
                // Warehouse and elevator rows get -1 as their progress.
                listItem[i].RefreshProgress(-1);
            }
        }
    }

    private void OnGameTimer(object value)
    {
        for (int i = 0; i < listItem.Count; i++)
        {
            // Hidden pooled rows are skipped, so only rows showing data receive the tick.
            if (listItem[i].gameObject.activeSelf)
            {
                listItem[i].OnGameTime();
            }
        }
    }
}
