/*
 * Tests the sliding-block puzzle: choosing books and levels, pass levels with coins and unlocks,
 * random quick puzzles with a best time, tips, help, and export of puzzles. Open enters a book
 * from the start scene and, when level is above 0, clicks that level's item. Board reads a panel's
 * layout as dash-joined numbers, with 0 for the blank. Solve replays an answer by tapping the
 * block at each step's position. Some tests change UserData or hrd_gm fields directly to reach
 * later levels or a chosen puzzle.
 */
using System;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

public class SlidingTests
{
    /// <summary>
    /// Path of the level buttons on the level page; a bracketed index picks one button.
    /// </summary>
    const string Items = "Canvas/bookPage/levelPage/prefabPageItem(Clone)/prefabItem(Clone)";

    static Game Open(string book, int level = 0)
    {
        var g = new Game();
        g.Run("call Canvas StartScene.OnStartLuoji", "wait 1", "call Canvas luoji_SelectGame.OnHRDClick", "wait 1", "tap Canvas/bookPage/" + book, "wait 1");
        // Level numbers are 1-based, while item indices are 0-based.
        if (level > 0) g.Run($"call {Items}[{level - 1}] hrd_SelectItem.onClick", "wait 2");
        return g;
    }
    static hrd_gm Gm(Game g) => g.Find("Canvas").GetComponent<hrd_gm>();
    static string Board(Game g, string panel = "Canvas/m_panelObj") => g.Find(panel).GetComponent<hrd_blockPanel>().getMappingStr();

    // taps, as a player would, the block each answer step moves (the answer is kept last move first), until solved
    static void Solve(Game g, string answer)
    {
        // Steps are separated by spaces and stored last move first, hence Reverse; after the '|'
        // each step holds the x,y position of the block to move.
        foreach (var s in answer.Split(' ').Reverse())
        {
            // Stops as soon as the board is solved, so leftover steps are never tapped.
            if (g.Find("Canvas/m_panelObj").GetComponent<hrd_blockPanel>().checkResult()) break;
            var p = s.Split('|')[1].Split(',').Select(int.Parse).ToArray();
            var b = g.Find("Canvas/m_panelObj").GetComponentsInChildren<hrd_Block>().First(x => x.m_posIndex == new Vector2Int(p[0], p[1]));
            // Child n-1 of the panel is the block numbered n.
            g.Run($"call Canvas/m_panelObj/hrd_block(Clone)[{b.m_number - 1}] hrd_Block.onMouseDown", "wait 0.2");
        }
        g.Run("wait 5");
    }

    [Fact]
    public void BooksLevelsAndBack()
    {
        using (var g = Open("passPanel/book2"))
        {
            // Book 2 is still locked, so tapping it only shows the toast that twenty levels of the
            // previous size unlock it.
            Assert.Contains("完成前一尺寸20个小关即可激活", g.Tree("Canvas/toastPanel"));
            g.Run("tap Canvas/bookPage/passPanel/book1", "wait 1");
            var items = g.Tree(Items.Replace("/prefabItem(Clone)", ""));
            // Book 1 lists 21 items; only the first shows its number with the unlocked image.
            Assert.Equal(21, items.Split('\n').Count(l => l.Contains("prefabItem(Clone)")));
            Assert.Contains("[0] {hrd_SelectItem} text=\"1\" image=pic/unlock_level", items);
            Assert.Contains("[1] {hrd_SelectItem} text=\"\" image=pic/lock_level", items);
            // Escape steps back to selectLevel_hrd, and a second Escape returns to StartScene.
            g.Run($"call {Items}[1] hrd_SelectItem.onClick", "wait 1", "key Escape", "wait 1");
            Assert.Equal("selectLevel_hrd", g.Scene);
            g.Run("key Escape", "wait 1");
            Assert.Equal("StartScene", g.Scene);
        }
    }

    [Fact]
    public void PassLevelSolvedGivesCoinsAndUnlocks()
    {
        using (var g = Open("passPanel/book1", 1))
        {
            Assert.Equal("第 1 关", g.Text("Canvas/BG/bottomPanel/passNumTxt"));
            var item = Gm(g).m_timuItemPassMode;
            Assert.Equal(Global.g_timuList[0].questionStr, Board(g));
            // Finds the blank, then picks a block on neither its row nor its column; such a block
            // cannot slide.
            var blank = Array.IndexOf(Board(g).Split('-'), "0");
            var off = Board(g).Split('-').Where((n, i) => i / 3 != blank / 3 && i % 3 != blank % 3).First();
            g.Run($"call Canvas/m_panelObj/hrd_block(Clone)[{int.Parse(off) - 1}] hrd_Block.onMouseDown", "wait 0.5");
            // The move counter stays at 0 and the board is unchanged.
            Assert.Equal("行动次数：0", g.Text("Canvas/BG/titlePanel/moveNum"));
            Assert.Equal(item.questionStr, Board(g));
            Solve(g, item.answerStr);
            // After the solve, block index 7 is drawn in green.
            Assert.Contains("color=#00FF00FF", g.Tree("Canvas/m_panelObj/hrd_block(Clone)[7]"));
            Assert.Equal("3X3拼盘 - 1", g.Text("Canvas/FINISH_DLG/passNumTxt"));
            // The coin award is shown as a sum: 10 + 6 = 16.
            Assert.Equal("10 + 6 = 16", g.Text("Canvas/FINISH_DLG/a_v"));
            // enableSize3 rises to 2, unlocking level 2.
            Assert.Equal(2, PlayerPrefs.GetInt("enableSize3"));
            g.Run("call Canvas/FINISH_DLG hrd_FinishDlg.nextTimu", "wait 1");
            Assert.Equal("第 2 关", g.Text("Canvas/BG/bottomPanel/passNumTxt"));
            Assert.Equal(Global.g_timuList[1].questionStr, Board(g));
        }
    }

    [Fact]
    public void Level20UnlocksSize4()
    {
        using (var g = new Game())
        {
            // With 20 levels of this size open, item 19 (level 20) can be played; 40 seconds pass
            // before the first move.
            UserData.g_enableSize3 = 20;
            g.Run("call Canvas StartScene.OnStartLuoji", "wait 1", "call Canvas luoji_SelectGame.OnHRDClick", "wait 1", "tap Canvas/bookPage/passPanel/book1", "wait 1", $"call {Items}[19] hrd_SelectItem.onClick", "wait 40");
            Solve(g, Gm(g).m_timuItemPassMode.answerStr);
            g.Run("wait 2");
            Assert.Equal("2 (良好)", g.Text("Canvas/FINISH_DLG/v_v"));
            Assert.Contains("下一章题目已经激活", g.Tree("Canvas/toastPanel"));
            // Finishing level 20 sets enableSize4 to 1, and the book2 button changes its image.
            Assert.Equal(1, PlayerPrefs.GetInt("enableSize4"));
            g.Run("call Canvas hrd_gm.onBack", "wait 1");
            Assert.Contains("book2 [button] image=pic/gm_hrd/grade1_btn1", g.Tree("Canvas/bookPage/passPanel"));
        }
    }

    [Fact]
    public void QuickPuzzleSolvedKeepsBestTime()
    {
        using (var g = Open("quickPanel/book1"))
        {
            Assert.Equal("随机题目", g.Text("Canvas/BG/bottomPanel/passNumTxt"));
            var item = Gm(g).m_timuItemQuickMode;
            // The random puzzle is not the solved layout.
            Assert.NotEqual("1-2-3-4-5-6-7-8-0", item.questionStr);
            Solve(g, item.answerStr);
            Assert.Equal("01:00:00", g.Text("Canvas/FINISH_DLG/h_v"));
            int best = Gm(g).m_timer;
            // The best time is saved under historyScore3 and equals m_timer.
            Assert.Equal(best, PlayerPrefs.GetInt("historyScore3"));
            // onRestart reloads the same puzzle; this second solve comes after a 30-second wait
            // and leaves the saved best unchanged.
            g.Run("call Canvas hrd_gm.onRestart", "wait 1", "wait 30");
            Assert.Equal(item.questionStr, Board(g));
            Solve(g, item.answerStr);
            Assert.Equal(best, PlayerPrefs.GetInt("historyScore3"));
            // onNewTimu draws a different puzzle.
            g.Run("call Canvas hrd_gm.onNewTimu", "wait 1");
            Assert.NotEqual(item.questionStr, Board(g));
        }
    }

    [Fact]
    public void TipsHelpAndMarket()
    {
        using (var g = Open("passPanel/book1", 1))
        {
            // After the tip the balance reads 5, and after 30 seconds the tip dialog's board
            // reaches the solved layout.
            g.Run("call Canvas hrd_gm.showTipDlg", "wait 1");
            Assert.Equal(5, UserData.g_jinbiNum);
            g.Run("wait 30");
            Assert.Equal("1-2-3-4-5-6-7-8-0", Board(g, "Canvas/TIP_DLG/m_panelObj"));
            // The free tip plays a reward video and costs no coins; closing the dialog stops its
            // board partway through.
            Assert.Contains("reward video", g.Run("call Canvas hrd_gm.showFreeTipDlg", "call Canvas/MessageBox MessageBox.yesBtnClick", "wait 5", "call Canvas/TIP_DLG hrd_tipDlg.onClose"));
            Assert.Equal(5, UserData.g_jinbiNum);
            var stopped = Board(g, "Canvas/TIP_DLG/m_panelObj");
            g.Run("wait 5");
            Assert.Equal(stopped, Board(g, "Canvas/TIP_DLG/m_panelObj"));
            Assert.NotEqual(Global.g_timuList[0].questionStr, stopped);
            // With 4 coins, showTipDlg takes nothing and shows tipPanel instead.
            UserData.g_jinbiNum = 4;
            g.Run("call Canvas hrd_gm.showTipDlg", "wait 1");
            Assert.Equal(4, UserData.g_jinbiNum);
            Assert.True(g.Find("Canvas/BG/tipPanel").activeSelf);
            g.Run("call Canvas hrd_gm.showHelpDlg", "call Canvas hrd_gm.onMarket");
            Assert.Contains("prefabPageItem(Clone)[2] image=pic/gm_hrd/h2", g.Tree("Canvas/HELP_DLG"));
            // After these calls the balance goes from 4 to 54, both in the label and under jinbi.
            Assert.Equal("54", g.Text("Canvas/BG/bottomPanel/imgCoin/Text"));
            Assert.Equal(54, PlayerPrefs.GetInt("jinbi"));
        }
    }

    [Fact]
    public void ExportWritesPlayablePuzzles()
    {
        using (var g = Open("quickPanel/book2"))
        {
            var file = Path.Combine(g.Dir, "size4.json");
            // PROGRAM_FILE_DIALOG names the export target and is cleared in finally, whether or
            // not the export throws.
            Environment.SetEnvironmentVariable("PROGRAM_FILE_DIALOG", file);
            try { g.Run("call Canvas hrd_gm.exportAnswerStepsInfo"); }
            finally { Environment.SetEnvironmentVariable("PROGRAM_FILE_DIALOG", ""); }
            var map = JObject.Parse(File.ReadAllText(file));
            // The export holds 50 puzzles under keys questionStrN and answerStrN; the 50th is
            // loaded as the quick puzzle.
            Assert.Equal(50, (int)map["timuNum"]);
            var gm = Gm(g);
            gm.m_timuItemQuickMode = new TIMU_ITEM { kind = 4, questionStr = (string)map["questionStr50"], answerStr = (string)map["answerStr50"] };
            g.Run("call Canvas hrd_gm.onRestart", "wait 2");
            // A 4x4 board has 16 distinct entries: 15 blocks and the blank.
            Assert.Equal(16, Board(g).Split('-').Distinct().Count());
            Solve(g, gm.m_timuItemQuickMode.answerStr);
            Assert.Equal("4X4拼盘", g.Text("Canvas/FINISH_DLG/passNumTxt"));
        }
    }
}
