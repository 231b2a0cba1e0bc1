/*
 * Wraps each item table row and finds one by ID with a linear scan. Unlike the other wrappers,
 * ItemDataItem only holds its row and does not derive from DataItemBase.
 */
using System.Collections.Generic;
using LocalModels.Bean;
public class ItemDataModule:DataModuleBase
{
    private IList<Item_Item> list;

    public List<ItemDataItem> listData = new List<ItemDataItem>();
    public ItemDataModule()
    {
        list = Singletons<DataModuleManger>.Instance.localModelManager.GetItem_ItemModelInstance().GetAllElements();
        for (int i = 0; i < list.Count; i++)
        {
            ItemDataItem data = new ItemDataItem(list[i]);
            listData.Add(data);
        }
    }

    /// <summary>
    /// Returns the first match in table order, or null.
    /// </summary>
    public ItemDataItem GetDataByID(int id)
    {
        for (int i = 0; i < listData.Count; i++)
        {
            if(id==listData[i].Data.ID)
            {
                return listData[i];
            }
        }
        return null;
    }

}

public class ItemDataItem
{
    private Item_Item data;
    public ItemDataItem(Item_Item data)
    {
        this.data = data;
    }
    public Item_Item Data
    {
        get { return data; }
    }

}
