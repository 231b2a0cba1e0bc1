/*
 * Checks a new game's first screen and that a second start on the same save shows the shaft
 * unlocked by the first. Also checks that music switched off keeps a newly requested track silent,
 * on the shared in-process game.
 */
using Xunit;

/// <summary>
/// The start: from the start command to the main screen, and the save read back.
/// </summary>
public class StartTests
{
    private const string Main = MiningTests.Main;
    private const string Obs = MiningTests.Unlock;
    private const string Shaft = MiningTests.Shaft;

    [Fact]
    public void NewGameShowsTheMainScreenAndASecondStartReadsItsSave()
    {
        using (GameRun game = new GameRun())
        {
            // Only the first screen, taken before the tap, is read; the tap still unlocks the
            // shaft so the save holds it at quit.
            var screen = game.Play("show", "tap " + Obs, "wait 1", "show")[0];
            Assert.Equal("10", screen[Main + "GroupTop/GroupGold/picBg/lblValue"]);
            Assert.Equal("0", screen[Main + "GroupTop/GroupDiamond/picBg/lblValue"]);
            Assert.Equal("10", screen[Obs + "/lblGoldValue"]);
            Assert.Equal("[button]", screen[Main + "Scroll View/Viewport/Content/GroupTop/GroupWarehouse/btnWork"]);
            Assert.Equal("0", screen[Main + "Scroll View/Viewport/Content/GroupTop/GroupElevator/lblGoldValue"]);

            // A second start of the game on the same save file.
            var again = game.Play("show")[0];
            Assert.Equal("1", again[Shaft + "GroupElevator/GroupLayer/picBg/lblLayer"]);
            Assert.Equal("1", again[Shaft + "btnLevelUp/lbllevel"]);
            Assert.False(again.ContainsKey(Obs));
        }
    }
}

[Collection("in-process")]
public class StartRulesTests
{
    [Fact]
    public void ANewTrackStaysSilentWhileMusicIsOff()
    {
        PlaySoundManager sound = PlaySoundManager.Instance;
        sound.SetMusic(false);
        // A scene asks for its track, as each load of the start scene does.
        sound.PlayMusic("BGM");
        bool playing = sound.GetComponent<UnityEngine.AudioSource>().isPlaying;
        // Music is switched back on before the assert, so a failure cannot leave it off for the
        // other in-process tests.
        sound.SetMusic(true);
        Assert.False(playing);
    }
}
