using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Boxes and role cards.
/// </summary>
public class CardTests
{
    private const string Box = "OpenBoxView(Clone)/GroupBox/GroupList/GroupBoxItem(Clone)/btnBox";
    private const string Tile = "OpenBoxView(Clone)/GroupCard/GroupOpenCardItem(Clone)";
    private const string Cards = "RoleCardView(Clone)/GroupInfo/GroupCard/CardList/";

    /// <summary>
    /// The rare farmer 1002 owned (the fifth slot, after the four common farmers), not in use.
    /// </summary>
    private const string RareFarmer = "1002;0;2;1;0|";

    /// <summary>
    /// A save past the tenth shaft with every role card: the three starters owned at level 1 (one
    /// piece of two) and in use, the rest locked, but for the one card given in its save form.
    /// </summary>
    private static GameRun WithCards(string card, params string[] more)
    {
        string given = card.Split(';')[0];
        string cards = string.Concat(Enumerable.Range(1001, 30).Select(id =>
            id.ToString() == given ? card : id % 10 == 1 ? id + ";1;2;1;1|" : id + ";0;0;0;0|"));
        GameRun game = new GameRun();
        game.Save(new[] { "i\tOpenTenMiner\t1", "s\tPlayerInfo_ListRoleCard_\t" + cards }.Concat(more).ToArray());
        return game;
    }

    [Fact]
    public void AnOpenedBoxIsSpentAndItsCardsAreOwned()
    {
        using (GameRun game = new GameRun())
        {
            game.Save("i\tOpenTenMiner\t1", "s\tPlayerInfo_BoxItem_\t2002,2;");
            var screens = game.Play("tap " + MiningTests.Main + "GroupButton/btnBox", "show", "tap " + Box, "wait 1", "show");
            Assert.Equal("2", screens[0][Box + "/picNum/lblNum"]);
            Assert.Equal("1", screens[1][Box + "/picNum/lblNum"]);
            // Before the box guide is done a box gives the guide's three cards, each now owned.
            foreach (string tile in new[] { Tile, Tile + "#2", Tile + "#3" })
            {
                Assert.Equal("Lv.1", screens[1][tile + "/picLevel/lblLevel"]);
                Assert.Equal("1/2", screens[1][tile + "/sldNum/lblNum"]);
            }
            Assert.False(screens[1].ContainsKey(Tile + "#4/lblAddNum"));
        }
    }

    [Fact]
    public void TheGuidesBoxGivesACardToPutToUseThenBoxesDealTheirGrades()
    {
        using (GameRun game = WithCards("1001;1;2;1;1|", "s\tPlayerInfo_BoxItem_\t2002,2;", "s\tPlayerInfo_Gold_1_\t1000"))
        {
            string openBox = "tap " + MiningTests.Main + "GroupButton/btnBox";
            var screens = game.Play(openBox, "tap " + Box, "wait 1", "tap OpenBoxView(Clone)/picMask", "tap " + MiningTests.Unlock, "wait 1",
                "tap " + MiningTests.Shaft + "btnLevelUp", "tap LevelUpView(Clone)/GroupBackGround/GroupTop/GroupHead/picIconBg/picIcon",
                "tap RoleCardView(Clone)/GroupLock/btnUnlock", "tap " + Cards + "RoleCardItem2/btnSelect", "show",
                "tap RoleCardView(Clone)/GroupBottom/btnStart", "tap RoleCardView(Clone)/btnClose", openBox, "tap " + Box, "wait 1", "show");
            // The guide's farmer card 1005 is owned and free to use.
            Assert.Equal("Level 1", screens[0][Cards + "RoleCardItem2/picLevel/lblLevel"]);
            Assert.Equal("[button]", screens[0]["RoleCardView(Clone)/GroupBottom/btnStart"]);
            // The rare box: two rare cards and, this time, an epic one, all new.
            foreach (string tile in new[] { Tile, Tile + "#2", Tile + "#3" })
            {
                Assert.Equal("1/2", screens[1][tile + "/sldNum/lblNum"]);
            }
        }
    }

    [Fact]
    public void TheBoxGivenOnTheLockedCardScreenCanBeOpenedThere()
    {
        using (GameRun game = new GameRun())
        {
            game.Save("i\tOpenTenMiner\t1", "i\tOpenFourthMiner\t1");
            var screen = game.Play(MapTests.OpenMap, "wait 1", "tap " + MapTests.Map + "btnRoleCard", "show")[0];
            Assert.Equal("[button]", screen["RoleCardView(Clone)/GroupBox/btnOpenBox"]);
            Assert.Equal("1", screen["RoleCardView(Clone)/GroupBox/btnOpenBox/picNum/lblNum"]);
        }
    }

    [Fact]
    public void ALevelTwoCardRaisesTheIncome()
    {
        using (GameRun game = WithCards("1001;0;4;2;1|"))
        {
            var screen = game.Play(MiningTests.FirstTrip.Append("show").ToArray())[0];
            // The farmer's level 2 loads 20 × 1.2, and its row raises the income × 1.1.
            Assert.Equal("26", screen[MiningTests.Gold]);
        }
    }

    [Fact]
    public void TwoCardsAddTheirIncomeBonusesToOne()
    {
        using (GameRun game = WithCards("1001;0;4;2;1|"))
        {
            File.WriteAllText(game.Prefs, File.ReadAllText(game.Prefs).Replace("1021;1;2;1;1|", "1021;0;4;2;1|"));
            var screen = game.Play(MiningTests.FirstTrip.Append("show").ToArray())[0];
            // The farmer's and the warehouse's level 2 rows each add 0.1 to the income: 24 × 1.2.
            Assert.Equal("29", screen[MiningTests.Gold]);
        }
    }

    [Fact]
    public void DuplicatesLevelACardUp()
    {
        using (GameRun game = WithCards(RareFarmer, "s\tPlayerInfo_BoxItem_\t2001,1;", "i\tGuideID_11_\t1"))
        {
            var screen = game.Play("tap " + MiningTests.Main + "GroupButton/btnBox", "tap " + Box, "wait 1", "show")[0];
            // The common box deals the starters: a second piece fills level 1's two; level 2 needs four.
            Assert.Equal("Lv.2", screen[Tile + "/picLevel/lblLevel"]);
            Assert.Equal("0/4", screen[Tile + "/sldNum/lblNum"]);
        }
    }

    [Fact]
    public void ACardChosenForFarmersGivesItsLevelsBonus()
    {
        using (GameRun game = WithCards(RareFarmer))
        {
            var screens = game.Play(new[] { "tap " + MiningTests.Unlock, "wait 1",
                "tap " + MiningTests.Shaft + "btnLevelUp", "tap LevelUpView(Clone)/GroupBackGround/GroupTop/GroupHead/picIconBg/picIcon",
                "tap RoleCardView(Clone)/GroupLock/btnUnlock", "tap " + Cards + "RoleCardItem5/btnSelect", "show",
                "tap RoleCardView(Clone)/GroupBottom/btnStart", "tap RoleCardView(Clone)/btnClose",
                "tap " + MiningTests.Shaft + "GroupPoint/btnWork", "wait 8", "show" });
            Assert.Equal("Rare Farmer: load x1.2", screens[0]["RoleCardView(Clone)/GroupBottom/lblDes"]);
            // The rare farmer's level 1 row: a dig of 20 loads 20 × 1.2.
            Assert.Equal("24", screens[1][MiningTests.Shaft + "GroupCumulativeMine/lblGoldValue"]);
        }
    }
}

[Collection("in-process")]
public class CardRulesTests
{
    [Fact]
    public void ABoxDrawsItsGradesByTheirChances()
    {
        PlayerPrefsTools.SetData(PlayerPrefsTools.GetGuideKey((int)GuideEnum.OpenBox), true);
        Engine.Seed(3);
        const int boxes = 300;
        Singletons<Playerinfo>.Instance.AddBoxItem(2002, boxes);
        OpenBoxView view = Singletons<ViewManager>.Instance.OpenView<OpenBoxView>();
        Dictionary<string, int> grades = new Dictionary<string, int>();
        for (int i = 0; i < boxes; i++)
        {
            view.OpenBox(2002);
            foreach (GroupOpenCardItem tile in view.GetComponentsInChildren<GroupOpenCardItem>())
            {
                string background = tile.transform.Find("picBg").GetComponent<Image>().sprite.name;
                grades[background] = grades.TryGetValue(background, out int n) ? n + 1 : 1;
            }
        }
        Assert.Equal(0, Singletons<Playerinfo>.Instance.DicBoxItem[2002]);
        // The rare box: two rare cards always, an epic one three times in ten.
        Assert.Equal(2 * boxes, grades[GameConfigs.DicBgImageName[GradeType.Rare] + "a"]);
        Assert.InRange(grades[GameConfigs.DicBgImageName[GradeType.Epic] + "a"], 70, 110);
        Assert.Equal(2, grades.Count);
    }

    [Fact]
    public void ARoleCardsSaveStringReadsBack()
    {
        RoleCard card = Singletons<Playerinfo>.Instance.GetRoleCard(1013);
        card.NowNum += 3;
        card.IsUse = true;
        string saved = card.GetSaveStr();
        RoleCard back = new RoleCard(saved.TrimEnd('|'));
        Assert.Equal(saved, back.GetSaveStr());
        Assert.Equal(2, back.Level);
    }
}
