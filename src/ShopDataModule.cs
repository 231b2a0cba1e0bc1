/*
 * Wraps each shop item row, parsing its gold price and casting its shop type, and groups the items
 * into one list per shop type in table order; a shop type with no rows has no key in dicShopItem.
 */
using System.Globalization;
using System.Collections.Generic;
using LocalModels.Bean;

public class ShopDataModule : DataModuleBase
{
    private IList<Shop_Item> list;
    /// <summary>
    /// Filled only by the constructor; callers reading a type's list directly need ContainsKey or
    /// TryGetValue for types that may have no items.
    /// </summary>
    public Dictionary<ShopType, List<ShopItemData>> dicShopItem = new Dictionary<ShopType, List<ShopItemData>>();
    public ShopDataModule()
    {
        list = DataModuleManger.Instance.localModelManager.GetShop_ItemModelInstance().GetAllElements();
        for (int i = 0; i < list.Count; i++)
        {
            ShopItemData dataTemp = new ShopItemData(list[i]);
            if (dicShopItem.ContainsKey(dataTemp.ShopType))
            {
                if (dicShopItem[dataTemp.ShopType] == null)
                {
                    dicShopItem[dataTemp.ShopType] = new List<ShopItemData>();
                }
            }
            else
            {
                dicShopItem[dataTemp.ShopType] = new List<ShopItemData>();
            }
            dicShopItem[dataTemp.ShopType].Add(dataTemp);
        }
    }
}


public class ShopItemData : DataItemBase
{
    private Shop_Item data;
    private double goldPrice;
    private ShopType shopType;

    public ShopItemData(Shop_Item data)
    {
        this.data = data;
        // The table writes prices with a decimal point, whatever the device's culture.
        goldPrice = double.Parse(data.GoldPrice, CultureInfo.InvariantCulture);
        shopType = (ShopType)data.ShopType;
        isInit = false;
    }

    /// <summary>
    /// 模板属性
    /// </summary>
    public Shop_Item Data
    {
        get
        {
            return data;
        }
    }
    public double GoldPrice
    {
        get
        {
            return goldPrice;
        }
    }
    public ShopType ShopType
    {
        get
        {
            return shopType;
        }
    }
}
