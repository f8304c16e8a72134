/*
 * Drives the title screen through Game.Play scripts of semicolon-separated commands (wait, tap,
 * key, show). Each test checks the returned log of scene, sound, share and show lines, and the
 * saved prefs. Most tests start a fresh Game, sometimes seeded with a pref such as mana=0. A few
 * reuse one Game across several Play calls, so prefs written in one run carry into the next.
 * Visible, Line and Block come from Game and read the show snapshots in that log.
 */
using System.Linq;
using Xunit;
using static Game;

public class TitleTests
{
    [Fact]
    public void FirstLaunchWritesDefaultsAndAdvancesTheGroup()
    {
        var game = new Game();
        // The leading wait 0.1 lets the title finish loading, and a first launch must log
        // SceneLoad before Title.
        var output = game.Play("wait 0.1");
        Assert.StartsWith("scene SceneLoad\nscene Title\n", output);
        foreach (var key in new[] { "firstPlayNyanKo", "SaleryNyanKo", "CreateDBNyanKo", "levelNyanKo", "SaleryNyanKoUpLevel" })
            Assert.Equal("0", game.Pref(key));
        // GroupQuestion advances once per Play on the same Game: 1 after the first run, 2 after
        // the second.
        Assert.Equal("1", game.Pref("GroupQuestion"));
        game.Play("wait 0.1");
        Assert.Equal("2", game.Pref("GroupQuestion"));
    }

    [Fact]
    public void SoundButtonSwitchesSpriteAndVolume()
    {
        // Sound is toggled off and back on. The help tap in between plays btn_ok marked muted, and
        // the final help tap plays it plainly.
        var output = new Game().Play("wait 0.1; show; tap buttonSound; show; tap buttonHelp; wait 0.6; tap buttonClose; tap buttonSound; show; tap buttonHelp");
        // Captures the sprite id printed after buttonSound in each of the three snapshots, in
        // order.
        var sprites = System.Text.RegularExpressions.Regex.Matches(output, "buttonSound (#\\d+)").Select(m => m.Groups[1].Value).ToArray();
        // One toggle changes the sprite, and a second toggle returns it to the first.
        Assert.NotEqual(sprites[0], sprites[1]);
        Assert.Equal(sprites[0], sprites[2]);
        Assert.Contains("sound btn_ok (muted)\n", output);
        Assert.EndsWith("sound btn_ok\n", output);
    }

    [Fact]
    public void StartWorkSpendsManaAndSavesIt()
    {
        var game = new Game();
        var output = game.Play("wait 0.1; tap buttonStart; wait 1");
        Assert.EndsWith("scene WorkScene\nsound bg_work\n", output);
        // Each start lowers the saved mana by 10, giving 50 and then 40. The second run reads the
        // value the first one saved.
        Assert.Equal("50", game.Pref("mana"));
        game.Play("wait 0.1; tap buttonStart; wait 1");
        Assert.Equal("40", game.Pref("mana"));
    }

    [Fact]
    public void StartWithoutManaOpensTheManaDialogThatCloseCloses()
    {
        var output = new Game("mana=0").Play("wait 0.1; tap buttonStart; wait 1; show; tap buttonClose; show");
        Assert.DoesNotContain("scene WorkScene", output);
        // The prefix up to the last show holds only the snapshot taken while the dialog was open.
        var opened = output.Substring(0, output.LastIndexOf("show "));
        Assert.True(Visible(opened, "dialogMana") && Visible(opened, "buttonClose"));
        Assert.False(Visible(output, "dialogMana") || Visible(output, "buttonClose"));
    }

    [Fact]
    public void HelpClosesWithCloseButtonOrEscape()
    {
        var output = new Game().Play("wait 0.1; tap buttonHelp; wait 0.6; show; key Escape; show");
        // The prefix up to the last show is the snapshot taken before Escape, with help still up.
        Assert.True(Visible(output.Substring(0, output.LastIndexOf("show ")), "helpScreen"));
        Assert.False(Visible(output, "helpScreen"));
        output = new Game().Play("wait 0.1; tap buttonHelp; wait 0.6; tap buttonClose; show");
        Assert.False(Visible(output, "helpScreen"));
        Assert.True(Visible(output, "buttonStart"));
    }

    [Fact]
    public void ButtonsCoveredByHelpTakeNoTap()
    {
        var game = new Game();
        // While help is open, taps on Start and Town must do nothing. After help is closed, the
        // same Town tap loads the town.
        var output = game.Play("wait 0.1; tap buttonHelp; wait 0.6; tap buttonStart; tap buttonTown; wait 1.2; show; tap buttonClose; tap buttonTown; wait 1.2");
        Assert.True(Visible(Block(output, 1), "helpScreen"));
        Assert.DoesNotContain("scene WorkScene", output);
        // A null mana pref shows that the covered Start tap never spent mana.
        Assert.Null(game.Pref("mana"));
        Assert.Contains("scene Town\n", output);
    }

    [Fact]
    public void TownButtonLoadsTheTown()
    {
        var output = new Game().Play("wait 0.1; tap buttonTown; wait 1.2");
        Assert.Contains("scene SceneLoadTown\n", output);
        Assert.Contains("scene Town\nsound bg_town\n", output);
    }

    [Fact]
    public void SharesNeedConnectionAndApp()
    {
        var game = new Game();
        // Block(output, 1) is the snapshot taken with the not-installed dialog up. The Town tap
        // behind that dialog must not load the town.
        var output = game.Play("wait 0.1; tap buttonTwitter; wait 1.1; show; tap buttonTown; wait 1.2; tap buttonClose; show; tap buttonFace; wait 1.1");
        Assert.Equal("textInstallApp \"Twitter \\n アプリはまだ設定されていません\"", Line(Block(output, 1), "textInstallApp"));
        Assert.True(Visible(Block(output, 1), "diaglogInstallApp"));
        Assert.False(Visible(output, "diaglogInstallApp") || Visible(output, "textInstallApp") || output.Contains("scene SceneLoadTown"));
        // The facebook share goes through although no share apps are set yet, and its message ends
        // with a link.
        Assert.Contains("share facebook: 【にゃんこ係長】私の役職は係長です。タウン開拓率0%！ http://games.example/nyanko/nyanko.html", output);
        // Settings entries change what the next Play sees: which share apps are installed and,
        // below, whether the device is online.
        game.Settings["GAME_INSTALLED_APPS"] = "twitter,line";
        output = game.Play("wait 0.1; tap buttonLine; wait 1.1; tap buttonTwitter; wait 1.1");
        Assert.Contains("share line: 【にゃんこ係長】私の役職は係長です。タウン開拓率0%！\n", output);
        Assert.Contains("share twitter: 【にゃんこ係長】私の役職は係長です。タウン開拓率0%！#にゃんこ係長 #gamestudio\n", output);
        game.Settings["GAME_ONLINE"] = "0";
        output = game.Play("wait 0.1; tap buttonFace; wait 1.1; show");
        Assert.DoesNotContain("share facebook", output);
        Assert.True(Visible(output, "dialogNotConnect"));
    }

    [Fact]
    public void DebugPanelGrantsPayFillsManaResetsAndForcesGroup()
    {
        var game = new Game("mana=0");
        game.Play("wait 0.1; tap btnDebug; tap btn10; wait 1.1; tap btn100; wait 1.1; tap btnGroupThree; wait 1.1");
        // Pay grants add up: 10 + 100 = 110. btnGroupThree forces GroupQuestion to 3.
        Assert.Equal("110", game.Pref("SaleryNyanKo"));
        Assert.Equal("3", game.Pref("GroupQuestion"));
        game.Play("wait 0.1; tap btnDebug; tap btn1000; wait 1.1; tap btnReset; wait 1.1; tap btnFullmana; wait 1.1; tap btnExit; show; tap buttonStart; wait 1");
        // The 1000 grant is wiped by reset, so pay ends at 0. Full mana followed by one start
        // leaves 50.
        Assert.Equal("0", game.Pref("SaleryNyanKo"));
        Assert.Equal("50", game.Pref("mana"));
    }

    [Fact]
    public void SpaceAsksBeforeQuitting()
    {
        var output = new Game().Play("wait 0.1; key Space; show; tap no; wait 0.1; show; key Space; tap yes; show");
        // Cuts the log before the second Title snapshot, so the dialog must show in the first one,
        // right after Space.
        Assert.True(Visible(output.Substring(0, output.IndexOf("show Title", output.IndexOf("show Title") + 1)), "dialog"));
        Assert.EndsWith("quit\n", output);
        // Exactly two Title snapshots confirm that answering no kept the game running.
        Assert.Equal(2, output.Split("show Title").Length - 1);
    }

    [Fact]
    public void FinishedAdAddsManaAndMissingAdShowsNotice()
    {
        var game = new Game("mana=0");
        var output = game.Play("wait 0.1; tap buttonStart; wait 1; tap buttonAds; wait 0.1");
        // A finished ad returns to the title and adds 10 to the empty mana.
        Assert.Contains("ad Finished\nscene Title\n", output);
        Assert.Equal("10", game.Pref("mana"));
        game = new Game("mana=0");
        // Turning the ad service's ready flag off sends the tap down the no-ads notice path.
        game.Set("UnityEngine.Advertisements.Advertisement", "ready", false);
        output = game.Play("wait 0.1; tap buttonStart; wait 1; tap buttonAds; show; wait 1.1; show");
        Assert.DoesNotContain("ad ", output);
        // The notice is visible right after the tap and gone 1.1 seconds later.
        Assert.True(Visible(output.Substring(0, output.LastIndexOf("show ")), "noAds"));
        Assert.False(Visible(output, "noAds"));
    }
}
