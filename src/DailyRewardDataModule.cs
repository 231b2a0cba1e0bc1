/*
 * Wraps each daily reward row and finds one by day number. Whether a day's reward was claimed is
 * read from PlayerPrefsTools when the item is built and written back whenever IsReward is set. The
 * claimed state therefore persists per day, separately from the table data.
 */
using System.Collections.Generic;
using LocalModels.Bean;
using UnityEngine;

public class DailyRewardDataModule : DataModuleBase
{
    private IList<DailyReward_Item> list;

    public List<DailyRewardDataItem> listData = new List<DailyRewardDataItem>();
    public DailyRewardDataModule()
    {
        list = Singletons<DataModuleManger>.Instance.localModelManager.GetDailyReward_ItemModelInstance().GetAllElements();
        for (int i = 0; i < list.Count; i++)
        {
            DailyRewardDataItem data = new DailyRewardDataItem(list[i]);
            listData.Add(data);
        }
    }

    /// <summary>
    /// Returns the first row whose Day matches, or null when none does.
    /// </summary>
    public DailyRewardDataItem GetDataByDay(int day)
    {
        for (int i = 0; i < listData.Count; i++)
        {
            if(day==listData[i].Data.Day)
            {
                return listData[i];
            }
        }
        return null;
    }

}

public class DailyRewardDataItem : DataItemBase
{
    private DailyReward_Item data;
    private bool isReward;   //是否领取奖励
    private RewardType rewardType; //奖励类型
    private string rewardKey = string.Empty;
    public DailyRewardDataItem(DailyReward_Item data)
    {
        this.data = data;
        // The key is built per day, so day 3 uses "DailyRewardDataKey_isReward_3". Two rows with
        // the same Day would share one stored flag.
        rewardKey = "DailyRewardDataKey_isReward_" + data.Day;
        rewardType = (RewardType)data.RewardType;
        isReward = PlayerPrefsTools.GetBool(rewardKey, false);
    }
    public DailyReward_Item Data
    {
        get { return data; }
    }
    public bool IsReward
    {
        get { return isReward; }
        // The value is written through to storage on every assignment, even when it does not
        // change.
        set
        {
            isReward = value;
            PlayerPrefsTools.SetData(rewardKey, isReward);
        }
    }
    public RewardType RewardType
    {
        get { return rewardType; }
    }

}
