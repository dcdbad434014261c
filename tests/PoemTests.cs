/*
 * Drives the poem game and the idiom game through the Game harness, which takes scripted commands:
 * call a component method, tap a path, set a value, or wait some seconds. The tests then check
 * texts, scene names, block counts and saved PlayerPrefs. Each test builds its own Game inside
 * using, so it is disposed at the end. OpenList reaches the poem list from the start scene in two
 * clicks, waiting after each. Some tests set UserData fields before navigating so that a list or
 * round starts from a chosen point.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PoemTests
{
    /// <summary>
    /// Path prefix of the scroll view holding the poem rows; row names such as row0 are appended to
    /// it.
    /// </summary>
    const string List = "Canvas/poemListWindow/m_SCView/";

    static Game OpenList()
    {
        var g = new Game();
        // Each wait lets the next scene or window be built before the following call looks up
        // objects by path.
        g.Run("call Canvas StartScene.onShuerteClick", "wait 1", "call Canvas shuerte_SelectGame.OnPoemClick", "wait 1");
        return g;
    }

    [Fact]
    public void PoemPlayedToEndUnlocksNextAndShowsDetail()
    {
        using (var g = OpenList())
        {
            // Tapping row0 opens the first poem; the two-second wait covers the scene change
            // checked on the next line.
            g.Run("tap " + List + "row0", "wait 2");
            Assert.Equal("gm_shuerte_poem", g.Scene);
            Assert.Equal("静夜思", g.Text("Canvas/BG/tipPanel/title"));
            Assert.Equal("李白【唐】", g.Text("Canvas/BG/tipPanel/author"));
            Assert.Equal("床", g.Text("Canvas/BG/tipPanel/tipTxt"));
            const string block = "Canvas/BG/timuPanel/p_block(Clone)";
            // Block 1 is not the expected character, so the run output reports "play false" and
            // the tip stays on the first character.
            Assert.Contains("play false", g.Run($"call {block}[1] shuerte_Block_Poem.onMouseDown"));
            Assert.Equal("床", g.Text("Canvas/BG/tipPanel/tipTxt"));
            // Block 0 is the expected one: it turns gray and the tip moves on to the second
            // character.
            g.Run($"call {block}[0] shuerte_Block_Poem.onMouseDown");
            Assert.Equal(Color.gray, g.Find(block + "[0]").GetComponent<Image>().color);
            Assert.Equal("前", g.Text("Canvas/BG/tipPanel/tipTxt"));
            // Blocks 1 to 19 are tapped in index order, which completes all twenty characters of
            // this poem.
            for (int i = 1; i < 20; i++) g.Run($"call {block}[{i}] shuerte_Block_Poem.onMouseDown");
            g.Run("wait 3");
            const string win = "Canvas/poemDetailWin/rect/";
            Assert.Equal("静夜思", g.Text(win + "top_Panel/title"));
            Assert.Contains("李白【唐】\n\n床前明月光", g.Text(win + "bottom_Panel/contentPanel/content"));
            g.Run("tap " + win + "bottom_Panel/toolbarPanel/descBtn");
            Assert.Contains("借月光写乡愁", g.Text(win + "bottom_Panel/contentPanel/content"));
            // After the first poem is finished, the unlock counter reads 2.
            Assert.Equal(2, PlayerPrefs.GetInt("enablePass_PoemShuerte"));
            // Next in the detail window loads the second poem directly, without going back to the
            // list.
            g.Run("call Canvas/poemDetailWin PoemDetailWin.OnNextClick", "wait 2");
            Assert.Equal("春晓", g.Text("Canvas/BG/tipPanel/title"));
            g.Run("call Canvas shuerte_gm_poem.onBack", "wait 1", "call Canvas shuerte_SelectGame.OnPoemClick", "wait 1");
            Assert.Equal("完成：1首古诗", g.Text("Canvas/BookPanel/poemBtn/jinduText"));
            // Row1 is now an enabled button while row2 is disabled with a lock child, so one
            // finished poem opens exactly one more row.
            Assert.Contains("row1 [button]\n    name text=\"春晓\"\n  row2 [button disabled]\n    name text=\"登鹳雀楼\"\n    lock", g.Tree(List));
        }
    }

    [Fact]
    public void LongPoemLaysOutAllItsCharacters()
    {
        using (var g = new Game())
        {
            // Setting the in-memory unlock counter to 7 makes row6 tappable without playing the
            // earlier poems.
            UserData.g_enablePassPoemShuerte = 7;
            g.Run("call Canvas StartScene.onShuerteClick", "wait 1", "call Canvas shuerte_SelectGame.OnPoemClick", "wait 1", "tap " + List + "row6", "wait 2");
            Assert.Equal("行路难（其一）", g.Text("Canvas/BG/tipPanel/title"));
            // The panel holds one shuerte_Block_Poem per character of this long poem, 82 in all.
            Assert.Equal(82, g.Find("Canvas/BG/timuPanel").GetComponentsInChildren<shuerte_Block_Poem>().Length);
        }
    }

    [Fact]
    public void IdiomRoundToEnd()
    {
        using (var g = new Game())
        {
            // The tip lists the first character of each idiom still to find, joined by slashes.
            g.Run("call Canvas StartScene.onShuerteClick", "wait 1", "call Canvas shuerte_SelectGame.OnCYClick", "wait 2");
            const string block = "Canvas/BG/timuPanel/cy_block(Clone)", tip = "Canvas/BG/tipPanel/tipStr";
            Assert.Equal("下一个：一/画/守/对", g.Text(tip));
            // Block 1 cannot start an idiom, so the tap is rejected with "play false".
            Assert.Contains("play false", g.Run($"call {block}[1] shuerte_Block_CY.onMouseDown"));
            g.Run($"call {block}[4] shuerte_Block_CY.onMouseDown");
            // Tapping block 4 starts an idiom, and the tip narrows to its next character only.
            Assert.Equal("下一个：龙", g.Text(tip));
            // While an idiom is in progress, a block that does not continue it is rejected and the
            // tip does not change.
            Assert.Contains("play false", g.Run($"call {block}[6] shuerte_Block_CY.onMouseDown"));
            Assert.Equal("下一个：龙", g.Text(tip));
            // Blocks 5 to 7 finish the started idiom, and the remaining twelve taps complete the
            // other three; 16 blocks make 4 idioms of four characters.
            foreach (int i in new[] { 5, 6, 7, 0, 1, 2, 3, 8, 9, 10, 11, 12, 13, 14, 15 }) g.Run($"call {block}[{i}] shuerte_Block_CY.onMouseDown");
            var time = g.Text("Canvas/BG/titlePanel/timer");
            g.Run("wait 2");
            // The timer text is the same two seconds later, so the clock stopped when the round
            // ended.
            Assert.Equal(time, g.Text("Canvas/BG/titlePanel/timer"));
            const string dlg = "Canvas/finishDLG/rect/";
            Assert.Equal("完成时间：" + time, g.Text(dlg + "timeTxt"));
            Assert.Equal("已经找到成语：4个", g.Text(dlg + "finishNum"));
            Assert.Equal("画龙点睛", g.Text(dlg + "bottom_Panel/ScrollViewVertical/row1/cyname"));
            Assert.Equal("duì niú tán qín", g.Text(dlg + "bottom_Panel/ScrollViewVertical/row3/pinyin"));
            // The found count is 4 after one round of four idioms.
            Assert.Equal(4, PlayerPrefs.GetInt("cyFinishIndex_CYShuerte"));
            g.Run("call Canvas/finishDLG shuerte_cy_FinishDlg.OnNext", "wait 2");
            Assert.Equal("下一个：亡/井/自/百", g.Text(tip));
            // Size value 1 together with OnChangeSize rebuilds the round with five idioms and 20
            // blocks.
            g.Run("set Canvas/BG/titlePanel/sizeSelect Dropdown.value 1", "call Canvas shuerte_gm_cy.OnChangeSize", "wait 2");
            Assert.Equal("下一个：亡/井/自/百/半", g.Text(tip));
            Assert.Equal(20, g.Find("Canvas/BG/timuPanel").transform.childCount);
            g.Run("call Canvas shuerte_gm_cy.onBack", "wait 1");
            Assert.Equal("找到：4个成语", g.Text("Canvas/BookPanel/cyBtn/jinduText"));
            // With the finish index at 22, the next round begins with 温 and 熟 and then repeats the
            // first round's 一, 画 and 守.
            UserData.g_cyFinishIndex = 22;
            g.Run("call Canvas shuerte_SelectGame.OnCYClick", "wait 2");
            Assert.Equal("下一个：温/熟/一/画/守", g.Text(tip));
        }
    }
}
