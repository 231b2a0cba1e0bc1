/*
 * Loads the warehouse worker level rows in table order and, in one pass, records the last row's
 * level and splits the levels into diamond reward bands. A band ends at each row after the first
 * with a positive Diamond value and starts where the previous band ended, and both band
 * dictionaries share a 1-based index. GetMoveSpeed on each item applies an administrator's speed
 * skill to the table speed.
 */
using System.Collections.Generic;
using LocalModels.Bean;

public class WarehouseWorkerDataModule : DataModuleBase
{
    private IList<WarehouseWorker_Item> list;
    /// <summary>
    /// Level of the last row, which is the highest level only if the table is sorted by level;
    /// stays 0 for an empty table.
    /// </summary>
    public int MaxLevel;
    public List<WarehouseWorkerDataItem> listData = new List<WarehouseWorkerDataItem>();
    //<整数索引 <起始值>>
    public Dictionary<int, int[]> DicRewardDiamondLevel = new Dictionary<int, int[]>(); 
    //<整数索引 <砖石值>>
    public Dictionary<int, int> DicRewardDiamondValue = new Dictionary<int, int>(); 

    public WarehouseWorkerDataModule()
        {
        list = DataModuleManger.Instance.localModelManager.GetWarehouseWorker_ItemModelInstance().GetAllElements();
        int startLevel = 0;
        int index = 1;
        // Example: levels 1 to 5 with Diamond 10 at level 3 and 20 at level 5 give index 1 = [1,3]
        // worth 10 and index 2 = [3,5] worth 20; the first row's Diamond is never recorded.
        for (int i = 0; i < list.Count; i++)
        {
            WarehouseWorkerDataItem dataTemp = new WarehouseWorkerDataItem(list[i]);
            listData.Add(dataTemp);
            if (i == list.Count - 1)
            {
                MaxLevel = dataTemp.Data.Level;
            }
            if (i == 0)
            {
                startLevel = dataTemp.Data.Level;
            }
            else
            {
                if (dataTemp.Data.Diamond > 0)
                {
                    int[] levels = { startLevel, dataTemp.Data.Level };
                    DicRewardDiamondValue[index] = dataTemp.Data.Diamond;
                    DicRewardDiamondLevel[index] = levels;
                    startLevel = dataTemp.Data.Level;
                    index++;
                }
            }

        }
    }
    public WarehouseWorkerDataItem GetDataByLevel(int level)
    {
        for (int i = 0; i < listData.Count; i++)
        {
            if (level == listData[i].Data.Level)
            {
                return listData[i];
            }
        }
        return null;
    }
}

public class WarehouseWorkerDataItem : DataItemBase
{
    private WarehouseWorker_Item data;
    public WarehouseWorkerDataItem(WarehouseWorker_Item data)
    {
        this.data = data;
    }
    /// <summary>
    /// 模板属性
    /// </summary>
    public WarehouseWorker_Item Data
    {
        get
        {
            return data;
        }
    }
    /// <summary>
    /// The skill multiplier applies only while the administrator is working, using its skill, and
    /// that skill is MoveSpeed. In every other case, including a null admin, the table speed is
    /// returned.
    /// </summary>
    public float GetMoveSpeed(Administrators admin)
    {
        if (admin != null&&admin.IsWork&&admin.IsUseSkill&&admin.AdministratorsTemp.SkillType == SkillType.MoveSpeed)
        {
            return data.MoveSpeed*admin.AdministratorsTemp.GetSkillValue();
        }
        return data.MoveSpeed;
    }
}
