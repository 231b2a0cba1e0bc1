using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The map and other mines, resetting a mine, research.
/// </summary>
public class MapTests
{
    public const string Map = "MapView(Clone)/GroupMap/Map/";
    public const string OpenMap = "tap " + MiningTests.Main + "GroupBottom/Right/btnMap";
    private const string Diamonds = MiningTests.Main + "GroupTop/GroupDiamond/picBg/lblValue";

    /// <summary>
    /// A game past the fourth shaft (the map shows) with that much gold on the first mainland.
    /// </summary>
    private static GameRun WithMap(double gold, params string[] more)
    {
        GameRun game = new GameRun();
        game.Save(new[] { "i\tOpenFourthMiner\t1", "s\tPlayerInfo_Gold_1_\t" + gold }.Concat(more).ToArray());
        return game;
    }

    [Fact]
    public void TheSecondMineIsBoughtAndVisitedAndTheFirstIsAsItWas()
    {
        using (GameRun game = WithMap(1000000))
        {
            var screens = game.Play("tap " + MiningTests.Unlock, "wait 1",
                OpenMap, "wait 1", "tap " + Map + "GroupMainland1/btnMine2/btnUnlock", "wait 3", "show",
                OpenMap, "wait 1", "tap " + Map + "GroupMainland1/btnMine1/btnGo", "wait 1", "show");
            // The new mine starts with its first shaft locked; the mine cost 5000 of the mainland's
            // gold, and the first mine's shaft 10.
            Assert.Equal("10", screens[0][MiningTests.Unlock + "/lblGoldValue"]);
            Assert.False(screens[0].ContainsKey(MiningTests.Shaft + "btnLevelUp/lbllevel"));
            Assert.Equal("994K", screens[0][MiningTests.Gold]);
            Assert.Equal("1", screens[1][MiningTests.Shaft + "btnLevelUp/lbllevel"]);
            Assert.False(screens[1].ContainsKey(MiningTests.Unlock));
        }
    }

    [Fact]
    public void ACollectOnTheSecondMainlandPaysTheFirstAndTheMapFollows()
    {
        // Mine 2 and mainland 2 take all but the first shaft's earnings.
        using (GameRun game = WithMap(1005010))
        {
            game.Play("tap " + MiningTests.Unlock, "wait 1", OpenMap, "wait 1", "tap " + Map + "GroupMainland1/btnMine2/btnUnlock", "wait 3",
                OpenMap, "wait 1", "tap " + Map + "GroupMainland2/btnUnlock", "wait 1");
            ManagerTests.Away(game, 3600);
            var screen = game.Play(OpenMap, "wait 1", "tap " + Map + "GroupMainland1/btnMine1", "tap MapView(Clone)/GroupCollect/btnCollect",
                "tap MapView(Clone)/GroupCollect/picBg/Scroll View/Viewport/Content/GroupCollectItem(Clone)/GroupButton/btnCollect", "wait 1", "show")[0];
            // Mine 1's shaft earned 2 gold a second for the hour and the seconds between the starts.
            string gold = "MapView(Clone)/GroupTop/picBg/MapGroupGold(Clone)";
            Assert.StartsWith("7.2", screen[gold + "/picBg/lblValue"]);
            Assert.Equal("13", screen[gold + "#2/picBg/lblValue"]);
            Assert.Equal("13", screen[MiningTests.Gold]);
        }
    }

    [Fact]
    public void AMainlandOpensOnlyOnceEveryMineThatPaysForItIsOpen()
    {
        using (GameRun game = WithMap(2000000))
        {
            string mainland = "tap " + Map + "GroupMainland2/btnUnlock";
            var screens = game.Play(OpenMap, "wait 1", mainland, "show",
                "tap " + Map + "GroupMainland1/btnMine2/btnUnlock", "wait 3",
                OpenMap, "wait 1", mainland, "wait 1", "show");
            Assert.Equal("1.00M", screens[0][Map + "GroupMainland2/btnUnlock/lblUnlockGold"]);
            Assert.Equal("2.00M", screens[0]["MapView(Clone)/GroupTop/picBg/MapGroupGold(Clone)/picBg/lblValue"]);
            // Mine 2 opened, the mainland's first mine (mine 3) is where the game now runs: its
            // gold is the new mainland's own 13, and its shafts cost 1.2 times as much (10 × 1.2f
            // rounds up to 13).
            Assert.Equal("13", screens[1][MiningTests.Gold]);
            Assert.Equal("13", screens[1][MiningTests.Unlock + "/lblGoldValue"]);
        }
    }

    [Fact]
    public void AResetStartsTheMineOverAndPaysItsRowsDiamonds()
    {
        using (GameRun game = WithMap(20000000))
        {
            string reset = "tap " + MiningTests.Main + "GroupButton/btnReset";
            string restart = "tap RestartGameView(Clone)/GroupBackGround/btnRestartGame";
            var screens = game.Play("tap " + MiningTests.Unlock, "wait 1", reset, restart, "wait 3", "show", reset, restart, "wait 3", "show");
            // Reset 1 of mine 1 costs 100K and gives 50 diamonds; reset 2 costs 10M and gives 100.
            Assert.Equal("50", screens[0][Diamonds]);
            Assert.Equal("10", screens[0][MiningTests.Unlock + "/lblGoldValue"]);
            Assert.Equal("150", screens[1][Diamonds]);
            Assert.Equal("9.90M", screens[1][MiningTests.Gold]);
        }
    }

    [Fact]
    public void AResearchNodeRaisesTheIncome()
    {
        using (GameRun game = WithMap(10, "i\tOpenFiveMiner\t1", "i\tOnScienceCoinUnlock\t1", "i\tPlayerInfo_ScienceCoin_1_\t5"))
        {
            string science = "ScienceCoinView(Clone)/";
            var screens = game.Play(new[] { OpenMap, "wait 1", "tap " + Map + "btnScienceCoin",
                "tap " + science + "GroupScienceCoin/ScienceCoin/ScienceCoinItem1/picBg", "tap " + science + "GroupBottom/btnUnlock", "show",
                "tap " + science + "btnClose", "tap MapView(Clone)/GroupTop/btnClose", "wait 1" }.Concat(MiningTests.FirstTrip).Append("show").ToArray());
            Assert.Equal("Level1", screens[0][science + "GroupScienceCoin/ScienceCoin/ScienceCoinItem1/picLevelBg/lblLevel"]);
            Assert.Equal("4", screens[0][science + "GroupTop/GroupScienceCoin1/picBg/lblValue"]);
            // Node 1's level 1 adds 0.1 to the farms' income: the first trip's 20 sells for 22.
            Assert.Equal("22", screens[1][MiningTests.Gold]);
        }
    }
}

[Collection("in-process")]
public class MapRulesTests
{
    [Fact]
    public void AMainlandsSavedGoldStaysAtTheNextStart()
    {
        Singletons<Playerinfo>.Instance.SetGoldByMainID(2, 40000);
        Singletons<Playerinfo>.Instance.Init();
        Assert.Equal(40000, Singletons<Playerinfo>.Instance.GetGoldByMainID(2));
        Assert.Equal(20, Singletons<Playerinfo>.Instance.GetGoldByMainID(3));
    }

    [Fact]
    public void AMinesResetCountIsReadOnItsOwnMainland()
    {
        Singletons<Playerinfo>.Instance.SetResetGameCount(3, 1);
        var mainlands = Singletons<DataModuleManger>.Instance.GetDataModule<MainlandDataModule>().listData;
        mainlands[0].IsNow = false;
        mainlands[1].IsNow = true;
        int count = Singletons<Playerinfo>.Instance.GetResetGameCount(3);
        mainlands[1].IsNow = false;
        mainlands[0].IsNow = true;
        Assert.Equal(1, count);
    }

    [Fact]
    public void AResearchResetUndoesItsEffects()
    {
        Playerinfo info = Singletons<Playerinfo>.Instance;
        info.listScienceCoinData[0].Level++;
        info.SaveScienceCoinData();
        Assert.Equal(0.1f, info.ScienceCoinAttribute.DicMineIncome[1], 3);
        info.ResetScienceCoin();
        Assert.Equal(0, info.ScienceCoinAttribute.DicMineIncome[1]);
        Assert.Equal(0, new ScienceCoinAttribute().DicMineIncome[1]);
        Assert.Equal(0, info.listScienceCoinData[0].Level);
    }

    [Fact]
    public void ResearchEffectsAreSavedAndReadBack()
    {
        ScienceCoinAttribute attribute = new ScienceCoinAttribute();
        attribute.RemoveObsTime = 0.8f;
        attribute.OffLineRewardGold = 0.3f;
        attribute.HireAdminSpend = 0.9f;
        attribute.DicMineIncome[2] = 0.2f;
        attribute.DicAdmiCDTime[ActorType.WarehouseWorker] = 0.7f;
        attribute.SaveData();
        ScienceCoinAttribute back = new ScienceCoinAttribute();
        Assert.Equal(0.8f, back.RemoveObsTime);
        Assert.Equal(0.3f, back.OffLineRewardGold);
        Assert.Equal(0.9f, back.HireAdminSpend);
        Assert.Equal(0.2f, back.DicMineIncome[2]);
        Assert.Equal(0.7f, back.DicAdmiCDTime[ActorType.WarehouseWorker]);
        Assert.Equal(1f, back.ResetGameSpend);
    }

    [Fact]
    public void TheMapPansWithOneFingerAndZoomsWithTwo()
    {
        MapView view = Singletons<ViewManager>.Instance.OpenView<MapView>();
        Transform map = view.transform.Find("GroupMap/Map");
        Engine.Frame();
        // The first moved frame only marks where the finger is; the four after it move the map.
        Finger(TouchPhase.Began, 540);
        for (int i = 1; i <= 5; i++)
        {
            Finger(TouchPhase.Moved, 540 + 20 * i);
        }
        Finger(TouchPhase.Ended, 640);
        Assert.Equal(80, map.localPosition.x, 3);

        Fingers(TouchPhase.Began, 200);
        Fingers(TouchPhase.Moved, 300);
        Engine.SetTouches();
        Engine.Frame();
        // 100 points more between the fingers scale the map by 100 / 500.
        Assert.Equal(1.2f, map.localScale.x, 3);
    }

    [Fact]
    public void TheMapKeepsStillWhenTheFirstOfTwoFingersLifts()
    {
        Transform map = Singletons<ViewManager>.Instance.OpenView<MapView>().transform.Find("GroupMap/Map");
        Engine.Frame();
        Vector3 start = map.localPosition;
        Finger(TouchPhase.Began, 540);
        Finger(TouchPhase.Moved, 560);
        Finger(TouchPhase.Moved, 580);
        Fingers(TouchPhase.Began, 200);
        Fingers(TouchPhase.Moved, 200);
        // The second finger, at 640, stays down and moves on alone: its first frame only marks
        // where it is, so the map moves by the drag's 20 and this 20.
        Finger(TouchPhase.Moved, 640);
        Finger(TouchPhase.Moved, 660);
        Finger(TouchPhase.Ended, 660);
        float moved = map.localPosition.x - start.x;
        map.localPosition = start;
        Assert.Equal(40, moved, 3);
    }

    private static void Finger(TouchPhase phase, float x)
    {
        Engine.SetTouches(new Touch { phase = phase, position = new Vector2(x, 960) });
        Engine.Frame();
    }

    private static void Fingers(TouchPhase phase, float apart)
    {
        Engine.SetTouches(new Touch { phase = TouchPhase.Moved, position = new Vector2(540 - apart / 2, 960) },
            new Touch { phase = phase, position = new Vector2(540 + apart / 2, 960) });
        Engine.Frame();
    }
}
