using Xunit;

public class LaunchTests
{
    [Fact]
    public void FirstRunAgreeReachesStartScene()
    {
        using (var g = new Game(firstRun: true))
        {
            Assert.Contains("AlertWin", g.Tree("Canvas"));
            var shown = g.Run("call Canvas/AlertWin AlertWin.showPrivacy");
            Assert.Contains("privacy", shown);
            var output = g.Run("call Canvas/AlertWin AlertWin.agree", "wait 3");
            Assert.Equal(0, UnityEngine.PlayerPrefs.GetInt("firstRun", 1));
            Assert.Contains("Cannot connect", output);
            Assert.Equal("StartScene", g.Scene);
            Assert.Contains("[audio] play start", output);
            Assert.Contains("titleImg", g.Tree("Canvas"));
        }
    }
}
