/*
 * Wraps each role card row, casting its Actor and Quality columns to ActorType and GradeType.
 * Cards can be found by ID or collected by grade.
 */
using System.Collections;
using System.Collections.Generic;
using LocalModels.Bean;
public class RoleCardDataModule : DataModuleBase
{
    private IList<RoleCard_Item> list;

    public List<RoleCardDataItem> listData = new List<RoleCardDataItem>();
    public RoleCardDataModule()
    {
        list = Singletons<DataModuleManger>.Instance.localModelManager.GetRoleCard_ItemModelInstance().GetAllElements();
        for (int i = 0; i < list.Count; i++)
        {
            RoleCardDataItem data = new RoleCardDataItem(list[i]);
            listData.Add(data);
        }
    }

    /// <summary>
    /// Returns the first card with that ID, or null.
    /// </summary>
    public RoleCardDataItem GetDataByID(int id)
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

    /// <summary>
    /// Builds a new list on each call in table order. It is empty, not null, when no card has that
    /// grade.
    /// </summary>
    public List<RoleCardDataItem> GetDataByGrade(GradeType type)
    {
        List<RoleCardDataItem> itemData = new List<RoleCardDataItem>();
        for (int i = 0; i < listData.Count; i++)
        {
            if(listData[i].GradeType== type)
            {
                itemData.Add(listData[i]);
            }
        }
        return itemData;
    }
}

public class RoleCardDataItem : DataItemBase
{
    private RoleCard_Item data;
    private ActorType actorType;   //人物类型
    private GradeType gradeType;
    public RoleCardDataItem(RoleCard_Item data)
    {
        this.data = data;
        actorType = (ActorType)data.Actor;
        // Quality is cast without a range check to GradeType, the same enum used for box grades
        // and BoxData.cardType.
        gradeType =(GradeType)data.Quality;
        
    }
    public RoleCard_Item Data
    {
        get { return data; }
    }
    public ActorType ActorType
    {
        get { return actorType; }
    }
    public GradeType GradeType
    {
        get { return gradeType; }
    }

}
