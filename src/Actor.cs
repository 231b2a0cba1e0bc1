/*
 * Holds the shared state of a worker in a mine: its level, its hired administrators, how many have
 * been hired, and the mainland and mine it belongs to. A subclass constructor keeps isInit true
 * while it restores a save through SetData, then clears it. Because of that, level clamping,
 * level-up events and analytics run only for later changes. AddAdministrators draws a template by
 * weighted chance, makes the new administrator the working one when the matching worker has none,
 * and appends it; RemoveAdministrators refunds gold. GetSaveStr and SetData write and read the
 * pipe-separated base record that subclasses extend with their own fields.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;


/// <summary>
/// 演员超类
/// </summary>
public abstract class Actor : IActor
{
    /// <summary>
    /// 雇佣管理员数量
    /// </summary>
    private int createAdminCount;

    private ActorType actorType;

    /// <summary>
    /// 代表这个演员是哪个大陆的对象
    /// </summary>
    private int mainlandID;

    /// <summary>
    /// 代表这个演员是哪个矿区的对象
    /// </summary>
    private int mineID;

    /// <summary>
    /// 为了方便每次第一次生成管理员的时候 添加第一个管理员的时候
    /// </summary>
    protected bool isInit = true;

    /// <summary>
    /// Every hired administrator of this worker, in hiring order. The working one is also held
    /// here, and the save string lists them in this order.
    /// </summary>
    private List<Administrators> listAdmin = new List<Administrators>();

    public List<Administrators> ListAdmin
    {
        get { return listAdmin; }
    }    /// <summary>
         /// 雇佣管理员数量
         /// </summary>
    public int CreateAdminCount
    {
        get { return createAdminCount; }
        set { createAdminCount = value; }
    }

    public ActorType ActorType
    {
        get { return actorType; }
        set { actorType = value; }
    }


    private int level = 1;

    /// <summary>
    /// 等级   升级后-注意上限
    /// </summary>
    public int Level
    {
        get { return level; }
        set
        {
            // While isInit is still true, as during a subclass's SetData, the value is kept
            // exactly as given, with no clamp, event or analytics call.
            level = value;
            // For an elevator or warehouse worker, a value above the table's MaxLevel is cut down
            // to it; e.g. MaxLevel 50 and a value of 53 give 50. The level-up event and analytics
            // then report the clamped level.
            if (!isInit)
            {
                int maxLevel = 0;
                switch (ActorType)
                {
                    case ActorType.ElevatorWorker:
                        maxLevel = GameTools.GetNowActor<ElevatorWorker>(ActorType).DataTemp.MaxLevel;
                        break;
                    case ActorType.WarehouseWorker:
                        maxLevel = GameTools.GetNowActor<WarehouseWorker>(ActorType).DataTemp.MaxLevel;
                        break;
                }

                if (level > maxLevel)
                {
                    level = maxLevel;
                }
                EventDispatcher.Instance.InvokeTrigger("OnLevelUp", ActorType);
                // The analytics event joins the current mine's ID and the level, e.g. mine 3 at
                // level 12 logs "3_12".
                if (actorType == ActorType.ElevatorWorker)
                {
                    SDKManager.LogEvent("huilerlevel", GameTools.GetNowMine.Data.ID + "_" + level);
                    SDKManager.LogQuest(level, QuestStatus.START, QuestType.MAIN, "huilerlevel", GameTools.GetNowMine.Data.ID.ToString());
                }
                else if (actorType == ActorType.WarehouseWorker)
                {
                    SDKManager.LogEvent("transporterlevel", GameTools.GetNowMine.Data.ID + "_" + level);
                    SDKManager.LogQuest(level, QuestStatus.START, QuestType.MAIN, "transporterlevel", GameTools.GetNowMine.Data.ID.ToString());
                }
            }
        }
    }

    public int MainlandID
    {
        get { return mainlandID; }
        set { mainlandID = value; }
    }

    public int MineID
    {
        get { return mineID; }
        set { mineID = value; }
    }

    /// <summary>
    /// 雇佣管理员 通用
    /// </summary>
    /// <param name="price">这个管理员买入的价格</param>
    /// <param name="layer">若是挖矿工 需要赋值给层数 代表加给第几层的矿区</param>
    /// <param name="dataTemp">若要指定这个管理的 数据结构 填写次处（即指定职称，战术编号不变）</param>
    public Administrators AddAdministrators(double price, int layer = 0, AdministratorsDataItem dataTemp = null)
    {
        //限制最大数量
        if (ListAdmin.Count >= 100)
        {
            // Once 100 administrators are held, nothing is created, logged or counted, so callers
            // must handle a null return.
            return null;
        }
        //随机出一个管理师
        AdministratorsDataItem adminData = null;
        // Without a given template, each template for this actor type is added to a pool 3 -
        // AdminLevel times, and the shuffled pool is drawn from. With template A at level 0 and B
        // at level 2, the pool is A,A,A,B, so a uniform draw picks A three times as often as B. A
        // level of 3 or more adds no entries.
        if (dataTemp == null)
        {
            //通过层级和职业 控制概率 职业是3；2；1级的概率比控制
            //管理师的概率在 Administrators表中储存了，根据表生成概率控制表
            List<AdministratorsDataItem> listAdminData = Singletons<DataModuleManger>.Instance.GetDataModule<AdministratorsDataModule>().DicData[actorType];
            List<int> listProbability = new List<int>();
            for (int i = 0; i < listAdminData.Count; i++)
            {
                int probability = 3 - (int) listAdminData[i].AdminLevel;
                for (int j = 0; j < probability; j++)
                {
                    listProbability.Add(listAdminData[i].Data.ID);
                }
            }
            listProbability = GameTools.RandomList(listProbability);
            //按权重里随机
            int ran = GameTools.GetRandomForInt(0, listProbability.Count);
            //根据概率 选出的ID
            adminData = Singletons<DataModuleManger>.Instance.GetDataModule<AdministratorsDataModule>().GetDataByID(listProbability[ran], actorType);
        }
        else
        {
            adminData = dataTemp;
        }

        SDKManager.LogEvent("Hiremanager",string.Empty);
        //生成实际管理师对象
        int adminId = GameTools.CreateAdminID(adminData);
        // The new administrator starts off work; the switch below puts it to work only if the
        // matching worker has no working administrator yet.
        var admin = new Administrators(adminId, adminData.Data.ID, false, price, ActorType);
 
        //判断刚开始默认工作第一个管理员

        switch (ActorType)
        {
            // For miners the working slot is per layer, so layer picks which layer's miner may
            // take this administrator; the other actor types ignore layer.
            case ActorType.MiningArea:
                var minerLayer = GameTools.GetNowActor<MiningArea>(ActorType).GetMinerByLayer(layer);
                if (minerLayer.NowWorkAdmin == null)
                {
                    admin.IsWork = true;
                    minerLayer.NowWorkAdmin = admin;
                }
                break;
            case ActorType.ElevatorWorker:
                var elevator = GameTools.GetNowActor<ElevatorWorker>(ActorType);
                if (elevator.NowWorkAdmin == null)
                {
                    admin.IsWork = true;
                    elevator.NowWorkAdmin = admin;

                }
                break;
            case ActorType.WarehouseWorker:
                var warehouse = GameTools.GetNowActor<WarehouseWorker>(ActorType);
                if (warehouse.NowWorkAdmin == null)
                {
                    admin.IsWork = true;
                    warehouse.NowWorkAdmin = admin;
                }
                break;
        }
        ListAdmin.Add(admin);
        // The administrator is listed and counted whether or not it became the working one.
        // RemoveAdministrators never lowers this count, so it stays the total number of hires.
        CreateAdminCount++;
        return admin;
    }


    /// <summary>
    /// 解雇管理员 
    /// </summary>
    /// <param name="isHalf">是否折半退款  即减半</param>
    public void RemoveAdministrators(Administrators admin, bool isHalf)
    {
        if (ListAdmin.Contains(admin))
        {
            ListAdmin.Remove(admin);
        }
        // Refund to the player's gold: the full SellPrice, or half of it when isHalf is set, e.g.
        // 1000 refunds 500.
        if (isHalf)
        {
            Singletons<Playerinfo>.Instance.Gold += admin.SellPrice / 2;
        }
        else
        {
            Singletons<Playerinfo>.Instance.Gold += admin.SellPrice;
        }

    }
    /// <summary>
    /// 获取某个管理员的信息
    /// </summary>
    public Administrators GetAdminByID(int adminId)
    {
        // Linear search by AdminId that returns the first match, or null. Subclass loading uses it
        // to re-link the saved working administrator.
        for (int i = 0; i < ListAdmin.Count; i++)
        {
            if (adminId == ListAdmin[i].AdminId)
            {
                return ListAdmin[i];
            }
        }
        return null;
    }

    /// <summary>
    /// 获取工人相关基础属性的存储Str(等级，管理组List，总招募人数)
    /// </summary>
    public virtual string GetSaveStr()
    {
        // Builds "admins|level|count", with each administrator's save string joined by ';' in list
        // order. Two administrators at level 5 with 3 hires give "a;b|5|3"; none gives "|5|3".
        string adminStr = string.Empty;
        for (int i = 0; i < ListAdmin.Count; i++)
        {
            if (i != ListAdmin.Count - 1)
            {
                adminStr += ListAdmin[i].GetSaveStr() + ";";
            }
            else
            {
                adminStr += ListAdmin[i].GetSaveStr();
            }
        }
        string levelStr = Level + "|";
        string countStr = CreateAdminCount.ToString();
        return adminStr + "|" + levelStr + countStr;
    }
    /// <summary>
    ///  读取工人相关属性存档方法
    /// </summary>
    protected string[] SetData(string saveStr)
    {
        // Reverses GetSaveStr: arr[0] holds the administrators, arr[1] the level and arr[2] the
        // hire count. The whole split array is returned so a subclass can read its own fields from
        // arr[3] on; a string without '|' changes nothing.
        string[] arr = saveStr.Split('|');
        string adminStr = string.Empty;
        string levelStr = string.Empty;
        string countStr = string.Empty;
        if (arr.Length > 1)
        {
            adminStr = arr[0];
            levelStr = arr[1];
            countStr = arr[2];
            // Level goes through its setter, so this must run while isInit is still true to keep
            // the saved value as is, with no clamp or events.
            Level = int.Parse(levelStr);
            CreateAdminCount = int.Parse(countStr);
            string[] adminArray = adminStr.Split(';');
            for (int i = 0; i < adminArray.Length; i++)
            {
                // Empty entries, such as the single one split from an empty administrator section,
                // are skipped so no blank administrator is built.
                if (!string.IsNullOrEmpty(adminArray[i]))
                {
                    // Each administrator is rebuilt with this worker's mine and mainland, so its
                    // saved skill timers are reduced by that mine's offline time.
                    ListAdmin.Add(new Administrators(adminArray[i], mineID, mainlandID));
                }
            }
        }
        return arr;
    }


}
