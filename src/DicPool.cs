/*
 * Caches two kinds of numbers, level-up spend and worker ability, in nested dictionaries keyed by
 * mine id, then actor type, layer and level. Each getter and setter first fills in any missing
 * step of that path, so a read never throws for a new key, and a value that was never set reads as
 * -1. A mine id of -1 stands for the current mine taken from GameTools.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

[Serializable]
public class DicPool {
    /// <summary>
    /// Level-up spend by mine id, then actor type, layer and level; InitLevelUpSpendForPool fills
    /// it on demand.
    /// </summary>
    public Dictionary<int, Dictionary<ActorType, Dictionary<int, Dictionary<int, double>>>> DicLevelUpSpendPool = new Dictionary<int, Dictionary<ActorType, Dictionary<int, Dictionary<int, double>>>>();
    /// <summary>
    /// Worker ability, keyed the same way as DicLevelUpSpendPool and filled on demand by
    /// InitWorkerAbilityForPool.
    /// </summary>
    public Dictionary<int, Dictionary<ActorType, Dictionary<int, Dictionary<int, double>>>> DicWorkerAbilityPool = new Dictionary<int, Dictionary<ActorType, Dictionary<int, Dictionary<int, double>>>>();

    /// <summary>
    /// Returns -1 when nothing was set for the key, since the init step stores -1 there. For
    /// example, a first call for layer 2, level 5 of the current mine returns -1 and leaves that
    /// entry in the pool.
    /// </summary>
    public double GetLevelUpSpendForPool(ActorType actorType, int layer, int level, int mineID = -1) {
        if (mineID == -1) {
            mineID = GameTools.GetNowMine.Data.ID;
        }
        InitLevelUpSpendForPool(actorType, layer, level, mineID);
        return DicLevelUpSpendPool[mineID][actorType][layer][level];
    }

    public void SetLevelUpSpendForPool(ActorType actorType, int layer, int level, double value, int mineID = -1) {
        if (mineID == -1) {
            mineID = GameTools.GetNowMine.Data.ID;
        }
        InitLevelUpSpendForPool(actorType, layer, level, mineID);
        DicLevelUpSpendPool[mineID][actorType][layer][level] = value;
    }

    /// <summary>
    /// The -1 default here is not replaced by the current mine, so both public callers resolve
    /// mineID before they call it.
    /// </summary>
    private void InitLevelUpSpendForPool(ActorType actorType, int layer, int level, int mineID = -1) {
        if(!DicLevelUpSpendPool.ContainsKey(mineID)) {
            DicLevelUpSpendPool[mineID] = new Dictionary<ActorType, Dictionary<int, Dictionary<int, double>>>();
        }
        if (!DicLevelUpSpendPool[mineID].ContainsKey(actorType)) {
            DicLevelUpSpendPool[mineID][actorType] = new Dictionary<int, Dictionary<int, double>>();
        }
        if (!DicLevelUpSpendPool[mineID][actorType].ContainsKey(layer)) {
            DicLevelUpSpendPool[mineID][actorType][layer] = new Dictionary<int, double>();
        }
        if (!DicLevelUpSpendPool[mineID][actorType][layer].ContainsKey(level)) {
            DicLevelUpSpendPool[mineID][actorType][layer][level] = -1;
        }
    }

    /// <summary>
    /// Same fill-then-read path as GetLevelUpSpendForPool, but on the worker ability pool; an unset
    /// key also reads as -1.
    /// </summary>
    public double GetWorkerAbilityForPool(ActorType actorType, int layer, int level, int mineID = -1) {
        if (mineID == -1) {
            mineID = GameTools.GetNowMine.Data.ID;
        }
        InitWorkerAbilityForPool(actorType, layer, level, mineID);
        return DicWorkerAbilityPool[mineID][actorType][layer][level];
    }


    public void SetWorkerAbilityForPool(ActorType actorType, int layer, int level, double value, int mineID = -1) {
        if (mineID == -1) {
            mineID = GameTools.GetNowMine.Data.ID;
        }
        InitWorkerAbilityForPool(actorType, layer, level, mineID);
        DicWorkerAbilityPool[mineID][actorType][layer][level] = value;
    }

    private void InitWorkerAbilityForPool(ActorType actorType, int layer, int level, int mineID = -1) {
        if (!DicWorkerAbilityPool.ContainsKey(mineID)) {
            DicWorkerAbilityPool[mineID] = new Dictionary<ActorType, Dictionary<int, Dictionary<int, double>>>();
        }
        if (!DicWorkerAbilityPool[mineID].ContainsKey(actorType)) {
            DicWorkerAbilityPool[mineID][actorType] = new Dictionary<int, Dictionary<int, double>>();
        }
        if (!DicWorkerAbilityPool[mineID][actorType].ContainsKey(layer)) {
            DicWorkerAbilityPool[mineID][actorType][layer] = new Dictionary<int, double>();
        }
        if (!DicWorkerAbilityPool[mineID][actorType][layer].ContainsKey(level)) {
            DicWorkerAbilityPool[mineID][actorType][layer][level] = -1;
        }
    }
}
