/*
 * Checks shaft, warehouse and elevator level-ups, opening further shafts and clearing obstacles,
 * and the mine overview through scripted game runs, mostly starting from MiningTests.WithGold and
 * its route to level 11. Expected prices follow the cost rule in the comments: a base per mine and
 * layer grown 1.2 times per level, summed over the levels bought. The in-process class calls
 * NumericalFormula directly for the same tables and for how many levels a gold balance affords.
 */
using System.Linq;
using Xunit;

/// <summary>
/// Upgrades, new shafts and the mine overview.
/// </summary>
public class UpgradeTests
{
    private const string Shaft = MiningTests.Shaft;
    /// <summary>
    /// The level-up panel's bottom group; the x1, x10 and x50 choices sit under its GorupLevel
    /// child, named as the hierarchy has it.
    /// </summary>
    private const string Level = "LevelUpView(Clone)/GroupBackGround/GroupBottom/";
    /// <summary>
    /// The controls for opening the next shaft and clearing its obstacle.
    /// </summary>
    private const string Obs = MiningTests.Content + "GroupMine/GroupObs/";
    private const string Diamonds = MiningTests.Main + "GroupTop/GroupDiamond/picBg/lblValue";

    [Fact]
    public void AShaftLevelsUpOnceTenTimesAndWhileHeld()
    {
        using (GameRun game = MiningTests.WithGold(1000))
        {
            // Five shows: the panel, after one level, with x10 chosen, after those ten, and after
            // x1 was held for 1.25 s.
            var screens = game.Play("tap " + MiningTests.Unlock, "wait 1", "tap " + Shaft + "btnLevelUp", "show",
                "tap " + Level + "GroupLevelUp/btnLevel", "show",
                "tap " + Level + "GorupLevel/lblLevel_10", "show",
                "tap " + Level + "GroupLevelUp/btnLevel", "show",
                "tap " + Level + "GorupLevel/lblLevel_1", "press " + Level + "GroupLevelUp/btnLevel 1.25", "show");
            // A level costs the mine's 10 × the layer's 1 × 1.2 for each level above the first.
            Assert.Equal("10", screens[0][Level + "GroupLevelUp/LevelGold/lblGoldValue"]);
            Assert.Equal("2", screens[1][Shaft + "btnLevelUp/lbllevel"]);
            // 1000 - 10 for the shaft - 10 for level 2 = 980.
            Assert.Equal("980", screens[1][MiningTests.Gold]);
            // Levels 2 to 11: 12 + 14.4 + ... + 61.9 = 311.5.
            Assert.Equal("312", screens[2][Level + "GroupLevelUp/LevelGold/lblGoldValue"]);
            // Ten levels from 2 bring the shaft to 12.
            Assert.Equal("12", screens[3][Shaft + "btnLevelUp/lbllevel"]);
            // The x10 preview of the total collection is what level 12 then gives.
            string total = "LevelUpView(Clone)/GroupBackGround/GroupInfo/LevelUpItemValue(Clone)/GroupValue/";
            // The x10 preview of the added value equals the value after the ten levels.
            Assert.Equal(screens[3][total + "lblValue"], screens[2][total + "lblAddValue"]);
            // 980 - 311.5 = 668.5, shown as 668.
            Assert.Equal("668", screens[3][MiningTests.Gold]);
            // Level 10's row gives 5 diamonds, and they fly to the top bar.
            Assert.Equal("5", screens[3][Diamonds]);
            Assert.Equal("Super Cash", screens[3]["MoneyAnimationView(Clone)/picIcon/lblName"]);
            // Held down, the button levels up until gold runs out: levels 12 to 16 cost 552.9.
            Assert.Equal("17", screens[4][Shaft + "btnLevelUp/lbllevel"]);
            // 668.5 - 552.9 = 115.6, shown as 116.
            Assert.Equal("116", screens[4][MiningTests.Gold]);
        }
    }

    [Fact]
    public void TenLevelsCostTheSameAfterARestartWhereTheDeviceWritesDecimalCommas()
    {
        using (GameRun game = MiningTests.WithGold(1000))
        {
            // A German locale writes decimals with a comma, so the price must read the same before
            // and after the save is reloaded under it.
            game.Environment["LC_ALL"] = "de_DE.UTF-8";
            string[] price = { "tap " + Shaft + "btnLevelUp", "tap " + Level + "GorupLevel/lblLevel_10", "show" };
            // The first run climbs to level 11 and opens the x10 price; the second, a restart,
            // opens it again.
            var before = game.Play(MiningTests.ToLevelEleven.Concat(price).ToArray())[0];
            var after = game.Play(price)[0];
            // Levels 11 to 20 from the saved prices, 61.9 to 319.5, shown as 1,61K.
            Assert.Equal("1,61K", before[Level + "GroupLevelUp/LevelGold/lblGoldValue"]);
            Assert.Equal("1,61K", after[Level + "GroupLevelUp/LevelGold/lblGoldValue"]);
        }
    }

    [Fact]
    public void WithoutTheGoldTheLevelStaysAndATipShows()
    {
        using (GameRun game = new GameRun())
        {
            // A new game's 10 gold goes on the unlock, so level 2's 10 cannot be paid.
            var screen = game.Play("tap " + MiningTests.Unlock, "wait 1", "tap " + Shaft + "btnLevelUp",
                "tap " + Level + "GroupLevelUp/btnLevel", "show")[0];
            // The level button shows as off.
            Assert.Equal("[button, off]", screen[Level + "GroupLevelUp/btnLevel"]);
            Assert.Equal("1", screen[Shaft + "btnLevelUp/lbllevel"]);
            Assert.Equal("Not enough Cash", screen["TipsView(Clone)/lblText"]);
        }
    }

    [Fact]
    public void TheSecondShaftOpensWithGold()
    {
        using (GameRun game = MiningTests.WithGold(1000))
        {
            // ToLevelEleven leaves 1000 - 10 - 259.6 = 730.4; opening shaft 2 for 500 leaves 230.
            var screens = game.Play(MiningTests.ToLevelEleven.Concat(new[] { "show", "tap " + Obs + "GroupButton/btnGoldUnlock", "wait 1", "show" }).ToArray());
            Assert.Equal("500", screens[0][Obs + "GroupButton/btnGoldUnlock/lblGoldValue"]);
            Assert.Equal("730", screens[0][MiningTests.Gold]);
            // The second MineItem shows layer 2.
            Assert.Equal("2", screens[1][MiningTests.Content + "GroupMine/MineItem(Clone)#2/GroupElevator/GroupLayer/picBg/lblLayer"]);
            Assert.Equal("230", screens[1][MiningTests.Gold]);
        }
    }

    [Fact]
    public void AnObstacleIsClearedOverTimeOrByAnAdThenTheShaftOpens()
    {
        using (GameRun game = MiningTests.WithGold(5000))
        {
            var screens = game.Play(MiningTests.ToLevelEleven.Concat(new[]
            {
                "tap " + Obs + "GroupButton/btnGoldUnlock", "wait 1",
                "tap " + Obs + "GroupTime/picRemoveObj/btnRemoveObs", "wait 30", "show",
                "tap " + Obs + "GroupTime/picTimeSliderBg/btnVideo", "tap " + Obs + "GroupTime/picUnlockBg",
                "tap " + Obs + "GroupButton/btnGoldUnlock", "wait 1", "show",
            }).ToArray());
            // Layer 3's obstacle takes 600 s; 30 have passed.
            Assert.Equal("00:09:30", screens[0][Obs + "GroupTime/picTimeSliderBg/sldTime/lblTime"]);
            // The diamond price for finishing the clearing at once.
            Assert.Equal("9", screens[0][Obs + "GroupTime/picTimeSliderBg/btnDiamond/lblDiamondValue"]);
            // The ad takes 1800 s off, the obstacle is gone, and 2000 gold opens the shaft.
            Assert.Equal("3", screens[1][MiningTests.Content + "GroupMine/MineItem(Clone)#3/GroupElevator/GroupLayer/picBg/lblLayer"]);
            Assert.Equal("1.23K", screens[1][MiningTests.Gold]);
        }
    }

    [Fact]
    public void TheWarehouseGetsItsLevelsWorkersOnceWhenLevelUpsFollowClosely()
    {
        using (GameRun game = new GameRun())
        {
            game.Save("s\tPlayerInfo_Gold_1_\t100000000", "i\tIsMinerLevelTen1\t1", "i\tIsElevatorFirstWork1\t1");
            string top = MiningTests.Content + "GroupTop/";
            var screen = game.Play("tap " + top + "GroupWarehouse/btnLevelUp", "tap " + Level + "GorupLevel/lblLevel_50",
                "tap " + Level + "GroupLevelUp/btnLevel", "tap " + top + "GroupElevator/btnLevelUp", "tap " + Level + "GroupLevelUp/btnLevel",
                "wait 1", "show")[0];
            // Level 30 has three workers; the elevator's level-up came while the second was on its way.
            Assert.Equal("30", screen[top + "GroupWarehouse/btnLevelUp/lbllevel"]);
            // Exactly three workers, counted by their tween labels, show that the level-up's
            // workers were added once and not again by the elevator's level-up.
            Assert.Equal(3, screen.Keys.Count(k => k.StartsWith(top + "GroupWarehouseItem/WarehouseItem(Clone)") && k.EndsWith("/lblGoldValueTweeen")));
        }
    }

    [Fact]
    public void TheOverviewListsTheWarehouseTheElevatorAndEachShaft()
    {
        using (GameRun game = MiningTests.WithGold(1000))
        {
            // The overview opens from MainView's bottom-right button.
            var screen = game.Play(MiningTests.ToLevelEleven.Concat(new[] { "tap MainView(Clone)/GroupBottom/Right/btnMineOverView", "show" }).ToArray())[0];
            string row = "MineOverView(Clone)/GroupBackGround/Scroll View/Viewport/Content/MineOverItem(Clone)";
            // Rows run warehouse, elevator, then each open shaft; with one shaft open there is no
            // fourth row.
            Assert.Equal("Warehouse Level 1", screen[row + "/lblActor"]);
            Assert.Equal("Haulier Level 1", screen[row + "#2/lblActor"]);
            Assert.Equal("Farmer 1 Level 11", screen[row + "#3/lblActor"]);
            Assert.False(screen.ContainsKey(row + "#4/lblActor"));
        }
    }
}

[Collection("in-process")]
public class UpgradeRulesTests
{
    [Fact]
    public void LevelUpCostsFollowTheTables()
    {
        // Layer 2's miner starts at level 1, the level the sums below begin from.
        Miner miner = GameTools.GetNowActor<MiningArea>(ActorType.MiningArea).GetMinerByLayer(2);
        miner.Level = 1;
        // Layer 2: the mine's 10 × the layer's LevelUp 1.5 = 15, × 1.2 a level after the first.
        Assert.Equal(15 * (1.2 * 1.2 * 1.2 - 1) / 0.2, NumericalFormula.GetLevelUpSpend(2, 4, ActorType.MiningArea), 3);
        // The elevator: the mine's 20 × its level 1 row's LevelUpSpend 1.
        Assert.Equal(20, NumericalFormula.GetLevelUpSpend(1, 2, ActorType.ElevatorWorker), 6);
        // With 50 gold, layer 2 affords 15 + 18 = 33 but not 54.6 more.
        Singletons<Playerinfo>.Instance.Gold = 50;
        // GetMaxLevelUp reads the gold set just above; 50 covers the two levels costing 33.
        Assert.Equal(2, NumericalFormula.GetMaxLevelUp(2, ActorType.MiningArea));
    }
}
