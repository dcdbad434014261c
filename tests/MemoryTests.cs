/*
 * Drives the memory-game screens through script commands and checks their visible text, block
 * counts and saved PlayerPrefs records. Each test starts at the start scene and uses Open to pick
 * one of three games from the select menu. It then taps blocks by their clone index with Tap and
 * waits for the result dialogs. The helpers share one path scheme: B builds a block path under a
 * game root such as GM_SZKJ, and Record goes back to the menu and reads that game's progress line.
 */
using UnityEngine;
using Xunit;

public class MemoryTests
{
    /// <summary>
    /// Enters the memory menu, clicks the named game button and asserts the scene is gm_jiyi. The
    /// one-second waits let each scene change finish before the next call.
    /// </summary>
    static Game Open(string click)
    {
        var g = new Game();
        g.Run("call Canvas StartScene.OnStartJiYi", "wait 1", "call Canvas jiyi_SelectGame." + click, "wait 1");
        Assert.Equal("gm_jiyi", g.Scene);
        return g;
    }
    static string B(string gm, int i) => $"Canvas/{gm}/timuPanel/blockPanel/jiyi_block(Clone)[{i}]";
    /// <summary>
    /// Calls a handler on one block: onFrontClick by default, while the number game passes
    /// onBackClick.
    /// </summary>
    static string Tap(Game g, string gm, int i, string how = "onFrontClick") => g.Run($"call {B(gm, i)} jiyi_Block.{how}");
    /// <summary>
    /// Counts the children of blockPanel, which is how many blocks the current level laid out.
    /// </summary>
    static int Blocks(Game g, string gm) => g.Find($"Canvas/{gm}/timuPanel/blockPanel").transform.childCount;
    static string Record(Game g, string gm, string btn)
    {
        // The component name comes from the root: GM_SZKJ drops its first three characters to give
        // SZKJ, which is lowercased to szkj, so the call is gm_jiyi_szkj.returnSelectGame.
        g.Run($"call Canvas/{gm} gm_jiyi_{gm.Substring(3).ToLower()}.returnSelectGame", "wait 1");
        return g.Text($"Canvas/BookPanel/{btn}/jinduText");
    }

    [Fact]
    public void MenuShowsProgressAndReturns()
    {
        using (var g = new Game())
        {
            g.Run("call Canvas StartScene.OnStartJiYi", "wait 1");
            // All three menu buttons show 1 of 56 before any game has been played.
            foreach (var b in new[] { "wnewBtn", "szkjBtn", "ememBtn" }) Assert.Equal("已完成 ( 1 / 56 )", g.Text($"Canvas/BookPanel/{b}/jinduText"));
            g.Run("call Canvas jiyi_SelectGame.returnClick", "wait 1");
            Assert.Equal("StartScene", g.Scene);
        }
    }

    [Fact]
    public void NumbersInOrderWinSaveAndGoOn()
    {
        using (var g = Open("OnShuziClick"))
        {
            Assert.Equal(2, Blocks(g, "GM_SZKJ"));
            Assert.Equal("2 个", g.Text("Canvas/GM_SZKJ/titlePanel/currLevel_v"));
            // This tap comes before onReady. The win below still needs taps on blocks 0 and 1.
            Tap(g, "GM_SZKJ", 0, "onBackClick");
            g.Run("call Canvas/GM_SZKJ gm_jiyi_szkj.onReady", "wait 0.5");
            // Half a second after onReady, the front face has turned to 90 degrees on y, compared
            // to one decimal place.
            Assert.Equal(90, g.Find(B("GM_SZKJ", 0) + "/mFront").transform.localEulerAngles.y, 1);
            Tap(g, "GM_SZKJ", 0, "onBackClick");
            Tap(g, "GM_SZKJ", 1, "onBackClick");
            g.Run("wait 1.5");
            Assert.Equal("2 个", g.Text("Canvas/FINISH_DLG_SZKJ/e_v"));
            Assert.Equal("获得 1 次复活机会（1）", g.Text("Canvas/FINISH_DLG_SZKJ/lifeNumT"));
            // Winning the two-block level stores 2 as the record. A three-second countdown then
            // builds the three-block level.
            Assert.Equal(2, PlayerPrefs.GetInt("jiyi_szcc_number"));
            Assert.Equal("3", g.Text("timeT"));
            g.Run("wait 3");
            Assert.Equal(3, Blocks(g, "GM_SZKJ"));
            Assert.Equal("3 个", g.Text("Canvas/GM_SZKJ/titlePanel/currLevel_v"));
            Assert.Equal("已完成 ( 2 / 56 )", Record(g, "GM_SZKJ", "szkjBtn"));
        }
    }

    [Fact]
    public void NumbersOutOfOrderFailContinueRestart()
    {
        using (var g = Open("OnShuziClick"))
        {
            g.Run("call Canvas/GM_SZKJ gm_jiyi_szkj.onReady");
            Tap(g, "GM_SZKJ", 1, "onBackClick");
            g.Run("wait 2");
            // Failing on the first level leaves zero continues, so the continue button is
            // disabled. The record key keeps its fallback of 1.
            Assert.Equal("原地复活 （0）", g.Text("Canvas/FAIL_DLG_SZKJ/continueBtn/btntxt"));
            Assert.Contains("[button disabled]", g.Tree("Canvas/FAIL_DLG_SZKJ/continueBtn"));
            Assert.Equal(1, PlayerPrefs.GetInt("jiyi_szcc_number", 1));
            g.Run("call Canvas/FAIL_DLG_SZKJ jiyi_finishDLG_szkj.onRestart", "wait 1", "call Canvas/GM_SZKJ gm_jiyi_szkj.onReady");
            Tap(g, "GM_SZKJ", 0, "onBackClick");
            Tap(g, "GM_SZKJ", 1, "onBackClick");
            g.Run("call Canvas/FINISH_DLG_SZKJ jiyi_finishDLG_szkj.onNextTimu", "wait 1", "call Canvas/GM_SZKJ gm_jiyi_szkj.onReady");
            Tap(g, "GM_SZKJ", 2, "onBackClick");
            g.Run("wait 2");
            // After one earlier win the continue count reads 1. Continuing keeps the three blocks,
            // and a full ordered pass then wins.
            Assert.Equal("3 个", g.Text("Canvas/FAIL_DLG_SZKJ/e_v"));
            Assert.Equal("原地复活 （1）", g.Text("Canvas/FAIL_DLG_SZKJ/continueBtn/btntxt"));
            g.Run("call Canvas/FAIL_DLG_SZKJ jiyi_finishDLG_szkj.onContinue");
            for (int i = 0; i < 3; i++) Tap(g, "GM_SZKJ", i, "onBackClick");
            g.Run("wait 2");
            Assert.Equal("3 个", g.Text("Canvas/FINISH_DLG_SZKJ/e_v"));
            Assert.Equal(3, PlayerPrefs.GetInt("jiyi_szcc_number"));
            // Restart goes back to the two-block level, not the level just reached.
            g.Run("call Canvas/FAIL_DLG_SZKJ jiyi_finishDLG_szkj.onRestart", "wait 1");
            Assert.Equal("2 个", g.Text("Canvas/GM_SZKJ/titlePanel/currLevel_v"));
        }
    }

    [Fact]
    public void WhichNewNewestGoesOnOlderEndsAndSaves()
    {
        using (var g = Open("OnWhichNewClick"))
        {
            Assert.Equal(1, Blocks(g, "GM_WNEW"));
            Tap(g, "GM_WNEW", 0);
            g.Run("wait 1");
            // Tapping the same block again counts as picking an old one and ends the round at 1.
            Tap(g, "GM_WNEW", 0);
            g.Run("wait 2");
            Assert.Equal("1 个", g.Text("Canvas/FINISH_DLG_WNEW/e_v"));
            Assert.Equal(1, PlayerPrefs.GetInt("jiyi_wnew_number", 1));
            g.Run("call Canvas/FINISH_DLG_WNEW jiyi_finishDLG_wnew.onRestart", "wait 1");
            Tap(g, "GM_WNEW", 0);
            g.Run("wait 1");
            Tap(g, "GM_WNEW", 1);
            g.Run("wait 1");
            // Each correct pick of the newest block adds one block, so two picks give three
            // blocks.
            Assert.Equal(3, Blocks(g, "GM_WNEW"));
            Tap(g, "GM_WNEW", 1);
            g.Run("wait 2");
            Assert.Equal("2 个", g.Text("Canvas/FINISH_DLG_WNEW/e_v"));
            // The dialog shows this round's 2 beside the earlier 1, and 2 is saved.
            Assert.Equal("1 个", g.Text("Canvas/FINISH_DLG_WNEW/historyT_v"));
            Assert.Equal("原地复活 （3）", g.Text("Canvas/FINISH_DLG_WNEW/continueBtn/btntxt"));
            Assert.Equal(2, PlayerPrefs.GetInt("jiyi_wnew_number"));
            g.Run("call Canvas/FINISH_DLG_WNEW jiyi_finishDLG_wnew.onRestart", "wait 1");
            Assert.Equal(1, Blocks(g, "GM_WNEW"));
            Assert.Equal("已完成 ( 2 / 56 )", Record(g, "GM_WNEW", "wnewBtn"));
        }
    }

    [Fact]
    public void FlashedCellsWinLoseContinueRestart()
    {
        using (var g = Open("OnEMEMClick"))
        {
            g.Run("call Canvas/GM_EMEM gm_jiyi_emem.startGame");
            Assert.False(g.Find("Canvas/GM_EMEM/startBtn").activeSelf);
            Assert.Equal(56, Blocks(g, "GM_EMEM"));
            // Taps made while the cells are still being shown do not end the round.
            for (int i = 10; i < 13; i++) Tap(g, "GM_EMEM", i);
            Assert.DoesNotContain("FINISH_DLG_EMEM", g.Tree("Canvas"));
            g.Run("wait 2.5");
            // Repeated taps on one cell and a tap on 11 do not open the dialog, but the tap on 12
            // does.
            for (int i = 0; i < 3; i++) Tap(g, "GM_EMEM", 10);
            Tap(g, "GM_EMEM", 11);
            Assert.DoesNotContain("FINISH_DLG_EMEM", g.Tree("Canvas"));
            Tap(g, "GM_EMEM", 12);
            g.Run("wait 1");
            Assert.Equal("降级复活 （3）", g.Text("Canvas/FINISH_DLG_EMEM/continueBtn/btntxt"));
            // Continuing after this failure drops to the one-cell level.
            g.Run("call Canvas/FINISH_DLG_EMEM jiyi_finishDLG_emem.onContinue", "wait 2.5");
            Assert.Equal("1 个", g.Text("Canvas/GM_EMEM/titlePanel/currLevel_v"));
            for (int n = 1; n <= 2; n++)
            {
                // At level n the test taps the first n cells. Each win shows a toast before the
                // next level starts.
                for (int i = 0; i < n; i++) Tap(g, "GM_EMEM", i);
                Assert.Contains("完成，开始下一关", g.Tree("Canvas/toastPanel"));
                g.Run("wait 3.5");
            }
            Assert.Equal("3 个", g.Text("Canvas/GM_EMEM/titlePanel/currLevel_v"));
            for (int i = 10; i < 13; i++) Tap(g, "GM_EMEM", i);
            g.Run("wait 1");
            Assert.Equal("2 个", g.Text("Canvas/FINISH_DLG_EMEM/e_v"));
            Assert.Equal(2, PlayerPrefs.GetInt("jiyi_emem_number"));
            // Continue from this dialog keeps level 2, while restart returns to level 1.
            g.Run("call Canvas/FINISH_DLG_EMEM jiyi_finishDLG_emem.onContinue", "wait 1");
            Assert.Equal("2 个", g.Text("Canvas/GM_EMEM/titlePanel/currLevel_v"));
            g.Run("call Canvas/FINISH_DLG_EMEM jiyi_finishDLG_emem.onRestart", "wait 1");
            Assert.Equal("1 个", g.Text("Canvas/GM_EMEM/titlePanel/currLevel_v"));
            Assert.Equal("已完成 ( 2 / 56 )", Record(g, "GM_EMEM", "ememBtn"));
        }
    }
}
