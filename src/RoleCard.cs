using UnityEngine;
using System;

public class RoleCard
{
    private RoleCardDataItem dataTemp; //卡牌数据
    private int nowNum; //现在碎片数量
    /// <summary>
    /// Shards needed for the next level. It stays 0 until Level is set.
    /// </summary>
    private int maxNum;
    private int level;
    private bool isUse; //是否装备

    public RoleCard(RoleCardDataItem temp)
    {
        dataTemp = temp;
        level = 0;
        isUse = false;
    }

    public RoleCard(string saveStr)
    {
        ReadData(saveStr);
    }

    /// <summary>
    /// 获取等级数据
    /// </summary>
    /// <returns></returns>
    public RoleCardLevelDataItem LevelDataTemp
    {
        get
        {
            RoleCardLevelDataItem temp = Singletons<DataModuleManger>.Instance.GetDataModule<RoleCardLevelDataModule>().GetDataByLevel(dataTemp.Data.ID, level);

            return temp;
        }
    }

    /// <summary>
    /// 获取下一个等级数据
    /// </summary>
    public RoleCardLevelDataItem NextLevelDataTemp
    {
        get
        {
            RoleCardLevelDataItem temp = Singletons<DataModuleManger>.Instance.GetDataModule<RoleCardLevelDataModule>().GetDataByLevel(dataTemp.Data.ID, level + 1);

            return temp;
        }
    }


    /// <summary>
    /// 获取等级数据
    /// </summary>
    /// <param name="level"></param>
    /// <returns></returns>
    public RoleCardLevelDataItem GetLevelDataTemp(int level)
    {
        RoleCardLevelDataItem temp = Singletons<DataModuleManger>.Instance.GetDataModule<RoleCardLevelDataModule>().GetDataByLevel(dataTemp.Data.ID, level);

        return temp;
    }

    /// <summary>
    /// 卡牌数据
    /// </summary>
    public RoleCardDataItem DataTemp
    {
        get { return dataTemp; }
    }

    /// <summary>
    /// 现在碎片数量
    /// </summary>
    public int NowNum
    {
        get { return nowNum; }
        set
        {
            nowNum = value;

            // Every assignment runs the level-up cascade, so the stored value can end up lower
            // than the one assigned.
            AddNum();
        }
    }

    //是否升级
    private void AddNum()
    {
        if (nowNum >= MaxNum)
        {
            if (NextLevelDataTemp != null)
            {
                nowNum -= MaxNum;
                Level++;

                AddNum();
            }
            else
            {
                nowNum = MaxNum;
            }
        }
    }

    /// <summary>
    /// 所需数量
    /// </summary>
    public int MaxNum
    {
        get
        {
            return maxNum;
        }

        set
        {
            maxNum = value;
        }
    }

    /// <summary>
    /// 等级
    /// </summary>
    public int Level
    {
        get { return level; }
        set
        {
            // A level with no table row is ignored, which leaves both level and MaxNum unchanged.
            if (GetLevelDataTemp(value) != null)
            {
                level = value;

                // MaxNum is read from the row of the level just set.
                MaxNum = LevelDataTemp.Data.Count;

            }
        }
    }

    /// <summary>
    /// 是否装备（最多一张）
    /// </summary>
    public bool IsUse
    {
        get { return isUse; }

        set
        {
            isUse = value;
        }
    }

    public string GetSaveStr()
    {
        string saveStr = string.Empty;

        string str = dataTemp.Data.ID.ToString() + ";"; //卡牌
        string str1 = NowNum.ToString() + ";"; //现在碎片数量
        string str2 = MaxNum.ToString() + ";"; //所需数量
        string str3 = Level.ToString() + ";"; //等级
        // Fields are joined with ';' and the record ends in '|', so the cards can be chained and
        // later split on '|'.
        string str4 = IsUse == true ? ("1") : ("0"); //是否装备


        saveStr = str + str1 + str2 + str3 + str4 + "|";
        return saveStr;
    }

    public void ReadData(string saveStr)
    {
        string[] strs = saveStr.Split(new string[] { ";" }, StringSplitOptions.None);

        // Fields are assigned directly, so loading never triggers a level-up cascade.
        if (strs.Length >= 5)
        {
            string str = strs[0];
            string str1 = strs[1];
            string str2 = strs[2];
            string str3 = strs[3];
            string str4 = strs[4];

            dataTemp = Singletons<DataModuleManger>.Instance.GetDataModule<RoleCardDataModule>().GetDataByID(int.Parse(str)); //卡牌
            nowNum = int.Parse(str1); //现在碎片数量
            maxNum = int.Parse(str2); //所需数量
            level = int.Parse(str3); //等级
            isUse = (str4 == "1" ? true : false); //是否装备
        }
    }
}
