/*
 * Loads the shop config rows and the shop point rows into two item lists and links them through
 * each config's pointID. Config items parse their reward string and consume flag at construction;
 * point items only wrap the row. Lookups are linear scans, and the product and consume queries
 * resolve each config's point by calling GetPointDataByID, so both lists must be filled by the
 * constructor first.
 */
using System.Collections.Generic;
using LocalModels.Bean;

public class ShopConfigModule : DataModuleBase
{
    private IList<Shop_Config> listShopConfig;
    private IList<Shop_Point> listShopPoint;
    public List<ShopConfigDataItem> listShopConfigData = new List<ShopConfigDataItem>();
    public List<ShopPointDataItem> listShopPointData = new List<ShopPointDataItem>();

    public ShopConfigModule()
    {
        listShopConfig = DataModuleManger.Instance.localModelManager.GetShop_ConfigModelInstance().GetAllElements();
        listShopPoint = DataModuleManger.Instance.localModelManager.GetShop_PointModelInstance().GetAllElements();
        for (int i = 0; i < listShopConfig.Count; i++)
        {
            ShopConfigDataItem dataTemp = new ShopConfigDataItem(listShopConfig[i]);
            listShopConfigData.Add(dataTemp);
        }
        for (int i = 0; i < listShopPoint.Count; i++)
        {
            ShopPointDataItem dataTemp = new ShopPointDataItem(listShopPoint[i]);
            listShopPointData.Add(dataTemp);
        }
    }
    /// <summary>
    /// Returns the first point whose ID matches, or null; the product lookup below relies on this
    /// null to skip configs without a point.
    /// </summary>
    public ShopPointDataItem GetPointDataByID(int pointID)
    {
        for (int i = 0; i < listShopPointData.Count; i++)
        {
            if (listShopPointData[i].Data.ID == pointID)
            {
                return listShopPointData[i];
            }
        }
        return null;
    }
    public ShopConfigDataItem GetConfigDataByID(int id)
    {
        for (int i = 0; i < listShopConfigData.Count; i++)
        {
            if (listShopConfigData[i].Data.ID == id)
            {
                return listShopConfigData[i];
            }
        }
        return null;
    }
    /// <summary>
    /// Compares the store product id only with the Android id of each config's point and returns
    /// the first config that matches, or null; iOS ids are not compared here.
    /// </summary>
    public ShopConfigDataItem GetConfigDataByProductID(string id)
    {
        for (int i = 0; i < listShopConfigData.Count; i++)
        {
            ShopPointDataItem pointData = GetPointDataByID(listShopConfigData[i].Data.pointID);
            if (pointData != null && pointData.Data.AndroidIDs == id)
            {
                return listShopConfigData[i];
            }
        }
        return null;
    }
    /// <summary>
    /// Builds one pair per config in list order: the first entry is "1" when the config is
    /// consumable and "0" otherwise, the second is the Android or iOS id of its point. Every
    /// config's pointID must match a loaded point, because pointData is read without a null check.
    /// </summary>
    public List<string[]> GetConsumeItemID(bool isAndroid)
    {
        List<string[]> listItemID = new List<string[]>();
        for (int i = 0; i < listShopConfigData.Count; i++)
        {
            ShopPointDataItem pointData = GetPointDataByID(listShopConfigData[i].Data.pointID);
            string consume = listShopConfigData[i].IsConsume ? "1" : "0";
            if (isAndroid)
            {
                listItemID.Add(new string[] { consume, pointData.Data.AndroidIDs });
            }
            else
            {
                listItemID.Add(new string[] { consume, pointData.Data.IosIDs });
            }
        }
        return listItemID;
    }
}
public class ShopConfigDataItem : DataItemBase
{
    private Shop_Config data;
    private ShopType shopType;
    private bool isConsume;
    public List<RewardData> listReward = new List<RewardData>();
    public ShopConfigDataItem(Shop_Config data)
    {
        this.data = data;
        shopType = (ShopType)data.ShopType;
        // Only exactly 1 counts as consumable; 0, 2 or -1 all give false.
        isConsume = data.IsConsume == 1 ? true : false;

        // Each reward is "itemId,type,num" and rewards are separated by ';', so
        // "1001,2,50;1002,1,5" gives two rewards; empty segments such as a trailing ';' are
        // skipped, a segment with fewer than three fields throws IndexOutOfRangeException, and
        // fields past the third are ignored.
        string[] arrayReward = data.Reward.Split(';');

        for (int i = 0; i < arrayReward.Length; i++)
        {
            if (string.IsNullOrEmpty(arrayReward[i]))
            {
                continue;
            }
            RewardData rewardData = new RewardData();
            string[] array = arrayReward[i].Split(',');
            rewardData.itemId = int.Parse(array[0]);
            rewardData.rewardType = (RewardType)int.Parse(array[1]);
            rewardData.num = int.Parse(array[2]);
            listReward.Add(rewardData);
        }
    }
    /// <summary>
    /// 模板属性
    /// </summary>
    public Shop_Config Data
    {
        get
        {
            return data;
        }
    }
    public ShopType ShopType
    {
        get
        {
            return shopType;
        }
    }
    public bool IsConsume
    {
        get
        {
            return isConsume;
        }
    }
    public class RewardData
    {
        public int itemId;
        public RewardType rewardType;
        public int num;
    }
}

public class ShopPointDataItem : DataItemBase
{
    private Shop_Point data;
    public ShopPointDataItem(Shop_Point data)
    {
        this.data = data;
    }
    /// <summary>
    /// 模板属性
    /// </summary>
    public Shop_Point Data
    {
        get
        {
            return data;
        }
    }
}
