/*
 * Plays whole launches through the Game harness to check the result screen, the town, and the ways
 * back to the title and work scenes. Each test seeds saved preferences through the Game
 * constructor and runs a command script with Play. It then reads the printed log of scenes, sounds
 * and shown objects, and the preferences file. When one Game plays twice, both launches share its
 * data folder, so the second starts from what the first saved.
 */
using System.Linq;
using Xunit;
using static Game;

public class ResultTownTests
{
    /// <summary>
    /// The harness turns each "answer right" into a show, then a tap on the stamp if the front
    /// page's sum is correct or a swipe otherwise, then a 0.8 second wait.
    /// </summary>
    const string Answers = "answer right; answer right; answer right; answer right; answer right; answer right; answer right";
    /// <summary>A second session (no help) from the title to the clock's start.</summary>
    const string ToWork = "wait 0.1; tap buttonStart; wait 1; wait 4.1";
    const string ToTown = "wait 0.1; tap buttonTown; wait 1.2";

    [Fact]
    public void WinBanksPayAndTheRankAndLevelFollow()
    {
        var game = new Game("firstPlayNyanKo=1", "SaleryNyanKo=10", "SaleryNyanKoUpLevel=297");
        // The first show lists the screen right after the seven answers, and the second comes
        // after 62 more seconds.
        var output = game.Play(ToWork + "; " + Answers + "; show; wait 62; show; tap buttonGoTitle; wait 0.3");
        // Cutting the log before the last "show " makes Visible read the first show's listing,
        // taken just after the answers.
        Assert.True(Visible(output.Substring(0, output.LastIndexOf("show ")), "objHoanThanhChiTieu"));
        Assert.Contains("sound bg_win", output);
        Assert.Equal("textGetCoin \"6nyan\"", Line(output, "textGetCoin"));
        Assert.Equal("textJob \"にゃんこ 課長\"", Line(output, "textJob"));
        // The pay and level counters both grow by the 6 earned: 10 + 6 = 16 and 297 + 6 = 303.
        Assert.Equal(new[] { "16", "303", "1", "2" }, new[] { "SaleryNyanKo", "SaleryNyanKoUpLevel", "levelNyanKo", "GroupQuestion" }.Select(game.Pref));
        Assert.EndsWith("scene WorkScene\nsound bg_work\n", output);
        Assert.Equal("40", game.Pref("mana"));
        Assert.Equal("課長", game.Pref("chucVu"));
    }

    [Fact]
    public void ResultLeadsToTownOrBackToTheStart()
    {
        var game = new Game("firstPlayNyanKo=1", "mana=20");
        // The first launch leaves the result screen with Escape, and the log must end on SceneLoad
        // and then Title.
        var output = game.Play(ToWork + "; wait 52; key Escape; wait 0.1");
        Assert.EndsWith("scene SceneLoad\nscene Title\nsound bg_title\n", output);
        // This second launch reuses the data folder, so it starts from the preferences the first
        // launch saved.
        output = game.Play(ToWork + "; wait 52; tap buttonGoTitle; wait 0.3; tap buttonGoTown; wait 1");
        Assert.Contains("scene Result\nsound bg_result\n", output);
        Assert.Contains("scene Town\nsound bg_town\n", output);
        // Only one work session may appear in this launch's log, so buttonGoTown must not open a
        // second one.
        Assert.Single(System.Text.RegularExpressions.Regex.Matches(output, "scene WorkScene"));
        // Mana starts at 20 from the seeded preferences and must read 0 after both launches.
        Assert.Equal("0", game.Pref("mana"));
    }

    [Fact]
    public void BuyingABuildingSpendsPayAndIsKept()
    {
        var game = new Game("SaleryNyanKo=300");
        var output = game.Play(ToTown + "; show; tap listItem0; show; tap buttonBuy; wait 0.3; show");
        var opened = Block(output, 2);
        Assert.Equal("textTotalMoney \"300nyan\"", Line(Block(output, 1), "textTotalMoney"));
        Assert.True(Visible(opened, "dialogBuy"));
        Assert.Equal("textPrice \"150nyan\"", Line(opened, "textPrice"));
        Assert.Equal("textName1 \"にゃんこハウス\"", Line(opened, "textName1"));
        Assert.False(Visible(output, "dialogBuy"));
        Assert.Equal("textTotalMoney \"150nyan\"", Line(output, "textTotalMoney"));
        // The number after # is compared exactly as printed.
        Assert.Equal("listItem0 #36", Line(output, "listItem0"));
        Assert.True(Visible(output, "showTown0"));
        // Buying spends the shown price: 300 - 150 = 150.
        Assert.Equal("150", game.Pref("SaleryNyanKo"));
        // In the second launch the already bought item is tapped again. Its only show must list no
        // buy dialog, and the pay and the count of towns stay unchanged.
        output = game.Play(ToTown + "; tap listItem0; show; tap buttonBuy; wait 0.3; tap buttonGoTitle; wait 0.3; tap buttonTwitter; wait 1.1");
        Assert.False(Visible(output, "dialogBuy"));
        Assert.Equal("150", game.Pref("SaleryNyanKo"));
        Assert.True(Visible(output, "showTown0"));
        Assert.False(Visible(output, "showTown1"));
        Assert.Equal("1", game.Pref("numOfTownHave"));
    }

    [Fact]
    public void NotEnoughPayShowsItsDialogAndADragIsAScroll()
    {
        // With 100 against a price of 150, the not-enough dialog opens instead of the buy dialog.
        // After it is closed, the drag must leave neither dialog open.
        var output = new Game("SaleryNyanKo=100").Play(ToTown + "; show; tap listItem0; show; tap buttonClose1; drag listItem0 3; show");
        var start = Block(output, 1);
        // At the start of the list the next arrow is hidden while back is shown.
        Assert.False(Visible(start, "next"));
        Assert.True(Visible(start, "back"));
        var opened = Block(output, 2);
        Assert.True(Visible(opened, "dialogNotEnoughMoney"));
        Assert.Equal("textPrice2 \"150nyan\"", Line(opened, "textPrice2"));
        Assert.False(Visible(output, "dialogNotEnoughMoney") || Visible(output, "dialogBuy"));
    }

    [Fact]
    public void TownButtonsLeadToTitleAndWork()
    {
        // With mana at 0, going to work shows dialogMana, and watching the ad must bring mana to
        // 10 and return to the town.
        var game = new Game("mana=0");
        var output = game.Play(ToTown + "; tap buttonGoWork; wait 0.3; show; tap buttonClose2; tap buttonGoWork; wait 0.3; tap buttonAds; wait 0.1; key Escape; wait 0.1");
        Assert.True(Visible(output, "dialogMana"));
        Assert.Contains("ad Finished\nscene Town\n", output);
        Assert.Equal("10", game.Pref("mana"));
        Assert.EndsWith("scene SceneLoad\nscene Title\nsound bg_title\n", output);
        // A fresh Game with no seeded preferences reaches work, and mana must read 50 afterwards.
        game = new Game();
        output = game.Play(ToTown + "; tap buttonGoWork; wait 0.3");
        Assert.EndsWith("scene WorkScene\nsound bg_work\n", output);
        Assert.Equal("50", game.Pref("mana"));
        output = game.Play(ToTown + "; tap buttonGoTitle; wait 0.3");
        Assert.EndsWith("scene SceneLoad\nscene Title\nsound bg_title\n", output);
    }

    [Fact]
    public void OneSoundControlAcrossScenesAndTheIpadCamera()
    {
        var game = new Game();
        var output = game.Play(ToTown + "; key Escape; wait 0.1; tap buttonStart; wait 1; show");
        // Exactly one SoundControl may be listed after moving from town to title to work.
        Assert.Single(Shown(output), "SoundControl");
        Assert.False(Visible(output, "mark"));
        // The device model is passed to the next launch through its environment variable, and with
        // it set the mark must appear.
        game.Settings["GAME_DEVICE_MODEL"] = "iPad7,5";
        Assert.True(Visible(game.Play("wait 0.1; tap buttonStart; wait 1; show"), "mark"));
    }

    [Fact]
    public void UnknownCommandsAndNamesAreReportedAndPlayGoesOn()
    {
        // An unknown command and a tap on a missing name are each reported in the log, and the
        // script still reaches the town.
        var output = new Game().Play("jump; tap nobody; wait 0.1; tap buttonTown; wait 1.2");
        Assert.Contains("unknown command: jump\nnothing to touch named nobody\n", output);
        Assert.Contains("scene Town", output);
    }
}
