/*
 * Loads every box table row into a BoxItemDataItem at construction and finds one by ID with a
 * linear scan. Each item parses two semicolon-separated strings from its row, BoxInfo and BoxDes,
 * into lists of (probability, grade, count) entries. Entries that do not split into exactly three
 * comma-separated fields are skipped. A bad number inside a three-field entry makes the parse
 * throw during construction.
 */
using System.Globalization;
using System;
using System.Collections.Generic;
using LocalModels.Bean;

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
    /// Returns the first wrapper with that ID in table order, or null when no row has it.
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
    /// <summary>
    /// One parsed entry: a probability, the grade of card it refers to, and a count.
    /// </summary>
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
        // The numeric column is cast straight to GradeType with no range check, so an unknown
        // value is kept as a bare number.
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

    void GetData()
    {
        // Example: "0.5,2,1;0.5,3,1;" splits into three entries. The trailing empty one has a
        // single field and is dropped, which leaves two BoxData entries.
        string[] entries = this.Data.BoxInfo.Split(';');
        string[] fields = null;
        for (int i = 0; i < entries.Length; i++)
        {
            fields = entries[i].Split(',');
            if (fields.Length == 3)
            {
                // Invariant culture makes "0.5" parse with a '.' decimal point whatever the device
                // locale is.
                float probability = float.Parse(fields[0], CultureInfo.InvariantCulture);
                GradeType cardType = (GradeType)int.Parse(fields[1]);
                int num = int.Parse(fields[2]);
                BoxData boxData = new BoxData(probability, cardType, num);
                listData.Add(boxData);
            }
        }

        // BoxDes uses the same entry format as BoxInfo but fills listDes instead of listData.
        string[] desEntries = this.Data.BoxDes.Split(';');
        string[] desFields = null;
        for (int i = 0; i < desEntries.Length; i++)
        {
            desFields = desEntries[i].Split(',');
            if (desFields.Length == 3)
            {
                float probability = float.Parse(desFields[0], CultureInfo.InvariantCulture);
                GradeType cardType = (GradeType)int.Parse(desFields[1]);
                int num = int.Parse(desFields[2]);
                BoxData boxData = new BoxData(probability, cardType, num);
                listDes.Add(boxData);
            }
        }
    }
}
