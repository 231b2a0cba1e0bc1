/*
 * Plays manager, ad boost and offline-reward scenarios through GameRun, building command scripts
 * on MiningTests' route to a level-11 first shaft and reading UI text from each captured screen.
 * Away rewrites the quit-time lines of the prefs file so the next Play counts that many seconds as
 * spent offline. The cooldown, boost and offline-reward tests all depend on that step. The
 * in-process class checks the hiring cost table, the weighted grade draw and how a manager's save
 * string restores its timers against the shared MiningRulesTests.Area.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Managers and their skills, watched ads, double income and the offline reward.
/// </summary>
public class ManagerTests
{
    private const string View = "AdministratorsView(Clone)/";
    private const string Hire = View + "GroupBackGround/GroupIdle/btnCreateAdmin";
    private const string Price = View + "GroupBackGround/GroupIdle/lblGoldValue";
    /// <summary>
    /// The first idle manager; later ones carry #n after Item(Clone), which IdleItem builds.
    /// </summary>
    private const string Idle = View + "GroupBackGround/GroupIdle/GroupList/Scroll View/Viewport/Content/AdministratorsItem(Clone)/";
    /// <summary>
    /// The working slot holds one manager, so its item has no Clone suffix or index.
    /// </summary>
    private const string Working = View + "GroupBackGround/GroupWork/AdministratorsItem/";
    private const string Admin = MiningTests.Shaft + "GroupAdmin/";

    /// <summary>
    /// The first shaft at level 11 with the manager screen of its shaft open.
    /// </summary>
    private static string[] Managers(params string[] then)
    {
        // ToLevelEleven runs first so the shaft and its manager button exist; the steps in then
        // run with the panel open.
        return MiningTests.ToLevelEleven.Concat(new[] { "tap " + Admin + "btnAdmin" }).Concat(then).ToArray();
    }

    /// <summary>
    /// The idle list's nth manager (from 2).
    /// </summary>
    private static string IdleItem(int n)
    {
        // Idle contains Item(Clone)/ once, so for 3 the path becomes
        // ...AdministratorsItem(Clone)#3/.
        return Idle.Replace("Item(Clone)/", "Item(Clone)#" + n + "/");
    }

    /// <summary>
    /// Moves the save's quit times that many seconds back, as if the player had been away.
    /// </summary>
    public static void Away(GameRun game, int seconds)
    {
        // The time they would have quit: the current time less the given seconds.
        string away = (GameTools.GetTime(true) - seconds).ToString();
        // Only the value field is replaced, keeping type and key. Matching MineOffLine by Contains
        // moves every shaft's offline time back along with the app's quit time.
        File.WriteAllLines(game.Prefs, File.ReadAllLines(game.Prefs).Select(line =>
            line.Contains("\tApplication_Quit_Time_\t") || line.Contains("\tMineOffLine") ? string.Join("\t", line.Split('\t').Take(2).Append(away)) : line));
    }

    [Fact]
    public void AHiredManagerWorksItsShaftAndTheNextCostsMore()
    {
        using (GameRun game = MiningTests.WithGold(2000))
        {
            // Three hires are attempted in all, with shows before, between and after, and a last
            // show 20 s later with nobody tapping work.
            var screens = game.Play(Managers("show", "tap " + Hire, "show", "tap " + Hire, "show",
                "tap " + View + "picMask", "wait 20", "show"));
            // The guide's hire is free, then the shaft's table: 200, 400.
            Assert.Equal("0", screens[0][Price]);
            Assert.Equal("200", screens[1][Price]);
            // Unassign on the working item shows the first hire went straight to work.
            Assert.Equal("Unassign", screens[1][Working + "btnWorkState/lblText"]);
            Assert.Equal("400", screens[2][Price]);
            // The second hire waits in the idle list, offered for assignment.
            Assert.Equal("Assign", screens[2][Idle + "btnWorkState/lblText"]);
            // No work was tapped, yet the shaft has dug.
            Assert.NotEqual("0", screens[3][MiningTests.Shaft + "GroupCumulativeMine/lblGoldValue"]);
        }
    }

    [Fact]
    public void AManagerSellsForHalfAtOnceOrInFullAfterAnAd()
    {
        using (GameRun game = MiningTests.WithGold(2000))
        {
            var screens = game.Play(Managers("tap " + Hire, "tap " + Hire, "show",
                "tap " + Idle + "btnSell", "show", "tap " + View + "GroupSell/picBg/GroupButton/btnHalfSell", "show",
                "tap " + Hire, "tap " + Idle + "btnSell", "tap " + View + "GroupSell/picBg/GroupButton/btnAllSell", "show"));
            // 2000 - 10 for the shaft - 259.6 for levels 1 to 11 - 200 for the second manager.
            Assert.Equal("1.53K", screens[0][MiningTests.Gold]);
            // The sale panel shows what the manager cost, 200.
            Assert.Equal("200", screens[1][View + "GroupSell/picBg/GroupGold/lblGoldValue"]);
            // Half sale: 1530 + 200 / 2 = 1630, shown as 1.63K.
            Assert.Equal("1.63K", screens[2][MiningTests.Gold]);
            // With the only idle manager sold, no sell button is left in the list.
            Assert.False(screens[2].ContainsKey(Idle + "btnSell"));
            // The third costs 400 and sells in full after the ad.
            Assert.Equal("1.63K", screens[3][MiningTests.Gold]);
        }
    }

    [Fact]
    public void TheListIsFilteredBySkillOnceTenManagersWait()
    {
        using (GameRun game = MiningTests.WithGold(1e30))
        {
            // Eleven hires: one goes to work and ten wait, the count the filter needs.
            string[] hires = Enumerable.Repeat("tap " + Hire, 11).ToArray();
            var screens = game.Play(Managers(hires).Concat(new[] { "tap " + View + "GroupBackGround/GroupIdle/GroupList/GroupButton/btnMoveSpeed", "show" }).ToArray());
            // Only keys under the idle list's Content count; the working item sits under GroupWork
            // and is left out.
            var skills = screens[0].Where(e => e.Key.Contains("/Content/AdministratorsItem(Clone)") && e.Key.EndsWith("/GroupInfo/lblSKillValue")).Select(e => e.Value).ToList();
            Assert.NotEmpty(skills);
            Assert.All(skills, s => Assert.StartsWith("Walking speed", s));
            // Fewer than ten rows means the filter hid some of the ten waiting managers.
            Assert.True(skills.Count < 10);
        }
    }

    [Fact]
    public void AManagersSkillRunsThenCoolsDown()
    {
        using (GameRun game = MiningTests.WithGold(2000))
        {
            var screens = game.Play(Managers("tap " + Hire, "show", "tap " + View + "picMask",
                "tap " + Admin + "btnUseSkill", "wait 5", "show"));
            // The effect lasts the manager's SkillTime; five seconds of it have passed.
            TimeSpan effect = TimeSpan.Parse(screens[0][Working + "GroupInfo/lblSkillTime"].Split('：')[1]);
            // For example, an effect of 00:01:00 would now read 00:00:55.
            Assert.Equal((effect - TimeSpan.FromSeconds(5)).ToString(@"hh\:mm\:ss"), screens[1][Admin + "lblSkillTime"]);
        }
    }

    [Fact]
    public void ASkillThatRanOutWhileAwayCoolsDownAtTheNextStart()
    {
        using (GameRun game = MiningTests.WithGold(2000))
        {
            // The run ends one second into the skill, so the save holds it still running.
            game.Play(Managers("tap " + Hire, "tap " + View + "picMask", "tap " + Admin + "btnUseSkill", "wait 1"));
            Away(game, 400);
            var screen = game.Play("show")[0];
            // Ben's 60 s ran out while away, which starts his full 300 s cooldown.
            Assert.False(screen.ContainsKey(Admin + "btnUseSkill"));
            // A full 300 s cooldown begun at start reads 00:04:59 or a little less by the time of
            // the show, hence only the prefix is checked.
            Assert.StartsWith("CD:00:04:", screen[Admin + "lblSkillTime"]);
        }
    }

    [Fact]
    public void AfterASaleTheNextHireKeepsItsOwnPlaceAtWork()
    {
        using (GameRun game = MiningTests.WithGold(1e9))
        {
            // Dan works; Cleo, Cleo, Ben and four Dans wait. Ben is sold, Ann is hired and assigned.
            string[] hires = Enumerable.Repeat("tap " + Hire, 8).ToArray();
            // Selling IdleItem(3), Ben, leaves six waiting and the new hire, Ann, becomes the
            // seventh. Assigning her sends Dan back to the idle list in that place.
            game.Play(Managers(hires).Concat(new[] { "tap " + IdleItem(3) + "btnSell",
                "tap " + View + "GroupSell/picBg/GroupButton/btnHalfSell", "tap " + Hire, "tap " + IdleItem(7) + "btnWorkState" }).ToArray());
            // A new Play, so the names come from the reloaded save.
            var screen = game.Play("tap " + Admin + "btnAdmin", "show")[0];
            Assert.Equal("Ann", screen[Working + "lblName"]);
            Assert.Equal("Dan", screen[IdleItem(7) + "lblName"]);
        }
    }

    [Fact]
    public void AWatchedAdDoublesTheIncome()
    {
        using (GameRun game = new GameRun())
        {
            game.Save("i\tOpenThirdMiner\t1");
            // Shows follow the video tap and then three seconds later, so screens[1] has four
            // hours less 3 s.
            var screens = game.Play("tap " + MiningTests.Main + "GroupBottom/btnDouble", "tap DoubleView(Clone)/GroupBackGround/btnVideo", "show", "wait 3", "show");
            Assert.Equal("Your income is boosted.", screens[0]["WindownBoxView(Clone)/GroupVideoUp/lblText"]);
            Assert.Equal("03:59:57", screens[1]["DoubleView(Clone)/GroupBackGround/GroupInfo/lblTime"]);
            // x2 on the warehouse bar is the running boost's multiplier.
            Assert.Equal("x2", screens[1][MiningTests.Content + "GroupTop/GroupWarehouse/GroupStrengthenItem/lblAllMultiple"]);
        }
    }

    [Fact]
    public void ABoostThatRanOutWhileAwayStaysGoneAndAnAdGivesFourHours()
    {
        using (GameRun game = new GameRun())
        {
            // The seeded boost time is smaller than the 3600 s set as time away, so it ran out
            // while the game was closed.
            game.Save("i\tOpenThirdMiner\t1", "i\tPlayerInfo_DoubleIncomeTime_1_1_\t100", "s\tApplication_Quit_Time_\t" + (GameTools.GetTime(true) - 3600));
            // An empty Play starts and ends the game once, so the load has dealt with the time
            // away before the screens below.
            game.Play();
            var screens = game.Play("show", "tap " + MiningTests.Main + "GroupBottom/btnDouble", "tap DoubleView(Clone)/GroupBackGround/btnVideo", "wait 1", "show");
            // No multiplier label, so the expired boost was not restored.
            Assert.False(screens[0].ContainsKey(MiningTests.Content + "GroupTop/GroupWarehouse/GroupStrengthenItem/lblAllMultiple"));
            // Four hours less the one second waited after the ad.
            Assert.Equal("03:59:59", screens[1]["DoubleView(Clone)/GroupBackGround/GroupInfo/lblTime"]);
        }
    }

    [Fact]
    public void TheFarmsIncomeResearchRaisesTheOfflineReward()
    {
        using (GameRun game = new GameRun())
        {
            game.Save("i\tOpenFourthMiner\t1", "i\tOpenFiveMiner\t1", "i\tOnScienceCoinUnlock\t1", "i\tPlayerInfo_ScienceCoin_1_\t5");
            string science = "ScienceCoinView(Clone)/";
            // Unlocks node 1 in the research view, closes it and the map, then opens the first
            // shaft and lets it run a second before the save.
            game.Play(MapTests.OpenMap, "wait 1", "tap " + MapTests.Map + "btnScienceCoin", "tap " + science + "GroupScienceCoin/ScienceCoin/ScienceCoinItem1/picBg",
                "tap " + science + "GroupBottom/btnUnlock", "tap " + science + "btnClose", "tap MapView(Clone)/GroupTop/btnClose", "tap " + MiningTests.Unlock, "wait 1");
            Away(game, 3600);
            // Node 1's level 1 adds 0.1: (3600 s × 2 + the start's second's 2) × 1.1.
            Assert.Equal("7.92K", game.Play("show")[0]["OffLineRewardView(Clone)/GroupBackGround/lblGoldValue"]);
        }
    }

    [Fact]
    public void TwoHoursAwayPayTheOfflineRewardTwiceAfterAnAd()
    {
        using (GameRun game = new GameRun())
        {
            // Opens the first shaft and lets a second pass so the save has quit times for Away to
            // move.
            game.Play("tap " + MiningTests.Unlock, "wait 1");
            Away(game, 7200);
            var screens = game.Play("show", "tap OffLineRewardView(Clone)/GroupBackGround/btnVideo", "show");
            // One shaft earns 20 / 10 = 2 gold a second: 7200 s give 14400, and 2 more for the
            // start's own second.
            Assert.Equal("14.4K", screens[0]["OffLineRewardView(Clone)/GroupBackGround/lblGoldValue"]);
            // The ad pays the reward twice: 2 × 14.4K = 28.8K.
            Assert.Equal("28.8K", screens[1][MiningTests.Gold]);
        }
    }
}

[Collection("in-process")]
public class ManagerRulesTests
{
    [Fact]
    public void HiringCostsFollowTheTableThenGrowFourAndAHalfTimes()
    {
        // Table costs for 0 to 4 hires, then each next one is 4.5 times the last: 3200 × 4.5 =
        // 14400, 14400 × 4.5 = 64800.
        double[] expected = { 100, 200, 400, 800, 3200, 14400, 64800 };
        for (int count = 0; count < expected.Length; count++)
        {
            MiningRulesTests.Area.CreateAdminCount = count;
            // Precision 3 compares to three decimal places.
            Assert.Equal(expected[count], NumericalFormula.GetCreateAdminSpend(ActorType.MiningArea), 3);
        }
    }

    [Fact]
    public void GradesAreDrawnThreeTwoOneByLevel()
    {
        // A fixed seed makes the 900 draws repeat exactly, so the ranges cannot fail by chance.
        Engine.Seed(11);
        int[] counts = new int[3];
        for (int i = 0; i < 900; i++)
        {
            // Each drawn manager is removed at once, so the area's list does not grow over the 900
            // draws.
            Administrators admin = MiningRulesTests.Area.AddAdministrators(0, 1);
            // AdminLevel's numeric value indexes counts, 0 to 2.
            counts[(int)admin.AdministratorsTemp.AdminLevel]++;
            MiningRulesTests.Area.RemoveAdministrators(admin, false);
        }
        // Two Implement rows weigh 3 each, one Primary 2, one Senior 1: 600, 200, 100 of 900.
        Assert.InRange(counts[0], 540, 660);
        // Each range allows for sampling spread around its expected count: 540 to 660 around 600,
        // 160 to 240 around 200, 70 to 130 around 100.
        Assert.InRange(counts[1], 160, 240);
        Assert.InRange(counts[2], 70, 130);
    }

    [Fact]
    public void AManagersTimersReadBackLessTheTimeAway()
    {
        Administrators admin = new Administrators(2101, 101, true, 100, ActorType.MiningArea);
        admin.SkillTime = 25;
        string saved = admin.GetSaveStr();
        // An offline time of 0 counts as no time away, so the restored string matches the saved
        // one.
        PlayerPrefs.SetString(PlayerPrefsTools.GetMineOffLine(1, 1), "0");
        Assert.Equal(saved, new Administrators(saved, 1, 1).GetSaveStr());

        // Ten seconds away: 25 - 10 = 15 of skill time remains.
        PlayerPrefs.SetString(PlayerPrefsTools.GetMineOffLine(1, 1), (GameTools.GetTime(true) - 10).ToString());
        Assert.Equal(15, new Administrators(saved, 1, 1).SkillTime);
        // With the skill not running, the time away comes off the cooldown instead.
        admin.SkillTime = 0;
        Administrators cooling = new Administrators(admin.GetSaveStr(), 1, 1);
        // Ann's cool-down is 120 s; 10 of it passed while away.
        Assert.Equal(110, cooling.SkillCD);
        // Reset so later tests on the shared prefs see no time away.
        PlayerPrefs.SetString(PlayerPrefsTools.GetMineOffLine(1, 1), "0");
    }
}
