/*
 * Wraps elevator worker level rows and finds one by level. MaxLevel is taken from the last row.
 * DicRewardDiamondValue and DicRewardDiamondLevel hold numbered diamond milestones, each with the
 * level span it closes. GetMoveSpeed applies an administrator's move-speed skill on top of a row's
 * base speed.
 */
using System.Collections.Generic;
using LocalModels.Bean;

public class ElevatorWorkerDataModule : DataModuleBase
{
    private IList<ElevatorWorker_Item> list;

    /// <summary>
    /// Taken from the last row in table order, not from the largest level found. It stays 0 for an
    /// empty table.
    /// </summary>
    public int MaxLevel = 0;
    public List<ElevatorWorkerDataItem> listData = new List<ElevatorWorkerDataItem>();
    public Dictionary<int, int[]> DicRewardDiamondLevel = new Dictionary<int, int[]>();
    public Dictionary<int, int> DicRewardDiamondValue = new Dictionary<int, int>();
    public ElevatorWorkerDataModule()
    {
        list = Singletons<DataModuleManger>.Instance.localModelManager.GetElevatorWorker_ItemModelInstance().GetAllElements();
        // startLevel holds the level of the previous milestone; index numbers milestones from 1.
        int startLevel = 0;
        int index = 1;
        for (int i = 0; i < list.Count; i++)
        {
            ElevatorWorkerDataItem data = new ElevatorWorkerDataItem(list[i]);
            listData.Add(data);

            // The first row only seeds startLevel, so its own Diamond is never recorded. Example:
            // levels 1..10 with diamonds at 5 and 10 give milestone 1 = [1,5] and milestone 2 =
            // [5,10], each with its row's diamond value.
            if(i == list.Count - 1)
            {
                MaxLevel = data.Data.Level;
            }

            if(i==0)
            {
                startLevel = data.Data.Level;
            }
            else if(data.Data.Diamond>0)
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

    public ElevatorWorkerDataItem GetDataByLevel(int level)
    {
        for (int i = 0; i < listData.Count; i++)
        {
            if(level==listData[i].Data.Level)
            {
                return listData[i];
            }
        }
        return null;
    }
}
public class ElevatorWorkerDataItem : DataItemBase
{
    private ElevatorWorker_Item data;
    public ElevatorWorkerDataItem(ElevatorWorker_Item data)
    {
        this.data = data;

    }

    public ElevatorWorker_Item Data
    {
        get { return data; }
    }

    /// <summary>
    /// The row's speed is multiplied by the skill value only when the admin exists, is working, is
    /// using a skill, and that skill is MoveSpeed. In every other case the base MoveSpeed is
    /// returned.
    /// </summary>
    public float GetMoveSpeed(Administrators admin)
    {
        if (admin != null)
        {
            if (admin.IsWork && admin.IsUseSkill)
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
