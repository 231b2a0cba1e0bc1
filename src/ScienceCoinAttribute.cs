/*
 * Holds the player's technology multipliers and persists them as a single PlayerPrefs string under
 * the key "ScienceCoinAttribute". The constructor loads the saved string or, when none exists,
 * fills defaults: mine income 0 for keys 1 to 15, and 1 for ActorType values 0 to 2 in every
 * administrator dictionary. ScienceCoinData changes these fields when technology levels rise, and
 * the administrator items read them on each query. SaveData writes 15 ";"-separated sections in a
 * fixed order, and ReadData reads them back by index in that same order, so the two must change
 * together. Dictionary sections hold "key,value|" pairs; scalar sections hold one
 * invariant-culture number.
 */
using System.Globalization;
using System.Collections.Generic;
using UnityEngine;
using System;

/// <summary>
/// 科技属性
/// </summary>
public class ScienceCoinAttribute
{
    /// <summary>
    /// 离线收益倍数
    /// </summary>
    public float OffLineRewardGold;
    /// <summary>
    /// 煤矿机收益倍数
    /// </summary>
    public Dictionary<int, float> DicMineIncome = new Dictionary<int, float>();

    /// <summary>
    /// 移除障碍物花费时间倍数
    /// </summary>
    public float RemoveObsTime = 1;
    /// <summary>
    /// 移除障碍物花费金币倍数
    /// </summary>
    public float RemoveObsSpend = 1;

    /// <summary>
    /// 视频加倍时间倍数
    /// </summary>
    public float DoubleVideoTime = 1;
    /// <summary>
    /// 视频加倍倍数
    /// </summary>
    public float DoubleVideoIncome = 1;
    /// <summary>
    /// 视频加倍最大时间倍数
    /// </summary>
    public float DoubleVideoMaxTime = 1;

    /// <summary>
    /// 重置花费倍数
    /// </summary>
    public float ResetGameSpend = 1;

    /// <summary>
    /// 管理员移动速度倍数
    /// </summary>
    public Dictionary<ActorType, float> DicAdmiMoveSpeed = new Dictionary<ActorType, float>();
    /// <summary>
    /// 管理员工作速度倍数
    /// </summary>
    public Dictionary<ActorType, float> DicAdmiWorkSpeed = new Dictionary<ActorType, float>();
    /// <summary>
    /// 管理员工作能力倍数
    /// </summary>
    public Dictionary<ActorType, float> DicAdmiWorkAbility = new Dictionary<ActorType, float>();
    /// <summary>
    /// 管理员技能时间倍数
    /// </summary>
    public Dictionary<ActorType, float> DicAdmiSkillTime = new Dictionary<ActorType, float>();
    /// <summary>
    /// 管理员CD时间倍数
    /// </summary>
    public Dictionary<ActorType, float> DicAdmiCDTime = new Dictionary<ActorType, float>();
    /// <summary>
    /// 管理员升级花费倍数
    /// </summary>
    public Dictionary<ActorType, float> DicAdmiLevelUpSpend = new Dictionary<ActorType, float>();

    /// <summary>
    /// 雇佣管理员 花费金币倍数
    /// </summary>
    public float HireAdminSpend = 1;

    public ScienceCoinAttribute()
    {
        // An empty result means nothing is saved, so the else branch below supplies defaults.
        string saveStr = PlayerPrefsTools.GetString("ScienceCoinAttribute", string.Empty);

        if (!string.IsNullOrEmpty(saveStr))
        {
            ReadData(saveStr);
        }
        else
        {
            //矿井机收益
            for (int i = 1; i <= 15; i++)
            {
                // Mine income multipliers start at 0 for keys 1 to 15. ScienceCoinData adds to
                // these entries with +=, so those keys must exist.
                DicMineIncome[i] = 0;
            }

            //管理员
            for (int i = 0; i < 3; i++)
            {
                // This covers ActorType values 0, 1 and 2. Lookups for any other type in the
                // administrator dictionaries throw KeyNotFoundException.
                ActorType type = (ActorType)i;

                DicAdmiMoveSpeed[type] = 1;
                DicAdmiWorkSpeed[type] = 1;
                DicAdmiWorkAbility[type] = 1;
                DicAdmiLevelUpSpend[type] = 1;
                DicAdmiSkillTime[type] = 1;
                DicAdmiCDTime[type] = 1;
            }
        }
    }

    /// <summary>
    /// The "key,value" pairs of a dictionary section, each followed by '|' as SaveData writes them.
    /// </summary>
    private static IEnumerable<KeyValuePair<int, float>> ReadPairs(string section)
    {
        // Sections end with "|", so the split leaves an empty last entry, which is skipped. For
        // example, "1,0|2,0.5|" gives the pairs (1, 0) and (2, 0.5).
        string[] entries = section.Split(new string[] { "|" }, StringSplitOptions.None);
        for (int i = 0; i < entries.Length; i++)
        {
            if (string.IsNullOrEmpty(entries[i]))
            {
                continue;
            }
            string[] pair = entries[i].Split(new string[] { "," }, StringSplitOptions.None);
            // Each entry must be "key,value" with an invariant-culture float, or parsing throws.
            yield return new KeyValuePair<int, float>(int.Parse(pair[0]), float.Parse(pair[1], CultureInfo.InvariantCulture));
        }
    }

    /// <summary>
    /// The index of each section below must match the order in which SaveData concatenates them.
    /// Entries missing from the save keep their current values.
    /// </summary>
    private void ReadData(string saveStr)
    {
        // The sections are split on ';', in the order SaveData writes them.
        string[] sections = saveStr.Split(new string[] { ";" }, StringSplitOptions.None);

        //矿井机收益
        foreach (KeyValuePair<int, float> pair in ReadPairs(sections[0]))
        {
            DicMineIncome[pair.Key] = pair.Value;
        }

        //修改解锁障碍物时间数值
        RemoveObsTime = float.Parse(sections[1], CultureInfo.InvariantCulture);
        //修改解锁障碍物花费
        RemoveObsSpend = float.Parse(sections[2], CultureInfo.InvariantCulture);
        //修改视频加倍收益时间数值
        DoubleVideoTime = float.Parse(sections[3], CultureInfo.InvariantCulture);
        //修改视频加倍收益倍数
        DoubleVideoIncome = float.Parse(sections[4], CultureInfo.InvariantCulture);
        //修改视频加倍收益最大事件
        DoubleVideoMaxTime = float.Parse(sections[5], CultureInfo.InvariantCulture);
        //使用视频重置游戏花费
        ResetGameSpend = float.Parse(sections[6], CultureInfo.InvariantCulture);
        //修改离线收益
        OffLineRewardGold = float.Parse(sections[7], CultureInfo.InvariantCulture);

        //管理员移动速度
        foreach (KeyValuePair<int, float> pair in ReadPairs(sections[8]))
        {
            // Keys are stored as ints, so casting them back restores ActorType values.
            DicAdmiMoveSpeed[(ActorType)pair.Key] = pair.Value;
        }
        //管理员工作速度
        foreach (KeyValuePair<int, float> pair in ReadPairs(sections[9]))
        {
            DicAdmiWorkSpeed[(ActorType)pair.Key] = pair.Value;
        }
        //管理员工作能力
        foreach (KeyValuePair<int, float> pair in ReadPairs(sections[10]))
        {
            DicAdmiWorkAbility[(ActorType)pair.Key] = pair.Value;
        }
        //管理员技能时间
        foreach (KeyValuePair<int, float> pair in ReadPairs(sections[11]))
        {
            DicAdmiSkillTime[(ActorType)pair.Key] = pair.Value;
        }
        //管理员CD时间
        foreach (KeyValuePair<int, float> pair in ReadPairs(sections[12]))
        {
            DicAdmiCDTime[(ActorType)pair.Key] = pair.Value;
        }

        //雇佣管理员 花费金币倍数
        HireAdminSpend = float.Parse(sections[13], CultureInfo.InvariantCulture);

        //管理员升级花费
        foreach (KeyValuePair<int, float> pair in ReadPairs(sections[14]))
        {
            DicAdmiLevelUpSpend[(ActorType)pair.Key] = pair.Value;
        }
    }

    public void SaveData()
    {
        // i counts the entries of each dictionary so that ";" is appended after its last pair. i
        // is reset before each dictionary loop below.
        int i = 0;
        //矿井机收益
        string mineIncomeStr = string.Empty;
        foreach (var item in DicMineIncome)
        {
            // Values are written in invariant culture so that ReadData's invariant parse reads
            // them back whatever the device locale.
            mineIncomeStr += item.Key + "," + item.Value.ToString(CultureInfo.InvariantCulture) + "|";

            // The section terminator is added only after the last entry, so a dictionary with no
            // entries writes no section and no ";".
            if (i == DicMineIncome.Count - 1)
            {
                mineIncomeStr += ";";
            }

            i++;
        }

        //修改解锁障碍物时间数值
        string removeObsTimeStr = RemoveObsTime.ToString(CultureInfo.InvariantCulture) + ";";
        //修改解锁障碍物花费
        string removeObsSpendStr = RemoveObsSpend.ToString(CultureInfo.InvariantCulture) + ";";
        //修改视频加倍收益时间数值
        string doubleVideoTimeStr = DoubleVideoTime.ToString(CultureInfo.InvariantCulture) + ";";
        //修改视频加倍收益倍数
        string doubleVideoIncomeStr = DoubleVideoIncome.ToString(CultureInfo.InvariantCulture) + ";";
        //修改视频加倍收益最大事件
        string doubleVideoMaxTimeStr = DoubleVideoMaxTime.ToString(CultureInfo.InvariantCulture) + ";";
        //使用视频重置游戏花费
        string resetGameSpendStr = ResetGameSpend.ToString(CultureInfo.InvariantCulture) + ";";
        //修改离线收益
        string offLineRewardGoldStr = OffLineRewardGold.ToString(CultureInfo.InvariantCulture) + ";";

        //管理员移动速度
        string moveSpeedStr = string.Empty;
        i = 0;
        foreach (var item in DicAdmiMoveSpeed)
        {
            // Keys are written as their int values so that ReadData can cast them back to
            // ActorType.
            moveSpeedStr += (int)(item.Key) + "," + item.Value.ToString(CultureInfo.InvariantCulture) + "|";

            if (i == DicAdmiMoveSpeed.Count - 1)
            {
                moveSpeedStr += ";";
            }
            i++;
        }
        //管理员工作速度
        string workSpeedStr = string.Empty;
        i = 0;
        foreach (var item in DicAdmiWorkSpeed)
        {
            workSpeedStr += (int)item.Key + "," + item.Value.ToString(CultureInfo.InvariantCulture) + "|";

            if (i == DicAdmiWorkSpeed.Count - 1)
            {
                workSpeedStr += ";";
            }
            i++;
        }
        //管理员工作能力
        string workAbilityStr = string.Empty;
        i = 0;
        foreach (var item in DicAdmiWorkAbility)
        {
            workAbilityStr += (int)item.Key + "," + item.Value.ToString(CultureInfo.InvariantCulture) + "|";

            if (i == DicAdmiWorkAbility.Count - 1)
            {
                workAbilityStr += ";";
            }
            i++;
        }
        //管理员技能时间
        string skillTimeStr = string.Empty;
        i = 0;
        foreach (var item in DicAdmiSkillTime)
        {
            skillTimeStr += (int)item.Key + "," + item.Value.ToString(CultureInfo.InvariantCulture) + "|";

            if (i == DicAdmiSkillTime.Count - 1)
            {
                skillTimeStr += ";";
            }
            i++;
        }
        //管理员CD时间
        string cdTimeStr = string.Empty;
        i = 0;
        foreach (var item in DicAdmiCDTime)
        {
            cdTimeStr += (int)item.Key + "," + item.Value.ToString(CultureInfo.InvariantCulture) + "|";

            if (i == DicAdmiCDTime.Count - 1)
            {
                cdTimeStr += ";";
            }
            i++;
        }

        //雇佣管理员 花费金币倍数
        string hireAdminSpendStr = HireAdminSpend.ToString(CultureInfo.InvariantCulture) + ";";

        //管理员升级花费
        string levelUpSpendStr = string.Empty;
        i = 0;
        foreach (var item in DicAdmiLevelUpSpend)
        {
            levelUpSpendStr += (int)item.Key + "," + item.Value.ToString(CultureInfo.InvariantCulture) + "|";

            if (i == DicAdmiLevelUpSpend.Count - 1)
            {
                levelUpSpendStr += ";";
            }
            i++;
        }

        // The concatenation order defines the section indices that ReadData reads: 0 is mine
        // income, 1 to 7 are the scalars, 8 to 12 are admin move speed, work speed, work ability,
        // skill time and CD, 13 is the hire spend, and 14 is the level-up spend.
        string saveStr = mineIncomeStr + removeObsTimeStr + removeObsSpendStr + doubleVideoTimeStr + doubleVideoIncomeStr + doubleVideoMaxTimeStr + resetGameSpendStr + offLineRewardGoldStr + moveSpeedStr + workSpeedStr + workAbilityStr + skillTimeStr + cdTimeStr + hireAdminSpendStr + levelUpSpendStr;

        PlayerPrefsTools.SetData("ScienceCoinAttribute", saveStr);


    }


}
