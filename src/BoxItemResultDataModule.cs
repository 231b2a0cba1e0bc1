/*
 * Reads every box-result row, parses each row's BoxInfo into integer pairs, and groups the results
 * by box grade. A caller can then draw a random result for a grade. GetGuideBox builds a separate
 * result from the row with ID 1000. The raw row list is kept so that row can be found again after
 * construction.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LocalModels.Bean;
public class BoxItemResultDataModule : DataModuleBase
{

    private IList<BoxItemResult_Item> list;

    /// <summary>
    /// Filled in table order, so each grade's list keeps its rows in table order.
    /// </summary>
    public Dictionary<GradeType, List<BoxItemResultDataItem>> DicData = new Dictionary<GradeType, List<BoxItemResultDataItem>>();
    public BoxItemResultDataModule()
    {
        list = Singletons<DataModuleManger>.Instance.localModelManager.GetBoxItemResult_ItemModelInstance().GetAllElements();
        for (int i = 0; i < list.Count; i++)
        {
            BoxItemResultDataItem data = new BoxItemResultDataItem(list[i]);
            if (!DicData.ContainsKey(data.BoxType))
            {
                DicData[data.BoxType] = new List<BoxItemResultDataItem>();
            }
            if (DicData[data.BoxType] == null)
            {
                DicData[data.BoxType] = new List<BoxItemResultDataItem>();
            }
            DicData[data.BoxType].Add(data);
           
        }
    }

    /// <summary>
    /// The index comes from GameTools.GetRandomForInt over 0 and the list count. A grade with no
    /// rows at all throws KeyNotFoundException from the dictionary lookup.
    /// </summary>
    public BoxItemResultDataItem GetRangeData(GradeType type)
    {
        int rangeIndex = GameTools.GetRandomForInt(0, DicData[type].Count);
        return DicData[type][rangeIndex];
    }

    /// <summary>
    /// 获取引导开出的宝箱
    /// </summary>
    /// <returns></returns>
    public BoxItemResultDataItem GetGuideBox()
    {
        for (int i = 0; i < list.Count; i++)
        {
            if(list[i].ID==1000)
            {
                // A new wrapper is built on each call instead of reusing the one stored in
                // DicData, so the caller gets its own ListResult list. Returns null when no row
                // has ID 1000.
                return new BoxItemResultDataItem(list[i]);
            }
        }
        return null;
    }
}

public class BoxItemResultDataItem : DataItemBase
{
    private BoxItemResult_Item data;
    private GradeType boxType;
    public List<int[]> ListResult = new List<int[]>();
    public BoxItemResultDataItem(BoxItemResult_Item data)
    {
        this.data = data;
        string[] pairs = data.BoxInfo.Split(';');
        boxType = (GradeType)data.BoxType;
        for (int i = 0; i < pairs.Length; i++)
        {
            // Empty pieces, such as the one after a trailing ';', are skipped. Any other piece
            // needs at least two comma-separated integers or parsing throws, and fields after the
            // second are ignored. Example: "3,5;7,1;" yields [3,5] and [7,1].
            if(!string.IsNullOrEmpty(pairs[i]))
            {
                string[] fields = pairs[i].Split(',');
                int[] result = new int[2];
                result[0] = int.Parse(fields[0]);
                result[1] = int.Parse(fields[1]);
                ListResult.Add(result);
            }
        }
    }
    public BoxItemResult_Item Data
    {
        get { return data; }
    }
    public GradeType BoxType
    {
        get { return boxType; }
    }

}
