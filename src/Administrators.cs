/*
 * An administrator that works for a worker. It holds a template row from the administrator table,
 * an ID, whether it is the working one, a refund price and a pair of skill timers. The skill runs
 * as a cycle through the setters: OnUseSkill is allowed only while working with both timers at 0,
 * and it sets SkillTime from the template. When SkillTime reaches 0, its setter loads SkillCD from
 * the template, and use is allowed again once SkillCD is back at 0. Records are saved as
 * comma-separated fields, and on load the timers are reduced by the mine's offline time.
 */
using System.Globalization;
using System;
using UnityEngine;

/// <summary>
/// 管理师
/// </summary>
public class Administrators
{
    /// <summary>
    /// The template is looked up by template ID and actor type. Both skill timers start at 0, so a
    /// working administrator can use its skill at once.
    /// </summary>
    public Administrators(int adminId, int tempId, bool isWork,double sellPrice,ActorType actorType)
    {
        administratorsTemp = Singletons<DataModuleManger>.Instance.GetDataModule<AdministratorsDataModule>().GetDataByID(tempId, actorType);
        this.adminId = adminId;
        this.isWork = isWork;
        this.sellPrice = sellPrice;
    }


    //读取
    public Administrators(string saveStr,int mineID,int mainlandID)
    {
        // All fields come from the saved record; a record with four fields or fewer leaves every
        // field, the template included, at its default.
        SetData(saveStr, mineID, mainlandID);
    }


    #region 属性

    private int adminId;

    /// <summary>
    /// 管理师ID
    /// </summary>
    public int AdminId
    {
        get { return adminId; }
        set { adminId = value; }
    }

    private AdministratorsDataItem administratorsTemp;

    public AdministratorsDataItem AdministratorsTemp
    {
        get { return administratorsTemp; }
    }

    private bool isWork;

    public bool IsWork
    {
        get { return isWork; }
        set
        {
            isWork = value;
            // Going off work during an active skill zeroes SkillTime, which starts the cooldown
            // through its setter. It then sets SkillCD to the full template value, so the skill is
            // not ready again right after returning to work.
            if (!isWork)
            {
                if (SkillTime > 0)
                {
                    SkillTime = 0;
                    SkillCD = AdministratorsTemp.SkillCD;
                }
            }

        }
    }

    private double sellPrice;

    public double SellPrice
    {
        get { return sellPrice; }
        set { sellPrice = value; }
    }

    private int skillCD;

    /// <summary>
    /// 技能冷却时间 秒
    /// </summary>
    public int SkillCD
    {
        get { return skillCD; }
        set
        {
            // Negative values clamp to 0, so a countdown or offline time that overshoots lands
            // exactly on 0, which IsCanUseSkill needs; e.g. 5 - 30 gives 0.
            skillCD = value;
            if (skillCD < 0)
            {
                skillCD = 0;
            }
        }
    }

    private int skillTime;

    /// <summary>
    /// 技能工作时间
    /// </summary>
    public int SkillTime
    {
        get { return skillTime; }
        set
        {
            // Negatives clamp to 0 as in SkillCD, and any store that leaves 0 reloads the full
            // cooldown from the template. This happens even when SkillTime was already 0, so
            // writing 0 to an idle administrator restarts its cooldown.
            skillTime = value;

            if (skillTime < 0)
            {
                skillTime = 0;
            }

            if (skillTime == 0)
            {
                SkillCD = AdministratorsTemp.SkillCD;
            }
        }
    }



    /// <summary>
    /// 是否技能冷却时间
    /// </summary>
    public bool IsCD
    {
        // IsCD marks the cooldown phase, IsUseSkill the running phase and IsCanUseSkill the ready
        // phase; only the last two also need the administrator to be working.
        get { return SkillTime == 0 && SkillCD > 0; }
    }

    /// <summary>
    /// 是否正在调用技能
    /// </summary>
    public bool IsUseSkill
    {
        get { return IsWork && SkillTime > 0 && SkillCD == 0; }
    }

    /// <summary>
    /// 是否能使用技能
    /// </summary>
    public bool IsCanUseSkill
    {
        get { return IsWork  && SkillTime == 0 && SkillCD == 0; }
    }



    #endregion

    #region 功能

    /// <summary>
    /// 使用技能
    /// </summary>
    public bool OnUseSkill()
    {
        if (IsCanUseSkill)
        {
            SDKManager.LogEvent("Use_managerskill",string.Empty);
            // The setter leaves SkillCD alone unless the template's duration is 0, which would go
            // straight to cooldown.
            SkillTime = AdministratorsTemp.SkillTime;
            return true;
        }
        return false;
    }

    #endregion
    //管理师存储 ID,tempID,是否工作中,出售价格,技能冷却时间，技能工作时间

    #region 存储

    /// <summary>
    /// 获取存档
    /// </summary>
    public string GetSaveStr()
    {
        // The record is id,tempId,1 or 0,price,cooldown,skill time, with a trailing comma, e.g.
        // "7,102,1,1500.5,0,12,". The price uses the invariant culture so it reads back under any
        // device culture.
        string adminid = AdminId + ",";
        string tempid = AdministratorsTemp.Data.ID + ",";
        string isworking = IsWork ? "1," : "0,";
        string sprice = SellPrice.ToString(CultureInfo.InvariantCulture) + ",";
        string skillcd = SkillCD + ",";
        string skilltime = SkillTime + ",";
        return adminid + tempid + isworking
        + sprice + skillcd + skilltime;
    }

    /// <summary>
    /// 读取
    /// </summary>
    public void SetData(string str,int mineID,int mainlandID)
    {
        string[] fields = str.Split(',');
        if (fields.Length > 4)
        {
            AdminId = int.Parse(fields[0]);
            // Here the template is looked up by ID alone, while the first constructor also passes
            // the actor type.
            administratorsTemp = Singletons<DataModuleManger>.Instance.GetDataModule<AdministratorsDataModule>().GetDataByID(int.Parse(fields[1]));
            // The field is written directly, bypassing the IsWork setter, so the saved timers are
            // not reset on load.
            this.isWork = fields[2] == "1";
            this.SellPrice = double.Parse(fields[3], CultureInfo.InvariantCulture);
            // The saved cooldown is restored before the skill time, and the offline time is taken
            // off it.
            skillCD = int.Parse(fields[4]);
            if (SkillCD >0)
            {
                // This goes through the SkillCD setter, so 20 seconds of cooldown and 50 seconds
                // offline give 0.
                SkillCD -= GameTools.GetOffLineTime(mineID, mainlandID);
            }

            // If the offline time drains the skill time to 0, the setter starts a full cooldown.
            skillTime = int.Parse(fields[5]);
            if (SkillTime >0)
            {
                SkillTime -= GameTools.GetOffLineTime(mineID,mainlandID);
            }
            
        }
    }

    #endregion
}
