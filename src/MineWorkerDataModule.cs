/*
 * Wraps mine worker level rows and finds one by level. MaxLevel comes from the last row, and
 * numbered diamond milestones are built with the level span each one closes. GetMoveSpeed applies
 * an administrator's move-speed skill to a row's base speed.
 */
using System.Collections.Generic;
using LocalModels.Bean;


public class MineWorkerDataModule:DataModuleBase
{
    private IList<MineWorker_Item> list;

    /// <summary>
    /// 最大等级
    /// </summary>
    public int MaxLevel = 0;
    public List<MineWorkerDataItem> listData = new List<MineWorkerDataItem>();
    public Dictionary<int, int[]> DicRewardDiamondLevel = new Dictionary<int, int[]>();
    public Dictionary<int, int> DicRewardDiamondValue = new Dictionary<int, int>();
    public MineWorkerDataModule()
    {
        list = Singletons<DataModuleManger>.Instance.localModelManager.GetMineWorker_ItemModelInstance().GetAllElements();
        // startLevel tracks the previous milestone's level, and milestones are numbered from 1.
        // Example: levels 1–4 with diamonds 0,0,10,20 give 1 → [1,3] worth 10 and 2 → [3,4] worth
        // 20. The first row's diamond is never recorded.
        int startLevel = 0;
        int index = 1;
        for (int i = 0; i < list.Count; i++)
        {
            MineWorkerDataItem data = new MineWorkerDataItem(list[i]);
            listData.Add(data);

            // Taken from the last row in table order, not from the largest level found.
            if(i == list.Count - 1)
            {
                MaxLevel = data.Data.Level;
            }

            if (i == 0)
            {
                startLevel = data.Data.Level;
            }
            else if (data.Data.Diamond > 0)
            {

                int[] level = new int[2];
                level[0] = startLevel;
                level[1] = data.Data.Level;
                DicRewardDiamondValue[index] = data.Data.Diamond;
                DicRewardDiamondLevel[index] = level;
                startLevel = data.Data.Level;
                index++;
            }
        }
    }

    public MineWorkerDataItem GetDataByLevel(int level)
    {
        for (int i = 0; i < listData.Count; i++)
        {
            if(level == listData[i].Data.Level)
            {
                return listData[i];
            }
        }
        return null;
    }
}

public class MineWorkerDataItem : DataItemBase
{
    private MineWorker_Item data;
    public MineWorkerDataItem(MineWorker_Item data)
    {
        this.data = data;
    }

    public MineWorker_Item Data
    {
        get { return data; }
    }

    /// <summary>
    /// The multiplier applies when the admin exists, is using a skill, and that skill is MoveSpeed.
    /// IsWork is not checked here; otherwise the base speed is returned.
    /// </summary>
    public float GetMoveSpeed(Administrators admin)
    {
        if (admin != null)
        {
            if (admin.IsUseSkill)
            {
                if (admin.AdministratorsTemp.SkillType == SkillType.MoveSpeed)
                {
                    return data.MoveSpeed * admin.AdministratorsTemp.GetSkillValue();
                }
            }
        }
        return this.Data.MoveSpeed;
    }
}
