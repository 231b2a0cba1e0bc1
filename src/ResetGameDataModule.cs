/*
 * Groups ResetGame rows by their MineID in table order. It finds the row for a given reset count,
 * or for the current mine at the player's ResetGameCount or the count after it. The cost is parsed
 * once per row and scaled by the player's science attribute each time it is read.
 */
using System.Globalization;
using System.Collections.Generic;
using LocalModels.Bean;

public class ResetGameDataModule:DataModuleBase
{
    private IList<ResetGame_Item> list;

    //KEY:矿山ID
    public Dictionary<int, List<ResetGameDataItem>> DicMineResetGameData = new Dictionary<int, List<ResetGameDataItem>>();
	public ResetGameDataModule()
	{
        list = Singletons<DataModuleManger>.Instance.localModelManager.GetResetGame_ItemModelInstance().GetAllElements();
        for (int i = 0; i < list.Count; i++)
        {
            ResetGameDataItem data = new ResetGameDataItem(list[i]);
            // New mine IDs get a fresh list, and later rows for the same mine are appended, so
            // each list keeps table order.
            if(DicMineResetGameData.ContainsKey(data.Data.MineID))
            {
                if (DicMineResetGameData[data.Data.MineID] == null)
                {
                    DicMineResetGameData[data.Data.MineID] = new List<ResetGameDataItem>();
                    DicMineResetGameData[data.Data.MineID].Add(data);
                }
                else
                {
                    DicMineResetGameData[data.Data.MineID].Add(data);
                }
            }
            else
            {
                DicMineResetGameData[data.Data.MineID] = new List<ResetGameDataItem>();
                DicMineResetGameData[data.Data.MineID].Add(data);
            }
        }

    }

    /// <summary>
    /// Returns null both when the mine has no rows and when no row has that ResetCount.
    /// </summary>
    public ResetGameDataItem GetDataByCount(int mineId,int resetCount)
    {
        if(DicMineResetGameData.ContainsKey(mineId))
        {
            for (int i = 0; i < DicMineResetGameData[mineId].Count; i++)
            {
                if(DicMineResetGameData[mineId][i].Data.ResetCount==resetCount)
                {
                    return DicMineResetGameData[mineId][i];
                }
            }
        }
        return null;
    }

    /// <summary>
    /// 获取当前矿山，当前奖励等级数据
    /// </summary>
    /// <returns></returns>
    public ResetGameDataItem GetNowMineNowResetGameData()
    {
        // Unlike GetDataByCount, this indexes the dictionary directly, so a current mine with no
        // rows throws KeyNotFoundException.
        int mineID = GameTools.GetNowMine.Data.ID;
        for (int i = 0; i < DicMineResetGameData[mineID].Count; i++)
        {
            if (DicMineResetGameData[mineID][i].Data.ResetCount == Singletons<Playerinfo>.Instance.ResetGameCount)
            {
                return DicMineResetGameData[mineID][i];
            }
        }
        return null;
    }

    /// <summary>
    /// 获取当前矿山，下次激活奖励等级数据
    /// </summary>
    /// <returns></returns>
    public ResetGameDataItem GetNowMineNextRestGameData()
    {
        // Example: with ResetGameCount 2 it looks for ResetCount 3, and it returns null once no
        // further count is configured.
        int mineID = GameTools.GetNowMine.Data.ID;
        for (int i = 0; i < DicMineResetGameData[mineID].Count; i++)
        {
            if (DicMineResetGameData[mineID][i].Data.ResetCount == Singletons<Playerinfo>.Instance.ResetGameCount + 1)
            {
                return DicMineResetGameData[mineID][i];
            }
        }
        return null;
    }

}

public class ResetGameDataItem : DataItemBase
{
    private ResetGame_Item data;
    private double resetSpend;

    public ResetGameDataItem(ResetGame_Item data)
    {
        this.data = data;
        resetSpend = double.Parse(data.ResetSpend, CultureInfo.InvariantCulture);
    }

    public ResetGame_Item Data
    {
        get { return data; }
    }

    public double ResetSpend
    {
        get
        {
            // Recomputed on every read, so a change to ResetGameSpend applies at once. Example:
            // 1000 × 0.8 gives 800, and the result is not rounded.
            return resetSpend * Singletons<Playerinfo>.Instance.ScienceCoinAttribute.ResetGameSpend;
        }
    }
}
