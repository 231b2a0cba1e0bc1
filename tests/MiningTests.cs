using System;
using System.Globalization;
using System.Linq;
using LocalModels.Bean;
using Xunit;

/// <summary>
/// The mining loop: shafts, elevator and warehouse earn gold, and the save keeps it.
/// </summary>
public class MiningTests
{
    public const string Main = "MainView(Clone)/";
    public const string Content = Main + "Scroll View/Viewport/Content/";
    public const string Unlock = Content + "GroupMine/GroupObs/GroupButton/btnGoldUnlock";
    public const string Shaft = Content + "GroupMine/MineItem(Clone)/";
    public const string Gold = Main + "GroupTop/GroupGold/picBg/lblValue";

    /// <summary>
    /// A new game's first shaft, elevator and warehouse, each sent once in turn.
    /// </summary>
    public static readonly string[] FirstTrip =
    {
        "tap " + Unlock, "wait 1",
        "tap " + Shaft + "GroupPoint/btnWork", "wait 8",
        "tap " + Content + "GroupTop/GroupElevator/ElevatorItem/btnWork", "wait 10",
        "tap " + Content + "GroupTop/GroupWarehouse/btnWork", "wait 10",
    };

    /// <summary>
    /// Unlocks the first shaft and levels it from 1 to 11 at once, which shows the second shaft
    /// and the manager buttons.
    /// </summary>
    public static readonly string[] ToLevelEleven =
    {
        "tap " + Unlock, "wait 1", "tap " + Shaft + "btnLevelUp",
        "tap LevelUpView(Clone)/GroupBackGround/GroupBottom/GorupLevel/lblLevel_10",
        "tap LevelUpView(Clone)/GroupBackGround/GroupBottom/GroupLevelUp/btnLevel",
        "tap LevelUpView(Clone)/picMask", "wait 1",
    };

    /// <summary>
    /// A new game whose save holds that much gold.
    /// </summary>
    public static GameRun WithGold(double gold)
    {
        GameRun game = new GameRun();
        game.Save("s\tPlayerInfo_Gold_1_\t" + gold);
        return game;
    }

    [Fact]
    public void OneTripOfTheFirstShaftSellsItsLoad()
    {
        using (GameRun game = new GameRun())
        {
            var screen = game.Play(FirstTrip.Append("show").ToArray())[0];
            // The shaft costs 10 of the 10 starting gold. One worker (MineWorker level 1) digs
            // 20 × layer 1's WorkerAbility 1 × reset multiple 1 = 20, which the elevator and the
            // warehouse carry and sell at multiple 1.
            Assert.Equal("20", screen[Gold]);
        }
    }

    [Fact]
    public void GoldLevelsAndShaftsComeBackAfterARestart()
    {
        using (GameRun game = new GameRun())
        {
            game.Play(FirstTrip);
            var screen = game.Play("show")[0];
            // The few seconds between the two starts pay 2 gold a second, the rate of one shaft.
            int gold = int.Parse(screen[Gold]);
            Assert.InRange(gold, 22, 30);
            Assert.Equal("1", screen[Shaft + "GroupElevator/GroupLayer/picBg/lblLayer"]);
            Assert.Equal("1", screen[Shaft + "btnLevelUp/lbllevel"]);
            Assert.True(screen.ContainsKey(Content + "GroupTop/GroupElevator/ElevatorItem/btnWork"));
        }
    }
}

[Collection("in-process")]
public class MiningRulesTests
{
    internal static MiningArea Area
    {
        get { return GameTools.GetNowActor<MiningArea>(ActorType.MiningArea); }
    }

    [Fact]
    public void SaveStringsReadBack()
    {
        Miner miner = Area.GetMinerByLayer(2);
        miner.CumulativeMine = 1234.5;
        Area.ListMiner[0].MineLockType = MineLockType.Unlock;
        Assert.Equal(miner.GetSaveStr(), new Miner(miner.GetSaveStr(), Area).GetSaveStr());
        string area = Area.GetSaveStr();
        Assert.Equal(area, new MiningArea(1, 1, area).GetSaveStr());

        ElevatorWorker elevator = GameTools.GetNowActor<ElevatorWorker>(ActorType.ElevatorWorker);
        elevator.AddAdministrators(100);
        elevator.NowLoadVlaue = 42;
        elevator.CumulativeLoadValue = 7;
        string lift = elevator.GetSaveStr();
        ElevatorWorker back = new ElevatorWorker(1, 1, lift);
        Assert.Equal(lift, back.GetSaveStr());
        Assert.Equal(elevator.ListAdmin[0].AdminId, back.NowWorkAdmin.AdminId);

        WarehouseWorker warehouse = GameTools.GetNowActor<WarehouseWorker>(ActorType.WarehouseWorker);
        warehouse.AddAdministrators(100);
        string store = warehouse.GetSaveStr();
        Assert.Equal(store, new WarehouseWorker(1, 1, store).GetSaveStr());
    }

    [Fact]
    public void SavesAndTablesKeepTheirDecimalsWhereTheDeviceWritesAComma()
    {
        CultureInfo culture = CultureInfo.CurrentCulture;
        PlayerPrefsTools.SetData("DecimalTest", 12.5);
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        try
        {
            // Saved before the device's culture changed.
            Assert.Equal(12.5, PlayerPrefsTools.GetDouble("DecimalTest"));
            Miner miner = Area.GetMinerByLayer(2);
            miner.CumulativeMine = 1234.5;
            Assert.Equal(1234.5, new Miner(miner.GetSaveStr(), Area).CumulativeMine);
            ElevatorWorker elevator = GameTools.GetNowActor<ElevatorWorker>(ActorType.ElevatorWorker);
            elevator.AddAdministrators(100).SellPrice = 12.5;
            elevator.NowLoadVlaue = 42.5;
            ElevatorWorker back = new ElevatorWorker(1, 1, elevator.GetSaveStr());
            Assert.Equal(42.5, back.NowLoadVlaue);
            Assert.Equal(12.5, back.ListAdmin.Last().SellPrice);
            ScienceCoinAttribute attribute = new ScienceCoinAttribute();
            attribute.DicMineIncome[2] = 0.2f;
            attribute.SaveData();
            Assert.Equal(0.2f, new ScienceCoinAttribute().DicMineIncome[2]);
            // The tables write decimals with a point: the common box's second draw has odds 0.5.
            BoxItemDataModule boxes = Singletons<DataModuleManger>.Instance.GetDataModule<BoxItemDataModule>();
            Assert.Equal(0.5f, new BoxItemDataItem(boxes.GetDataByID(2001).Data).listData[1].probability);
            Assert.Equal(1.5, new ShopItemData(new Shop_Item { GoldPrice = "1.5" }).GoldPrice);
        }
        finally
        {
            CultureInfo.CurrentCulture = culture;
        }
    }

    [Fact]
    public void AnotherMinesElevatorTravelsItsOwnShafts()
    {
        MineDataItem other = GameTools.GetMineByID(2);
        int layers = other.NowLayerCount;
        other.NowLayerCount = GameTools.GetNowMine.NowLayerCount + 4;
        try
        {
            // Its level 1 elevator (speed 1) takes 8 + 0.5 + 0.5 × that mine's shafts a cycle.
            double cycle = 8 + 0.5 + 0.5 * other.NowLayerCount;
            Assert.Equal(Math.Round(NumericalFormula.GetWorkerAbility(ActorType.ElevatorWorker, 1, 1, 2) / cycle),
                NumericalFormula.GetAllWorkerAbility(ActorType.ElevatorWorker, 1, 1, 2));
        }
        finally
        {
            other.NowLayerCount = layers;
        }
    }

    [Fact]
    public void AShaftEarnsItsWorkersLoadPerTrip()
    {
        // Level 1: ability 20 (20 × WorkerAbility 1), one worker, speed 2: 20 / (4 + 4 / 2) = 3.33.
        Assert.Equal(3, NumericalFormula.GetAllWorkerAbility(ActorType.MiningArea, 1, 1));
        // Level 6: 20 × 1.2^5 = 49.77 rounds to 50, two workers, speed 2.5: 100 / 5.6 = 17.86.
        Area.GetMinerByLayer(1).Level = 6;
        Assert.Equal(18, NumericalFormula.GetAllWorkerAbility(ActorType.MiningArea, 1, 6));
    }
}
