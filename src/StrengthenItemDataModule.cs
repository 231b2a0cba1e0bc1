/*
 * Wraps every strengthen item row in a list item and finds one by ID with a linear scan, returning
 * the first match or null when none exists.
 */
using System.Collections.Generic;
using LocalModels.Bean;

public class StrengthenItemDataModule : DataModuleBase
{
    private IList<StrengthenItem_Item> list;
    public List<StrengthenItemDataItem> listData = new List<StrengthenItemDataItem>();

    public StrengthenItemDataModule()
    {
        list = DataModuleManger.Instance.localModelManager.GetStrengthenItem_ItemModelInstance().GetAllElements();
        for (int i = 0; i < list.Count; i++)
        {
            StrengthenItemDataItem dataTemp = new StrengthenItemDataItem(list[i]);
            listData.Add(dataTemp);
        }
    }
    /// <summary>
    /// With duplicate IDs only the earliest row in table order is reachable, and each call costs
    /// time in proportion to the table size.
    /// </summary>
    public StrengthenItemDataItem GetDataByID(int id)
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
}

public class StrengthenItemDataItem : DataItemBase
{
    private StrengthenItem_Item data;
    public StrengthenItemDataItem(StrengthenItem_Item data)
    {
        this.data = data;
    }
    /// <summary>
    /// 模板属性
    /// </summary>
    public StrengthenItem_Item Data
    {
        get
        {
            return data;
        }
    }
}
