/*
 * Models the warehouse stage of a mine: its assigned administrator, a level table lookup, and the
 * load reservations it takes from the elevator worker's accumulated load. OnPreLoad reserves up to
 * one load's worth of what the elevator holds and counts the reservation. UnPreLoad releases one
 * reservation and removes the delivered amount from the elevator's total. The save record is the
 * Actor base record plus "|" and the administrator's ID or "NULL".
 */
using UnityEngine;

public class WarehouseWorker : Actor
{
    private Administrators nowWorkAdmin; //正在处理此动作的管理员
    /// <summary>
    /// This counts reservations made by OnPreLoad that have not yet been released by UnPreLoad.
    /// </summary>
    private int loadCount; //此时正在装货的Miner个数


    public WarehouseWorker(int mainlandID, int mineID, string saveStr)
    {
        MainlandID = mainlandID;
        MineID = mineID;

        ActorType = ActorType.WarehouseWorker;

        SetData(saveStr);
        isInit = false;
    }

    public WarehouseWorker(int mainlandID, int mineID)
    {
        MainlandID = mainlandID;
        MineID = mineID;

        ActorType = ActorType.WarehouseWorker;

        isInit = false;
    }

    /// <summary>
    /// 正在处理此动作的管理员
    /// </summary>
    public Administrators NowWorkAdmin
    {
        get { return nowWorkAdmin; }
        set
        {
            nowWorkAdmin = value;


            // The guide flag is set only when this worker, the elevator worker and at least one
            // miner of the current mine all have administrators.
            if (!isInit && !PlayerPrefsTools.GetBool(GuideGameState.IsHaveThreeNowAdmin))
            {
                if (nowWorkAdmin != null && GameTools.GetNowActor<ElevatorWorker>(ActorType.ElevatorWorker).NowWorkAdmin != null
                    && GameTools.GetNowActor<MiningArea>(ActorType.MiningArea).IsHaveAdmin())
                {
                    PlayerPrefsTools.SetData(GuideGameState.IsHaveThreeNowAdmin, true);
                }
            }

            // The event always passes 1 as its second argument, in the slot where Miner passes its
            // layer.
            EventDispatcher.Instance.InvokeTrigger("OnNowAdminChange", new object[] { ActorType.WarehouseWorker, 1 });
        }
    }


    /// <summary>
    /// 获取数据表
    /// </summary>
    public WarehouseWorkerDataModule DataTemp
    {
        get
        {
            return Singletons<DataModuleManger>.Instance.GetDataModule<WarehouseWorkerDataModule>();
        }
    }

    /// <summary>
    /// 获取数据
    /// </summary>
    /// <param name="level"></param>
    /// <returns></returns>
    public WarehouseWorkerDataItem GetDataTempByLevel(int level)
    {
        // Any exception from the table lookup, such as an out-of-range level, becomes null.
        try
        {
            return DataTemp.GetDataByLevel(level);
        }
        catch
        {
            return null;
        }

    }

    /// <summary>
    /// 获取现在的等级数据
    /// </summary>
    public WarehouseWorkerDataItem GetNowLevelDataTemp
    {
        get
        {
            return GetDataTempByLevel(Level);
        }
    }

    /// <summary>
    /// 管理员处理动作
    /// </summary>
    /// <returns></returns>
    public bool OnUseSkill()
    {
        // An administrator must be assigned, or this dereferences null.
        return NowWorkAdmin.OnUseSkill();
    }

    public bool OnPreLoad(out double loadValue)
    {
        double allLoadValue = GameTools.GetNowActor<ElevatorWorker>(ActorType.ElevatorWorker).CumulativeLoadValue; //总的装载值

        double loadPower = NumericalFormula.GetWorkerAbility(ActorType.WarehouseWorker, 1, Level); //单次装载值
        double preLoadValue = 0f;

        // Each outstanding reservation is assumed to take a full loadPower from the elevator's
        // total.
        double reservedLoadValue = loadCount * loadPower; //预装的值
        // When the reservations already reach the total, nothing is reserved and loadCount is not
        // raised.
        if (reservedLoadValue >= allLoadValue)
        {
            loadValue = 0f;
            return false;
        }
        preLoadValue = allLoadValue - reservedLoadValue;


        // A reservation takes a full load when enough remains, or else the remainder. For example,
        // a total of 250, a power of 100 and 2 outstanding reservations leave 50, so loadValue is
        // 50 and loadCount becomes 3. The next call sees 300 ≥ 250 and returns false.
        if (preLoadValue >= loadPower)
        {
            loadValue = loadPower;
        }
        else
        {
            loadValue = preLoadValue;
        }

        // Each true return must be matched by one UnPreLoad call, or later calls see stale
        // reservations.
        loadCount++;
        return true;
    }

    public void UnPreLoad(double loadValue)
    {
        loadCount--;


        // The delivered amount is removed from the elevator's total, which lowers the base that
        // later OnPreLoad calls reserve against.
        GameTools.GetNowActor<ElevatorWorker>(ActorType.ElevatorWorker).CumulativeLoadValue -= loadValue;
    }

    public override string GetSaveStr()
    {
        string adminStr = "NULL"; //现在处理正在处理的管理员
        if (NowWorkAdmin != null)
        {
            adminStr = NowWorkAdmin.AdminId.ToString();
        }

        return base.GetSaveStr() + "|" + adminStr;
    }

    public void SetData(string str)
    {
        string[] strs = base.SetData(str); //基类赋值

        // Element 3 of the base split holds this worker's administrator field, either an ID or
        // "NULL".
        string adminStr = strs[3]; //现在处理正在处理的管理员


        if (adminStr == "NULL")
        {
            NowWorkAdmin = null;
        }
        else
        {
            int workAdminID = int.Parse(adminStr);
            // The ID is resolved through GetAdminByID on this actor. The setter still raises
            // OnNowAdminChange during a load.
            NowWorkAdmin = GetAdminByID(workAdminID);
        }
    }
}
