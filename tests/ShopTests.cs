/*
 * Exercises the shop through full game runs and, in the in-process class, through PaymentManager,
 * ShopView, the shop config module and Playerinfo. WithDiamonds seeds a save with the second and
 * fifth shafts open, a diamond balance and any extra lines. The UI tests then open the shop,
 * confirm purchases on the buy panel and read balances and tips. Store purchases succeed only
 * while AppStore.SetPaid(true) is in effect, so a diamond pack tapped in a game run fails. The
 * in-process tests switch it on and off around their purchases.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The shop, purchases through the app store and boosts.
/// </summary>
public class ShopTests
{
    private const string Shop = "ShopView(Clone)/";
    private const string Content = Shop + "Scroll View/Viewport/Content/";
    private const string Diamonds = Shop + "GroupTop/GroupDiamond/picBg/lblValue";
    /// <summary>
    /// The first research coin item, whose diamond button and coin count are read under this path.
    /// </summary>
    private const string Coin = Content + "GroupScienceCoinItem/GroupList/ShopScienceCoinItem(Clone)/";
    /// <summary>
    /// #2 is the second boost in the list, the quadruple one bought below.
    /// </summary>
    private const string Boost = Content + "GroupStrengthenItem/GroupList/ShopStrengthenItem(Clone)#2/btnBuy";
    /// <summary>
    /// The buy panel's confirm button, tapped after each buy button.
    /// </summary>
    private const string Yes = Shop + "GroupBuyInfo/GroupInfo/btnYes";
    private const string Items = "StrengthenItemView(Clone)/GroupBackGround/Scroll View/Viewport/Content/";

    /// <summary>
    /// A game whose second and fifth shafts have opened (the shop and its research coins show),
    /// with that many diamonds, and the shop open.
    /// </summary>
    private static GameRun WithDiamonds(int diamonds, params string[] more)
    {
        GameRun game = new GameRun();
        // Extra seed lines are appended after the three defaults.
        game.Save(new[] { "i\tOpenSecondMiner\t1", "i\tOpenFiveMiner\t1", "i\tPlayerInfo_Diamond_\t" + diamonds }.Concat(more).ToArray());
        return game;
    }

    private const string OpenShop = "tap " + MiningTests.Main + "GroupBottom/Left/btnShop";

    [Fact]
    public void ResearchCoinsAndABoostAreBoughtWithDiamonds()
    {
        using (GameRun game = WithDiamonds(1000))
        {
            // The coin is bought and shown, then the boost: screens[0] follows the coin and
            // screens[1] the boost.
            var screens = game.Play(OpenShop, "wait 1", "tap " + Coin + "btnDiamondBuy", "tap " + Yes, "show",
                "tap " + Boost, "tap " + Yes, "show");
            // The research coin cost 1000 - 800 = 200 diamonds.
            Assert.Equal("800", screens[0][Diamonds]);
            Assert.Equal("1", screens[0][Coin + "GroupScienceCoin/lblScienceCoin"]);
            // The quadruple boost costs 50 and is offered for use at once.
            Assert.Equal("750", screens[1][Diamonds]);
            // After buying, the shop asks whether to use the boost now, naming its hour at 4x.
            Assert.Equal("Use your 4x income boost for 01:00:00 now?", screens[1][Shop + "GroupUsePrompt/GroupInfo/lblDes"]);
        }
    }

    [Fact]
    public void WithoutTheDiamondsNothingIsBought()
    {
        using (GameRun game = WithDiamonds(10))
        {
            // Ten diamonds are fewer than the boost's 50, so the balance stays and a tip shows.
            var screen = game.Play(OpenShop, "wait 1", "tap " + Boost, "tap " + Yes, "show")[0];
            Assert.Equal("10", screen[Diamonds]);
            Assert.Equal("Not enough supercash", screen["TipsView(Clone)/lblText"]);
        }
    }

    [Fact]
    public void ADiamondPackIsNotPaidByTheStoreAndGrantsNothing()
    {
        using (GameRun game = WithDiamonds(1000))
        {
            // Diamond packs go through the store, which fails here because paid is not set.
            var screen = game.Play(OpenShop, "wait 1", "tap " + Content + "GroupDiamond/GroupList/ShopDiamondItem(Clone)/btnBuy", "show")[0];
            Assert.Equal("Purchase failed", screen["TipsView(Clone)/lblText"]);
            // The failed purchase leaves the 1000 diamonds unchanged.
            Assert.Equal("1000", screen[Diamonds]);
        }
    }

    [Fact]
    public void TheGoldPlusButtonOpensTheShopAndGivesNoGold()
    {
        using (GameRun game = new GameRun())
        {
            // The gold add button leads to the shop and grants nothing.
            var screen = game.Play("tap " + MiningTests.Main + "GroupTop/GroupGold/btnAdd", "show")[0];
            // The shop is open (its diamond figure shows) and the gold is as it was.
            Assert.Equal("10", screen[MiningTests.Gold]);
            // The shop's diamond label is present, and 0 because a new save holds no diamonds.
            Assert.Equal("0", screen[Diamonds]);
        }
    }

    [Fact]
    public void ABoostRunsDownAndRaisesTheIncome()
    {
        // WithDiamonds(0) still opens the shafts; the extra line stocks the boost box used below.
        using (GameRun game = WithDiamonds(0, "s\tPlayerInfo_StrengthenItem_\t3002,1;"))
        {
            // Prop opens the boost items, the item's use button asks for confirmation and the
            // panel's use button starts it. The first trip then runs with the boost active.
            var screens = game.Play(new[] { "tap " + MiningTests.Main + "GroupBottom/Left/btnProp",
                "tap " + Items + "GroupBoxItem/GroupList/StrengthenItem(Clone)/btnUse", "tap StrengthenItemView(Clone)/GroupUse/picBg/btnUse",
                "wait 3", "show", "tap StrengthenItemView(Clone)/picMask" }.Concat(MiningTests.FirstTrip).Append("show").ToArray());
            // One hour less the 3 s waited.
            Assert.Equal("00:59:57", screens[0][Items + "GroupUseItem/GroupList/StrengthenUseItem(Clone)/picTimeBg/lblTime"]);
            // The first trip's 20 is sold at four times.
            Assert.Equal("80", screens[1][MiningTests.Gold]);
        }
    }
}

[Collection("in-process")]
public class ShopRulesTests
{
    [Fact]
    public void APaidPurchaseGrantsTheOffersRewards()
    {
        PaymentManager payment = PaymentManager.Instance;
        Playerinfo player = Singletons<Playerinfo>.Instance;
        int diamonds = player.Diamond;
        bool done = false;
        // Without paid set the purchase fails: the callback does not run and no diamonds arrive.
        payment.BuyShopItem(1, () => done = true);
        Assert.False(done);
        Assert.Equal(diamonds, player.Diamond);

        AppStore.SetPaid(true);
        try
        {
            // With the store paying, offer 1 runs its callback and offer 8 passes none, so a null
            // callback must be accepted.
            payment.BuyShopItem(1, () => done = true);
            payment.BuyShopItem(8, null);
        }
        finally
        {
            AppStore.SetPaid(false);
        }
        Assert.True(done);
        // 100 diamonds for offer 1, 300 for the diamond card, which is then owned.
        Assert.Equal(diamonds + 400, player.Diamond);
        Assert.True(player.IsBuyDiamondGift);
    }

    [Fact]
    public void AChestWithMoreRowsThanThePanelShowsItsFirstThree()
    {
        // Four ';'-separated entries of three values each; the panel has rows for three.
        const string des = "1,2,2;1,3,1;0.5,3,1;0.1,4,1";
        BoxItemDataItem chest = new BoxItemDataItem(new LocalModels.Bean.BoxItem_Item { ID = 2003, BoxType = 3, Name = "Epic Box", BoxDes = des, BoxInfo = des, Icon = "UI_ICON_bx3" });
        ShopView shop = Singletons<ViewManager>.Instance.OpenView<ShopView>();
        // The last argument, 100, becomes the price on the panel's buy button.
        shop.ShowGroupBoxInfo(true, chest, 100);
        // Three rows; the fourth entry has none, and the panel is filled to its price.
        Transform rows = shop.transform.Find("GroupBoxInfo/GroupInfo/GroupInfo");
        // The third entry, 0.5,3,1, reads as 50% for 1 Epic card; the text is matched exactly,
        // spacing included.
        Assert.Equal("50%Change to get1Epiccard", rows.Find("GroupHave3/lblHave").GetComponent<Text>().text);
        Assert.Equal("100", rows.Find("GroupHave4/btnBuy/lblPrice").GetComponent<Text>().text);
        // The panel is hidden and the view closed so the shared UI is left as other tests expect.
        shop.ShowGroupBoxInfo(false, null, 0);
        Singletons<ViewManager>.Instance.CloseView<ShopView>();
    }

    [Fact]
    public void AnOffersRewardStringIsReadIntoItsRewards()
    {
        // Offer 7's reward string from the config, parsed into listReward in order.
        var rewards = Singletons<DataModuleManger>.Instance.GetDataModule<ShopConfigModule>().GetConfigDataByID(7).listReward;
        // Each entry reads item id, reward type and count; the diamond entry's id is 0.
        Assert.Equal(new[] { "0 Diamond 300", "3001 StrengthenItem 2", "2001 Box 1" },
            rewards.Select(r => r.itemId + " " + r.rewardType + " " + r.num));
    }

    [Fact]
    public void ABoostsTimeRunsDownWhileAway()
    {
        // A boost with 3600 s left and a quit time 600 s back.
        PlayerPrefs.SetString("PlayerInfo_UseStrengthenItem_", "4,3600;");
        PlayerPrefs.SetString("Application_Quit_Time_", (GameTools.GetTime(true) - 600).ToString());
        try
        {
            // GetUseItem reloads the running boosts less the time away: 3600 - 600 = 3000.
            Singletons<Playerinfo>.Instance.GetUseItem();
            Assert.Equal(3000, Singletons<Playerinfo>.Instance.DicUseStrengthenItem[4]);
        }
        finally
        {
            // Prefs are reset and reloaded so other tests start with no boost and no time away.
            PlayerPrefs.SetString("Application_Quit_Time_", "0");
            PlayerPrefs.SetString("PlayerInfo_UseStrengthenItem_", string.Empty);
            Singletons<Playerinfo>.Instance.GetUseItem();
        }
    }
}
