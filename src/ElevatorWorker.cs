/*
 * The worker that carries cargo in a mine; it holds the current load, a running total of unloaded
 * cargo and the working administrator. OnDischargeCargo moves the load into the total, and the
 * total's setter raises an event on each change. Its save record extends the base record with the
 * load, the working administrator's ID and the total. Loading reads the base part first, so the
 * administrator list exists before the working one is looked up by ID.
 */
using System.Globalization;
using UnityEngine;

/// <summary>
/// 电梯工 类
/// </summary>
public class ElevatorWorker : Actor
{
    /// <summary>
    /// The administrator currently working, taken from ListAdmin, or null.
    /// </summary>
    private Administrators nowWorkAdmin;
    private double nowLoadVlaue;
    /// <summary>
    /// 累计储量
    /// </summary>
    private double cumulativeLoadValue;
    /// <summary>
    /// 调用初始化
    /// </summary>
    public ElevatorWorker(int mainlandID, int mineID, string saveStr)
    {
        MainlandID = mainlandID;
        MineID = mineID;
        ActorType = ActorType.ElevatorWorker;
        // SetData runs before isInit is cleared below, so the restored level is kept as saved and
        // the working-administrator setter skips its guide check.
        SetData(saveStr);
        isInit = false;
    }

    /// <summary>
    /// A new worker without a save: level starts at 1 and no administrator is working.
    /// </summary>
    public ElevatorWorker(int mainlandID, int mineID)
    {
        MainlandID = mainlandID;
        MineID = mineID;
        ActorType = ActorType.ElevatorWorker;
        isInit = false;
    }

    #region 属性

    /// <summary>
    /// 当前使用的管理师
    /// </summary>
    public Administrators NowWorkAdmin
    {
        get { return nowWorkAdmin; }
        set
        {
            nowWorkAdmin = value;
            // Outside loading, the guide flag is set the first time the elevator, the warehouse
            // worker and the mining area all have a working administrator. Once the flag is
            // stored, this check is skipped.
            if (!isInit && !PlayerPrefsTools.GetBool(GuideGameState.IsHaveThreeNowAdmin))
            {
                if (nowWorkAdmin != null && GameTools.GetNowActor<WarehouseWorker>(ActorType.WarehouseWorker).NowWorkAdmin != null
                    && GameTools.GetNowActor<MiningArea>(ActorType.MiningArea).IsHaveAdmin())
                {
                    PlayerPrefsTools.SetData(GuideGameState.IsHaveThreeNowAdmin, true);
                }
            }
            // The change event fires on every assignment, during loading and for null too,
            // carrying the elevator type and 1.
            EventDispatcher.Instance.InvokeTrigger("OnNowAdminChange", new object[] { ActorType.ElevatorWorker, 1 });
        }
    }

    /// <summary>
    /// 电梯工表数据
    /// </summary>
    public ElevatorWorkerDataModule DataTemp
    {
        get { return Singletons<DataModuleManger>.Instance.GetDataModule<ElevatorWorkerDataModule>(); }
    }

    public ElevatorWorkerDataItem GetNowLevelDataTemp
    {
        get
        {
            return GetDataTempByLevel(Level);
        }
    }

    /// <summary>
    /// Any exception from the table lookup gives null instead, so callers of this and
    /// GetNowLevelDataTemp must handle a null row.
    /// </summary>
    public ElevatorWorkerDataItem GetDataTempByLevel(int level)
    {
        try
        {            return DataTemp.GetDataByLevel(level);
        }
        catch
        {
            //修复老玩家bug  这放行

            return null;
        }
    }

    /// <summary>
    /// 当前载货量
    /// </summary>
    public double NowLoadVlaue
    {
        get { return nowLoadVlaue; }
        set
        {
            nowLoadVlaue = value;
        }
    }

    /// <summary>
    /// 累计储量
    /// </summary>
    public double CumulativeLoadValue
    {
        get { return cumulativeLoadValue; }
        set
        {
            cumulativeLoadValue = value;
            EventDispatcher.Instance.InvokeTrigger("OnElevatorCumulativeLoadValueChange", cumulativeLoadValue);
        }
    }


    #endregion

    #region 功能

    /// <summary>
    /// 使用管理师技能
    /// </summary>
    public bool OnUseSkill()
    {
        // Needs a working administrator. The result is false while the skill runs, cools down, or
        // the administrator is off work.
        return NowWorkAdmin.OnUseSkill();
    }

    /// <summary>
    /// 电梯工卸货
    /// </summary>
    public void OnDischargeCargo()
    {
        // Adding through the property fires the total's event with the new total before the load
        // is emptied; e.g. a total of 100 and a load of 25 give 125, then the load becomes 0.
        CumulativeLoadValue += NowLoadVlaue;
        NowLoadVlaue = 0;
    }

    #endregion

    #region 存储

    /// <summary>
    /// 获取电梯工对象存储  电梯工：基础属性|当前载货量|工作中管理师ID|累计储量
    /// </summary>
    public string GetSaveStr()
    {
        // The record is base|load|admin ID or NULL|total, e.g. "a;b|5|3|12.5|7|400". The base part
        // already holds two '|', so the elevator's fields land at indexes 3 to 5 after splitting.
        string loadStr = NowLoadVlaue.ToString(CultureInfo.InvariantCulture) + "|";
        string adminStr = "NULL" + "|";       
        if (NowWorkAdmin != null)
        {
            adminStr = NowWorkAdmin.AdminId + "|";
        }
        string cumulativeStr = CumulativeLoadValue.ToString(CultureInfo.InvariantCulture);
        return base.GetSaveStr() + "|" + loadStr + adminStr + cumulativeStr;
    }

    /// <summary>
    /// 读取存档设置电梯工   电梯工：基础属性|当前载货量|工作中管理师ID|累计储量
    /// </summary>
    public void SetData(string saveStr)
    {
        string[] arr = base.SetData(saveStr);
        string loadStr = string.Empty; string adminStr = string.Empty;string cumulativeStr = string.Empty; 
        // base.SetData has already filled ListAdmin, which GetAdminByID needs to resolve the saved
        // working ID; an ID missing from the list gives null.
        if (arr.Length > 3)
        {
            loadStr = arr[3];
            adminStr = arr[4];
            cumulativeStr = arr[5];
            NowLoadVlaue = double.Parse(loadStr, CultureInfo.InvariantCulture);
            // The setter runs here, so the change event fires during loading, while isInit keeps
            // the guide check from running.
            if (adminStr == "NULL")
            {
                NowWorkAdmin = null;
            }
            else
            {
                int adminId = int.Parse(adminStr);
                NowWorkAdmin = GetAdminByID(adminId);
            }
            // An empty total field keeps the total at 0 and raises no event.
            if (cumulativeStr!=string.Empty)
            {
                CumulativeLoadValue = double.Parse(cumulativeStr, CultureInfo.InvariantCulture);
            }
        }
    }

    #endregion
}
