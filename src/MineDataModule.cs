/*
 * Builds one MineDataItem per Mine table row and restores it from its '#'-separated piece of a
 * save string. Each item owns a warehouse worker, an elevator worker and a mining area, and each
 * of these is created fresh or from its own saved text. A mine's piece holds six '&'-separated
 * fields: warehouse worker, elevator worker, mining area, unlock flag, layer count and current
 * flag. OnChangeMine moves the current flag to one mine and then asks MainlandDataModule to switch
 * to that mine's island. GetSaveStr can blank one mine's object fields so that mine rebuilds with
 * defaults on the next load.
 */
using System.Globalization;
using System;
using System.Collections.Generic;
using LocalModels.Bean;

public class MineDataModule:DataModuleBase
{
    private IList<Mine_Item> list;

    public List<MineDataItem> listData = new List<MineDataItem>();
	public MineDataModule(string saveStr)
	{
        list = Singletons<DataModuleManger>.Instance.localModelManager.GetMine_ItemModelInstance().GetAllElements();
        bool isHaveNow = false;

        // Pieces map to rows by position. GetSaveStr ends every piece with '#', so the final split
        // piece is empty, and rows without a piece load from an empty string.
        string[] mineStrs = saveStr.Split('#');
        for (int i = 0; i < list.Count; i++)
        {
            string mineStr = string.Empty;
            if(i< mineStrs.Length)
            {
                mineStr = mineStrs[i];
            }
            MineDataItem data = new MineDataItem(list[i], mineStr);
            if (data.IsNow)
            {
                isHaveNow = true;
            }
            listData.Add(data);
        }
        // With no current mine in the save, the first row is unlocked and made current. This
        // throws on an empty table.
        if (!isHaveNow)
        {
            listData[0].IsUnlock = true;
            listData[0].IsNow = true;
        }
    }

    public MineDataItem GetDataByID(int id)
    {
        for (int i = 0; i < listData.Count; i++)
        {
            if(listData[i].Data.ID==id)
            {
                return listData[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Ignored for null, locked, or already-current mines. Otherwise the flag is moved, and every
    /// other mine is cleared by ID comparison.
    /// </summary>
    public void OnChangeMine(MineDataItem item)
    {
        if (item == null || !item.IsUnlock)
        {
            return;
        }
        if (item.IsNow)
        {
            return;
        }
        item.IsNow=true;
        for (int i = 0; i < listData.Count; i++)
        {
            if(listData[i].Data.ID!=item.Data.ID)
            {
                listData[i].IsNow = false;
            }
        }
        // OnChangeMainland returns early for a locked or unknown island, and in that case the mine
        // stays current while the island does not change.
        Singletons<DataModuleManger>.Instance.GetDataModule<MainlandDataModule>().OnChangeMainland(item.MainlandId);

    }

    /// <summary>
    /// The mine whose ID equals resetMineID writes empty worker, area and layer fields but keeps
    /// its unlock and current flags. Example: resetting mine 2 while it is unlocked and current
    /// writes "&amp;&amp;&amp;1&amp;&amp;1#", which reloads with fresh objects. The default -1
    /// leaves every mine's full state in place.
    /// </summary>
    public string GetSaveStr(int resetMineID=-1)
    {
        string saveStr = string.Empty;
        for (int i = 0; i < listData.Count; i++)
        {
            if(resetMineID==listData[i].Data.ID)
            {
                saveStr += listData[i].GetSaveStr(resetMineID) + "#";
            }
            else
            {
                saveStr += listData[i].GetSaveStr(-1) + "#";
            }
        }
        return saveStr;
    }

}

public class MineDataItem:DataItemBase
{
    private Mine_Item data;
    private double unlockValue;
    private CurrencyType unlockCurrency;
    private CurrencyType useCurrency;
    private double normalMineLevelUpSpend;
    private double normalWarehouseWorkerLevelUpSpend;
    private double normalElevatorWorkerUpSpend;
    private bool isUnlock;   //是否解锁
    private bool isNow;   //当前关卡
    private int mainlandId; //岛屿id

    private int nowLayerCount;
    
    /// <summary>
    /// These three are created in SetData, so they are set once the constructor has run.
    /// </summary>
    public WarehouseWorker warehouseWorker;
    public ElevatorWorker elevatorWorker;
    public MiningArea miningArea;

    /// <summary>
    /// The island is looked up in its table before SetData, so the workers and the area read their
    /// offline time under the key it was saved with.
    /// </summary>
    public MineDataItem(Mine_Item data,string saveStr)
    {
        Data = data;
        // The match is done on exact split strings, so "1" does not match "10". If several islands
        // list this mine the last one wins, and with none mainlandId stays 0. MainlandDataItem may
        // overwrite it later.
        foreach (Mainland_Item mainland in Singletons<DataModuleManger>.Instance.localModelManager.GetMainland_ItemModelInstance().GetAllElements())
        {
            if (Array.IndexOf(mainland.MineID.Split(','), data.ID.ToString()) >= 0)
            {
                mainlandId = mainland.ID;
            }
        }
        // All cost and unlock strings are parsed with invariant culture, so '.' is the decimal
        // point.
        unlockValue = double.Parse(data.UnlockValue, CultureInfo.InvariantCulture);
        unlockCurrency = (CurrencyType)data.UnlockCurrency;
        useCurrency = (CurrencyType)data.UseCurrency;
        normalElevatorWorkerUpSpend = double.Parse(data.NormalElevatorWorkerUpSpend, CultureInfo.InvariantCulture);
        normalMineLevelUpSpend = double.Parse(data.NormalMineLevelUpSpend, CultureInfo.InvariantCulture);
        normalWarehouseWorkerLevelUpSpend = double.Parse(data.NormalWarehouseWorkerLevelUpSpend, CultureInfo.InvariantCulture);
        SetData(saveStr);
        // Mine 1 is forced unlocked after the save is applied, so a stored "0" unlock flag for it
        // has no effect.
        if(data.ID==1)
        {
            if(!IsUnlock)
            {
                IsUnlock = true;
            }
        }
        isInit = false;
    }
    public Mine_Item Data
    {
        get { return data; }
        set { data = value; }
    }

    public double UnlockValue
    {
        get { return unlockValue; }
    }
    public CurrencyType UnlockCurrency
    {
        get { return unlockCurrency; }
    }
    public CurrencyType UseCurrency
    {
        get { return useCurrency; }
    }
    public double NormalMineLevelUpSpend
    {
        get { return normalMineLevelUpSpend; }
    }
    public double NormalWarehouseWorkerLevelUpSpend
    {
        get { return normalWarehouseWorkerLevelUpSpend; }
    }
    public double NormalElevatorWorkerUpSpend
    {
        get { return normalElevatorWorkerUpSpend; }
    }

    public bool IsUnlock
    {
        get { return isUnlock; }
        set
        {
            isUnlock = value;
        }
    }
    public bool IsNow
    {
        get { return isNow; }
        set
        {
            isNow = value;
        }
    }
    public int MainlandId
    {
        get { return mainlandId; }
        set { mainlandId = value; }
    }

    public int NowLayerCount
    {
        get { return nowLayerCount; }
        set
        {

            nowLayerCount = value;
            // Every assignment, including the one during restore, calls SDKManager.LogEvent and
            // LogQuest with the mine ID and the new count.
            SDKManager.LogEvent("farmshaft",data.ID.ToString() + "_" + NowLayerCount.ToString());
            SDKManager.LogQuest(NowLayerCount, QuestStatus.START, QuestType.MAIN,"farmshaft",data.ID.ToString());
        }
    }

    #region 数据存储
    /// <summary>
    /// The field order must match SetData. Example: worker strings "W" and "E", area "A", unlocked,
    /// layer 3, not current give "W&amp;E&amp;A&amp;1&amp;3&amp;0".
    /// </summary>
    public string GetSaveStr(int mineID=-1)
    {
        string warehouseWorkerStr =string.Empty;
        string elevatorWorkerStr =string.Empty;
        string miningAreaStr =string.Empty;
        string isUnlockStr = IsUnlock ? "1&" : "0&";
        string nowLayerCountStr=string.Empty;
        string isNowStr = IsNow ? "1" : "0";

        if(mineID!=-1)
        {
            warehouseWorkerStr = "&";
            elevatorWorkerStr = "&";
            miningAreaStr = "&";
            nowLayerCountStr = "&";
        }
        else
        {
            // These calls dereference the objects SetData created, so GetSaveStr relies on the
            // constructor having finished.
            warehouseWorkerStr = warehouseWorker.GetSaveStr() + "&";
            elevatorWorkerStr = elevatorWorker.GetSaveStr() + "&";
            miningAreaStr = miningArea.GetSaveStr() + "&";
            nowLayerCountStr = NowLayerCount.ToString() + "&";
        }



        return warehouseWorkerStr + elevatorWorkerStr + miningAreaStr +
            isUnlockStr + nowLayerCountStr + isNowStr;
    }
    public void SetData(string saveStr)
    {
        string[] fields = saveStr.Split('&');
        string warehouseWorkerStr = string.Empty;
        string elevatorWorkerStr = string.Empty;
        string miningAreaStr = string.Empty;
        string isUnlock = string.Empty;
        string nowLayerCount = string.Empty;
        string isNow = string.Empty;
        // Fields are read only when the piece splits into more than four parts. Otherwise all of
        // them stay empty and the defaults below are built.
        if (fields.Length>4)
        {
            warehouseWorkerStr = fields[0];
            elevatorWorkerStr = fields[1];
            miningAreaStr = fields[2];
            isUnlock = fields[3];
            nowLayerCount= fields[4];
            isNow = fields[5];
        }
        // Each empty field builds a fresh object. A fresh MiningArea also receives the table's
        // MineLayer value.
        if (string.IsNullOrEmpty(warehouseWorkerStr))
        {
            warehouseWorker = new WarehouseWorker(MainlandId,this.Data.ID);
        }
        else
        {
            warehouseWorker = new WarehouseWorker(MainlandId, this.Data.ID,warehouseWorkerStr);
        }
        if (string.IsNullOrEmpty(elevatorWorkerStr))
        {
            elevatorWorker = new ElevatorWorker(MainlandId, this.Data.ID);
        }
        else
        {
            elevatorWorker = new ElevatorWorker(MainlandId, this.Data.ID,elevatorWorkerStr);
        }
        if (string.IsNullOrEmpty(miningAreaStr))
        {
            miningArea = new MiningArea(MainlandId, this.Data.ID, this.Data.MineLayer);
        }
        else
        {
            miningArea = new MiningArea(MainlandId, this.Data.ID,miningAreaStr);
        }
        // The layer count is assigned only when one was saved, so a fresh mine keeps 0 and
        // triggers no logging here.
        if (!string.IsNullOrEmpty(nowLayerCount))
        {
            this.NowLayerCount = int.Parse(nowLayerCount);
        }
        // Missing flags compare unequal to "1" and load as false.
        this.IsUnlock = isUnlock=="1";
        this.IsNow = isNow=="1";
    }
    #endregion
}
