//---------------------------------------------------------------------
// 文件功能:游戏公式
//---------------------------------------------------------------------
using System.Globalization;
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

/// <summary>
/// Static formulas for worker output, upgrade costs, level bands, mine income and prices. Base
/// worker abilities and upgrade costs are cached in GameManager.Instance.dicPool, which SavePool
/// writes out as strings and GetPool reads back.
/// </summary>
public static class NumericalFormula
{
    #region 职工

    /// <summary>
    /// 获得职工动力
    /// </summary>
    /// <param name="type">电梯工,矿井工,仓库工</param>
    /// <param name="layer">矿井工层级</param>
    /// <param name="level">等级</param>
    public static double GetWorkerAbility(ActorType type, int layer, int level, int mineID = -1)
    {

        // A mine ID of -1 means the current mine. It is resolved here, so the cache key and every
        // lookup below use a real ID.
        if (mineID == -1)
        {
            mineID = GameTools.GetNowMine.Data.ID;
        }

        double result = 0;
        Administrators admin = null;
        // Only the three worker types pick up an admin. Any other type leaves admin null, and the
        // switch further down leaves its result at 0.
        switch (type)
        {
            case ActorType.ElevatorWorker:
                admin = GameTools.GetActorByMine<ElevatorWorker>(ActorType.ElevatorWorker, mineID).NowWorkAdmin;
                break;
            case ActorType.MiningArea:
                admin = GameTools.GetActorByMine<MiningArea>(ActorType.MiningArea, mineID).GetMinerByLayer(layer).NowWorkAdmin;
                break;
            case ActorType.WarehouseWorker:
                admin = GameTools.GetActorByMine<WarehouseWorker>(ActorType.WarehouseWorker, mineID).NowWorkAdmin;
                break;
        }

        // The pool answers -1 or less on a miss, so any value above -1 is a cached base ability
        // for this type, layer, level and mine. On a hit the lookup is made twice.
        if (GameManager.Instance.dicPool.GetWorkerAbilityForPool(type, layer, level, mineID) > -1)
        {
            result = GameManager.Instance.dicPool.GetWorkerAbilityForPool(type, layer, level, mineID);
        }
        else
        {
            // On a miss the base ability is built level by level and then stored. The stored value
            // carries no admin or card bonus; those are applied fresh on every call, after the
            // cache.
            switch (type)
            {
                case ActorType.ElevatorWorker:
                    result = GetElevatorWorkerAbility(level, mineID);
                    break;
                case ActorType.MiningArea:
                    result = GetMineWorkerAbility(layer, level, mineID);
                    break;
                case ActorType.WarehouseWorker:
                    result = GetWarehouseWorkerAbility(level, mineID);
                    break;
            }
            // Stored under the resolved mine ID and the given layer, so elevator and warehouse
            // values are also keyed on whatever layer the caller passed.
            GameManager.Instance.dicPool.SetWorkerAbilityForPool(type, layer, level, result, mineID);
        }

        if (admin != null)
        {
            // An admin boost counts only while its skill is in use and its type is WorkerAbility.
            // For example, base 120 with skill value 1.5 becomes 180.
            if (admin.IsUseSkill && admin.AdministratorsTemp.SkillType == SkillType.WorkerAbility)
            {
                result *= admin.AdministratorsTemp.GetSkillValue();
            }
        }

        // Card bonuses apply only once at least three cards are selected. The indexer then looks
        // up this actor type directly.
        if (Playerinfo.Instance.DicNowSelectCard.Count >= 3)
        {
            if (Playerinfo.Instance.DicNowSelectCard[type] != null)
            {
                if (Playerinfo.Instance.DicNowSelectCard[type].LevelDataTemp.SkillType == SkillType.WorkerAbility)
                {
                    result *= Playerinfo.Instance.DicNowSelectCard[type].LevelDataTemp.Data.AdditionValue;
                }
            }
        }

        // Math.Round uses banker's rounding by default, so 2.5 gives 2 and 3.5 gives 4.
        result = Math.Round(result);

        return result;
    }

    /// <summary>
    /// 矿井工动力
    /// </summary>
    private static double GetMineWorkerAbility(int layer, int level, int mineID = -1)
    {
        // Mine workers exist per layer, so the level table comes from the miner at that layer of
        // the given mine.
        MiningArea mining = GameTools.GetActorByMine<MiningArea>(ActorType.MiningArea, mineID);
        MineWorkerDataItem dataItem = mining.GetMinerByLayer(layer).GetNowLevelDataTemp;
        double result = 0;
        MineWorkerDataItem tempItem = null;
        // Level 1 gives the base ability, and each higher level multiplies by its own factor. For
        // example, base 10 with factor 1.5 at level 2 and factor 2 at level 3 gives 10 × 1.5 × 2 =
        // 30 at level 3. A level below 1 skips the loop and returns 0.
        for (int i = 1; i <= level; i++)
        {

            // Fetched at level 1 too, but only read from level 2 on.
            tempItem = mining.GetMinerByLayer(layer).GetDataTempByLevel(i);
            if (i == 1)
            {
                result = GetNormalMineWorkerAbility(layer, mineID);
            }
            else
            {
                result *= tempItem.Data.WorkerAbility;
            }
        }
        return result;
    }

    /// <summary>
    /// 获得矿井工基础动力
    /// </summary>
    /// <param name="layer">矿井工层级</param>
    private static double GetNormalMineWorkerAbility(int layer, int mineID = -1)
    {
        double result = 0;
        // With -1, the reset multiple comes from the current mine's current reset; otherwise it
        // comes from the given mine's reset count. GetWorkerAbility resolves -1 first, so calls
        // from there take the second branch.
        if (mineID == -1)
        {
            result = GameConfigs.NormalMineWorkerAbility * DataModuleManger.Instance.GetDataModule<MineLayerInfoDataModule>().GetDataByLayer(layer).Data.WorkerAbility * DataModuleManger.Instance.GetDataModule<ResetGameDataModule>().GetNowMineNowResetGameData().Data.ResetMultiple;
        }
        else
        {
            result = GameConfigs.NormalMineWorkerAbility * DataModuleManger.Instance.GetDataModule<MineLayerInfoDataModule>().GetDataByLayer(layer).Data.WorkerAbility * DataModuleManger.Instance.GetDataModule<ResetGameDataModule>().GetDataByCount(mineID, Playerinfo.Instance.GetResetGameCount(mineID)).Data.ResetMultiple;
        }
        // Ceiling keeps the base a whole number before any level factors apply. For example, 10 ×
        // 1.25 × 1 = 12.5 becomes 13.
        return Math.Ceiling(result);
    }

    /// <summary>
    /// 获得电梯工动力
    /// </summary>
    private static double GetElevatorWorkerAbility(int level, int mineID = -1)
    {
        // Same level-by-level product as for mine workers, without a layer: the base at level 1,
        // times each higher level's WorkerAbility factor.
        ElevatorWorker worker = GameTools.GetActorByMine<ElevatorWorker>(ActorType.ElevatorWorker, mineID);
        double result = 0;
        ElevatorWorkerDataItem tempItem = null;
        for (int i = 1; i <= level; i++)
        {
            tempItem = worker.GetDataTempByLevel(i);
            if (i == 1)
            {
                result = GetNormalElevatorWorkerAbility(mineID);
            }
            else
            {
                result *= tempItem.Data.WorkerAbility;
            }
        }
        return result;
    }

    /// <summary>
    /// 获得电梯工基础动力
    /// </summary>
    private static double GetNormalElevatorWorkerAbility(int mineID = -1)
    {
        // The base is the configured value times the reset multiple, rounded up. For example, 8 ×
        // 1.5 = 12.
        double result = 0;
        if (mineID == -1)
        {
            result = GameConfigs.NormalElevtorWorkerAbility * DataModuleManger.Instance.GetDataModule<ResetGameDataModule>().GetNowMineNowResetGameData().Data.ResetMultiple;
        }
        else
        {
            result = GameConfigs.NormalElevtorWorkerAbility * DataModuleManger.Instance.GetDataModule<ResetGameDataModule>().GetDataByCount(mineID, Playerinfo.Instance.GetResetGameCount(mineID)).Data.ResetMultiple;
        }
        return Math.Ceiling(result);
    }

    /// <summary>
    /// 获得仓库工动力
    /// </summary>
    private static double GetWarehouseWorkerAbility(int level, int mineID = -1)
    {
        // Same running product as the elevator worker, using the warehouse worker's level table.
        WarehouseWorker worker = GameTools.GetActorByMine<WarehouseWorker>(ActorType.WarehouseWorker, mineID);
        double result = 0;
        WarehouseWorkerDataItem tempItem = null;
        for (int i = 1; i <= level; i++)
        {
            tempItem = worker.GetDataTempByLevel(i);
            if (i == 1)
            {
                result = GetNormalWarehouseWorkerAbility(mineID);
            }
            else
            {
                result *= tempItem.Data.WorkerAbility;
            }
        }
        return result;
    }

    /// <summary>
    /// 获得仓库工基础动力
    /// </summary>
    private static double GetNormalWarehouseWorkerAbility(int mineID = -1)
    {
        // Same base rule as the elevator: configured value times reset multiple, rounded up.
        double result = 0;
        if (mineID == -1)
        {
            result = GameConfigs.NormalWarehouseWorkerAbility * DataModuleManger.Instance.GetDataModule<ResetGameDataModule>().GetNowMineNowResetGameData().Data.ResetMultiple;
        }
        else
        {
            result = GameConfigs.NormalWarehouseWorkerAbility * DataModuleManger.Instance.GetDataModule<ResetGameDataModule>().GetDataByCount(mineID, Playerinfo.Instance.GetResetGameCount(mineID)).Data.ResetMultiple;
        }
        return Math.Ceiling(result);
    }

    /// <summary>
    /// 获得整体看上去的每次工作量
    /// </summary>
    public static double GetAllWorkerAbility(ActorType type, int layer, int level, int mineID = -1)
    {
        double result = 0;
        // Ability is computed before mineID is resolved. GetWorkerAbility resolves -1 on its own,
        // so both refer to the same mine.
        double ability = GetWorkerAbility(type, layer, level, mineID);
        if (mineID == -1)
        {
            mineID = GameTools.GetNowMine.Data.ID;
        }

        switch (type)
        {
            case ActorType.ElevatorWorker:
                ElevatorWorkerDataItem elevatorWorker = GameTools.GetActorByMine<ElevatorWorker>(ActorType.ElevatorWorker, mineID).GetDataTempByLevel(level);

                // The elevator cycle is 8 plus travel time, where travel is 0.5 + 0.5 × the
                // mine's layer count, divided by move speed. For example, with 4 layers and speed
                // 1: 8 + 2.5 = 10.5.
                result = ability / (8f + (0.5f + 0.5f * GameTools.GetMineByID(mineID).NowLayerCount) / elevatorWorker.GetMoveSpeed(GameTools.GetActorByMine<ElevatorWorker>(ActorType.ElevatorWorker, mineID).NowWorkAdmin));

                break;
            case ActorType.MiningArea:
                MineWorkerDataItem mineWorker = GameTools.GetActorByMine<MiningArea>(ActorType.MiningArea, mineID).GetMinerByLayer(layer).GetDataTempByLevel(level);

                // The miner's ability is multiplied by the level's worker count, then divided by 4
                // plus 4 over move speed. For example, ability 100 with two workers and speed 2
                // gives 200 / 6 ≈ 33.3, which rounds to 33.
                result = ability * mineWorker.Data.WorkerCount / (4f + 4f / mineWorker.GetMoveSpeed(GameTools.GetActorByMine<MiningArea>(ActorType.MiningArea, mineID).GetMinerByLayer(layer).NowWorkAdmin));

                break;
            case ActorType.WarehouseWorker:
                WarehouseWorkerDataItem warehouseWorker = GameTools.GetActorByMine<WarehouseWorker>(ActorType.WarehouseWorker, mineID).GetDataTempByLevel(level);

                // Warehouse ability is divided by 8 plus 20 over move speed. For example, ability
                // 100 at speed 2 gives 100 / 18 ≈ 5.6, which rounds to 6.
                result = ability / (8f + 20f / warehouseWorker.GetMoveSpeed(GameTools.GetActorByMine<WarehouseWorker>(ActorType.WarehouseWorker, mineID).NowWorkAdmin));

                break;
        }

        // Any type other than the three worker types returns 0.
        return Math.Round(result);
    }

    #region 速度

    /// <summary>
    /// 获得每秒上升高度(电梯工没有)
    /// </summary>
    public static double GetWorkSpeed(ActorType type, int layer, int level, bool isRound = true)
    {
        double result = 0;
        // Only the current mine is used. No mine ID is passed, so GetWorkerAbility resolves to the
        // current mine, and the admin lookups below also use the current mine.
        double workerAbility = GetWorkerAbility(type, layer, level);
        Administrators admin = null;
        switch (type)
        {
            case ActorType.ElevatorWorker:
                admin = GameTools.GetNowActor<ElevatorWorker>(ActorType.ElevatorWorker).NowWorkAdmin;
                break;
            case ActorType.MiningArea:
                admin = GameTools.GetNowActor<MiningArea>(ActorType.MiningArea).GetMinerByLayer(layer).NowWorkAdmin;
                break;
            case ActorType.WarehouseWorker:
                admin = GameTools.GetNowActor<WarehouseWorker>(ActorType.WarehouseWorker).NowWorkAdmin;
                break;
        }

        if (admin != null)
        {
            if (admin.IsUseSkill)
            {
                // A WorkSpeed skill shortens the work time by its value, raising the rate. A
                // WorkerAbility skill lengthens it by the same value that GetWorkerAbility already
                // multiplied in, so the two cancel: ability 100 boosted ×2 to 200, over WorkTime ×
                // 2, equals 100 / WorkTime.
                if (admin.AdministratorsTemp.SkillType == SkillType.WorkSpeed || admin.AdministratorsTemp.SkillType == SkillType.WorkerAbility)
                {
                    if (admin.AdministratorsTemp.SkillType == SkillType.WorkSpeed)
                    {
                        result = workerAbility / (GameConfigs.WorkTime / admin.AdministratorsTemp.GetSkillValue());
                    }
                    else
                    {
                        result = workerAbility / (GameConfigs.WorkTime * admin.AdministratorsTemp.GetSkillValue());
                    }
                }
                else
                {
                    result = workerAbility / GameConfigs.WorkTime;
                }
            }
            else
            {
                result = workerAbility / GameConfigs.WorkTime;
            }
        }
        else
        {
            result = workerAbility / GameConfigs.WorkTime;
        }
        // With isRound false the unrounded rate is returned, for callers that need fractions.
        if (isRound)
        {
            return Math.Round(result);
        }
        return result;
    }

    #endregion

    #region 升级需求金币

    /// <summary>
    /// 获得升级到xx这级需要的金币数量
    /// </summary>
    /// <param name="layer">加在层级的类型</param>
    /// <param name="addLevel">增加等级到</param>
    public static double GetLevelUpSpend(int layer, int addLevel, ActorType actorType)
    {
        double result = 0;
        Administrators admin = null;
        float value = 0f;
        int level = 1;
        double normalSpend = 0;
        double tempSpend = 0;//临时金币(必须的)
        // Each case reads the actor's current level, its admin and a base cost. For elevator and
        // warehouse the base is the mine's base cost times the current level's LevelUpSpend; for
        // mining it is the mine's base cost times the layer's LevelUp factor.
        switch (actorType)
        {
            case ActorType.ElevatorWorker:
                normalSpend = GameTools.GetNowMine.NormalElevatorWorkerUpSpend * GameTools.GetNowActor<ElevatorWorker>(ActorType.ElevatorWorker).GetNowLevelDataTemp.Data.LevelUpSpend;
                level = GameTools.GetNowActor<ElevatorWorker>(ActorType.ElevatorWorker).Level;
                admin = GameTools.GetNowActor<ElevatorWorker>(ActorType.ElevatorWorker).NowWorkAdmin;
                // Clamping means a request past the top is charged only up to MaxLevel.
                if (addLevel > GameTools.GetNowActor<ElevatorWorker>(ActorType.ElevatorWorker).DataTemp.MaxLevel)
                {
                    addLevel = GameTools.GetNowActor<ElevatorWorker>(ActorType.ElevatorWorker).DataTemp.MaxLevel;
                }
                break;
            case ActorType.MiningArea:
                level = GameTools.GetNowActor<MiningArea>(ActorType.MiningArea).GetMinerByLayer(layer).Level;
                normalSpend = GameTools.GetNowMine.NormalMineLevelUpSpend * DataModuleManger.Instance.GetDataModule<MineLayerInfoDataModule>().GetDataByLayer(layer).Data.LevelUp;
                admin = GameTools.GetNowActor<MiningArea>(ActorType.MiningArea).GetMinerByLayer(layer).NowWorkAdmin;
                if (addLevel > GameTools.GetNowActor<MiningArea>(ActorType.MiningArea).GetMinerByLayer(layer).DataTemp.MaxLevel)
                {
                    addLevel = GameTools.GetNowActor<MiningArea>(ActorType.MiningArea).GetMinerByLayer(layer).DataTemp.MaxLevel;
                }
                break;
            case ActorType.WarehouseWorker:
                level = GameTools.GetNowActor<WarehouseWorker>(ActorType.WarehouseWorker).Level;
                normalSpend = GameTools.GetNowMine.NormalWarehouseWorkerLevelUpSpend * GameTools.GetNowActor<WarehouseWorker>(ActorType.WarehouseWorker).GetNowLevelDataTemp.Data.LevelUpSpend;
                admin = GameTools.GetNowActor<WarehouseWorker>(ActorType.WarehouseWorker).NowWorkAdmin;
                if (addLevel > GameTools.GetNowActor<WarehouseWorker>(ActorType.WarehouseWorker).DataTemp.MaxLevel)
                {
                    addLevel = GameTools.GetNowActor<WarehouseWorker>(ActorType.WarehouseWorker).DataTemp.MaxLevel;
                }
                break;
        }

        // Sums the step costs from level up to addLevel - 1, where step i is the price of leaving
        // level i. For example, going from level 5 to addLevel 7 adds the costs for 5 and 6. If
        // addLevel is at or below the current level, the loop is skipped and 0 is returned.
        for (int i = level; i < addLevel; i++)
        {
            // The cost pool is read and written with mine argument -1 here, whereas the ability
            // pool uses a resolved mine ID.
            if (GameManager.Instance.dicPool.GetLevelUpSpendForPool(actorType, layer, i, -1) > -1)
            {
                tempSpend = GameManager.Instance.dicPool.GetLevelUpSpendForPool(actorType, layer, i, -1);
            }
            else
            {
                // On a miss, this call also caches every level from 1 to i, so later requests for
                // those levels hit the pool.
                tempSpend = GetLevelUpSpendByLevel(i, actorType, layer, normalSpend);
            }
            result += tempSpend;
        }

        if (admin != null)
        {
            // The LevelUpCost skill is a fractional discount on the whole sum. A value of 0.3
            // leaves 70% of the total.
            if (admin.IsUseSkill && admin.AdministratorsTemp.SkillType == SkillType.LevelUpCost)
            {
                result *= (1 - admin.AdministratorsTemp.GetSkillValue());
            }
        }
        return result;
    }

    /// <summary>
    /// 获取几级升级需要多少钱
    /// </summary>
    /// <param name="level">等级</param>
    /// <param name="layer">层结构</param>
    /// <param name="normalSpend">普通金币花费</param>
    private static double GetLevelUpSpendByLevel(int level, ActorType actorType, int layer, double normalSpend)
    {
        // A level's cost starts at normalSpend and is multiplied by each level's LevelUpSpend
        // factor from level 2 up. For example, normalSpend 100 with factor 1.1 at level 2 and 1.2
        // at level 3 gives 132 for level 3.
        double factor = 0;
        double ans = normalSpend;
        for (int i = 1; i <= level; i++)
        {
            if (i != 1)
            {
                factor = GetLevelUpSpend(actorType, layer, i);
                ans *= factor;
            }
            // Each partial product is stored, so one call fills the pool for levels 1 through
            // level. With the example above, the pool receives 100, 110 and 132.
            GameManager.Instance.dicPool.SetLevelUpSpendForPool(actorType, layer, i, ans, -1);
        }
        return ans;
    }

    /// <summary>
    /// Returns the LevelUpSpend factor from the level table of the current mine's actor. Any other
    /// type returns 1, which leaves the running product unchanged.
    /// </summary>
    private static float GetLevelUpSpend(ActorType actorType, int layer, int level)
    {
        switch (actorType)
        {
            case ActorType.ElevatorWorker:
                ElevatorWorker ew = GameTools.GetNowActor<ElevatorWorker>(ActorType.ElevatorWorker);
                return ew.DataTemp.GetDataByLevel(level).Data.LevelUpSpend;
            case ActorType.MiningArea:
                MiningArea ma = GameTools.GetNowActor<MiningArea>(ActorType.MiningArea);
                return ma.GetMinerByLayer(layer).DataTemp.GetDataByLevel(level).Data.LevelUpSpend;
            case ActorType.WarehouseWorker:
                WarehouseWorker ww = GameTools.GetNowActor<WarehouseWorker>(ActorType.WarehouseWorker);
                return ww.DataTemp.GetDataByLevel(level).Data.LevelUpSpend;
        }
        return 1f;
    }

    //总共可以升级几级
    public static int GetMaxLevelUp(int layer, ActorType actorType)
    {
        // The result starts at 1, which is also the floor returned when no step is affordable.
        int result = 1;
        int level = 1;
        int maxLevel = 1;
        double normalSpend = 0;
        Administrators admin = null;
        switch (actorType)
        {
            case ActorType.ElevatorWorker:
                level = GameTools.GetNowActor<ElevatorWorker>(ActorType.ElevatorWorker).Level;
                // maxLevel bounds the walk below, so no level past the table's top is counted.
                maxLevel = GameTools.GetNowActor<ElevatorWorker>(ActorType.ElevatorWorker).DataTemp.MaxLevel;
                admin = GameTools.GetNowActor<ElevatorWorker>(ActorType.ElevatorWorker).NowWorkAdmin;
                normalSpend = GameTools.GetNowMine.NormalElevatorWorkerUpSpend * GameTools.GetNowActor<ElevatorWorker>(ActorType.ElevatorWorker).GetNowLevelDataTemp.Data.LevelUpSpend;
                break;
            case ActorType.MiningArea:
                level = GameTools.GetNowActor<MiningArea>(ActorType.MiningArea).GetMinerByLayer(layer).Level;
                maxLevel = GameTools.GetNowActor<MiningArea>(ActorType.MiningArea).GetMinerByLayer(layer).DataTemp.MaxLevel;
                admin = GameTools.GetNowActor<MiningArea>(ActorType.MiningArea).GetMinerByLayer(layer).NowWorkAdmin;
                normalSpend = GameTools.GetNowMine.NormalMineLevelUpSpend * DataModuleManger.Instance.GetDataModule<MineLayerInfoDataModule>().GetDataByLayer(layer).Data.LevelUp;
                break;
            case ActorType.WarehouseWorker:
                level = GameTools.GetNowActor<WarehouseWorker>(ActorType.WarehouseWorker).Level;
                maxLevel = GameTools.GetNowActor<WarehouseWorker>(ActorType.WarehouseWorker).DataTemp.MaxLevel;
                admin = GameTools.GetNowActor<WarehouseWorker>(ActorType.WarehouseWorker).NowWorkAdmin;
                normalSpend = GameTools.GetNowMine.NormalWarehouseWorkerLevelUpSpend * GameTools.GetNowActor<WarehouseWorker>(ActorType.WarehouseWorker).GetNowLevelDataTemp.Data.LevelUpSpend;
                break;
        }
        double totalSpend = 0;
        double tempSpend = 0;
        // Walks up from the current level, adding each step's discounted cost while the player's
        // gold covers the running total, and records the level reached. For example, at level 5
        // with 250 gold and step costs 100, 120 and 150: the totals 100 and 220 fit, reaching
        // level 7; 370 does not, so the loop stops.
        for (int i = level; i < maxLevel; i++)
        {
            tempSpend = 0;
            if (GameManager.Instance.dicPool.GetLevelUpSpendForPool(actorType, layer, i, -1) > -1)
            {
                tempSpend = GameManager.Instance.dicPool.GetLevelUpSpendForPool(actorType, layer, i, -1);
            }
            else
            {
                tempSpend = GetLevelUpSpendByLevel(i, actorType, layer, normalSpend);
            }

            if (admin != null)
            {
                if (admin.IsUseSkill && admin.AdministratorsTemp.SkillType == SkillType.LevelUpCost)
                {
                    // Here the discount is applied per step, while GetLevelUpSpend applies it to
                    // the sum. Because it is a single factor, the two totals agree.
                    tempSpend *= (1 - (admin.AdministratorsTemp.GetSkillValue()));
                }
            }
            totalSpend += tempSpend;
            if (Playerinfo.Instance.Gold >= totalSpend)
            {
                result = i + 1;
            }
            else
            {
                totalSpend -= tempSpend;
                break;
            }
        }
        // Turns the level reached into a count: 7 - 5 = 2 in the example above. When nothing is
        // affordable the result is 1 - level, which is 0 or less and is raised to 1. At max level
        // the loop never runs, so 1 is returned there too.
        result -= level;
        if (result <= 0)
        {
            result = 1;
        }
        return result;
    }

    #endregion

    #region 等级每级的进度

    /// <summary>
    /// 获得6个马达等级进度
    /// </summary>
    /// <param name="nowLevel">现在所在等级</param>
    /// <param name="kvp">现等级所属区间</param>
    public static float GetLevelProgress(int nowLevel, out KeyValuePair<int, int[]> kvp, int layer, ActorType actorType)
    {
        float result = 0;
        kvp = new KeyValuePair<int, int[]>();
        switch (actorType)
        {
            case ActorType.ElevatorWorker:
                kvp = GetElevatorWorkerLevelProgress(nowLevel);
                break;
            case ActorType.MiningArea:

                kvp = GetMineWorkerLevelProgress(nowLevel, layer);
                break;
            case ActorType.WarehouseWorker:
                kvp = GetWarehouseWorkerLevelProgress(nowLevel);
                break;
        }
        // The band's Value holds [min, max], and progress is the fraction of that band covered.
        // For example, band [25, 50] at level 30 gives 5 / 25 = 0.2. A level past the last band
        // can give more than 1. An empty band table, or a type other than the three workers,
        // leaves Value null, and indexing it throws.
        int min = kvp.Value[0];
        int max = kvp.Value[1];
        int all = max - min;
        int now = nowLevel - min;
        // Both ints are cast to float first, so the division is not truncated to 0.
        result = (float)now / (float)all;
        return result;
    }

    private static KeyValuePair<int, int[]> GetElevatorWorkerLevelProgress(int nowLevel)
    {
        KeyValuePair<int, int[]> kvp = new KeyValuePair<int, int[]>();
        ElevatorWorkerDataModule dataModule = GameTools.GetNowActor<ElevatorWorker>(ActorType.ElevatorWorker).DataTemp;
        KeyValuePair<int, int[]> last = new KeyValuePair<int, int[]>();
        // Bands are scanned in enumeration order, and the first one holding nowLevel is taken: the
        // lower bound is inclusive, the upper bound exclusive. last tracks the final band seen.
        foreach (var item in dataModule.DicRewardDiamondLevel)
        {
            last = item;
            if (nowLevel >= item.Value[0] && nowLevel < item.Value[1])
            {
                kvp = item;
                break;
            }
        }

        // A default KeyValuePair has a null Value, which marks "no match". In that case the last
        // enumerated band is returned, so levels past every band use the final one.
        if (kvp.Value == null)
        {
            return last;
        }
        return kvp;
    }
    /// <summary>
    /// The same band search, over the miner's table for the given layer.
    /// </summary>
    private static KeyValuePair<int, int[]> GetMineWorkerLevelProgress(int nowLevel, int layer)
    {
        KeyValuePair<int, int[]> kvp = new KeyValuePair<int, int[]>();
        MineWorkerDataModule dataModule = GameTools.GetNowActor<MiningArea>(ActorType.MiningArea).GetMinerByLayer(layer).DataTemp;
        KeyValuePair<int, int[]> last = new KeyValuePair<int, int[]>();
        foreach (var item in dataModule.DicRewardDiamondLevel)
        {
            last = item;
            if (nowLevel >= item.Value[0] && nowLevel < item.Value[1])
            {
                kvp = item;
                break;
            }
        }
        if (kvp.Value == null)
        {
            return last;
        }
        return kvp;
    }
    /// <summary>
    /// The same band search, over the warehouse worker's table.
    /// </summary>
    private static KeyValuePair<int, int[]> GetWarehouseWorkerLevelProgress(int nowLevel)
    {
        KeyValuePair<int, int[]> kvp = new KeyValuePair<int, int[]>();
        WarehouseWorkerDataModule dataModule = GameTools.GetNowActor<WarehouseWorker>(ActorType.WarehouseWorker).DataTemp;
        KeyValuePair<int, int[]> last = new KeyValuePair<int, int[]>();
        foreach (var item in dataModule.DicRewardDiamondLevel)
        {
            last = item;
            if (nowLevel >= item.Value[0] && nowLevel < item.Value[1])
            {
                kvp = item;
                break;
            }
        }
        if (kvp.Value == null)
        {
            return last;
        }
        return kvp;
    }

    public static int GetLevelUpAddDiamond(int nowLevel, int addLevel, int layer, ActorType actor)
    {
        // Sums diamonds over the levels gained, from nowLevel + 1 through addLevel inclusive. For
        // example, going from 9 to 12 counts levels 10, 11 and 12. Levels with zero or negative
        // Diamond add nothing, and an addLevel at or below nowLevel gives 0.
        int result = 0;
        switch (actor)
        {
            case ActorType.ElevatorWorker:


                ElevatorWorkerDataItem ele = null;
                for (int i = nowLevel + 1; i <= addLevel; i++)
                {
                    ele = GameTools.GetNowActor<ElevatorWorker>(ActorType.ElevatorWorker).GetDataTempByLevel(i);
                    if (ele.Data.Diamond > 0)
                    {
                        result += ele.Data.Diamond;
                    }
                }

                break;
            case ActorType.MiningArea:

                MineWorkerDataItem mine = null;
                for (int i = nowLevel + 1; i <= addLevel; i++)
                {
                    mine = GameTools.GetNowActor<MiningArea>(ActorType.MiningArea).GetMinerByLayer(layer).GetDataTempByLevel(i);
                    if (mine.Data.Diamond > 0)
                    {
                        result += mine.Data.Diamond;
                    }
                }

                break;
            case ActorType.WarehouseWorker:

                WarehouseWorkerDataItem warehouse = null;
                for (int i = nowLevel + 1; i <= addLevel; i++)
                {
                    warehouse = GameTools.GetNowActor<WarehouseWorker>(ActorType.WarehouseWorker).GetDataTempByLevel(i);
                    if (warehouse.Data.Diamond > 0)
                    {
                        result += warehouse.Data.Diamond;
                    }
                }

                break;
        }
        return result;
    }

    #endregion

    #endregion

    #region 服务器
    /// <summary>
    /// 获得所选矿山产出金币基础值
    /// </summary>
    /// <return>电梯工动力,采矿机总动力,仓库工动力中最小动力/10</return>
    public static double GetScendGoldByMine(int mineID, bool isAddMultiple)
    {

        // Index 0 holds the elevator worker, index 1 the sum over unlocked miners, and index 2 the
        // warehouse worker.
        double[] abilities = new double[3];

        int level = 1;
        //电梯工动力
        level = GameTools.GetActorByMine<ElevatorWorker>(ActorType.ElevatorWorker, mineID).Level;
        // Layer 1 is passed for the elevator and the warehouse. For these types the layer only
        // enters the pool key.
        abilities[0] = GetWorkerAbility(ActorType.ElevatorWorker, 1, level, mineID);

        MiningArea ma = GameTools.GetActorByMine<MiningArea>(ActorType.MiningArea, mineID);

        //所有采矿机总动力
        for (int i = 0; i < ma.ListMiner.Count; i++)
        {
            // Only unlocked layers count. With none unlocked, the sum stays 0, and so does the
            // result.
            if (ma.ListMiner[i].MineLockType == MineLockType.Unlock)
            {
                abilities[1] += GetWorkerAbility(ActorType.MiningArea, ma.ListMiner[i].Layer, ma.ListMiner[i].Level, mineID);
            }

        }

        //仓库工动力
        level = GameTools.GetActorByMine<WarehouseWorker>(ActorType.WarehouseWorker, mineID).Level;
        abilities[2] = GetWorkerAbility(ActorType.WarehouseWorker, 1, level, mineID);

        // The smallest of the three totals sets the base. For example, 300, 250 and 400 give 250 /
        // 10 = 25. These abilities already include any active admin and card boosts from
        // GetWorkerAbility.
        double min = abilities[0];
        for (int i = 0; i < abilities.Length; i++)
        {
            if (abilities[i] < min)
            {
                min = abilities[i];
            }
        }
        double result = min / 10d;

        // With isAddMultiple false, the plain base is returned. With true, it is multiplied by the
        // player's overall multiple and then by the summed card and science factor.
        if (isAddMultiple)
        {
            result = result * Playerinfo.Instance.AllMultiple;

            // Card bonuses are added together, not multiplied: each card's income factor adds its
            // part above 1 to a base of 1. A card counts when its round is 0, meaning any mainland,
            // or when the round matches the current mainland.
            float multiple = 1f;
            ActorType[] actorTypes = new ActorType[] { ActorType.MiningArea, ActorType.ElevatorWorker, ActorType.WarehouseWorker };
            // Only when at least three cards are selected; each of the three actor types is then
            // indexed directly.
            if (Playerinfo.Instance.DicNowSelectCard.Count >= 3)
            {
                for (int i = 0; i < actorTypes.Length; i++)
                {
                    if (Playerinfo.Instance.DicNowSelectCard[actorTypes[i]].LevelDataTemp.IsAdditional)
                    {
                        int addround = Playerinfo.Instance.DicNowSelectCard[actorTypes[i]].LevelDataTemp.Data.AdditionalRound;
                        if (addround == 0)
                        {
                            multiple += Playerinfo.Instance.DicNowSelectCard[actorTypes[i]].LevelDataTemp.Data.AdditionalAdditionalValue - 1f;
                        }
                        else if (addround == GameTools.GetNowMainland.Data.ID)
                        {
                            multiple += Playerinfo.Instance.DicNowSelectCard[actorTypes[i]].LevelDataTemp.Data.AdditionalAdditionalValue - 1f;
                        }

                    }
                }
            }

            // The science income bonus below is added on top. For example, cards 1.1 and 1.2 with
            // income 0.2 give 1.5. No cards with income 0.2 gives 1.2.
            // This indexer requires an entry for mineID.
            multiple += Playerinfo.Instance.ScienceCoinAttribute.DicMineIncome[mineID];

            result = result * multiple;
        }

        return result;
    }

    #endregion

    /// <summary>
    /// 获得招聘新职工需要花费金币
    /// </summary>
    public static double GetCreateAdminSpend(ActorType actorType)
    {
        // The hire cost depends on how many admins this actor in the current mine has already
        // hired.
        Actor actor = GameTools.GetNowActor<Actor>(actorType);
        int count = actor.CreateAdminCount;
        double result = 0;
        // Counts listed in the config table use their listed price directly.
        if (GameConfigs.DicCreateAdminSpend[actorType].ContainsKey(count))
        {
            result = GameConfigs.DicCreateAdminSpend[actorType][count];
        }
        else
        {
            // Beyond the table, the last enumerated entry is the starting point, and its price is
            // multiplied once per hire past that count: 8 for warehouse and elevator, 4.5 for
            // mining, 1 for any other type. For example, a last entry of count 3 at 1000, with
            // count 5 for a warehouse, gives 1000 × 8 × 8 = 64000. An empty table starts at 0, so
            // the cost stays 0.
            int beginCount = 0;
            double beginSpend = 0;
            foreach (var item in GameConfigs.DicCreateAdminSpend[actorType])
            {
                beginCount = item.Key;
                beginSpend = item.Value;
            }
            result = beginSpend;
            float multiple = 1;
            switch (actorType)
            {
                case ActorType.WarehouseWorker:
                case ActorType.ElevatorWorker:
                    multiple = 8f;
                    break;
                case ActorType.MiningArea:
                    multiple = 4.5f;
                    break;
            }

            for (int i = beginCount + 1; i <= actor.CreateAdminCount; i++)
            {
                result *= multiple;
            }
        }

        // The science factor applies only when it is positive, so a value of 0 means no effect
        // rather than free hiring.
        if (Playerinfo.Instance.ScienceCoinAttribute.HireAdminSpend > 0)
        {
            result *= Playerinfo.Instance.ScienceCoinAttribute.HireAdminSpend;
        }
        return result;
    }

    /// <summary>
    /// 获得购买科技币需要的金币数量
    /// </summary>
    public static double GetScienceCoinPrice(int mainlandID, int num = 1)
    {
        // The number of coins already bought on this mainland.
        int count = Playerinfo.Instance.GetBuyScienceCoinCont(mainlandID);

        double result = GameConfigs.ScienceCoinNormalGoldPrice;

        // The price grows by 1.7 per earlier purchase, and num is then charged at that same unit
        // price. With 2 earlier buys and num 3, the cost is base × 1.7 × 1.7 × 3 = base × 8.67.
        for (int i = 0; i < count; i++)
        {
            result *= 1.7f;
        }

        result *= num;

        return result;
    }

    /// <summary>
    /// Serialised format: mine$actor!layer_level,value;…|…^…#. Actor types are written as ints, and
    /// values in the invariant culture.
    /// </summary>
    public static void SavePool()
    {
        // Both pools nest by mine, actor, layer and level. Each level entry ends in ';', each
        // layer in '|', each actor in '^' and each mine in '#'. For example, mine 2, actor 1 and
        // layer 3 with levels 5 and 6 yield "2$1!3_5,120;6,144;|^#".
        string spendPoolStr = string.Empty;
        foreach (var mine in GameManager.Instance.dicPool.DicLevelUpSpendPool)
        {
            string actorStr = string.Empty;
            foreach (var actor in mine.Value)
            {
                string layerStr = string.Empty;
                foreach (var layer in actor.Value)
                {
                    string levelStr = string.Empty;
                    foreach (var level in layer.Value)
                    {
                        // Invariant formatting keeps the decimal point a '.', so a value never
                        // adds an extra ',' or ';' that would break the splits in GetPool.
                        levelStr += level.Key + "," + level.Value.ToString(CultureInfo.InvariantCulture) + ";";
                    }
                    layerStr += layer.Key + "_" + levelStr + "|";
                }
                actorStr += (int)actor.Key + "!" + layerStr + "^";
            }
            spendPoolStr += mine.Key + "$" + actorStr + "#";
        }
        // The whole string replaces the stored value each time, so the key holds a full snapshot
        // of the pool.
        PlayerPrefsTools.SetData("DicLevelUpSpendPool_", spendPoolStr);


        string abilityPoolStr = string.Empty;
        foreach (var mine in GameManager.Instance.dicPool.DicWorkerAbilityPool)
        {
            string actorStr = string.Empty;
            foreach (var actor in mine.Value)
            {
                string layerStr = string.Empty;
                foreach (var layer in actor.Value)
                {
                    string levelStr = string.Empty;
                    foreach (var level in layer.Value)
                    {
                        levelStr += level.Key + "," + level.Value.ToString(CultureInfo.InvariantCulture) + ";";
                    }
                    layerStr += layer.Key + "_" + levelStr + "|";
                }
                actorStr += (int)actor.Key + "!" + layerStr + "^";
            }
            abilityPoolStr += mine.Key + "$" + actorStr + "#";
        }
        // The ability pool is saved under its own key, in the same format.
        PlayerPrefsTools.SetData("DicWorkerAbilityPool_", abilityPoolStr);
    }

    public static void GetPool()
    {
        // The pool is created if absent, so the parse below always has a target.
        if (GameManager.Instance.dicPool == null)
        {
            GameManager.Instance.dicPool = new DicPool();
        }

        string spendPoolStr = PlayerPrefsTools.GetString("DicLevelUpSpendPool_", string.Empty);
        // An empty or missing spend string returns here, before the ability string is read, so the
        // ability pool is not loaded either.
        if (string.IsNullOrEmpty(spendPoolStr))
        {
            return;
        }

        // Trailing separators leave empty segments, which the checks in every loop skip.
        string[] spendMineStrs = spendPoolStr.Split('#');
        for (int i = 0; i < spendMineStrs.Length; i++)
        {
            if (string.IsNullOrEmpty(spendMineStrs[i]))
            {
                continue;
            }

            string[] mineFields = spendMineStrs[i].Split('$');
            int mineID = int.Parse(mineFields[0]);
            if (!string.IsNullOrEmpty(mineFields[1]))
            {
                string[] actorStrs = mineFields[1].Split('^');
                for (int actorIndex = 0; actorIndex < actorStrs.Length; actorIndex++)
                {
                    if (string.IsNullOrEmpty(actorStrs[actorIndex]))
                    {
                        continue;
                    }

                    string[] actorFields = actorStrs[actorIndex].Split('!');
                    // The actor type is restored by casting the saved int back to the enum.
                    ActorType actorType = (ActorType)int.Parse(actorFields[0]);
                    if (!string.IsNullOrEmpty(actorFields[1]))
                    {
                        string[] layerStrs = actorFields[1].Split('|');
                        for (int layerIndex = 0; layerIndex < layerStrs.Length; layerIndex++)
                        {
                            if (string.IsNullOrEmpty(layerStrs[layerIndex]))
                            {
                                continue;
                            }

                            string[] layerFields = layerStrs[layerIndex].Split('_');
                            int layer = int.Parse(layerFields[0]);
                            if (!string.IsNullOrEmpty(layerFields[1]))
                            {
                                string[] levelStrs = layerFields[1].Split(';');
                                for (int levelIndex = 0; levelIndex < levelStrs.Length; levelIndex++)
                                {
                                    if (string.IsNullOrEmpty(levelStrs[levelIndex]))
                                    {
                                        continue;
                                    }
                                    string[] levelFields = levelStrs[levelIndex].Split(',');
                                    int level = int.Parse(levelFields[0]);
                                    // Malformed data throws, and nothing here catches it.
                                    double value = double.Parse(levelFields[1], CultureInfo.InvariantCulture);
                                    // Each parsed cost goes back under its saved mine ID through
                                    // the pool's setter.
                                    GameManager.Instance.dicPool.SetLevelUpSpendForPool(actorType, layer, level, value, mineID);
                                }
                            }
                        }

                    }
                }
            }
        }


        // The ability string is parsed the same way, and its values are stored with
        // SetWorkerAbilityForPool.
        string abilityPoolStr = PlayerPrefsTools.GetString("DicWorkerAbilityPool_", string.Empty);
        if (string.IsNullOrEmpty(abilityPoolStr))
        {
            return;
        }

        string[] abilityMineStrs = abilityPoolStr.Split('#');
        for (int i = 0; i < abilityMineStrs.Length; i++)
        {
            if (string.IsNullOrEmpty(abilityMineStrs[i]))
            {
                continue;
            }

            string[] mineFields = abilityMineStrs[i].Split('$');
            int mineID = int.Parse(mineFields[0]);
            if (!string.IsNullOrEmpty(mineFields[1]))
            {
                string[] actorStrs = mineFields[1].Split('^');
                for (int actorIndex = 0; actorIndex < actorStrs.Length; actorIndex++)
                {
                    if (string.IsNullOrEmpty(actorStrs[actorIndex]))
                    {
                        continue;
                    }

                    string[] actorFields = actorStrs[actorIndex].Split('!');
                    ActorType actorType = (ActorType)int.Parse(actorFields[0]);
                    if (!string.IsNullOrEmpty(actorFields[1]))
                    {
                        string[] layerStrs = actorFields[1].Split('|');
                        for (int layerIndex = 0; layerIndex < layerStrs.Length; layerIndex++)
                        {
                            if (string.IsNullOrEmpty(layerStrs[layerIndex]))
                            {
                                continue;
                            }

                            string[] layerFields = layerStrs[layerIndex].Split('_');
                            int layer = int.Parse(layerFields[0]);
                            if (!string.IsNullOrEmpty(layerFields[1]))
                            {
                                string[] levelStrs = layerFields[1].Split(';');
                                for (int levelIndex = 0; levelIndex < levelStrs.Length; levelIndex++)
                                {
                                    if (string.IsNullOrEmpty(levelStrs[levelIndex]))
                                    {
                                        continue;
                                    }
                                    string[] levelFields = levelStrs[levelIndex].Split(',');
                                    int level = int.Parse(levelFields[0]);
                                    // Parsed with the invariant culture, to match the format
                                    // SavePool writes.
                                    double value = double.Parse(levelFields[1], CultureInfo.InvariantCulture);
                                    GameManager.Instance.dicPool.SetWorkerAbilityForPool(actorType, layer, level, value, mineID);
                                }
                            }
                        }

                    }
                }
            }
        }
    }
}
