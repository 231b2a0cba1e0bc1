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

    /// <summary>
    /// Loads the saved values when present. Otherwise mine income for rounds 1..15 starts at 0 as
    /// an additive bonus, and the admin multipliers for actor types 0..2 start at 1.
    /// </summary>
    public ScienceCoinAttribute()
    {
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
                DicMineIncome[i] = 0;
            }

            //管理员
            for (int i = 0; i < 3; i++)
            {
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

    private void ReadData(string saveStr)
    {
        // The sections are split on ';', in the order SaveData writes them. Each dictionary section
        // holds "key,value" pairs, each followed by '|'.
        string[] strs = saveStr.Split(new string[] { ";" }, StringSplitOptions.None);

        //矿井机收益
        string str = strs[0];
        string[] strs2 = str.Split(new string[] { "|" }, StringSplitOptions.None);
        for (int i = 0; i < strs2.Length; i++)
        {
            if (string.IsNullOrEmpty(strs2[i]))
            {
                continue;
            }
            string[] strs3 = strs2[i].Split(new string[] { "," }, StringSplitOptions.None);

            DicMineIncome[int.Parse(strs3[0])] = float.Parse(strs3[1], CultureInfo.InvariantCulture);
        }

        //修改解锁障碍物时间数值
        RemoveObsTime = float.Parse(strs[1], CultureInfo.InvariantCulture);
        //修改解锁障碍物花费
        RemoveObsSpend = float.Parse(strs[2], CultureInfo.InvariantCulture);
        //修改视频加倍收益时间数值
        DoubleVideoTime = float.Parse(strs[3], CultureInfo.InvariantCulture);
        //修改视频加倍收益倍数
        DoubleVideoIncome = float.Parse(strs[4], CultureInfo.InvariantCulture);
        //修改视频加倍收益最大事件
        DoubleVideoMaxTime = float.Parse(strs[5], CultureInfo.InvariantCulture);
        //使用视频重置游戏花费
        ResetGameSpend = float.Parse(strs[6], CultureInfo.InvariantCulture);
        //修改离线收益
        OffLineRewardGold = float.Parse(strs[7], CultureInfo.InvariantCulture);

        //管理员移动速度
        string str9 = strs[8];
        strs2 = str9.Split(new string[] { "|" }, StringSplitOptions.None);
        for (int i = 0; i < strs2.Length; i++)
        {
            if (string.IsNullOrEmpty(strs2[i]))
            {
                continue;
            }
            string[] strs3 = strs2[i].Split(new string[] { "," }, StringSplitOptions.None);

            DicAdmiMoveSpeed[(ActorType)int.Parse(strs3[0])] = float.Parse(strs3[1], CultureInfo.InvariantCulture);
        }
        //管理员工作速度
        string str10 = strs[9];
        strs2 = str10.Split(new string[] { "|" }, StringSplitOptions.None);
        for (int i = 0; i < strs2.Length; i++)
        {
            if (string.IsNullOrEmpty(strs2[i]))
            {
                continue;
            }
            string[] strs3 = strs2[i].Split(new string[] { "," }, StringSplitOptions.None);

            DicAdmiWorkSpeed[(ActorType)int.Parse(strs3[0])] = float.Parse(strs3[1], CultureInfo.InvariantCulture);
        }
        //管理员工作能力
        string str11 = strs[10];
        strs2 = str11.Split(new string[] { "|" }, StringSplitOptions.None);
        for (int i = 0; i < strs2.Length; i++)
        {
            if (string.IsNullOrEmpty(strs2[i]))
            {
                continue;
            }
            string[] strs3 = strs2[i].Split(new string[] { "," }, StringSplitOptions.None);

            DicAdmiWorkAbility[(ActorType)int.Parse(strs3[0])] = float.Parse(strs3[1], CultureInfo.InvariantCulture);
        }
        //管理员技能时间
        string str12 = strs[11];
        strs2 = str12.Split(new string[] { "|" }, StringSplitOptions.None);
        for (int i = 0; i < strs2.Length; i++)
        {
            if (string.IsNullOrEmpty(strs2[i]))
            {
                continue;
            }
            string[] strs3 = strs2[i].Split(new string[] { "," }, StringSplitOptions.None);

            DicAdmiSkillTime[(ActorType)int.Parse(strs3[0])] = float.Parse(strs3[1], CultureInfo.InvariantCulture);
        }
        //管理员CD时间
        string str13 = strs[12];
        strs2 = str13.Split(new string[] { "|" }, StringSplitOptions.None);
        for (int i = 0; i < strs2.Length; i++)
        {
            if (string.IsNullOrEmpty(strs2[i]))
            {
                continue;
            }
            string[] strs3 = strs2[i].Split(new string[] { "," }, StringSplitOptions.None);

            DicAdmiCDTime[(ActorType)int.Parse(strs3[0])] = float.Parse(strs3[1], CultureInfo.InvariantCulture);
        }

        //雇佣管理员 花费金币倍数
        HireAdminSpend = float.Parse(strs[13], CultureInfo.InvariantCulture);

        //管理员升级花费
        string str15 = strs[14];
        strs2 = str15.Split(new string[] { "|" }, StringSplitOptions.None);
        for (int i = 0; i < strs2.Length; i++)
        {
            if (string.IsNullOrEmpty(strs2[i]))
            {
                continue;
            }
            string[] strs3 = strs2[i].Split(new string[] { "," }, StringSplitOptions.None);

            DicAdmiLevelUpSpend[(ActorType)int.Parse(strs3[0])] = float.Parse(strs3[1], CultureInfo.InvariantCulture);
        }
    }

    public void SaveData()
    {
        int i = 0;
        //矿井机收益
        string str = string.Empty;
        // Writes "key,value|" for each entry and closes the section with ';'. An empty dictionary
        // writes no ';'.
        foreach (var item in DicMineIncome)
        {
            str += item.Key + "," + item.Value.ToString(CultureInfo.InvariantCulture) + "|";

            if (i == DicMineIncome.Count - 1)
            {
                str += ";";
            }

            i++;
        }

        //修改解锁障碍物时间数值
        string str1 = RemoveObsTime.ToString(CultureInfo.InvariantCulture) + ";";
        //修改解锁障碍物花费
        string str2 = RemoveObsSpend.ToString(CultureInfo.InvariantCulture) + ";";
        //修改视频加倍收益时间数值
        string str3 = DoubleVideoTime.ToString(CultureInfo.InvariantCulture) + ";";
        //修改视频加倍收益倍数
        string str4 = DoubleVideoIncome.ToString(CultureInfo.InvariantCulture) + ";";
        //修改视频加倍收益最大事件
        string str5 = DoubleVideoMaxTime.ToString(CultureInfo.InvariantCulture) + ";";
        //使用视频重置游戏花费
        string str6 = ResetGameSpend.ToString(CultureInfo.InvariantCulture) + ";";
        //修改离线收益
        string str7 = OffLineRewardGold.ToString(CultureInfo.InvariantCulture) + ";";

        //管理员移动速度
        string str8 = string.Empty;
        i = 0;
        foreach (var item in DicAdmiMoveSpeed)
        {
            str8 += (int)(item.Key) + "," + item.Value.ToString(CultureInfo.InvariantCulture) + "|";

            if (i == DicAdmiMoveSpeed.Count - 1)
            {
                str8 += ";";
            }
            i++;
        }
        //管理员工作速度
        string str9 = string.Empty;
        i = 0;
        foreach (var item in DicAdmiWorkSpeed)
        {
            str9 += (int)item.Key + "," + item.Value.ToString(CultureInfo.InvariantCulture) + "|";

            if (i == DicAdmiWorkSpeed.Count - 1)
            {
                str9 += ";";
            }
            i++;
        }
        //管理员工作能力
        string str10 = string.Empty;
        i = 0;
        foreach (var item in DicAdmiWorkAbility)
        {
            str10 += (int)item.Key + "," + item.Value.ToString(CultureInfo.InvariantCulture) + "|";

            if (i == DicAdmiWorkAbility.Count - 1)
            {
                str10 += ";";
            }
            i++;
        }
        //管理员技能时间
        string str11 = string.Empty;
        i = 0;
        foreach (var item in DicAdmiSkillTime)
        {
            str11 += (int)item.Key + "," + item.Value.ToString(CultureInfo.InvariantCulture) + "|";

            if (i == DicAdmiSkillTime.Count - 1)
            {
                str11 += ";";
            }
            i++;
        }
        //管理员CD时间
        string str12 = string.Empty;
        i = 0;
        foreach (var item in DicAdmiCDTime)
        {
            str12 += (int)item.Key + "," + item.Value.ToString(CultureInfo.InvariantCulture) + "|";

            if (i == DicAdmiCDTime.Count - 1)
            {
                str12 += ";";
            }
            i++;
        }

        //雇佣管理员 花费金币倍数
        string str13 = HireAdminSpend.ToString(CultureInfo.InvariantCulture) + ";";

        //管理员升级花费
        string str14 = string.Empty;
        i = 0;
        foreach (var item in DicAdmiLevelUpSpend)
        {
            str14 += (int)item.Key + "," + item.Value.ToString(CultureInfo.InvariantCulture) + "|";

            if (i == DicAdmiLevelUpSpend.Count - 1)
            {
                str14 += ";";
            }
            i++;
        }

        string str15 = str + str1 + str2 + str3 + str4 + str5 + str6 + str7 + str8 + str9 + str10 + str11 + str12 + str13 + str14;

        // Everything is stored under one PlayerPrefs key, the same one the constructor reads.
        PlayerPrefsTools.SetData("ScienceCoinAttribute", str15);


    }


}
