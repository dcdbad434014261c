using UnityEngine;
using Xunit;

public class LaunchTests
{
    [Fact]
    public void FirstRunAgreeReachesStartScene()
    {
        using (var g = new Game(firstRun: true))
        {
            Assert.Contains("AlertWin", g.Tree("Canvas"));
            Assert.Contains("privacy", g.Run("call Canvas/AlertWin AlertWin.showPrivacy"));
            var output = g.Run("call Canvas/AlertWin AlertWin.agree", "wait 3");
            Assert.Equal(0, PlayerPrefs.GetInt("firstRun", 1));
            Assert.Contains("Cannot connect", output);
            Assert.Contains("[ad] splash", output);
            Assert.Equal("StartScene", g.Scene);
            Assert.Contains("[audio] play start", output);
            Assert.Contains("titleImg", g.Tree("Canvas"));
        }
    }

    [Fact]
    public void FirstRunDisagreeQuits()
    {
        using (var g = new Game(firstRun: true))
        {
            Assert.Contains("Application.Quit", g.Run("call Canvas/AlertWin AlertWin.disagree"));
            Assert.True(Engine.QuitRequested);
        }
    }

    [Fact]
    public void SecondRunSkipsTheDialog()
    {
        using (var g = new Game())
        {
            Assert.Equal("StartScene", g.Scene);
            Assert.DoesNotContain("AlertWin", g.Tree("Canvas"));
        }
    }

    [Fact]
    public void EscapeAsksBeforeLeaving()
    {
        using (var g = new Game())
        {
            g.Run("key Escape");
            Assert.Equal("确定退出应用？", g.Text("Canvas/MessageBox/win/Text"));
            Assert.DoesNotContain("moveTaskToBack", g.Run("call Canvas/MessageBox MessageBox.noBtnClick"));
            Assert.DoesNotContain("MessageBox", g.Tree("Canvas"));
            g.Run("key Escape");
            Assert.Contains("[device] moveTaskToBack", g.Run("call Canvas/MessageBox MessageBox.yesBtnClick"));
            Assert.Equal("StartScene", g.Scene);
        }
    }
}
