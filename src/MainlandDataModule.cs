/*
 * Builds one MainlandDataItem per table row and restores its unlock and current flags from the
 * matching '|'-separated piece of a save string. GetSaveStr writes the same format back. Each item
 * looks up the MineDataItems listed in its MineID column from MineDataModule, which must already
 * be available and contain every listed ID. OnChangeMainland moves the current flag to another
 * unlocked island.
 */
using System.Globalization;
using LocalModels.Bean;
using System.Collections.Generic;
using UnityEngine;
public class MainlandDataModule : DataModuleBase
{
    private IList<Mainland_Item> list;

    public List<MainlandDataItem> listData = new List<MainlandDataItem>();
    public MainlandDataModule(string saveStr)
    {
        list= Singletons<DataModuleManger>.Instance.localModelManager.GetMainland_ItemModelInstance().GetAllElements();
        bool isHaveNow = false;
        // Pieces are matched to rows by position. Rows beyond the number of pieces get an empty
        // string and keep their defaults. Example: "1,1|0,0|" splits into three pieces, and the
        // last one is empty.
        string[] islandStrs = saveStr.Split('|');
        for (int i = 0; i < list.Count; i++)
        {
            string islandStr = string.Empty;
            if (i < islandStrs.Length)
            {
                islandStr = islandStrs[i];
            }
            MainlandDataItem data = new MainlandDataItem(list[i], islandStr);
            if(data.IsNow)
            {
                isHaveNow = true;
            }
            listData.Add(data);
        }
        // If no row loaded as current, for example on a first run with an empty save, the first
        // row is unlocked and made current. This throws if the table is empty.
        if(!isHaveNow)
        {
            listData[0].IsUnlock = true;
            listData[0].IsNow = true;
        }
    }

    public MainlandDataItem GetDataByID(int id)
    {
        for (int i = 0; i < listData.Count; i++)
        {
            if (listData[i].Data.ID == id)
            {
                return listData[i];
            }
        }
        return null;
    }

    public MainlandDataItem GetNowMainland()
    {
        for (int i = 0; i < listData.Count; i++)
        {
            if(listData[i].IsNow)
            {
                return listData[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Does nothing for an unknown or locked ID, or when that island is already current. Otherwise
    /// it marks the island current and clears the flag on every other row.
    /// </summary>
    public void OnChangeMainland(int id)
    {
        MainlandDataItem data = GetDataByID(id);
        if(data == null||!data.IsUnlock)
        {
            return;
        }
        if(data.IsNow)
        {
            return;
        }
        data.IsNow = true;
        for (int i = 0; i < listData.Count; i++)
        {
            if(listData[i].Data.ID!=id)
            {
                listData[i].IsNow = false;
            }
        }
    }

    /// <summary>
    /// Each piece is followed by '|', including the last. Example: two islands, the first unlocked
    /// and current, give "1,1|0,0|".
    /// </summary>
    public string GetSaveStr()
    {
        string saveStr = string.Empty;
        for (int i = 0; i < listData.Count; i++)
        {
            saveStr += listData[i].GetSaveStr()+"|";
        }
        return saveStr;
    }

}

public class MainlandDataItem:DataItemBase
{
    private Mainland_Item data;
    private double unlockValue;
    private bool isUnlock;   //是否解锁
    private bool isNow;   //当前关卡

    List<MineDataItem> listMine = new List<MineDataItem>();
    public MainlandDataItem(Mainland_Item data,string saveStr)
    {
        Data = data;
        string[] mineIDs = data.MineID.Split(',');
        MineDataItem item = null;
        for (int i = 0; i < mineIDs.Length; i++)
        {
            if(!string.IsNullOrEmpty(mineIDs[i]))
            {
                item = Singletons<DataModuleManger>.Instance.GetDataModule<MineDataModule>().GetDataByID(int.Parse(mineIDs[i]));
                // Overwrites the mine's MainlandId with this row's ID, so a mine listed under
                // several islands ends up with the last one built.
                item.MainlandId = data.ID;
                listMine.Add(item);
            }
        }

        // Invariant culture keeps the decimal point '.' regardless of locale.
        unlockValue = double.Parse(Data.UnlockValue, CultureInfo.InvariantCulture);


        // Island 1 is unlocked and made current before SetData runs, so a saved piece can still
        // override both flags, while an empty piece leaves them set.
        if (data.ID == 1)
        {
            IsUnlock = true;
            IsNow = true;
        }
        SetData(saveStr);
        // isInit is cleared only after the table data and the save have both been applied.
        isInit = false;
    }
    public Mainland_Item Data
    {
        get { return data; }
        set { data = value; }
    }

    public List<MineDataItem> ListMine
    {
        get { return listMine; }
    }

    public double UnlockValue
    {
        get { return unlockValue; }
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

    #region 业务逻辑
    public MineDataItem GetNowMine()
    {
        for (int i = 0; i < listMine.Count; i++)
        {
            if (listMine[i].IsNow)
            {
                return listMine[i];
            }
        }
        return null;
    }

    #endregion

    #region 数据存储
    public string GetSaveStr()
    {
        string unlockStr = IsUnlock ? "1," : "0,";
        string nowStr = IsNow ? "1" : "0";
        return unlockStr + nowStr;
    }
    public void SetData(string saveStr)
    {
        // Only a piece with exactly two fields is applied. "1,0" unlocks the island without making
        // it current; anything else leaves both flags as they were.
        if (saveStr != string.Empty)
        {
            string[] fields = saveStr.Split(',');
            if (fields.Length == 2)
            {
                string unlockStr = fields[0];
                string nowStr = fields[1];
                this.IsUnlock = unlockStr == "1";
                this.IsNow = nowStr == "1";
            }
        }
    }
    #endregion
}
