/*
 * Owns the list of layer miners for one mine and converts the whole area to and from a save
 * string. One constructor creates fresh miners for layers 1 to N; the other rebuilds them from a
 * save string. Either way, isInit is cleared afterwards. The save string is the Actor base record
 * followed by "|" and the miners' records joined by ";". SetData hands each record to a Miner
 * constructor along with this area, so the miners can resolve administrators by ID and read the
 * offline time.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

/// <summary>
/// 矿井区
/// </summary>
public class MiningArea : Actor
{
    private List<Miner> listMiner = new List<Miner>(); //矿井机的列表


    public MiningArea(int mainlandID, int mineID, int mineLayer)
    {
        MainlandID = mainlandID;
        MineID = mineID;

        ActorType = ActorType.MiningArea;

        //初始化Miner
        for (int i = 0; i < mineLayer; i++)
        {
            // Layers are numbered from 1, so a mine with 3 layers creates miners for layers 1, 2
            // and 3.
            int layer = i + 1;
            Miner miner = new Miner(layer);
            ListMiner.Add(miner);
        }

        isInit = false;
    }

    public MiningArea(int mainlandID, int mineID, string saveStr)
    {
        MainlandID = mainlandID;
        MineID = mineID;

        ActorType = ActorType.MiningArea;

        SetData(saveStr);
        isInit = false;
    }

    /// <summary>
    /// 矿井机的列表
    /// </summary>
    public List<Miner> ListMiner
    {
        get { return listMiner; }
    }

    /// <summary>
    /// 通过层数获取Miner
    /// </summary>
    /// <param name="layer"></param>
    /// <returns></returns>
    public Miner GetMinerByLayer(int layer)
    {
        // This is a linear scan by Layer, not by list index. It returns null when no miner has
        // that layer.
        for (int i = 0; i < ListMiner.Count; i++)
        {
            if (ListMiner[i].Layer == layer)
            {
                return ListMiner[i];
            }
        }
        return null;
    }

    /// <summary>
    /// 否知道是否有已经处理此动作的管理员, -1为不通过层数判断
    /// </summary>
    /// <returns></returns>
    public bool IsHaveAdmin(int layer = -1)
    {
        // With the default of -1, the method reports whether any miner has an administrator.
        // Otherwise it checks only the miner or miners on the given layer.
        if (layer == -1)
        {
            for (int i = 0; i < ListMiner.Count; i++)
            {
                if (ListMiner[i].NowWorkAdmin != null)
                {
                    return true;
                }
            }
        }
        else
        {
            for (int i = 0; i < ListMiner.Count; i++)
            {
                if (ListMiner[i].Layer == layer)
                {
                    if (ListMiner[i].NowWorkAdmin != null)
                    {
                        return true;
                    }
                }
            }
        }

        return false;
    }

    /// <summary>
    /// 获取保存字符串
    /// </summary>
    /// <returns></returns>
    public override string GetSaveStr()
    {
        string minerStr = string.Empty;
        for (int i = 0; i < ListMiner.Count; i++)
        {
            // ";" goes between records but not after the last one. For example, two miners give
            // "recA;recB", and no miners give an empty string.
            if (i != ListMiner.Count - 1)
            {
                minerStr += ListMiner[i].GetSaveStr() + ";";
            }
            else
            {
                minerStr += ListMiner[i].GetSaveStr();
            }
        }

        // The miner section follows the base record after a "|". SetData reads it back as element
        // 3 of the array that base.SetData returns.
        return base.GetSaveStr() + "|" + minerStr;
    }

    /// <summary>
    /// 读取数据
    /// </summary>
    /// <param name="saveStr"></param>
    public void SetData(string saveStr)
    {
        string[] strs = base.SetData(saveStr); //先读取基类数据

        if (strs.Length > 2)
        {
            string minerStr = strs[3];

            // Empty entries are skipped below, so an empty miner section adds no miners.
            string[] minerStrs = minerStr.Split(new string[] { ";" }, System.StringSplitOptions.None);

            for (int i = 0; i < minerStrs.Length; i++)
            {
                if (!string.IsNullOrEmpty(minerStrs[i]))
                {
                    // Passing this area lets each Miner look up its administrator and the offline
                    // time for this mine.
                    ListMiner.Add(new Miner(minerStrs[i], this));
                }
            }
        }
    }
}
