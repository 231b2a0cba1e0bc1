using System.Globalization;
using System;
using System.Collections.Generic;
using LocalModels.Bean;

/// <summary>
/// Wraps every BoxItem row once at construction; the list order follows the rows returned by the
/// local model.
/// </summary>
public class BoxItemDataModule:DataModuleBase
{
    private IList<BoxItem_Item> list;

    public List<BoxItemDataItem> listData = new List<BoxItemDataItem>();
	public BoxItemDataModule()
	{
        list = Singletons<DataModuleManger>.Instance.localModelManager.GetBoxItem_ItemModelInstance().GetAllElements();
        for (int i = 0; i < list.Count; i++)
        {
            BoxItemDataItem data = new BoxItemDataItem(list[i]);
            listData.Add(data);
        }
    }

    /// <summary>
    /// Linear search by table ID; returns null when no row matches, so callers must check.
    /// </summary>
    public BoxItemDataItem GetDataByID(int id)
    {
        for (int i = 0; i < listData.Count; i++)
        {
            if (listData[i].Data.ID==id)
            {
                return listData[i];
            }
        }
        return null;
    }
}

public class BoxItemDataItem : DataItemBase
{
    public class BoxData
    {
        public float probability;
        public GradeType cardType;
        public int num;
        public BoxData(float probability, GradeType cardType, int num)
        {
            this.probability = probability;
            this.cardType = cardType;
            this.num = num;
        }
    }
    private BoxItem_Item data;

    private GradeType boxType;
    public List<BoxData> listData = new List<BoxData>();
    public List<BoxData> listDes = new List<BoxData>();
    public BoxItemDataItem(BoxItem_Item data)
    {
        this.data = data;
        boxType = (GradeType)data.BoxType;
        GetData();
    }

    public BoxItem_Item Data
    {
        get { return data; }
    }

    public GradeType BoxType
    {
        get { return boxType; }
    }

    /// <summary>
    /// Parses BoxInfo and BoxDes as ";"-separated entries of "probability,grade,count", e.g.
    /// "0.5,2,3" gives probability 0.5, grade 2, count 3.
    /// </summary>
    void GetData()
    {
        string[] temp = this.Data.BoxInfo.Split(';');
        string[] temp2 = null;
        for (int i = 0; i < temp.Length; i++)
        {
            temp2 = temp[i].Split(',');
            // Entries without exactly three fields, including the empty piece after a trailing
            // ";", are skipped rather than failing; a malformed number in a three-field entry
            // still throws.
            if (temp2.Length == 3)
            {
                float probability = float.Parse(temp2[0], CultureInfo.InvariantCulture);
                GradeType cardType = (GradeType)int.Parse(temp2[1]);
                int num = int.Parse(temp2[2]);
                BoxData boxData = new BoxData(probability, cardType, num);
                listData.Add(boxData);
            }
        }

        // BoxDes uses the same format as BoxInfo but fills listDes, kept apart from the entries in
        // listData.
        string[] temp3 = this.Data.BoxDes.Split(';');
        string[] temp4 = null;
        for (int i = 0; i < temp3.Length; i++)
        {
            temp4 = temp3[i].Split(',');
            if (temp4.Length == 3)
            {
                float probability = float.Parse(temp4[0], CultureInfo.InvariantCulture);
                GradeType cardType = (GradeType)int.Parse(temp4[1]);
                int num = int.Parse(temp4[2]);
                BoxData boxData = new BoxData(probability, cardType, num);
                listDes.Add(boxData);
            }
        }
    }
}
