/*
 * Holds the player's saved progress as a singleton: gold, diamonds, research coins, income boosts,
 * boxes, strengthen items, role cards, daily reward days and gift flags. Init loads everything
 * from PlayerPrefsTools once and takes the offline time off each running timer. After that, each
 * property setter writes its new value straight back to the save, and the currency setters also
 * fire an EventDispatcher event so screens can refresh. Collections are written as delimited
 * strings, some inside the methods that change them and some only when their public Save method is
 * called. Per-mainland and per-mine values live only in the save and are reached through keyed
 * helpers.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;
public class Playerinfo : Singletons<Playerinfo> {
    private bool isInit = true;
    private ScienceCoinAttribute scienceCoinAttribute;
    private double gold;
    private int diamond;
    private int resetGameCount;
    /// <summary>
    /// Boost multiplier that AllMultiple adds while DoubleIncomeTime is above zero; it is 2 until
    /// the save or ResetScienceCoin sets it.
    /// </summary>
    private float incomeMultiple = 2;
    private int addDoubleIncomeTimeValue;
    private int doubleIncomeTime;
    private int maxDoubleIncomeTime;
    private int scienceCoin;
    private int buyScienceCoinCont;
    private int consumeScienceCoin;
    public int DoubleUpTime;
    /// <summary>
    /// Research progress entries, filled by GetScienceCoinData from the save or, when nothing is
    /// saved, from the data table.
    /// </summary>
    public List<ScienceCoinData> listScienceCoinData = new List<ScienceCoinData>();
    /// <summary>
    /// Unopened box counts by box id; SaveData writes them together with the strengthen stock.
    /// </summary>
    public Dictionary<int, int> DicBoxItem = new Dictionary<int, int>();
    /// <summary>
    /// Strengthen item stock by item id.
    /// </summary>
    public Dictionary<int, int> DicStrengthenItem = new Dictionary<int, int>();
    /// <summary>
    /// Remaining active time of used strengthen items, keyed by the item's multiple rather than its
    /// id, so items with the same multiple share one timer.
    /// </summary>
    public Dictionary<int, int> DicUseStrengthenItem = new Dictionary<int, int>();
    /// <summary>
    /// Every role card, grouped by actor type and then by grade.
    /// </summary>
    public Dictionary<ActorType, Dictionary<GradeType, List<RoleCard>>> DicRoleCard = new Dictionary<ActorType, Dictionary<GradeType, List<RoleCard>>>();
    /// <summary>
    /// The card in use for each actor type, kept in step with RoleCard.IsUse by GetData and
    /// OnSelectRoleCard.
    /// </summary>
    public Dictionary<ActorType, RoleCard> DicNowSelectCard = new Dictionary<ActorType, RoleCard>();
    /// <summary>
    /// Remaining times as GetUseItem read them from the save, before the offline time is taken off.
    /// </summary>
    public Dictionary<float, int> DicUseStrengthenItemCopy = new Dictionary<float, int>();
    public List<int> ListDailyRewardDay = new List<int>();




    /// <summary>
    /// Time left on the limited gift offer; its property floors it at zero, and Init takes the
    /// offline time off it.
    /// </summary>
    private int limitedTimeGiftTime;
    private bool isBuyLimitedTimeGiftTime;
    private bool isBuyDiamondGift;
    private bool isBuyStrengthenItemGift;


    /// <summary>
    /// Must run once before the other members are used: it fills the fields from the save first,
    /// then the collections. The gold of mainlands 2 and 3 passes through SetGoldByMainID, so
    /// GameTools must already know the current mainland.
    /// </summary>
    public void Init()
    {
        gold = PlayerPrefsTools.GetDouble(PlayerPrefsTools.PlayerInfo_Gold, 10);
        // Main areas 2 and 3 start with 13 and 20; their saved gold stays.
        SetGoldByMainID(2, PlayerPrefsTools.GetDouble(PlayerPrefsTools.PlayerInfo_GoldByMain(2), 13));
        SetGoldByMainID(3, PlayerPrefsTools.GetDouble(PlayerPrefsTools.PlayerInfo_GoldByMain(3), 20));
        diamond = PlayerPrefsTools.GetInt("PlayerInfo_Diamond_", 0);
        resetGameCount = PlayerPrefsTools.GetInt(PlayerPrefsTools.PlayerInfo_ResetGameCount, 0);
        doubleIncomeTime = PlayerPrefsTools.GetInt(PlayerPrefsTools.PlayerInfo_DoubleIncomeTime, 0);
        // DoubleUpTime keeps the remaining boost time as saved, before the offline time is taken
        // off below.
        DoubleUpTime = doubleIncomeTime;
        incomeMultiple = PlayerPrefsTools.GetFloat(PlayerPrefsTools.PlayerInfo_IncomeMultiple, 2);
        addDoubleIncomeTimeValue = PlayerPrefsTools.GetInt(PlayerPrefsTools.PlayerInfo_AddDoubleIncomeTimeValue, GameConfigs.NormalAddDoubleIncomeTimeValue);
        maxDoubleIncomeTime = PlayerPrefsTools.GetInt(PlayerPrefsTools.PlayerInfo_MaxDoubleIncomeTime, GameConfigs.NormalMaxDoubleIncomeTime);
        // Through the setter, after the cap is read, so it clamps at zero and saves.
        DoubleIncomeTime = doubleIncomeTime - GameTools.GetOffLineTime();
        ScienceCoin = PlayerPrefsTools.GetInt(PlayerPrefsTools.PlayerInfo_ScienceCoin, 0);
        // GetData and GetScienceCoinData build defaults from the data modules when nothing is
        // saved, so those modules have to be loaded before Init runs.
        GetData();
        GetUseItem();
        GetDailyRewardDay();
        GetScienceCoinData();
        // The value is read, then reduced by the offline time through the setter, which floors it
        // at zero and saves it. For example, 5000 left with 6000 offline gives 0.
        LimitedTimeGiftTime = PlayerPrefsTools.GetInt("LimitedTimeGiftTime", 2592000);
        LimitedTimeGiftTime = LimitedTimeGiftTime - GameTools.GetOffLineTime();
        isBuyDiamondGift = PlayerPrefsTools.GetBool("IsBuyDiamondGift", false);
        isBuyLimitedTimeGiftTime = PlayerPrefsTools.GetBool("IsBuyLimitedTimeGiftTime", false);
        isBuyStrengthenItemGift = PlayerPrefsTools.GetBool("IsBuyStrengthenItemGift", false);
        isInit = false;
    }

    public ScienceCoinAttribute ScienceCoinAttribute
    {
        get
        {
            // Made at the first read: the mines load their managers before Init runs.
            if (scienceCoinAttribute == null)
            {
                scienceCoinAttribute = new ScienceCoinAttribute();
            }
            return scienceCoinAttribute;
        }
    }

    /// <summary>
    /// Gold of the current mainland. Setting it saves the amount under the main gold key and fires
    /// OnGoldChange with the new amount.
    /// </summary>
    public double Gold
    {
        get
        {
            return gold;
        }
        set
        {
            gold = value;
            PlayerPrefsTools.SetData(PlayerPrefsTools.PlayerInfo_Gold, gold);
            EventDispatcher.Instance.InvokeTrigger("OnGoldChange", gold);
        }
    }

    /// <summary>
    /// Reads only the per-mainland save entry, with a default of 10. SetGoldByMainID sends the
    /// current mainland's amount to Gold instead of to this entry, so for the current mainland use
    /// Gold.
    /// </summary>
    public double GetGoldByMainID(int mainID)
    {
        return PlayerPrefsTools.GetDouble(PlayerPrefsTools.PlayerInfo_GoldByMain(mainID), 10);
    }

    public void SetGoldByMainID(int mainId,double value)
    {
        // The current mainland's gold goes through Gold, so the field and the screens follow.
        if (mainId == GameTools.GetNowMainland.Data.ID)
        {
            Gold = value;
            return;
        }
        // Other mainlands are only saved. The event still carries the current mainland's gold, so
        // listeners refresh with the amount shown on screen.
        PlayerPrefsTools.SetData(PlayerPrefsTools.PlayerInfo_GoldByMain(mainId), value);
        EventDispatcher.Instance.InvokeTrigger("OnGoldChange", gold);
    }




    public int Diamond
    {
        get
        {
            return diamond;
        }
        set
        {
            // The pickup sound plays only when the count rises, never when diamonds are spent.
            if (value > diamond)
            {
                PlaySoundManager.Instance.PlayAudio("GetDiamond", -1);
            }
            diamond = value;
            PlayerPrefsTools.SetData("PlayerInfo_Diamond_", diamond);
            EventDispatcher.Instance.InvokeTrigger("OnDiamondChange", diamond);
        }
    }

    /// <summary>
    /// Global reset count. The per-mine counts below are separate save entries, and setting this
    /// does not change them.
    /// </summary>
    public int ResetGameCount
    {
        get
        {
            return resetGameCount;
        }
        set
        {
            resetGameCount = value;
            PlayerPrefsTools.SetData(PlayerPrefsTools.PlayerInfo_ResetGameCount, value);
        }
    }
    public int GetResetGameCount(int mineId)
    {
        return PlayerPrefsTools.GetInt(PlayerPrefsTools.PlayerInfo__ResetGameCountByMine(mineId), 0);
    }

    public void SetResetGameCount(int mineId, int count)
    {
        PlayerPrefsTools.SetData(PlayerPrefsTools.PlayerInfo__ResetGameCountByMine(mineId), count);
    }


    public float IncomeMultiple
    {
        get
        {
            return incomeMultiple;
        }
        set
        {
            incomeMultiple = value;
            PlayerPrefsTools.SetData(PlayerPrefsTools.PlayerInfo_IncomeMultiple, incomeMultiple);
        }
    }

    public int AddDoubleIncomeTimeValue
    {
        get
        {
            return addDoubleIncomeTimeValue;
        }
        set
        {
            addDoubleIncomeTimeValue = value;
            PlayerPrefsTools.SetData(PlayerPrefsTools.PlayerInfo_AddDoubleIncomeTimeValue, addDoubleIncomeTimeValue);
        }
    }

    /// <summary>
    /// Clamped to the range 0 to MaxDoubleIncomeTime before saving, so anything added past the cap
    /// is lost. With a cap of 7200, setting 9000 stores 7200, and setting -50 stores 0.
    /// </summary>
    public int DoubleIncomeTime
    {
        get
        {
            return doubleIncomeTime;
        }
        set
        {
            doubleIncomeTime = value;

            if (doubleIncomeTime < 0)
            {
                doubleIncomeTime = 0;
            }
            else if (doubleIncomeTime > MaxDoubleIncomeTime)
            {
                doubleIncomeTime = MaxDoubleIncomeTime;
            }
            PlayerPrefsTools.SetData(PlayerPrefsTools.PlayerInfo_DoubleIncomeTime, doubleIncomeTime);
        }
    }

    /// <summary>
    /// Changing the cap does not re-clamp the current DoubleIncomeTime; the clamp applies at that
    /// property's next set.
    /// </summary>
    public int MaxDoubleIncomeTime
    {
        get
        {
            return maxDoubleIncomeTime;
        }
        set
        {
            maxDoubleIncomeTime = value;
            PlayerPrefsTools.SetData(PlayerPrefsTools.PlayerInfo_MaxDoubleIncomeTime, maxDoubleIncomeTime);
        }
    }
	

    /// <summary>
    /// Boost time saved per mine id, default 0. AddDoubleIncomeTime uses it for the mines that are
    /// not current.
    /// </summary>
    public int GetDoubleIncomeTime(int mineID)
    {
        return PlayerPrefsTools.GetInt(PlayerPrefsTools.GetPlayerInfo_DoubleIncomeTime(mineID), 0);
    }

    /// <summary>
    /// Adds time to the saved value instead of replacing it, and applies no cap. For example, 300
    /// saved plus 600 stores 900.
    /// </summary>
    public void SetDoubleIncomeTime(int mineID,int time)
    {
        time+= GetDoubleIncomeTime(mineID);
        PlayerPrefsTools.SetData(PlayerPrefsTools.GetPlayerInfo_DoubleIncomeTime(mineID), time);
    }

    /// <summary>
    /// When GameTools.IsAllUnlockByMainland is true for mainlandID, every other mine of the current
    /// mainland gets AddDoubleIncomeTimeValue added to its saved time, with no cap. The current
    /// mine gains the same amount in every case, through DoubleIncomeTime, which caps it at
    /// MaxDoubleIncomeTime.
    /// </summary>
    public void AddDoubleIncomeTime(int mainlandID)
    {
        if(GameTools.IsAllUnlockByMainland(mainlandID))
        {
            MainlandDataItem mainland = GameTools.GetNowMainland;
            for (int i = 0; i < mainland.ListMine.Count; i++)
            {
                if(mainland.ListMine[i].Data.ID != GameTools.GetNowMine.Data.ID)
                {
                    SetDoubleIncomeTime(mainland.ListMine[i].Data.ID, AddDoubleIncomeTimeValue);
                }
            }
    
        }
        DoubleIncomeTime += AddDoubleIncomeTimeValue;
    }

    /// <summary>
    /// Setting it saves the value and fires OnScienceCoinChange with the current mainland's id.
    /// </summary>
    public int ScienceCoin
    {
        get
        {
            return scienceCoin;
        }
        set
        {
            scienceCoin = value;
            PlayerPrefsTools.SetData(PlayerPrefsTools.PlayerInfo_ScienceCoin, scienceCoin);
            EventDispatcher.Instance.InvokeTrigger("OnScienceCoinChange", GameTools.GetNowMainland.Data.ID);
        }
    }


    /// <summary>
    /// Research coin balance of one mainland, default 0, kept apart from ScienceCoin.
    /// </summary>
    public int GetScienceCoin(int mainlandID)
    {
        return PlayerPrefsTools.GetInt(PlayerPrefsTools.GetPlayerInfo_ScienceCoin(mainlandID), 0);
    }


    /// <summary>
    /// Adds addValue to that mainland's saved balance, floors the total at zero and fires
    /// OnScienceCoinChange for the mainland; a negative value spends coins. For example, 5 coins
    /// with addValue -8 saves 0.
    /// </summary>
    public void AddScienceCoin(int mainlandID,int addValue)
    {
        int scienceCoin = PlayerPrefsTools.GetInt(PlayerPrefsTools.GetPlayerInfo_ScienceCoin(mainlandID),0);

        scienceCoin += addValue;
        if(scienceCoin<0)
        {
            scienceCoin = 0;
        }
        PlayerPrefsTools.SetData(PlayerPrefsTools.GetPlayerInfo_ScienceCoin(mainlandID), scienceCoin);
        EventDispatcher.Instance.InvokeTrigger("OnScienceCoinChange", mainlandID);
    }

    public int BuyScienceCoinCont
    {
        get
        {
            return buyScienceCoinCont;
        }
        set
        {
            buyScienceCoinCont = value;
            PlayerPrefsTools.SetData(PlayerPrefsTools.PlayerInfo_BuyScienceCoinCont, buyScienceCoinCont);
        }
    }

    public int GetBuyScienceCoinCont(int mainlandID)
    {
        return PlayerPrefsTools.GetInt(PlayerPrefsTools.GetPlayerInfo_BuyScienceCoinCont(mainlandID), 0);
    }


    /// <summary>
    /// Adds addCount to the saved count instead of replacing it, and floors the total at zero.
    /// </summary>
    public void SetBuyScienceCoinCont(int mainlandID, int addCount)
    {
        int count = PlayerPrefsTools.GetInt(PlayerPrefsTools.GetPlayerInfo_BuyScienceCoinCont(mainlandID), 0);

        count += addCount;
        if (count < 0)
        {
            count = 0;
        }
        PlayerPrefsTools.SetData(PlayerPrefsTools.GetPlayerInfo_BuyScienceCoinCont(mainlandID), count);
    }

    public int ConsumeScienceCoin
    {
        get
        {
            return consumeScienceCoin;
        }
        set
        {
            consumeScienceCoin = value;
            PlayerPrefsTools.SetData(PlayerPrefsTools.PlayerInfo_ConsumeScienceCoin, consumeScienceCoin);
        }
    }

    public int GetConsumeScienceCoin(int mainlandID)
    {
        return PlayerPrefsTools.GetInt(PlayerPrefsTools.GetPlayerInfo_ConsumeScienceCoin(mainlandID), 0);
    }


    /// <summary>
    /// Running total of research coins spent on a mainland, which ResetScienceCoin refunds. A
    /// negative addValue lowers it, floored at zero.
    /// </summary>
    public void AddConsumeScienceCoin(int mainlandID, int addValue)
    {
        int scienceCoin = PlayerPrefsTools.GetInt(PlayerPrefsTools.GetPlayerInfo_ConsumeScienceCoin(mainlandID), 0);

        scienceCoin += addValue;
        if (scienceCoin < 0)
        {
            scienceCoin = 0;
        }
        PlayerPrefsTools.SetData(PlayerPrefsTools.GetPlayerInfo_ConsumeScienceCoin(mainlandID), scienceCoin);
    }

    /// <summary>
    /// Refunds spent research coins: clears saved research progress and its effects, rebuilds it
    /// from the data tables, then moves each mainland's consumed total back into its balance. Only
    /// mainlands 1 to 3 are handled.
    /// </summary>
    public void ResetScienceCoin()
    {
        // Clearing the saved list first makes GetScienceCoinData rebuild every entry from the data
        // table instead of reloading the old progress.
        PlayerPrefsTools.SetData("ListScienceCoinData", string.Empty);
        GetScienceCoinData();
        // Each spent total is read before it is moved. With 30 spent and 5 left on mainland 2, the
        // balance becomes 35 and the spent total becomes 0.
        int coin1 = GetConsumeScienceCoin(1);
        int coin2 = GetConsumeScienceCoin(2);
        int coin3 = GetConsumeScienceCoin(3);
        AddScienceCoin(1, coin1);
        AddScienceCoin(2, coin2);
        AddScienceCoin(3, coin3);
        AddConsumeScienceCoin(1, -coin1);
        AddConsumeScienceCoin(2, -coin2);
        AddConsumeScienceCoin(3, -coin3);
        // The effects go back to their start, in memory and in the save.
        PlayerPrefsTools.SetData("ScienceCoinAttribute", string.Empty);
        scienceCoinAttribute = new ScienceCoinAttribute();
        IncomeMultiple = 2;
        AddDoubleIncomeTimeValue = GameConfigs.NormalAddDoubleIncomeTimeValue;
        MaxDoubleIncomeTime = GameConfigs.NormalMaxDoubleIncomeTime;
    }

    /// <summary>
    /// Linear search that returns null when no entry has the id.
    /// </summary>
    public ScienceCoinData GetScienceCoinDataByID(int id)
    {
        for (int i = 0; i < listScienceCoinData.Count; i++)
        {
            if(listScienceCoinData[i].Id == id)
            {
                return listScienceCoinData[i];
            }
        }
        return null;
    }

	/// <summary>
	/// Adds count to the box's stock, creating the entry if needed, then fires OnBoxCountChange and
	/// saves.
	/// </summary>
	public void AddBoxItem(int boxItemID, int count = 1) {
        if (!DicBoxItem.ContainsKey(boxItemID)) {
            DicBoxItem[boxItemID] = count;
        } else {
            DicBoxItem[boxItemID] += count;
        }

        // DicBoxItem is replaced by a new dictionary built from the entries sorted by descending
        // id, so a reference taken before this call no longer sees later changes.
        DicBoxItem = DicBoxItem.OrderByDescending(o => o.Key).ToDictionary(p => p.Key, p => p.Value);

        EventDispatcher.Instance.InvokeTrigger("OnBoxCountChange", null);
        SaveData();
    }

    /// <summary>
    /// Total unopened boxes over all ids; for example, {3:2, 5:1} gives 3.
    /// </summary>
    public int GetBoxItemCount {
        get {
            int count = 0;
            foreach (var e in DicBoxItem) {
                count += e.Value;
            }
            return count;
        }
    }

    /// <summary>
    /// The id must already be in DicBoxItem, or the indexer throws KeyNotFoundException. A count
    /// already at zero is left alone, and no event fires.
    /// </summary>
    public void OpenBoxItem(int boxItemID) {
        if (DicBoxItem[boxItemID] <= 0)
            return;
        DicBoxItem[boxItemID]--;

        EventDispatcher.Instance.InvokeTrigger("OnBoxCountChange", null);
        SaveData();
    }

    /// <summary>
    /// Same add-or-create as AddBoxItem, but without re-sorting or firing an event.
    /// </summary>
    public void AddStrengthenItem(int id, int count = 1) {
        if (!DicStrengthenItem.ContainsKey(id)) {
            DicStrengthenItem[id] = count;
        } else {
            DicStrengthenItem[id] += count;
        }
        SaveData();
    }

    /// <summary>
    /// Uses one item: its data-table Time is added to the timer under its Multiple. A second item
    /// with the same multiple therefore extends the time rather than raising the multiple. The id
    /// must be in DicStrengthenItem. Only the stock is saved here; SaveUseItem writes the timers.
    /// </summary>
    public void UseStrengthenItem(int id) {
        if (DicStrengthenItem[id] <= 0)
            return;

        StrengthenItemDataItem item = Singletons<DataModuleManger>.Instance.GetDataModule<StrengthenItemDataModule>().GetDataByID(id);
        if (!DicUseStrengthenItem.ContainsKey(item.Data.Multiple)) {
            DicUseStrengthenItem[item.Data.Multiple] = item.Data.Time;
        } else {
            DicUseStrengthenItem[item.Data.Multiple] += item.Data.Time;
        }

        DicStrengthenItem[id]--;
        SaveData();
    }

    /// <summary>
    /// Adds rather than multiplies: it sums every multiple whose timer is above zero, plus
    /// IncomeMultiple while DoubleIncomeTime is running. For example, an active item with multiple
    /// 3 and a boost of 2 give 5. With nothing running it returns 1, not 0.
    /// </summary>
    public float AllMultiple {
        get {
            float multiple = 0;
            foreach (var e in DicUseStrengthenItem) {
                if (e.Value > 0) {
                    multiple += e.Key;
                }
            }
            if (DoubleIncomeTime > 0) {
                multiple += IncomeMultiple;
            }
            if (multiple == 0) {
                return 1;
            }
            return multiple;
        }
    }

    /// <summary>
    /// Adds count to NowNum of the first card with that id in its actor and grade list. The actor
    /// and grade must already be in DicRoleCard. Nothing is saved until SaveRoleCard runs.
    /// </summary>
    public void AddRoleCard(int cardID, int count = 1) {
        RoleCardDataItem card = Singletons<DataModuleManger>.Instance.GetDataModule<RoleCardDataModule>().GetDataByID(cardID);
        for (int i = 0; i < DicRoleCard[card.ActorType][card.GradeType].Count; i++) {
            if (DicRoleCard[card.ActorType][card.GradeType][i].DataTemp.Data.ID == cardID) {
                DicRoleCard[card.ActorType][card.GradeType][i].NowNum += count;
                break;
            }
        }
    }

    /// <summary>
    /// Searches every actor and grade, and returns null when no card has the id.
    /// </summary>
    public RoleCard GetRoleCard(int cardId) {
        foreach (var e in DicRoleCard) {
            foreach (var e2 in e.Value) {
                for (int i = 0; i < e2.Value.Count; i++) {
                    if (e2.Value[i].DataTemp.Data.ID == cardId) {
                        return e2.Value[i];
                    }
                }
            }
        }
        return null;
    }
	
    /// <summary>
    /// When three or more actors have a selection, picking the card already in use returns early,
    /// so no event fires. Otherwise every card of the actor, across all grades, is marked unused
    /// except the one with roleID, which becomes the selection and is sent with OnSelectRoleCard.
    /// Nothing is saved here.
    /// </summary>
    public void OnSelectRoleCard(ActorType actor, GradeType grade, int roleID) {
        if (DicNowSelectCard.Count >= 3) {
            if (DicNowSelectCard[actor] != null && DicNowSelectCard[actor].DataTemp.Data.ID == roleID) {
                return;
            }
        }
        foreach (var e in DicRoleCard[actor]) {
            for (int i = 0; i < e.Value.Count; i++) {
                if (e.Value[i].DataTemp.Data.ID == roleID) {
                    e.Value[i].IsUse = true;
                    DicNowSelectCard[actor] = e.Value[i];
                    EventDispatcher.Instance.InvokeTrigger("OnSelectRoleCard", e.Value[i]);
                } else {
                    e.Value[i].IsUse = false;
                }
            }
        }
    }

    /// <summary>
    /// Writes box and strengthen stock as key,value; pairs, so {3:2, 5:1} becomes "3,2;5,1;".
    /// GetData reads the same format back.
    /// </summary>
    private void SaveData() {
        string boxStr = string.Empty;
        foreach (var e in DicBoxItem) {
            boxStr += e.Key + "," + e.Value + ";";
        }
        PlayerPrefsTools.SetData("PlayerInfo_BoxItem_", boxStr);

        string strengthStr = string.Empty;
        foreach (var e in DicStrengthenItem) {
            strengthStr += e.Key + "," + e.Value + ";";
        }
        PlayerPrefsTools.SetData("PlayerInfo_StrengthenItem_", strengthStr);
    }

    /// <summary>
    /// Joins each card's GetSaveStr with nothing in between; GetData later splits the saved text on
    /// '|'.
    /// </summary>
    public void SaveRoleCard() {
        string dicRoleCardStr = string.Empty;
        foreach (var e in DicRoleCard) {
            foreach (var e2 in e.Value) {
                for (int i = 0; i < e2.Value.Count; i++) {
                    dicRoleCardStr += e2.Value[i].GetSaveStr();
                }
            }
        }
        PlayerPrefsTools.SetData("PlayerInfo_ListRoleCard_", dicRoleCardStr);
    }

    /// <summary>
    /// Empty pieces, such as the one after the trailing ';', are skipped. Every other piece must
    /// parse as two ints, or int.Parse throws.
    /// </summary>
    private void GetData() {
        string boxItemStr = PlayerPrefsTools.GetString("PlayerInfo_BoxItem_", string.Empty);
        string[] boxArr = boxItemStr.Split(';');
        for (int i = 0; i < boxArr.Length; i++) {
            if (!string.IsNullOrEmpty(boxArr[i])) {
                string[] boxStrArr = boxArr[i].Split(',');
                int key = int.Parse(boxStrArr[0]);
                int value = int.Parse(boxStrArr[1]);
                DicBoxItem[key] = value;
            }
        }

        string strengthenItemStr = PlayerPrefsTools.GetString("PlayerInfo_StrengthenItem_", string.Empty);
        string[] strengthArr = strengthenItemStr.Split(';');
        for (int i = 0; i < strengthArr.Length; i++) {
            if (!string.IsNullOrEmpty(strengthArr[i])) {
                string[] stengthStrArr = strengthArr[i].Split(',');
                int key = int.Parse(stengthStrArr[0]);
                int value = int.Parse(stengthStrArr[1]);
                DicStrengthenItem[key] = value;
            }
        }

        // With no saved cards, one RoleCard is made for each data-table entry; otherwise the cards
        // come from the saved text. Either way, a card with IsUse set becomes its actor's
        // selection, and the last such card wins.
        string roleDataStr = PlayerPrefsTools.GetString("PlayerInfo_ListRoleCard_", string.Empty);
        DicRoleCard.Clear();
        if (roleDataStr == string.Empty) {
            List<RoleCardDataItem> listTempData = Singletons<DataModuleManger>.Instance.GetDataModule<RoleCardDataModule>().listData;
            for (int i = 0; i < listTempData.Count; i++) {
                if (!DicRoleCard.ContainsKey(listTempData[i].ActorType)) {
                    DicRoleCard[listTempData[i].ActorType] = new Dictionary<GradeType, List<RoleCard>>();
                }
                if (!DicRoleCard[listTempData[i].ActorType].ContainsKey(listTempData[i].GradeType)) {
                    DicRoleCard[listTempData[i].ActorType][listTempData[i].GradeType] = new List<RoleCard>();
                }
                if (DicRoleCard[listTempData[i].ActorType][listTempData[i].GradeType] == null) {
                    DicRoleCard[listTempData[i].ActorType][listTempData[i].GradeType] = new List<RoleCard>();
                }

                RoleCard roleCard = new RoleCard(listTempData[i]);
                DicRoleCard[listTempData[i].ActorType][listTempData[i].GradeType].Add(roleCard);
                if (roleCard.IsUse) {
                    DicNowSelectCard[listTempData[i].ActorType] = roleCard;
                }
            }
        } else {
            List<RoleCard> listKeepRoleCard = new List<RoleCard>();
            string[] roleDataTempArr = roleDataStr.Split('|');
            for (int i = 0; i < roleDataTempArr.Length; i++) {
                if (!string.IsNullOrEmpty(roleDataTempArr[i])) {
                    listKeepRoleCard.Add(new RoleCard(roleDataTempArr[i]));
                }
            }
            for (int i = 0; i < listKeepRoleCard.Count; i++) {
                if (!DicRoleCard.ContainsKey(listKeepRoleCard[i].DataTemp.ActorType)) {
                    DicRoleCard[listKeepRoleCard[i].DataTemp.ActorType] = new Dictionary<GradeType, List<RoleCard>>();
                }
                if (!DicRoleCard[listKeepRoleCard[i].DataTemp.ActorType].ContainsKey(listKeepRoleCard[i].DataTemp.GradeType)) {
                    DicRoleCard[listKeepRoleCard[i].DataTemp.ActorType][listKeepRoleCard[i].DataTemp.GradeType] = new List<RoleCard>();
                }
                if (DicRoleCard[listKeepRoleCard[i].DataTemp.ActorType][listKeepRoleCard[i].DataTemp.GradeType] == null) {
                    DicRoleCard[listKeepRoleCard[i].DataTemp.ActorType][listKeepRoleCard[i].DataTemp.GradeType] = new List<RoleCard>();
                }
                DicRoleCard[listKeepRoleCard[i].DataTemp.ActorType][listKeepRoleCard[i].DataTemp.GradeType].Add(
                    listKeepRoleCard[i]);
                if (listKeepRoleCard[i].IsUse) {
                    DicNowSelectCard[listKeepRoleCard[i].DataTemp.ActorType] = listKeepRoleCard[i];
                }
            }
        }
    }

    /// <summary>
    /// Saves the strengthen timers in the key,value; format that GetUseItem reads back.
    /// </summary>
    public void SaveUseItem() {
        string useStrengthenItemStr = string.Empty;
        foreach (var e in DicUseStrengthenItem) {
            useStrengthenItemStr += e.Key + "," + e.Value + ";";
        }
        PlayerPrefsTools.SetData("PlayerInfo_UseStrengthenItem_", useStrengthenItemStr);
    }

    /// <summary>
    /// Reloads the timers and takes the offline time off each one, floored at zero. A saved 900
    /// with 1000 offline becomes 0, so that multiple stops counting in AllMultiple.
    /// </summary>
    public void GetUseItem() {
        DicUseStrengthenItem.Clear();
        string useStrengthenItemStr = PlayerPrefsTools.GetString("PlayerInfo_UseStrengthenItem_", string.Empty);
        string[] useStrengthenArr = useStrengthenItemStr.Split(';');
        int offLineTime = GameTools.GetOffLineTime();
        for (int i = 0; i < useStrengthenArr.Length; i++) {
            if (!string.IsNullOrEmpty(useStrengthenArr[i])) {
                string[] useStrengthenStrArr = useStrengthenArr[i].Split(',');
                int key = int.Parse(useStrengthenStrArr[0]);
                int value = int.Parse(useStrengthenStrArr[1]);
                DicUseStrengthenItemCopy[key] = value;
                value = value - offLineTime;
                if (value < 0) {
                    value = 0;
                }
                DicUseStrengthenItem[key] = value;
            }
        }
    }

    /// <summary>
    /// Floored at zero and saved on every set.
    /// </summary>
    public int LimitedTimeGiftTime {
        get {
            return limitedTimeGiftTime;
        }
        set {
            limitedTimeGiftTime = value;
            if (limitedTimeGiftTime < 0) {
                limitedTimeGiftTime = 0;
            }
            PlayerPrefsTools.SetData("LimitedTimeGiftTime", limitedTimeGiftTime);
        }
    }

    /// <summary>
    /// Purchase flag, saved as soon as it is set, like the two flags below.
    /// </summary>
    public bool IsBuyLimitedTimeGiftTime {
        get {
            return isBuyLimitedTimeGiftTime;
        }
        set {
            isBuyLimitedTimeGiftTime = value;
            PlayerPrefsTools.SetData("IsBuyLimitedTimeGiftTime", isBuyLimitedTimeGiftTime);
        }
    }

    public bool IsBuyDiamondGift {
        get {
            return isBuyDiamondGift;
        }
        set {
            isBuyDiamondGift = value;
            PlayerPrefsTools.SetData("IsBuyDiamondGift", isBuyDiamondGift);
        }
    }

    public bool IsBuyStrengthenItemGift {
        get {
            return isBuyStrengthenItemGift;
        }
        set {
            isBuyStrengthenItemGift = value;
            PlayerPrefsTools.SetData("IsBuyStrengthenItemGift", isBuyStrengthenItemGift);
        }
    }

    /// <summary>
    /// Parses the ';'-separated day numbers and skips empty pieces.
    /// </summary>
    public void GetDailyRewardDay() {
        ListDailyRewardDay.Clear();
        string dailyRewardDayStr = PlayerPrefsTools.GetString("ListDailyRewardDay_", string.Empty);
        string[] dayArr = dailyRewardDayStr.Split(';');
        for (int i = 0; i < dayArr.Length; i++) {
            if (!string.IsNullOrEmpty(dayArr[i])) {
                int day = int.Parse(dayArr[i]);
                ListDailyRewardDay.Add(day);
            }
        }
    }

    /// <summary>
    /// Writes each day followed by ';', so days 1 and 2 become "1;2;".
    /// </summary>
    public void SaveDailyRewardDay() {
        string dailyRewardDayStr = string.Empty;
        for (int i = 0; i < ListDailyRewardDay.Count; i++) {
            dailyRewardDayStr += ListDailyRewardDay[i] + ";";
        }
        PlayerPrefsTools.SetData("ListDailyRewardDay_", dailyRewardDayStr);
    }

    /// <summary>
    /// Without saved progress, one ScienceCoinData is made for each top-level key of the data
    /// module's dicData. Otherwise each non-empty ';' piece of the saved text is parsed into an
    /// entry.
    /// </summary>
    private void GetScienceCoinData()
    {
        listScienceCoinData.Clear();
        string  scienceCoinDataStr = PlayerPrefsTools.GetString("ListScienceCoinData", string.Empty);
        if (string.IsNullOrEmpty(scienceCoinDataStr))
        {
            Dictionary<int, Dictionary<int, ScienceCoinDataItem>> dicTempData = Singletons<DataModuleManger>.Instance.GetDataModule<ScienceCoinDataModule>().dicData;
            foreach (int id in dicTempData.Keys)
            {
                ScienceCoinData scienceCoinData = new ScienceCoinData(id);
                listScienceCoinData.Add(scienceCoinData);
            }
        }
        else
        {
            string[] scienceCoinDataArr = scienceCoinDataStr.Split(';');
         
            for (int i = 0; i < scienceCoinDataArr.Length; i++)
            {
                if (!string.IsNullOrEmpty(scienceCoinDataArr[i]))
                {
                    ScienceCoinData scienceCoinData = new ScienceCoinData(scienceCoinDataArr[i]);
                    listScienceCoinData.Add(scienceCoinData);
                }
              
            }
        }
    }

    /// <summary>
    /// Joins each entry's GetSaveStr with nothing in between; GetScienceCoinData later splits the
    /// saved text on ';'.
    /// </summary>
    public void SaveScienceCoinData()
    {
        string scienceCoinDataStr = string.Empty;
        for (int i = 0; i < listScienceCoinData.Count; i++)
        {
            scienceCoinDataStr += listScienceCoinData[i].GetSaveStr();
        }
        PlayerPrefsTools.SetData("ListScienceCoinData", scienceCoinDataStr);
        // The research levels load without applying their effects again, so the effects are kept too.
        scienceCoinAttribute.SaveData();
    }
}
