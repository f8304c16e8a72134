/*
 * Drives the work scene, where the player answers pages against a countdown, through Game.Play
 * scripts. It checks sounds, page texts, snapshots and saved prefs. Most tests start from ToWork,
 * which leaves the clock running. Before slices the log by show count so that one snapshot can be
 * checked on its own.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;
using static Game;

public class WorkTests
{
    /// <summary>From the title to the clock's start (first play: through the help) and the front page ready.</summary>
    const string ToWork = "wait 0.1; tap buttonStart; wait 1; tap objCancelHelp; wait 4.1";

    static string Before(string output, int shows)
    {
        // Splitting on "show " gives the text before the first show, then one part per show.
        // Keeping shows + 1 parts ends the log with that snapshot. For example, shows = 1 keeps
        // the first snapshot only.
        var parts = output.Split("show ");
        return string.Join("show ", parts.Take(shows + 1));
    }

    [Fact]
    public void FirstSessionShowsHelpThenStartAnimationPagesAndCountdown()
    {
        var game = new Game();
        var output = game.Play("wait 0.1; tap buttonStart; wait 1; show; tap objCancelHelp; wait 1.1; show; wait 2.5; show; wait 40; show");
        var help = Before(output, 1);
        Assert.True(Visible(help, "objHelpScreen") && Visible(help, "objCancelHelp"));
        // With no saved level the room uses objBan sprite #4. The level-3 test below expects #5.
        Assert.Equal("objBan #4", Line(help, "objBan"));
        Assert.True(Visible(Before(output, 2), "animationStart"));
        // Three pages are dealt, and each one reads a number plus 2 followed by its sum.
        var dealt = Shown(Before(output, 3)).Where(l => l.StartsWith("text \"")).ToArray();
        Assert.Equal(3, dealt.Length);
        Assert.All(dealt, t => Assert.Matches(@"^text ""\d+ \+ 2\\n= \d+""$", t));
        Assert.True(Visible(output, "coutDown"));
        // The first session marks the help as seen, so a second start skips it.
        Assert.Equal("1", game.Pref("firstPlayNyanKo"));
        output = game.Play("wait 0.1; tap buttonStart; wait 1; show");
        Assert.False(Visible(output, "objHelpScreen"));
    }

    [Fact]
    public void RoomIsDressedForTheLevel()
    {
        var output = new Game("levelNyanKo=3").Play("wait 0.1; tap buttonStart; wait 1; show");
        Assert.Equal("objBan #5", Line(output, "objBan"));
        Assert.Equal("objHopButDen #4", Line(output, "objHopButDen"));
    }

    [Fact]
    public void AnswersScoreAndPayAndAWrongOneCostsPayAndStreak()
    {
        var game = new Game();
        var output = game.Play(ToWork + "; answer right; answer right; answer right; answer right; answer wrong; answer right; answer right; answer right; wait 60; show");
        // Seven right answers give seven correct-or-pass sounds, and the one wrong answer gives
        // one incorrect sound.
        Assert.Equal(7, Regex.Matches(output, "sound sound_(correct|pass)\n").Count);
        Assert.Single(Regex.Matches(output, "sound sound_inCorrect\n"));
        var texts = Regex.Matches(output, @"page\d #0\n\s+text ""([^""]*)""").Select(m => m.Groups[1].Value).ToArray();
        // Every answer turns to a new page, so eight answers show eight distinct front-page texts.
        Assert.Equal(8, texts.Distinct().Count());
        Assert.Contains("sound bg_win", output);
        // The shown pay of 2nyan is what remains after the wrong answer's cost.
        Assert.Equal("textGetCoin \"2nyan\"", Line(output, "textGetCoin"));
    }

    [Fact]
    public void StreakRaisesConcentrationAndSlowsTheClockWrongAnswerDropsIt()
    {
        var output = new Game().Play(ToWork + "; answer right; answer right; answer right; show; wait 41; show; answer wrong; show");
        // After three right answers in a row, concentration reaches medium but not high.
        var streak = Before(output, 4);
        Assert.True(Visible(streak, "concentrateMedium"));
        Assert.False(Visible(streak, "concentrateHigh"));
        // Even 41 seconds later the countdown is not shown, because the streak slows the clock.
        Assert.False(Visible(Before(output, 5), "coutDown"));
        Assert.False(Visible(output, "concentrateMedium"));
    }

    [Fact]
    public void EscapeAsksBeforeLeavingAndTheTitleStillWorksAfter()
    {
        var game = new Game();
        // Answering no returns to work, where answers still score. Answering yes goes to the
        // title, and Start there still opens the work scene.
        var output = game.Play(ToWork + "; key Escape; show; tap no; wait 0.1; answer right; key Escape; tap yes; wait 0.1; tap buttonStart; wait 1");
        Assert.True(Visible(Before(output, 1), "dialog"));
        Assert.Matches("sound sound_(correct|pass)", output);
        Assert.Contains("scene SceneLoad\nscene Title\n", output);
        Assert.EndsWith("scene WorkScene\nsound bg_work\n", output);
        Assert.Equal("3", game.Pref("GroupQuestion"));
    }

    [Fact]
    public void LostSessionFadesToResultWithNothingEarned()
    {
        var game = new Game();
        // One right answer followed by a timeout loses. Time-up and lose music play, the lose
        // panel shows, and nothing is earned or saved.
        var output = game.Play(ToWork + "; answer right; wait 47; show; wait 3; show");
        Assert.Contains("sound sound_timeUp\nsound bg_lose\n", output);
        Assert.True(Visible(Before(output, 2), "lose"));
        Assert.Equal("textGetCoin \"0nyan\"", Line(output, "textGetCoin"));
        Assert.Equal("0", game.Pref("SaleryNyanKo"));
        Assert.Equal("0", game.Pref("SaleryNyanKoUpLevel"));
    }

    [Fact]
    public void ShortSwipePutsThePageBack()
    {
        // A drag of -1 is too short to turn the page. No answer sound plays, and the front page's
        // text matches before and after.
        var output = new Game().Play(ToWork + "; show; drag - 1; wait 0.8; show");
        Assert.DoesNotContain("sound sound_", output);
        Assert.Equal(Regex.Match(Block(output, 1), @"page\d #0\n.*").Value, Regex.Match(Block(output, 2), @"page\d #0\n.*").Value);
    }
}
