/*
 * Builds, once on construction, an index of the administrator table grouped by actor type, and
 * wraps each table row in an item whose skill numbers are scaled by the player's technology
 * multipliers. The module reads every row from the local model manager, wraps it in
 * AdministratorsDataItem and files it under its ActorType in DicData. The two GetDataByID
 * overloads then search that index. The item getters read the shared ScienceCoinAttribute every
 * time they are called, so a technology upgrade changes SkillCD, SkillTime and GetSkillValue right
 * away, with no rebuild of the index.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 管理员Mgr
/// </summary>
public class AdministratorsDataModule : DataModuleBase
{
    /// <summary>
    /// 管理员表
    /// </summary>
    IList<LocalModels.Bean.Administrators_Item> list;

    /// <summary>
    /// ActorType管理员表
    /// </summary>
    public Dictionary<ActorType, List<AdministratorsDataItem>> DicData = new Dictionary<ActorType, List<AdministratorsDataItem>>();


    /// <summary>
    /// Rows keep table order inside each type's list. For example, rows of types 0, 1, 0 give
    /// DicData[0] two items and DicData[1] one.
    /// </summary>
    public AdministratorsDataModule()
    {

        //数据表列表
        list = Singletons<DataModuleManger>.Instance.localModelManager.GetAdministrators_ItemModelInstance().GetAllElements();

        //转存类型
        for (int i = 0; i < list.Count; i++)
        {
            // The item converts the raw table ints to enums, so grouping uses the converted
            // ActorType.
            AdministratorsDataItem item = new AdministratorsDataItem(list[i]);

            if (!DicData.ContainsKey(item.ActorType))
            {
                DicData[item.ActorType] = new List<AdministratorsDataItem>();
            }

            if (DicData[item.ActorType] == null)
            {
                DicData[item.ActorType] = new List<AdministratorsDataItem>();
            }

            DicData[item.ActorType].Add(item);
        }
    }

    /// <summary>
    /// This is a linear search of one type's list. The type must already be a key of DicData, or
    /// the indexer throws KeyNotFoundException. An unknown id with a known type returns null.
    /// </summary>
    public AdministratorsDataItem GetDataByID(int id, ActorType type)
    {
        for (int i = 0; i < DicData[type].Count; i++)
        {
            if (DicData[type][i].Data.ID == id)
            {
                return DicData[type][i];
            }
        }

        return null;
    }

    /// <summary>
    /// This searches every type group and returns the first ID match in dictionary enumeration
    /// order. It returns null when no group holds the id.
    /// </summary>
    public AdministratorsDataItem GetDataByID(int id)
    {
        foreach (var item in DicData)
        {
            for (int i = 0; i < item.Value.Count; i++)
            {
                if (item.Value[i].Data.ID == id)
                {
                    return item.Value[i];
                }
            }
        }

        return null;
    }
}

/// <summary>
/// 管理员数据
/// </summary>
public class AdministratorsDataItem : DataItemBase
{
    private LocalModels.Bean.Administrators_Item data; //数据表item
    private SkillType skillType; //技能类型
    private AdminLevel adminLevel; //管理员等级
    private ActorType actorType;


    /// <summary>
    /// The raw table values are cast straight to enums, so any int in the table is accepted even if
    /// no named enum member has that value.
    /// </summary>
    public AdministratorsDataItem(LocalModels.Bean.Administrators_Item data)
    {
        this.data = data;

        skillType = (SkillType)data.SkillType;
        adminLevel = (AdminLevel)data.AdminLevel;
        actorType = (ActorType)data.ActorType;


        isInit = false;
    }

    /// <summary>
    /// 数据
    /// </summary>
    public LocalModels.Bean.Administrators_Item Data
    {
        get { return data; }
    }

    /// <summary>
    /// 技能
    /// </summary>
    public SkillType SkillType
    {
        get { return skillType; }
    }

    /// <summary>
    /// 管理员等级
    /// </summary>
    public AdminLevel AdminLevel
    {
        get { return adminLevel; }
    }

    /// <summary>
    /// 管理员类型
    /// </summary>
    public ActorType ActorType
    {
        get { return actorType; }
    }

    /// <summary>
    /// 技能cd(秒) * Playerinfo科技倍数
    /// </summary>
    public int SkillCD
    {
        get
        {
            // The result is the table cooldown times the CD multiplier for this actor type,
            // floored to whole seconds. For example, 60 × 0.9 gives 54. The type must be a key of
            // DicAdmiCDTime, or the lookup throws.
            float time = data.SkillCD * Singletons<Playerinfo>.Instance.ScienceCoinAttribute.DicAdmiCDTime[ActorType];
            return Mathf.FloorToInt(time);
        }
    }

    /// <summary>
    /// 技能持续时间(秒) * Playerinfo科技倍数
    /// </summary>
    public int SkillTime
    {
        get
        {
            // The result is the table duration times the skill-time multiplier, floored. For
            // example, 30 × 1.2 gives 36.
            float time = data.SkillTime * Singletons<Playerinfo>.Instance.ScienceCoinAttribute.DicAdmiSkillTime[ActorType];
            return Mathf.FloorToInt(time);
        }
    }

    /// <summary>
    /// 技能数值 * Playerinfo科技倍数
    /// </summary>
    public float GetSkillValue()
    {
        float value = data.SkillValue;

        // Only these four skill types are scaled; any other skill type returns the raw table
        // value, rounded.
        switch (skillType)
        {
            case SkillType.LevelUpCost:
                value *= Singletons<Playerinfo>.Instance.ScienceCoinAttribute.DicAdmiLevelUpSpend[actorType];
                break;
            case SkillType.MoveSpeed:
                value *= Singletons<Playerinfo>.Instance.ScienceCoinAttribute.DicAdmiMoveSpeed[actorType];
                break;
            case SkillType.WorkerAbility:
                value *= Singletons<Playerinfo>.Instance.ScienceCoinAttribute.DicAdmiWorkAbility[actorType];
                break;
            case SkillType.WorkSpeed:
                value *= Singletons<Playerinfo>.Instance.ScienceCoinAttribute.DicAdmiWorkSpeed[actorType];
                break;
        }

        // The value is rounded to two decimals. For example, 2 × 1.333 gives 2.666, which becomes
        // 2.67.
        return (float)System.Math.Round(value, 2);
    }
}
