/*
 * Tracks one technology's ID, level and unlocked flag, and applies that technology's bonus to the
 * shared ScienceCoinAttribute each time its level goes up by one. The per-level rows come from
 * ScienceCoinDataModule, keyed by level. The Level setter checks the current level before storing
 * the new one, so AddAttribute reads the row for the level being entered. SetData restores the
 * level without going through the setter, so loading never applies a bonus again; the bonuses
 * themselves persist separately in ScienceCoinAttribute's own save.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

/// <summary>
/// 科技币数据
/// </summary>
public class ScienceCoinData
{
    private int id;
    /// <summary>
    /// 等级
    /// </summary>
    private int level;
    private bool isUnlock; //是否解锁

    private Dictionary<int, ScienceCoinDataItem> dicDataTemp = new Dictionary<int, ScienceCoinDataItem>(); //数值表数据




    public ScienceCoinData(int id)
    {
        this.id = id;
        // Rows are keyed by level, and the getters below index this dictionary by level.
        dicDataTemp = Singletons<DataModuleManger>.Instance.GetDataModule<ScienceCoinDataModule>().GetDataListByID(id); //数据表
    }

    public ScienceCoinData(string saveStr)
    {
        SetData(saveStr);
    }

    /// <summary>
    /// ID
    /// </summary>
    public int Id
    {
        get { return id; }
    }

    /// <summary>
    /// 字典存储数据
    /// </summary>
    public Dictionary<int, ScienceCoinDataItem> DicDataTemp
    {
        get { return dicDataTemp; }
    }


    /// <summary>
    /// 等级
    /// </summary>
    public int Level
    {
        get
        {
            return level;
        }

        set
        {
            // Any assignment made while the level is 0 marks the technology unlocked and raises
            // the unlock event.
            if (level == 0)
            {
                IsUnlock = true;
            }

            // A bonus is applied only when the level rises by exactly one. A jump such as 0 to 3,
            // a decrease or an equal value changes the level without touching any multiplier.
            if (value - level == 1)
            {
                AddAttribute();
            }

            level = value;
        }
    }

    private void AddAttribute()
    {
        // Because level still holds the old value here, the "next" row is the row of the level
        // being entered.
        ScienceCoinDataItem next = GetNextDataTempLevel;
        if (next != null)
        {
            switch (next.ActionType)
            {
                // Cost and time reductions subtract ActionValue, and speeds and incomes add it.
                // For example, a CD multiplier of 1 and an ActionValue of 0.1 give 0.9.
                case ScienceCoinActionType.AdmiCDTime:
                    {
                        for (int i = 0; i < next.listActionActor.Count; i++)
                        {
                            ActorType type = next.listActionActor[i];
                            Singletons<Playerinfo>.Instance.ScienceCoinAttribute.DicAdmiCDTime[type] -= next.Data.ActionValue;
                        }

                        break;
                    }
                case ScienceCoinActionType.AdmiMoveSpeed:
                    {
                        for (int i = 0; i < next.listActionActor.Count; i++)
                        {
                            ActorType type = next.listActionActor[i];
                            Singletons<Playerinfo>.Instance.ScienceCoinAttribute.DicAdmiMoveSpeed[type] += next.Data.ActionValue;
                        }

                        break;
                    }
                case ScienceCoinActionType.AdmiSkillTime:
                    {
                        for (int i = 0; i < next.listActionActor.Count; i++)
                        {
                            ActorType type = next.listActionActor[i];
                            Singletons<Playerinfo>.Instance.ScienceCoinAttribute.DicAdmiSkillTime[type] += next.Data.ActionValue;
                        }

                        break;
                    }
                case ScienceCoinActionType.AdmiWorkAbility:
                    {
                        for (int i = 0; i < next.listActionActor.Count; i++)
                        {
                            ActorType type = next.listActionActor[i];
                            Singletons<Playerinfo>.Instance.ScienceCoinAttribute.DicAdmiWorkAbility[type] += next.Data.ActionValue;
                        }

                        break;
                    }
                case ScienceCoinActionType.AdmiWorkSpeed:
                    {
                        for (int i = 0; i < next.listActionActor.Count; i++)
                        {
                            ActorType type = next.listActionActor[i];
                            Singletons<Playerinfo>.Instance.ScienceCoinAttribute.DicAdmiWorkSpeed[type] += next.Data.ActionValue;
                        }

                        break;
                    }
                case ScienceCoinActionType.DoubleVideoIncome:
                    {
                        // This case raises Playerinfo.IncomeMultiple, not the DoubleVideoIncome
                        // field of ScienceCoinAttribute.
                        Singletons<Playerinfo>.Instance.IncomeMultiple += next.Data.ActionValue;
                        break;
                    }
                case ScienceCoinActionType.DoubleVideoMaxTime: //最大时间增加
                    {
                        Singletons<Playerinfo>.Instance.ScienceCoinAttribute.DoubleVideoMaxTime += next.Data.ActionValue;
                        // After the multiplier rises, the player's maximum time grows by the base
                        // time times the new multiplier, floored. For example, a base of 3600 and
                        // a multiplier of 1.1 add 3960.
                        float time = GameConfigs.NormalMaxDoubleIncomeTime * Singletons<Playerinfo>.Instance.ScienceCoinAttribute.DoubleVideoMaxTime;

                        Singletons<Playerinfo>.Instance.MaxDoubleIncomeTime += Mathf.FloorToInt(time);

                        break;
                    }
                case ScienceCoinActionType.DoubleVideoTime: //叠加加时
                    {
                        Singletons<Playerinfo>.Instance.ScienceCoinAttribute.DoubleVideoTime += next.Data.ActionValue;
                        // This works the same way for the time added per video. For example, a
                        // base of 600 and a multiplier of 1.2 add 720.
                        float time = GameConfigs.NormalAddDoubleIncomeTimeValue * Singletons<Playerinfo>.Instance.ScienceCoinAttribute.DoubleVideoTime;

                        Singletons<Playerinfo>.Instance.AddDoubleIncomeTimeValue += Mathf.FloorToInt(time);

                        break;
                    }
                case ScienceCoinActionType.HireAdminSpend:
                    {
                        Singletons<Playerinfo>.Instance.ScienceCoinAttribute.HireAdminSpend -= next.Data.ActionValue;
                        break;
                    }
                case ScienceCoinActionType.MineIncome:
                    {
                        for (int i = 0; i < next.listActionRound.Count; i++)
                        {
                            // listActionRound holds mine-income keys. Each key must already be in
                            // DicMineIncome (1 to 15 by default), or += throws.
                            Singletons<Playerinfo>.Instance.ScienceCoinAttribute.DicMineIncome[next.listActionRound[i]] += next.Data.ActionValue;
                        }
                        break;
                    }
                case ScienceCoinActionType.OffLineRewardGold:
                    {
                        Singletons<Playerinfo>.Instance.ScienceCoinAttribute.OffLineRewardGold += next.Data.ActionValue;
                        break;
                    }
                case ScienceCoinActionType.RemoveObsSpend:
                    {
                        Singletons<Playerinfo>.Instance.ScienceCoinAttribute.RemoveObsSpend -= next.Data.ActionValue;
                        break;
                    }
                case ScienceCoinActionType.RemoveObsTime:
                    {
                        Singletons<Playerinfo>.Instance.ScienceCoinAttribute.RemoveObsTime -= next.Data.ActionValue;
                        break;
                    }
                case ScienceCoinActionType.ResetGameSpend:
                    {
                        Singletons<Playerinfo>.Instance.ScienceCoinAttribute.ResetGameSpend -= next.Data.ActionValue;
                        break;
                    }
                case ScienceCoinActionType.AdmiLevelUpSpend:
                    {
                        for (int i = 0; i < next.listActionActor.Count; i++)
                        {
                            ActorType type = next.listActionActor[i];
                            Singletons<Playerinfo>.Instance.ScienceCoinAttribute.DicAdmiLevelUpSpend[type] -= next.Data.ActionValue;
                        }
                        break;
                    }
            }
        }
    }

    /// <summary>
    /// 是否解锁
    /// </summary>
    public bool IsUnlock
    {
        get
        {
            return isUnlock;
        }

        set
        {
            isUnlock = value;

            // The event fires on every assignment, even when the value is unchanged.
            EventDispatcher.Instance.InvokeTrigger("OnScienceCoinUnlock", null);
        }
    }

    /// <summary>
    /// 现在等级的数据
    /// </summary>
    public ScienceCoinDataItem GetNowDataTempByLevel
    {
        get
        {
            // This throws KeyNotFoundException when the table has no row for the current level,
            // for example level 0 if the table starts at 1.
            return dicDataTemp[level];
        }
    }

    /// <summary>
    /// 下一等级的数据
    /// </summary>
    public ScienceCoinDataItem GetNextDataTempLevel
    {
        get
        {
            // This returns null at the top level, which is how AddAttribute detects the top level
            // and skips the bonus.
            if (dicDataTemp.ContainsKey(level + 1))
            {
                return dicDataTemp[level + 1];
            }

            //没有数据表
            return null;

        }
    }

    /// <summary>
    /// 上一等级的数据
    /// </summary>
    public ScienceCoinDataItem GetLastDataTempLevel
    {
        get
        {
            if (dicDataTemp.ContainsKey(level - 1))
            {
                return dicDataTemp[level - 1];
            }

            //没有数据表
            return null;

        }
    }

    public string GetSaveStr()
    {
        string idStr = id.ToString() + ",";
        string unlockStr = isUnlock == true ? "1," : "0,";
        string levelStr = level.ToString();

        // The record is "id,unlocked,level;", for example "4,1,2;".
        return idStr + unlockStr + levelStr + ";";
    }

    private void SetData(string saveStr)
    {
        string[] fields = saveStr.Split(new string[] { "," }, StringSplitOptions.None);

        // This expects a record whose ";" has already been removed, giving exactly three fields
        // such as "4,1,2". Any other field count leaves the object empty, with a null table.
        if (fields.Length == 3)
        {
            string idStr = fields[0];
            string unlockStr = fields[1];
            string levelStr = fields[2];

            // The fields are assigned directly, so the Level and IsUnlock setters, with their
            // bonus and unlock event, do not run when loading.
            level = int.Parse(levelStr);
            isUnlock = unlockStr == "1" ? true : false;
            id = int.Parse(idStr);

            dicDataTemp = Singletons<DataModuleManger>.Instance.GetDataModule<ScienceCoinDataModule>().GetDataListByID(id); //数据表
        }
    }
}
