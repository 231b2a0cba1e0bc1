/*
 * Wraps every role card level row in an item and groups the items by card ID, keeping table order
 * inside each group, so callers can ask for one card's row at a given level. Each item reads its
 * bonus flag and skill type once at construction and fetches the matching card data from
 * RoleCardDataModule on demand.
 */
using System.Collections.Generic;
using LocalModels.Bean;

public class RoleCardLevelDataModule : DataModuleBase
{
    private IList<RoleCardLevel_Item> list;
    /// <summary>
    /// Card ID to that card's level items; an ID with no rows has no key at all.
    /// </summary>
    public Dictionary<int, List<RoleCardLevelDataItem>> dicData = new Dictionary<int, List<RoleCardLevelDataItem>>();

    public RoleCardLevelDataModule()
    {
        list = DataModuleManger.Instance.localModelManager.GetRoleCardLevel_ItemModelInstance().GetAllElements();
        for (int i = 0; i < list.Count; i++)
        {
            RoleCardLevelDataItem dataTemp = new RoleCardLevelDataItem(list[i]);
            if (dicData.ContainsKey(dataTemp.Data.ID))
            {
                if (dicData[dataTemp.Data.ID] == null)
                {
                    dicData[dataTemp.Data.ID] = new List<RoleCardLevelDataItem>();
                }
            }
            else
            {
                dicData[dataTemp.Data.ID] = new List<RoleCardLevelDataItem>();
            }

            dicData[dataTemp.Data.ID].Add(dataTemp);
        }
    }
    /// <summary>
    /// Scans the card's list for the first item whose Level equals level and returns null if none
    /// does; an id with no rows makes the dictionary indexer throw KeyNotFoundException.
    /// </summary>
    public RoleCardLevelDataItem GetDataByLevel(int id, int level)
    {
        for (int i = 0; i < dicData[id].Count; i++)
        {
            if (dicData[id][i].Data.Level == level)
            {
                return dicData[id][i];
            }
        }
        return null;
    }
}

public class RoleCardLevelDataItem : DataItemBase
{
    private RoleCardLevel_Item data;
    private SkillType skillType;
    private bool isAdditional;
    public RoleCardLevelDataItem(RoleCardLevel_Item data)
    {
        this.data = data;
        // Any value other than -1 counts as a bonus, so both 0 and 2 give true.
        isAdditional = data.AdditionalRound == -1 ? false : true;
        skillType = (SkillType)data.SkillType;
    }
    /// <summary>
    /// 模板属性
    /// </summary>
    public RoleCardLevel_Item Data
    {
        get
        {
            return data;
        }
    }
    public RoleCardDataItem DataTemp
    {
        get
        {
            // Looked up through the manager on each read, not cached in this item.
            return DataModuleManger.Instance.GetDataModule<RoleCardDataModule>().GetDataByID(data.ID);
        }
    }
    /// <summary>
    /// 是否额外获得一张卡牌
    /// </summary>
    public bool IsAdditional
    {
        get
        {
            return isAdditional;
        }
    }
    public SkillType SkillType
    {
        get
        {
            return skillType;
        }
    }
}
