/*
 * Holds the state of one mine layer's worker: its layer number, lock state, unlock countdown,
 * cumulative output, assigned administrator and level. It converts that state to and from a
 * comma-separated save record. The isInit flag starts true, and every constructor ends by clearing
 * it. While the flag is true, the Level, MineLockType and NowWorkAdmin setters skip their game
 * side effects, so loading a save does not clamp the level, count a layer as newly unlocked, set
 * guide flags or log analytics. The CumulativeMine and NowWorkAdmin setters still raise their
 * events during a load.
 */
using System.Globalization;
using UnityEngine;
using System;

/// <summary>
/// 煤矿机
/// </summary>
public class Miner
{
    private int layer; //层数
    private MineLockType mineLockType; //锁类型
    private int unLockTime; //辅助解锁剩余时间
    private double cumulativeMine; //累计产出煤矿
    private Administrators nowWorkAdmin; //现在处理该Miner的Admin
    private int level = 1; //等级
    /// <summary>
    /// This flag stays true until a constructor or SetData finishes, and the setters below check it
    /// to tell loading from play.
    /// </summary>
    private bool isInit = true;

    public Miner(int layer)
    {
        // A new miner keeps the default level of 1 and the default lock type. Clearing isInit
        // makes later setter calls behave as in play.
        Layer = layer; //层数
        isInit = false;
    }

    /// <summary>
    /// isInit is still true here, so SetData assigns through the setters without side effects, then
    /// clears the flag itself.
    /// </summary>
    public Miner(string saveStr, MiningArea miningArea)
    {
        SetData(saveStr, miningArea);
    }


    /// <summary>
    /// 层数，不能修改
    /// </summary>
    public int Layer
    {
        get { return layer; }
        set { layer = value; }
    }

    /// <summary>
    /// 等级
    /// </summary>
    public int Level
    {
        get { return level; }
        set
        {
            level = value;

            if (!isInit)
            {
                // The cap comes from the worker level table reached through the current mine's
                // Miner on the same layer. Values above it are lowered; for example, setting 12
                // with a MaxLevel of 10 stores 10.
                int maxLevel = GameTools.GetNowActor<MiningArea>(ActorType.MiningArea).GetMinerByLayer(layer).DataTemp.MaxLevel; //获取上限

                if (level > maxLevel)
                {
                    level = maxLevel;
                }
                EventDispatcher.Instance.InvokeTrigger("OnMineLevelUp", null);

                // These guide flags are written once. Later level-ups see the flag already set and
                // skip the write.
                if (level >= 5 && !PlayerPrefsTools.GetBool(GuideGameState.IsMinerLevelFive))
                {
                    PlayerPrefsTools.SetData(GuideGameState.IsMinerLevelFive, true);
                }

                if (level >= 10 && !PlayerPrefsTools.GetBool(GuideGameState.IsMinerLevelTen))
                {
                    PlayerPrefsTools.SetData(GuideGameState.IsMinerLevelTen, true);
                }

                string eventName = "farmerlevel";
                // The unit name is the mine ID followed directly by the layer, then "_" and the
                // level. For example, mine 3, layer 2 and level 7 give "32_7".
                string unitName = GameTools.GetNowMine.Data.ID.ToString() + layer.ToString() + "_" + level.ToString();
                SDKManager.LogEvent(eventName, unitName);

                SDKManager.LogQuest(level, QuestStatus.START, QuestType.MAIN, eventName, GameTools.GetNowMine.Data.ID.ToString() + "_" + layer.ToString());
            }
        }
    }

    /// <summary>
    /// 锁类型
    /// </summary>
    public MineLockType MineLockType
    {
        get { return mineLockType; }
        set
        {
            mineLockType = value;

            if (!isInit)
            {
                if (mineLockType == MineLockType.Unlock)
                {
                    // Each assignment of Unlock during play adds one to the current mine's layer
                    // count, so assigning Unlock again adds one more.
                    GameTools.GetNowMine.NowLayerCount++;
                }
                else if (mineLockType == MineLockType.OnTime)
                {
                    // The countdown is the layer's obstacle time times the technology time
                    // multiplier, floored. For example, 300 × 0.8 gives 240 seconds.
                    float time = LayerDataTemp.Data.RemoveObstaclesTime * Singletons<Playerinfo>.Instance.ScienceCoinAttribute.RemoveObsTime;
                    UnLockTime = Mathf.FloorToInt(time);
                }
            }
        }
    }

    /// <summary>
    /// 距离解锁还剩时间
    /// </summary>
    public int UnLockTime
    {
        get { return unLockTime; }
        set
        {
            unLockTime = value;
            // Negative values are clamped to zero, so subtracting more offline time than remains
            // ends the countdown at 0 rather than below it.
            if (unLockTime < 0)
            {
                unLockTime = 0;
            }
        }
    }

    private MineLayerInfoDataItem LayerDataTemp
    {
        get { return Singletons<DataModuleManger>.Instance.GetDataModule<MineLayerInfoDataModule>().GetDataByLayer(layer); }
    }


    /// <summary>
    /// 矿井等级数据表
    /// </summary>
    public MineWorkerDataModule DataTemp
    {
        get
        {
            return Singletons<DataModuleManger>.Instance.GetDataModule<MineWorkerDataModule>();
        }
    }

    /// <summary>
    /// 现在等级的数据表
    /// </summary>
    public MineWorkerDataItem GetNowLevelDataTemp
    {
        get
        {
            return GetDataTempByLevel(Level);
        }
    }

    /// <summary>
    /// 通过等级获取数据
    /// </summary>
    /// <param name="level"></param>
    /// <returns></returns>
    public MineWorkerDataItem GetDataTempByLevel(int level)
    {
        return DataTemp.GetDataByLevel(level);
    }

    /// <summary>
    /// 上一个等级的数据表
    /// </summary>
    public MineWorkerDataItem GetLastLevelDataTemp
    {
        get
        {
            // At level 1 this asks the table for level 0.
            return DataTemp.GetDataByLevel(level - 1);
        }
    }

    /// <summary>
    /// 累计产出
    /// </summary>
    public double CumulativeMine
    {
        get { return cumulativeMine; }
        set
        {
            cumulativeMine = value;

            // The event fires on every assignment, including the one during loading, with the
            // layer as its argument.
            EventDispatcher.Instance.InvokeTrigger("MinerWorkComplete", Layer);
        }
    }

    /// <summary>
    /// 正在处理该Miner的管理员
    /// </summary>
    public Administrators NowWorkAdmin
    {
        get { return nowWorkAdmin; }
        set
        {
            nowWorkAdmin = value;

            if (!isInit)
            {
                //解锁3个正在处理的管理员
                if (!PlayerPrefsTools.GetBool(GuideGameState.IsHaveThreeNowAdmin))
                {
                    // The guide flag is set only when this miner, the elevator worker and the
                    // warehouse worker of the current mine all have an administrator assigned.
                    if (nowWorkAdmin != null && GameTools.GetNowActor<ElevatorWorker>(ActorType.ElevatorWorker).NowWorkAdmin != null
                        && GameTools.GetNowActor<WarehouseWorker>(ActorType.WarehouseWorker).NowWorkAdmin != null)
                    {
                        PlayerPrefsTools.SetData(GuideGameState.IsHaveThreeNowAdmin, true);
                    }
                }
            }

            // This event fires whether or not isInit is set, so listeners also hear about
            // assignments made while loading.
            EventDispatcher.Instance.InvokeTrigger("OnNowAdminChange", new object[] { ActorType.MiningArea, layer });
        }
    }

    /// <summary>
    /// The record has six comma-separated fields: layer, lock type as an int, unlock time,
    /// cumulative output in invariant culture, admin ID or "NULL", and level. An example is
    /// "2,1,0,1534.5,NULL,4".
    /// </summary>
    public string GetSaveStr()
    {
        string layerStr = Layer.ToString() + ","; //层数
        string lockTypeStr = ((int)MineLockType).ToString() + ","; //锁类型
        string unLockTimeStr = UnLockTime.ToString() + ","; //辅助解锁剩余时间
        string cumulativeStr = CumulativeMine.ToString(CultureInfo.InvariantCulture) + ","; //累计产出煤矿
        string adminStr = "NULL" + ","; //现在处理该Miner的Admin
        if (NowWorkAdmin != null)
        {
            adminStr = NowWorkAdmin.AdminId.ToString() + ",";
        }
        string levelStr = Level.ToString(); //等级

        return layerStr + lockTypeStr + unLockTimeStr + cumulativeStr + adminStr + levelStr;
    }

    public void SetData(string saveStr, MiningArea miningArea)
    {
        // Records with fewer than six fields leave every field at its default but still clear
        // isInit at the end.
        string[] strs = saveStr.Split(new string[] { "," }, StringSplitOptions.None);

        if (strs.Length > 5)
        {
            int layer = int.Parse(strs[0]);
            MineLockType mineLockType = (MineLockType)int.Parse(strs[1]);
            int unLockTime = int.Parse(strs[2]);
            double cumulativeMine = double.Parse(strs[3], CultureInfo.InvariantCulture);
            string adminStr = strs[4];
            int level = int.Parse(strs[5]);

            Layer = layer;
            MineLockType = mineLockType;
            UnLockTime = unLockTime;
            CumulativeMine = cumulativeMine;

            if (adminStr == "NULL")
            {
                NowWorkAdmin = null;
            }
            else
            {
                int workAdminID = int.Parse(adminStr);
                // The administrator is resolved through the owning mining area by ID, so that area
                // must already hold its administrators.
                NowWorkAdmin = miningArea.GetAdminByID(workAdminID);
            }

            // Offline time is taken off the saved countdown through the clamping setter. For
            // example, 120 seconds saved and 200 seconds offline give 0.
            UnLockTime -= GameTools.GetOffLineTime(miningArea.MineID, miningArea.MainlandID); //计算离线时间
            miningArea = null;

            // The level is assigned last and isInit is still true, so no max-level clamp, guide
            // flag or analytics event is applied while loading.
            Level = level;
        }

        isInit = false;
    }
}
