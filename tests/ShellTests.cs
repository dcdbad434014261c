/*
 * Covers the shell around the games: the leaderboard and feedback sent to a local server, a server
 * parameter that controls the splash ad, store links, the about window, the market review prompt,
 * and toasts. Game(server: true) runs with a server whose database lies under g.Dir, and para
 * passes server parameters. Ad and activity requests appear as lines in the harness output. Play
 * taps the age test cells in number order with a set pause, so the pause sets the finish time.
 * OpenBoard accepts the video prompt before the board opens.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class ShellTests
{
    /// <summary>
    /// Btn calls OnPaiHang on the finish dialog's leaderboard button; the tests append ADS to call
    /// the variant that asks for a video first.
    /// </summary>
    const string Board = "Canvas/PaiHang_DLG/tablePanel/", Btn = "call Canvas/FINISH_DLG_TESTMODE/btnPaihang shuerte_handlePaiHang.OnPaiHang";

    static void StartAgeTest(Game g) =>
        g.Run("call Canvas StartScene.onShuerteClick", "wait 1", "call Canvas shuerte_SelectGame.OnExamClick", "wait 1", "call Canvas shuerte_testSelect.beginTestClick", "wait 5");

    /// <summary>Taps the age test's cells in order, a pause after each, and waits for the finish dialog.</summary>
    static void Play(Game g, float pause)
    {
        // Blocks are ordered by m_number and materialized with ToList before any tap, then
        // onMouseDown is called directly on each one.
        foreach (var b in g.Find("Canvas").GetComponent<shuerte_gm>().m_initBlocksList.Select(o => o.GetComponent<shuerte_Block>()).OrderBy(b => b.m_number).ToList())
        {
            b.onMouseDown();
            g.Run("wait " + pause);
        }
        // The final wait lets the finish dialog appear.
        g.Run("wait 2");
    }

    /// <summary>Leaderboard button, yes to the video question, the video plays.</summary>
    static void OpenBoard(Game g, string call)
    {
        // The board first asks to watch a video; answering yes must log a reward video line.
        g.Run(call, "wait 1");
        Assert.Equal("观看视频后可查看排行榜，您是否同意？", g.Text("Canvas/MessageBox/win/Text"));
        Assert.Contains("[ad] reward video", g.Run("call Canvas/MessageBox MessageBox.yesBtnClick", "wait 1"));
    }

    static void EnterName(Game g, string name) =>
        g.Run("set Canvas/InputBox/win/InputField/Text Text.text \"" + name + "\"", "call Canvas/InputBox InputBox.yesBtnClick", "wait 1");

    /// <summary>
    /// Collects each order and name text in tree order, so every row reads as a rank followed by a
    /// name.
    /// </summary>
    static string Rows(Game g) => string.Join(" ", Regex.Matches(g.Tree(Board + "ScrollView"), "(order|name) text=\"([^\"]*)\"").Cast<Match>().Select(m => m.Groups[2].Value));

    // ---- the server, leaderboard, feedback, server parameters ----

    [Fact]
    public void LeaderboardRanksPlayersRefusesTakenNameAndUpdatesBest()
    {
        using (var g = new Game(server: true))
        {
            // Submits a 3-second record under another name before the local run, giving the board
            // a rival.
            var php = g.Find("Canvas").GetComponent<phpMySQL>();   // another player's phone
            php.StartCoroutine(php.submit_record("alice", 3f));
            g.Run("wait 1");
            StartAgeTest(g);
            Play(g, 0.3f);
            OpenBoard(g, Btn + "ADS");
            // A blank name leaves the input box open.
            EnterName(g, " ");
            Assert.Contains("InputBox {InputBox}", g.Tree("Canvas"));
            // A name already on the server is refused with a message box, which sureClick closes
            // before the retry.
            EnterName(g, "alice");
            Assert.Equal("昵称已经存在，请重新输入。", g.Text("Canvas/MessageBox/win/Text"));
            g.Run("call Canvas/MessageBox MessageBox.sureClick");
            OpenBoard(g, Btn + "ADS");
            EnterName(g, "bob");
            Assert.Equal("bob", PlayerPrefs.GetString("UserName"));
            Assert.Equal("当前用户：bob", g.Text(Board + "tableHeadPanel/currUserInfo1"));
            // The rank is 2 because 25 taps with 0.3 s pauses take longer than the rival's 3
            // seconds.
            Assert.Matches("名 +次：2 +纪录：" + UserData.g_bestTimeCeyan + "秒", g.Text(Board + "tableHeadPanel/currUserInfo2"));
            // The ranked list is followed by the current user's own row, so the second name
            // appears twice.
            Assert.Equal("1 alice 2 bob 2 bob", Rows(g));

            g.Run("call Canvas/PaiHang_DLG shuerte_paiHangDLG.OnClose", "call Canvas/FINISH_DLG_TESTMODE shuerte_FinishDlg.OnRestart", "wait 5");
            // With 0.04 s pauses, 25 taps take about one second of pauses, under the rival's 3
            // seconds.
            Play(g, 0.04f);
            Assert.True(UserData.g_bestTimeCeyan < 3f);
            // Btn without ADS opens the board directly, and the local player now ranks first.
            g.Run(Btn, "wait 1");
            Assert.Equal("1 bob 2 alice 1 bob", Rows(g));
        }
    }

    [Fact]
    public void MineWindowLeaderboardWithServerDown()
    {
        using (var g = new Game())
        {
            Assert.Contains("[ad] splash", g.Output);   // no server: the defaults keep the splash
            UserData.g_userName = "bob";
            g.Run("call Canvas StartScene.OnShowMineWnd", "wait 1");
            OpenBoard(g, "call Canvas/mineWindow/rect/bottom_Panel/paiHangBtn shuerte_handlePaiHang.OnPaiHangADSForMineWnd");
            // Without a server, the board reports a network failure.
            Assert.Equal("链接网络失败，请确认网络已经打开。", g.Text("Canvas/MessageBox/win/Text"));
            var php = g.Find("Canvas").GetComponent<phpMySQL>();
            php.StartCoroutine(php.query_record("bob"));
            g.Run("wait 1");
            // Without a server, query_record leaves -1 as the row number.
            Assert.Equal("-1", phpMySQL.m_queryRow.no);
        }
    }

    [Fact]
    public void FeedbackEmptyAndSent()
    {
        using (var g = new Game(server: true))
        {
            const string dlg = "Canvas/SendMe_DLG";
            // Sending with empty fields shows an error message box.
            g.Run("call Canvas StartScene.OnSendMe", "wait 1", "call " + dlg + " Feedback.OnSend", "wait 1");
            Assert.Equal("反馈信息不能为空。", g.Text("Canvas/MessageBox/win/Text"));
            g.Run("call Canvas/MessageBox MessageBox.sureClick", "set " + dlg + "/contactInput/Text Text.text qq123",
                "set " + dlg + "/messageInput/Text Text.text \"太好玩了 \"", "call " + dlg + " Feedback.OnSend", "wait 1");
            Assert.Equal("谢谢您的反馈，我们会认真对待您的意见，必要时我们会与您联系。", g.Text("Canvas/MessageBox/win/Text"));
            var db = System.Text.Encoding.UTF8.GetString(System.IO.File.ReadAllBytes(System.IO.Path.Combine(g.Dir, "server", "server.db")));
            // The stored message has lost its trailing space and is followed by the app version
            // and "_android".
            Assert.Contains("qq123太好玩了" + Application.version + "_android", db);   // a row's fields lie side by side in the file
        }
    }

    [Theory, InlineData(false), InlineData(true)]
    public void SplashFollowsServerParameter(bool splash)
    {
        // The para JSON sets splashAds_enable; the splash line appears in the output exactly when
        // it is true.
        using (var g = new Game(server: true, para: "{\"splashAds_enable\":" + (splash ? "true" : "false") + "}"))
        {
            Assert.Equal("StartScene", g.Scene);
            Assert.Equal(splash, g.Output.Contains("[ad] splash"));
        }
    }

    // ---- links, windows, market prompt, toasts ----

    [Fact]
    public void StoreLinksAndAboutWindow()
    {
        using (var g = new Game())
        {
            g.Run("call Canvas StartScene.OnStartYuYan", "wait 1");
            // Store links go out as startActivity VIEW lines in the run output.
            Assert.Contains("startActivity VIEW market://details?id=com.zenlafen.kdcy", g.Run("call Canvas yuyan_SelectGame.OnKDCYClick"));
            g.Run("call Canvas yuyan_SelectGame.returnClick", "wait 1");
            Assert.Equal("StartScene", g.Scene);
            Assert.Contains("startActivity VIEW market://details?id=com.example.shuerte", g.Run("call Canvas StartScene.OnMarket"));
            g.Run("call Canvas StartScene.OnShowAboutWnd", "wait 1");
            // The about window shows EngineSettings.Version after the label.
            Assert.Equal("版本号：" + EngineSettings.Version, g.Text("Canvas/AboutWnd/rect/bottom_Panel/titleBtn/vv"));
            Assert.Contains("OpenURL https://qm.qq.com/", g.Run("call Canvas/AboutWnd About.OnAddQQ"));
            g.Run("call Canvas/AboutWnd About.onClose", "wait 1");
            Assert.DoesNotContain("AboutWnd", g.Tree("Canvas"));
        }
    }

    [Fact]
    public void MarketPromptAnsweredYesIsNotAskedAgain()
    {
        using (var g = new Game())
        {
            StartAgeTest(g);
            Play(g, 0.04f);   // the game's own 1st call
            // The second and third calls show no full-screen video.
            CheckMarket(g); CheckMarket(g);
            Assert.DoesNotContain("full-screen video", g.Output);
            CheckMarket(g);   // 4th: the interstitial
            Assert.Contains("[ad] full-screen video", g.Output);
            // The fifth call shows no prompt; the sixth opens MarketMessageBox.
            CheckMarket(g);
            Assert.DoesNotContain("MarketMessageBox", g.Tree("Canvas"));
            CheckMarket(g);
            Assert.Contains("startActivity VIEW market://details?id=com.example.shuerte", g.Run("call Canvas/MarketMessageBox MarketMessageBox.yesBtnClick", "wait 1"));
            Assert.Equal(1, PlayerPrefs.GetInt("bool_market"));
            // Once bool_market is 1, six more calls never reopen the prompt.
            for (int i = 7; i <= 12; i++) CheckMarket(g);
            Assert.DoesNotContain("MarketMessageBox", g.Tree("Canvas"));
        }
    }

    static void CheckMarket(Game g)
    {
        // The short wait after this static call lets any dialog or ad it starts appear.
        Global.checkMarketComment();
        g.Run("wait 0.1");
    }

    [Fact]
    public void ToastRisesFadesAndIsGone()
    {
        using (var g = new Game())
        {
            Global.g_showToast("即将更新，尽请期待");
            g.Run("wait 1");
            var toast = g.Find("Canvas/toastPanel/toast(Clone)");
            Assert.Equal("即将更新，尽请期待", g.Text("Canvas/toastPanel/toast(Clone)"));
            // After one second the toast has risen above y 2.4; after four it has faded below full
            // alpha; after about five it is destroyed, which == null reports for Unity objects.
            Assert.True(toast.transform.localPosition.y > 2.4f);
            g.Run("wait 3");
            Assert.True(toast.GetComponent<UnityEngine.UI.Image>().color.a < 1);
            g.Run("wait 1.1");
            Assert.True(toast == null);
        }
    }
}
