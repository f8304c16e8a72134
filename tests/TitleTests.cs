using Xunit;
using static Game;

public class TitleTests
{
    [Fact]
    public void FirstLaunchWritesDefaultsAndAdvancesTheGroup()
    {
        var game = new Game();
        var output = game.Play("wait 0.1");
        Assert.StartsWith("scene SceneLoad\nscene Title\n", output);
        foreach (var key in new[] { "firstPlayNyanKo", "SaleryNyanKo", "CreateDBNyanKo", "levelNyanKo", "SaleryNyanKoUpLevel" })
            Assert.Equal("0", game.Pref(key));
        Assert.Equal("1", game.Pref("GroupQuestion"));
        game.Restart();
        game.Play("wait 0.1");
        Assert.Equal("2", game.Pref("GroupQuestion"));
    }
}
