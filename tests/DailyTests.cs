/*
 * Drives whole game runs through GameRun and reads each captured screen as a map from UI path to
 * text. Each run seeds the save with tab-separated lines, plays tap, wait, press and show
 * commands, and the numbered screens come back one per show. The daily tests fake a new day by
 * removing the login mark from the prefs file between runs. They also serve a fixed time over a
 * loopback HTTP listener reached through http_proxy, and restart the game to check that claimed
 * rewards and the guide stay done. The in-process class calls the game's singletons directly for
 * the diamond card and the pool.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

/// <summary>
/// Daily rewards and server time, the diamond card, the guide for new players, the pool.
/// </summary>
public class DailyTests
{
    /// <summary>
    /// Every daily-panel key starts with the view's clone name, so this prefix plus a child path
    /// addresses one control.
    /// </summary>
    private const string Daily = "DailyRewardView(Clone)/GroupBackGround/GroupList/";
    /// <summary>
    /// Absent from a screen once today's reward has been taken, which the first test checks after a
    /// restart.
    /// </summary>
    private const string DailyButton = MiningTests.Main + "GroupButton/btnDailyReward";
    /// <summary>
    /// The top bar's diamond count, read to see which day's reward was paid.
    /// </summary>
    private const string Diamonds = MiningTests.Main + "GroupTop/GroupDiamond/picBg/lblValue";

    [Fact]
    public void ADaysRewardIsCollectedOnceAndTheNextDayBringsTheNext()
    {
        using (GameRun game = new GameRun())
        {
            game.Save("i\tOpenFourthMiner\t1");
            // Two shows, so first[0] is the panel before the collect tap and first[1] is the panel
            // after it.
            var first = game.Play("wait 1", "show", "tap " + Daily + "btnCollect", "show");
            Assert.Equal("Day 1", first[0][Daily + "Scroll View/Viewport/Content/DailyRewardItem(Clone)/picBottom/lblDay"]);
            Assert.Equal("[button]", first[0][Daily + "btnCollect"]);
            // Day 1 gives 1000 gold.
            Assert.Equal("1.01K", first[1][MiningTests.Gold]);
            // The collect button turns off rather than disappearing, so a second tap in the same
            // session cannot pay again.
            Assert.Equal("[button, off]", first[1][Daily + "btnCollect"]);

            // A new Play restarts the game on the same save; with today's reward taken, neither
            // the main button nor the panel returns.
            var again = game.Play("wait 1", "show")[0];
            Assert.False(again.ContainsKey(DailyButton));
            Assert.DoesNotContain(again.Keys, k => k.StartsWith("DailyRewardView"));

            // The next day: today's login mark is gone from the save.
            File.WriteAllLines(game.Prefs, File.ReadAllLines(game.Prefs).Where(l => !l.Contains("\tLoginDay_")));
            // With the LoginDay_ line gone the game treats this start as a new day. No tap opens
            // the panel first because, as the first run shows, it opens by itself on start.
            var next = game.Play("wait 1", "tap " + Daily + "btnCollect", "show")[0];
            // Day 2 gives 50 diamonds.
            Assert.Equal("50", next[Diamonds]);
        }
    }

    [Fact]
    public void AnEarlierDayChosenFromTheListPaysItsOwnReward()
    {
        using (GameRun game = new GameRun())
        {
            // Day 1 was left uncollected; today brings day 2.
            game.Save("i\tOpenFourthMiner\t1", "s\tListDailyRewardDay_\t1;");
            // The first DailyRewardItem(Clone), without a #n suffix, is the list's first item, day
            // 1; tapping its picBg selects it before collecting.
            var screen = game.Play("wait 1", "tap " + Daily + "Scroll View/Viewport/Content/DailyRewardItem(Clone)/picBg",
                "tap " + Daily + "btnCollect", "show")[0];
            // Day 1's 1000 gold, not day 2's 50 diamonds.
            Assert.Equal("1.01K", screen[MiningTests.Gold]);
            // Diamonds stay at 0, so only the chosen day paid out.
            Assert.Equal("0", screen[Diamonds]);
        }
    }

    [Fact]
    public void TheDayIsTheLocalDateOfTheServersTime()
    {
        // 20:00 UTC on 13 December is 10:00 that day at UTC-10.
        long answer = new DateTimeOffset(2026, 12, 13, 20, 0, 0, TimeSpan.Zero).ToUnixTimeMilliseconds();
        // Port 0 lets the system pick a free port, read back from LocalEndpoint for the proxy
        // address below.
        TcpListener server = new TcpListener(IPAddress.Loopback, 0);
        server.Start();
        // The fake time server runs on a pool thread and answers every connection the same way
        // while the game run lasts.
        Task.Run(() =>
        {
            while (true)
            {
                using (TcpClient client = server.AcceptTcpClient())
                using (NetworkStream stream = client.GetStream())
                {
                    // A single read takes the request; its content is never looked at, so any
                    // method or path gets the same answer.
                    stream.Read(new byte[4096], 0, 4096);
                    // The reply body is 0= followed by the fixed Unix time in milliseconds.
                    string body = "0=" + answer;
                    // Content-Length uses body.Length, which matches the byte count because ASCII
                    // encodes one byte per character; Connection: close ends the response with the
                    // connection.
                    byte[] reply = Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n" + body);
                    stream.Write(reply, 0, reply.Length);
                }
            }
        });
        using (GameRun game = new GameRun())
        {
            game.Save("i\tOpenFourthMiner\t1");
            // POSIX zone names invert the sign, so Etc/GMT+10 is ten hours behind UTC.
            game.Environment["TZ"] = "Etc/GMT+10";
            // Sending the game's HTTP through this proxy makes its time request reach the
            // listener, so the day comes from answer and not from the machine clock.
            game.Environment["http_proxy"] = "http://127.0.0.1:" + ((IPEndPoint)server.LocalEndpoint).Port;
            game.Play("wait 1");
            // The expected key holds 13 December in the test process's short date format; a 14
            // December key would mean the day had been taken in UTC.
            Assert.Contains(File.ReadAllLines(game.Prefs), line => line.Contains("\tLoginDay_" + new DateTime(2026, 12, 13).ToString("d") + "\t"));
        }
        server.Stop();
    }

    [Fact]
    public void TheCardsDiamondsTakenTodayAreNotOfferedAgainAfterARestart()
    {
        using (GameRun game = new GameRun())
        {
            // The seed marks the card as owned, so its button is on the main view at start.
            game.Save("i\tIsBuyDiamondGift\t1");
            string button = MiningTests.Main + "GroupButton/btnDiamondGift";
            // first[0] is this run's only show, taken after the card's 100 diamonds were claimed.
            var first = game.Play("wait 1", "tap " + button, "tap DailyDiamondView(Clone)/GroupBackGround/btnYes", "show");
            var again = game.Play("wait 1", "show")[0];
            Assert.Equal("100", first[0][Diamonds]);
            // After the restart the button is gone and the count is still 100, so the claim was
            // saved and not paid twice.
            Assert.False(again.ContainsKey(button));
            Assert.Equal("100", again[Diamonds]);
        }
    }

    [Fact]
    public void TheGuidesFingerMovesOnWithEachStepAndStaysDoneAfterARestart()
    {
        using (GameRun game = new GameRun())
        {
            // Appended to a button path, hence the leading slash; the finger is a child of
            // whichever button the guide points at.
            const string finger = "/GuideFinger(Clone)/lblTap";
            // Three shows: before any tap, after the unlock and a second, and eight seconds after
            // the shaft's work tap.
            var screens = game.Play("show", "tap " + MiningTests.Unlock, "wait 1", "show",
                "tap " + MiningTests.Shaft + "GroupPoint/btnWork", "wait 8", "show");
            Assert.Equal("Tap", screens[0][MiningTests.Unlock + finger]);
            Assert.Equal("Tap", screens[1][MiningTests.Shaft + "GroupPoint/btnWork" + finger]);
            // The unlock button itself leaves the screen once used, finger and all.
            Assert.DoesNotContain(screens[1].Keys, k => k.StartsWith(MiningTests.Unlock));
            Assert.Equal("Tap", screens[2][MiningTests.Content + "GroupTop/GroupElevator/ElevatorItem/btnWork" + finger]);
            // The finger has left the shaft's work button for the elevator's.
            Assert.DoesNotContain(screens[2].Keys, k => k.StartsWith(MiningTests.Shaft + "GroupPoint/btnWork" + finger));

            // A restart shows no finger anywhere, so the guide's progress is kept in the save.
            var again = game.Play("show")[0];
            Assert.DoesNotContain(again.Keys, k => k.EndsWith(finger));
        }
    }
}

/// <summary>
/// xUnit runs the tests of one collection one at a time; these share the running game's singletons
/// and PlayerPrefs.
/// </summary>
[Collection("in-process")]
public class DailyRulesTests
{
    [Fact]
    public void TheBoughtDiamondCardGivesItsDiamondsOnceADay()
    {
        MainView main = Singletons<ViewManager>.Instance.GetView<MainView>();
        // The store reports success only while paid is set; the finally clears it even if the
        // purchase throws, so later tests see purchases fail.
        AppStore.SetPaid(true);
        try
        {
            PaymentManager.Instance.BuyShopItem(8, null);
        }
        finally
        {
            AppStore.SetPaid(false);
        }
        // The purchase asks the time server for today.
        Engine.Run(1);
        Assert.True(main.btnDiamondGift.gameObject.activeSelf);

        // Read after the purchase, because buying the card already added diamonds of its own.
        int diamonds = Singletons<Playerinfo>.Instance.Diamond;
        main.btnDiamondGift.onClick.Invoke();
        Singletons<ViewManager>.Instance.GetView<DailyDiamondView>().transform.Find("GroupBackGround/btnYes").GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
        Assert.Equal(diamonds + 100, Singletons<Playerinfo>.Instance.Diamond);
        // The claim is recorded as DiamondGiftDay 1, and reopening the main view below then keeps
        // the button hidden.
        Assert.Equal(1, PlayerPrefsTools.GetInt("DiamondGiftDay"));

        // OnOpen refreshes the main view as a start would, and one more second lets it settle
        // before the check.
        main.OnOpen();
        Engine.Run(1);
        Assert.False(main.btnDiamondGift.gameObject.activeSelf);
    }

    [Fact]
    public void APooledItemIsHandedOutAndTakenBack()
    {
        Transform parent = Singletons<ViewManager>.Instance.UIRoot;
        // The shared pool, so every item spawned here is despawned again before the test ends.
        PoolPrefab pool = PoolManager.instance.poolPrefab;
        CollectItem item = pool.DoSpawnItem<CollectItem>("CollectItem", parent, Vector3.zero);
        Assert.Same(parent, item.transform.parent);
        Assert.True(item.gameObject.activeSelf);
        pool.DoDeSpawn(item.transform);
        Assert.False(item.gameObject.activeSelf);
        // The despawned item is handed out again instead of a new one; the extra 1 gives this
        // spawn the timer the next lines outlive.
        Assert.Same(item, pool.DoSpawnItem<CollectItem>("CollectItem", parent, Vector3.zero, 1));

        // Taken back early and handed out again, the item outlives its first timer.
        pool.DoDeSpawn(item.transform);
        // Spawned again without a timer, the earlier one-second timer must not despawn it; running
        // 1.5 s goes past that timer's end.
        Assert.Same(item, pool.DoSpawnItem<CollectItem>("CollectItem", parent, Vector3.zero));
        Engine.Run(1.5f);
        Assert.True(item.gameObject.activeSelf);
        pool.DoDeSpawn(item.transform);
    }

    [Fact]
    public void ClearingAPoolTakesItsItemsOutOfTheScene()
    {
        // A pool of its own on a new GameObject, so Clear leaves the shared pool untouched.
        PoolPrefab pool = new GameObject("Pool").AddComponent<PoolPrefab>();
        CollectItem open = pool.DoSpawnItem<CollectItem>("CollectItem", Singletons<ViewManager>.Instance.UIRoot, Vector3.zero);
        pool.Clear();
        // Unity completes a Destroy at the end of a frame, so one frame passes before the check.
        Engine.Frame();
        // Unity's overloaded == is true for a destroyed object even though the C# reference is not
        // null; Assert.Null would not see the destruction.
        Assert.True(open == null);
        // The test's own pool object is destroyed so nothing of it remains in the scene.
        UnityEngine.Object.Destroy(pool.gameObject);
    }
}
