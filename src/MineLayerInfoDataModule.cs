/*
 * Wraps mine layer rows, finds one by layer number, and parses its cost strings once at
 * construction. Both costs are multiplied by the island's factor from
 * GameConfigs.DicMainlandUnlockSpend and rounded up. The obstacle removal cost is also multiplied
 * by the player's ScienceCoinAttribute.RemoveObsSpend.
 */
using System.Globalization;
using LocalModels.Bean;
using System.Collections.Generic;

public  class MineLayerInfoDataModule : DataModuleBase
{
    private IList<MineLayerInfo_Item> list;

    public List<MineLayerInfoDataItem> listData = new List<MineLayerInfoDataItem>();
    public MineLayerInfoDataModule()
    {
        list = Singletons<DataModuleManger>.Instance.localModelManager.GetMineLayerInfo_ItemModelInstance().GetAllElements();
        for (int i = 0; i < list.Count; i++)
        {
            MineLayerInfoDataItem data = new MineLayerInfoDataItem(list[i]);
            listData.Add(data);
        }
    }

    /// <summary>
    /// Returns the first row with that layer, or null.
    /// </summary>
    public MineLayerInfoDataItem GetDataByLayer(int layer)
    {
        for (int i = 0; i < listData.Count; i++)
        {
            if(layer== listData[i].Data.Layer)
            {
                return listData[i];
            }
        }
        return null;
    }

}
public class MineLayerInfoDataItem : DataItemBase
{
    private MineLayerInfo_Item data;
    private double unlockSpend;
    private bool isObstacle;
    private double removeObstaclesSpend;

    public MineLayerInfoDataItem(MineLayerInfo_Item data)
    {
        this.data = data;
        unlockSpend = double.Parse(data.UnlockSpend, CultureInfo.InvariantCulture);
        // Only 1 marks an obstacle; any other column value gives false.
        isObstacle = data.IsObstacle== 1?true:false;
        removeObstaclesSpend = double.Parse(data.RemoveObstaclesSpend, CultureInfo.InvariantCulture);
    }

    public MineLayerInfo_Item Data
    {
        get { return data; }
    }

    /// <summary>
    /// Example: a base of 101 with an island factor of 1.5 gives 151.5, which rounds up to 152. An
    /// island ID missing from the dictionary throws KeyNotFoundException.
    /// </summary>
    public double UnlockSpend(int mainlandID)
    {
        double spend = unlockSpend * GameConfigs.DicMainlandUnlockSpend[mainlandID];
        return System.Math.Ceiling(spend);
    }

    public bool IsObstacle
    {
        get { return isObstacle; }
    }

    /// <summary>
    /// The science factor is applied before rounding. Example: base 201, island factor 1.5 and
    /// RemoveObsSpend 0.9 give 271.35, which becomes 272.
    /// </summary>
    public double RemoveObstaclesSpend(int mainlandID)
    {
        double spend = removeObstaclesSpend * GameConfigs.DicMainlandUnlockSpend[mainlandID];
        spend *= Singletons<Playerinfo>.Instance.ScienceCoinAttribute.RemoveObsSpend;
        return System.Math.Ceiling(spend);
    }
}
