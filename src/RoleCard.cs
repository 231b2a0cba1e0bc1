/*
 * Tracks one role card's fragment count, level, fragments needed and equipped state. Adding
 * fragments through NowNum raises the level automatically. Level data comes from
 * RoleCardLevelDataModule, keyed by card ID and level, and the Level setter copies that level's
 * Count into MaxNum. ReadData assigns the backing fields directly, so a load restores the saved
 * values exactly, without the level-up or MaxNum refresh that the setters perform.
 */
using UnityEngine;
using System;

public class RoleCard
{
    private RoleCardDataItem dataTemp; //卡牌数据
    private int nowNum; //现在碎片数量
    private int maxNum;
    private int level;
    private bool isUse; //是否装备

    public RoleCard(RoleCardDataItem data)
    {
        dataTemp = data;
        // maxNum is not set here, so MaxNum stays 0 until Level is assigned through its setter.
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
            return Singletons<DataModuleManger>.Instance.GetDataModule<RoleCardLevelDataModule>().GetDataByLevel(dataTemp.Data.ID, level);
        }
    }

    /// <summary>
    /// 获取下一个等级数据
    /// </summary>
    public RoleCardLevelDataItem NextLevelDataTemp
    {
        get
        {
            return Singletons<DataModuleManger>.Instance.GetDataModule<RoleCardLevelDataModule>().GetDataByLevel(dataTemp.Data.ID, level + 1);
        }
    }


    /// <summary>
    /// 获取等级数据
    /// </summary>
    /// <param name="level"></param>
    /// <returns></returns>
    public RoleCardLevelDataItem GetLevelDataTemp(int level)
    {
        return Singletons<DataModuleManger>.Instance.GetDataModule<RoleCardLevelDataModule>().GetDataByLevel(dataTemp.Data.ID, level);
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

            // Every assignment runs the level-up check, so assign the new total count rather than
            // a delta.
            AddNum();
        }
    }

    //是否升级
    private void AddNum()
    {
        // While the count reaches the requirement and a next level exists, the method pays the
        // requirement, raises the level, picks up the new MaxNum and checks again. For example,
        // with MaxNum 10 and a next level needing 20, a count of 35 becomes 25 at the next level,
        // then 5 if a further level exists. At the top level the count is capped at MaxNum.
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
            // Levels with no table row are ignored, so level and MaxNum stay unchanged.
            if (GetLevelDataTemp(value) != null)
            {
                level = value;

                // MaxNum becomes the fragment requirement of the level just set.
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
        string idStr = dataTemp.Data.ID.ToString() + ";"; //卡牌
        string nowNumStr = NowNum.ToString() + ";"; //现在碎片数量
        string maxNumStr = MaxNum.ToString() + ";"; //所需数量
        string levelStr = Level.ToString() + ";"; //等级
        // The equipped flag is saved as "1" or "0".
        string isUseStr = IsUse == true ? ("1") : ("0"); //是否装备


        // The record is "id;nowNum;maxNum;level;isUse" followed by "|". An example is
        // "12;7;20;3;1|".
        return idStr + nowNumStr + maxNumStr + levelStr + isUseStr + "|";
    }

    public void ReadData(string saveStr)
    {
        string[] fields = saveStr.Split(new string[] { ";" }, StringSplitOptions.None);

        // Records with fewer than five fields leave the card unchanged. dataTemp then stays null,
        // and the getters that use it throw.
        if (fields.Length >= 5)
        {
            string idStr = fields[0];
            string nowNumStr = fields[1];
            string maxNumStr = fields[2];
            string levelStr = fields[3];
            string isUseStr = fields[4];

            dataTemp = Singletons<DataModuleManger>.Instance.GetDataModule<RoleCardDataModule>().GetDataByID(int.Parse(idStr)); //卡牌
            nowNum = int.Parse(nowNumStr); //现在碎片数量
            maxNum = int.Parse(maxNumStr); //所需数量
            level = int.Parse(levelStr); //等级
            // Only "1" means equipped; any other text reads as false.
            isUse = (isUseStr == "1" ? true : false); //是否装备
        }
    }
}
