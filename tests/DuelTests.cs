using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class DuelTests
{
    static Game Start(bool fromStart)
    {
        var g = new Game();
        if (fromStart) g.Run("call Canvas StartScene.duizhanClick", "wait 1");
        else g.Run("call Canvas StartScene.onShuerteClick", "wait 1", "call Canvas shuerte_SelectGame.OnDZClick", "wait 1");
        Assert.Equal(0, Board(g, 1).Count(b => b.gameObject.activeSelf));
        g.Run("call Canvas shuerte_gm_dz.Player1ReadyClick", "wait 2");
        Assert.Equal(new Color32(144, 198, 134, 255), (Color32)g.Find("Canvas/READY_DLG/player1Ready").GetComponent<Image>().color);
        Assert.Equal(0, Board(g, 2).Count(b => b.gameObject.activeSelf));
        Assert.Contains("play begin", g.Run("call Canvas shuerte_gm_dz.Player2ReadyClick", "wait 2"));
        foreach (int p in new[] { 1, 2 })
            Assert.Equal(Enumerable.Range(1, 25), Board(g, p).Select(b => int.Parse(b.GetComponentInChildren<Text>().text)).OrderBy(n => n));
        return g;
    }

    static shuerte_Block[] Board(Game g, int p) => g.Find($"Canvas/BG/playerPanel{p}/blockPanel").GetComponentsInChildren<shuerte_Block>(true);

    static string Tap(Game g, int p, int n)
    {
        var i = Board(g, p).ToList().FindIndex(b => b.m_number == n);
        return g.Run($"call Canvas/BG/playerPanel{p}/blockPanel/shuerte_block(Clone)[{i}] shuerte_Block.onMouseDown");
    }

    static void Play(Game g, int p) { for (int n = 1; n <= 25; n++) Tap(g, p, n); g.Run("wait 1"); }

    [Fact]
    public void PlayerOneWins()
    {
        using (var g = Start(true))
        {
            Assert.Equal("gm_duizhan", g.Scene);
            for (int n = 1; n <= 10; n++) Tap(g, 2, n);
            Play(g, 1);
            Assert.Equal("胜利", g.Text("Canvas/FINISH_DLG/player1Finish/Text"));
            Assert.Equal("失败", g.Text("Canvas/FINISH_DLG/player2Finish/Text"));
            var time = g.Text("Canvas/BG/toolPanel/timer1");
            Assert.Equal(time, g.Text("Canvas/FINISH_DLG/toolPanel/Text"));
            g.Run("wait 1");
            Assert.Equal(time, g.Text("Canvas/BG/toolPanel/timer1"));
            Assert.Equal(time, g.Text("Canvas/BG/toolPanel/timer2"));
            g.Run("call Canvas shuerte_gm_dz.restartClick", "wait 1");
            Assert.Equal(Color.white, g.Find("Canvas/READY_DLG/player1Ready").GetComponent<Image>().color);
            Assert.Equal(25, Board(g, 1).Count(b => !b.gameObject.activeSelf && !b.m_bfound));
        }
    }

    [Fact]
    public void PlayerTwoWinsAfterReturnDeclined()
    {
        using (var g = Start(false))
        {
            Assert.Equal("gm_shuerte_dz", g.Scene);
            g.Run("call Canvas shuerte_gm_dz.returnClick");
            var time = g.Text("Canvas/BG/toolPanel/timer1");
            g.Run("wait 1");
            Assert.Equal(time, g.Text("Canvas/BG/toolPanel/timer1"));
            Assert.Equal("你是否要退出对战？", g.Text("Canvas/MessageBox/win/Text"));
            g.Run("call Canvas/MessageBox MessageBox.noBtnClick", "wait 1");
            Assert.NotEqual(time, g.Text("Canvas/BG/toolPanel/timer1"));
            Play(g, 2);
            Assert.Equal("失败", g.Text("Canvas/FINISH_DLG/player1Finish/Text"));
            Assert.Equal("胜利", g.Text("Canvas/FINISH_DLG/player2Finish/Text"));
            g.Run("call Canvas shuerte_gm_dz.returnClick", "call Canvas/MessageBox MessageBox.yesBtnClick", "wait 1");
            Assert.Equal("selectLevel_shuerte", g.Scene);
        }
    }

    [Fact]
    public void WrongTapDoesNotCount()
    {
        using (var g = Start(true))
        {
            var dz = g.Find("Canvas").GetComponent<shuerte_gm_dz>();
            Assert.Contains("play pick", Tap(g, 1, 1));
            var wrong = Tap(g, 1, 3);
            Assert.Contains("play blockClick", wrong);
            Assert.DoesNotContain("pick", wrong);
            Assert.Equal(2, dz.m_currNeedNumberPlayer1);
            Assert.False(Board(g, 1).First(b => b.m_number == 3).m_bfound);
            Assert.Equal(Color.black, Board(g, 1).First(b => b.m_number == 3).GetComponentInChildren<Text>().color);
            Assert.Contains("play pick", Tap(g, 1, 2));
            Assert.Equal(1, dz.m_currNeedNumberPlayer2);
        }
    }
}
