/*
 * Turns each science coin row into an item and indexes the items by ID and then by Level, so a
 * lookup takes two keys. Each item casts its action type and parses the comma-separated actor and
 * round columns into lists once, at construction.
 */
using System.Collections.Generic;
using LocalModels.Bean;

public class ScienceCoinDataModule : DataModuleBase
{
    private IList<ScienceCoin_Item> list;
    public Dictionary<int, Dictionary<int, ScienceCoinDataItem>> dicData = new Dictionary<int, Dictionary<int, ScienceCoinDataItem>>();

    public ScienceCoinDataModule()
    {
        list = DataModuleManger.Instance.localModelManager.GetScienceCoin_ItemModelInstance().GetAllElements();
        for (int i = 0; i < list.Count; i++)
        {
            ScienceCoinDataItem dataTemp = new ScienceCoinDataItem(list[i]);
            if (!dicData.ContainsKey(list[i].ID))
            {
                dicData[list[i].ID] = new Dictionary<int, ScienceCoinDataItem>();
            }
            // A later row with the same ID and Level replaces the earlier one.
            dicData[list[i].ID][list[i].Level] = dataTemp;
        }
    }
    public Dictionary<int, ScienceCoinDataItem> GetDataListByID(int id)
    {
        return dicData[id];
    }
    /// <summary>
    /// Both keys must exist; a missing id or level throws KeyNotFoundException instead of returning
    /// null.
    /// </summary>
    public ScienceCoinDataItem GetDataByLevel(int id, int level)
    {
        return dicData[id][level];
    }
}

public class ScienceCoinDataItem : DataItemBase
{
    private ScienceCoin_Item data;
    private ScienceCoinActionType actionType;
    public List<ActorType> listActionActor = new List<ActorType>();
    public List<int> listActionRound = new List<int>();
    public ScienceCoinDataItem(ScienceCoin_Item data)
    {
        this.data = data;
        actionType = (ScienceCoinActionType)data.ActionType;
        // Empty segments are skipped, so "1,,3," gives actors 1 and 3 and an empty column gives an
        // empty list; a non-numeric segment makes int.Parse throw.
        string[] actionActor = data.ActionActor.Split(',');
        for (int i = 0; i < actionActor.Length; i++)
        {
            if (string.IsNullOrEmpty(actionActor[i]))
            {
                continue;
            }
            ActorType type = (ActorType)int.Parse(actionActor[i]);
            listActionActor.Add(type);
        }
        // Parsed the same way as the actors, so "2,4" gives rounds 2 and 4.
        string[] actionRound = data.ActionRound.Split(',');
        for (int i = 0; i < actionRound.Length; i++)
        {
            if (string.IsNullOrEmpty(actionRound[i]))
            {
                continue;
            }
            int round = int.Parse(actionRound[i]);
            listActionRound.Add(round);
        }
    }
    /// <summary>
    /// 模板属性
    /// </summary>
    public ScienceCoin_Item Data
    {
        get
        {
            return data;
        }
    }
    public ScienceCoinActionType ActionType
    {
        get
        {
            return actionType;
        }
    }
}
