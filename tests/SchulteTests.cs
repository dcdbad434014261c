/*
 * Exercises the Schulte grid game through the Game harness: its settings dialog, training rounds,
 * the age test, the stats dialog, and settings persistence. Setting opens the training settings.
 * Test opens the age test with a chosen age dropdown value and waits five seconds. Set pairs each
 * dropdown change with the matching shuerte_SetDlg save...ByChanged call. The grid is shuffled, so
 * Tap finds a block by its m_number rather than by position, and Play taps the numbers from 1
 * upward in order, then waits for the finish dialog.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SchulteTests
{
    /// <summary>
    /// BP is the panel holding the grid blocks; FD is the finish dialog used in test mode.
    /// </summary>
    const string BP = "Canvas/BG/timuPanel/blockPanel", FD = "Canvas/FINISH_DLG_TESTMODE/";

    static Game Setting()
    {
        var g = new Game();
        g.Run("call Canvas StartScene.onShuerteClick", "wait 1", "call Canvas shuerte_SelectGame.OnExerClick", "wait 1");
        return g;
    }
    static Game Test(int age = 1)
    {
        var g = new Game();
        g.Run("call Canvas StartScene.onShuerteClick", "wait 1", "call Canvas shuerte_SelectGame.OnExamClick", "wait 1",
            "set Canvas/BookPanel/Dropdown Dropdown.value " + age, "call Canvas shuerte_testSelect.beginTestClick", "wait 5");
        return g;
    }
    /// <summary>
    /// The save argument completes the handler name; for example, "Size" calls
    /// shuerte_SetDlg.saveSizeByChanged.
    /// </summary>
    static void Set(Game g, string dd, int v, string save) => g.Run($"set Canvas/{dd} Dropdown.value {v}", $"call Canvas shuerte_SetDlg.save{save}ByChanged");
    static shuerte_Block[] Blocks(Game g) => g.Find(BP).GetComponentsInChildren<shuerte_Block>();
    /// <summary>
    /// Finds the child index of the block whose m_number is n, then calls that child's onMouseDown
    /// through the harness.
    /// </summary>
    static void Tap(Game g, int n) => g.Run($"call {BP}/shuerte_block(Clone)[{Blocks(g).ToList().FindIndex(b => b.m_number == n)}] shuerte_Block.onMouseDown");
    /// <summary>
    /// Taps 1 through count, the correct order, then waits three seconds for the result dialog.
    /// </summary>
    static void Play(Game g, int count) { for (int n = 1; n <= count; n++) Tap(g, n); g.Run("wait 3"); }

    [Fact]
    public void SettingsAreSavedAndShownAgain()
    {
        using (var g = Setting())
        {
            // The size dropdown starts at value 2 before anything is changed.
            Assert.Contains("sizeDD dropdown=2", g.Tree("Canvas"));
            Set(g, "sizeDD", 1, "Size"); Set(g, "modeDD", 2, "ExecMode"); Set(g, "cdDD", 0, "CountDown"); Set(g, "colorDD", 1, "ColorFlag"); Set(g, "hideDD", 0, "BoxClickAction");
            Set(g, "Panel/boxType/Dropdown", 1, "BlockKind");
            // With block kind 1 chosen and size value 1, a toast says letters work only at 5X5;
            // the half-second wait lets it appear.
            Assert.Contains("字母只在5X5下有效", g.Run("wait 0.5", "tree Canvas/toastPanel"));
            // The stored sizeKind is 4 although the dropdown was set to 1, so the saved value is
            // not the dropdown index; the other five keys match the values that were set.
            Assert.Equal(new[] { 4, 2, 0, 1, 0, 1 }, new[] { "sizeKind", "execMode", "countDown", "colorFlag", "boxClickAction", "blockKind" }.Select(k => PlayerPrefs.GetInt("setting_" + k)));
            g.Run("call Canvas shuerte_SetDlg.showHelp", "wait 1", "call Canvas shuerte_SetDlg.showHelp", "wait 1");
            // Calling showHelp twice leaves help images h0 and h1 in the help dialog.
            Assert.Equal(new[] { "pic/gm_shuerte/h0", "pic/gm_shuerte/h1" }, g.Find("Canvas/HELP_DLG").GetComponentsInChildren<Image>().Select(i => i.sprite.name));
            var t = g.Run("call Canvas shuerte_SetDlg.onBack", "wait 1", "call Canvas shuerte_SelectGame.OnExerClick", "wait 1", "tree Canvas");
            // Reopening the settings shows each saved value back in its dropdown.
            Assert.Contains("colorDD dropdown=1\n  hideDD dropdown=0\n  cdDD dropdown=0\n  modeDD dropdown=2\n  sizeDD dropdown=1", t);
            g.Run("call Canvas shuerte_SetDlg.onStart", "wait 1");
            Assert.Equal("gm", g.Scene);
        }
    }

    [Fact]
    public void TrainingRoundSavesBestTimeAndStatsLine()
    {
        using (var g = Setting())
        {
            // Size value 0 gives a grid of the numbers 1 to 9, as the next checks show.
            Set(g, "sizeDD", 0, "Size");
            g.Run("call Canvas shuerte_SetDlg.onStart", "wait 5");
            Assert.Equal("1", g.Text("Canvas/BG/titlePanel/tipNum"));
            // Block texts sorted numerically must equal 1..9, so each number appears exactly once.
            Assert.Equal(Enumerable.Range(1, 9).Select(n => n.ToString()), Blocks(g).Select(b => b.GetComponent<Text>().text).OrderBy(int.Parse));
            Play(g, 9);
            var e = g.Text("Canvas/FINISH_DLG/e_v");
            // The finish time has three decimals, then a space and 秒.
            Assert.Matches(@"^\d+\.\d{3} 秒$", e);
            var time = e.Split(' ')[0];
            // The best time is kept under best_time3 for this nine-cell round, matching the shown
            // time.
            Assert.Equal(float.Parse(time), PlayerPrefs.GetFloat("best_time3"));
            Assert.True(g.Find("Canvas/FINISH_DLG/jilu_pic").activeSelf);
            // The stats file gets one line per result: a timestamp, a bar, the time, and a
            // newline.
            Assert.Matches(@"^\d{4}/\d\d/\d\d \d\d:\d\d:\d\d\|" + time + "\n$", File.ReadAllText(Path.Combine(g.Dir, "statsData3.json")));
            g.Run("call Canvas shuerte_gm.onBack", "wait 1", "call Canvas shuerte_SetDlg.onBack", "wait 1");
            // The book panel now counts one training round.
            Assert.Equal("训练：1次", g.Text("Canvas/BookPanel/exerBtn/jinduText"));
        }
    }

    [Fact]
    public void FirstTapStartsAndWrongTapIsCounted()
    {
        using (var g = Setting())
        {
            // Countdown 0 and block kind 1 make the round wait for a first tap and use letters, as
            // the checks below show.
            Set(g, "sizeDD", 0, "Size"); Set(g, "cdDD", 0, "CountDown"); Set(g, "Panel/boxType/Dropdown", 1, "BlockKind");
            g.Run("call Canvas shuerte_SetDlg.onStart", "wait 1");
            Assert.Equal("点击任意方格开始", g.Text("Canvas/BG/titlePanel/tipStr"));
            // The first tap, on any block, only starts the round, and tipNum shows A as the first
            // target.
            Tap(g, 5);
            Assert.Equal("A", g.Text("Canvas/BG/titlePanel/tipNum"));
            // During a round the bottom panel offers add and sub size buttons.
            Assert.Contains("addBtn [button]\n  subBtn [button]\n", g.Tree("Canvas/BG/bottomPanel"));
            // Tapping 2 while A is the target is out of order, so m_falseNumber becomes 1.
            Tap(g, 2);
            Assert.Equal(1, g.Find("Canvas").GetComponent<shuerte_gm>().m_falseNumber);
            Assert.True(Blocks(g)[0].GetComponent<Image>().color.g < 0.2f);
            Tap(g, 1);
            Assert.Equal("B", g.Text("Canvas/BG/titlePanel/tipNum"));
        }
    }

    [Fact]
    public void ModesMoveOrHideBlocksAndSizeStaysInRange()
    {
        using (var g = Setting())
        {
            // Size value 7 is the top choice: addSizeClick below only shows a toast, and one
            // subSizeClick gives 9X9.
            Set(g, "sizeDD", 7, "Size"); Set(g, "modeDD", 1, "ExecMode");
            g.Run("call Canvas shuerte_SetDlg.onStart", "wait 5");
            var pos = Blocks(g).Select(b => b.transform.localPosition).ToList();
            Tap(g, 1);
            // In exec mode 1 the blocks change place after a correct tap.
            Assert.NotEqual(pos, Blocks(g).Select(b => b.transform.localPosition));
            Assert.Contains("真没有了，老大", g.Run("call Canvas shuerte_gm.addSizeClick", "wait 0.5", "tree Canvas/toastPanel"));
            g.Run("call Canvas shuerte_gm.subSizeClick", "wait 0.5");
            Assert.Equal("方格9X9", g.Text("Canvas/BG/bottomPanel/tipStr"));
            // The mode is set directly before restart; in mode 2, one tap empties the text of
            // every block.
            UserData.g_settingInfo.m_execMode = 2;
            g.Run("call Canvas shuerte_gm.restart", "wait 5");
            Tap(g, 1);
            Assert.All(Blocks(g), b => Assert.Equal("", b.GetComponent<Text>().text));
        }
    }

    [Fact]
    public void StatsDialogShowsResultsOfChosenSizeAndMode()
    {
        using (var g = Setting())
        {
            // Writes a stats file whose name carries the size and mode chosen next; each line
            // holds a timestamp, a bar, and seconds.
            File.WriteAllLines(Path.Combine(g.Dir, "statsData_1_4.json"), new[] { "2024/01/02 10:00:00|5.25", "2024/01/03 10:00:00|4.5" });
            Set(g, "sizeDD", 1, "Size"); Set(g, "modeDD", 1, "ExecMode");
            // The chart lists the times in file order.
            Assert.Contains("chart=5.25,4.5", g.Run("call Canvas shuerte_SetDlg.showStatsData", "wait 1", "tree Canvas/Stats_DLG"));
            // After two modeBtnClick calls, the table shows the second result in row1.
            g.Run("call Canvas/Stats_DLG shuerte_StatsDLG.modeBtnClick", "call Canvas/Stats_DLG shuerte_StatsDLG.modeBtnClick");
            Assert.Equal("4.5", g.Text("Canvas/Stats_DLG/tablePanel/ScrollView/row1/spendTime"));
            // Type dropdown value 0 reloads a data set that has no rows for these settings.
            Assert.DoesNotContain("row0", g.Run("set Canvas/Stats_DLG/TitlePanel/typeDD Dropdown.value 0", "call Canvas/Stats_DLG shuerte_StatsDLG.refreshDataShowByDropDownChanged", "tree Canvas/Stats_DLG"));
        }
    }

    [Fact]
    public void AgeTestGivesLevelAndNewBest()
    {
        using (var g = Test(3))
        {
            // Age value 3 with 25 fast scripted taps earns the top adult level.
            Play(g, 25);
            Assert.Equal("优（18岁以上）", g.Text(FD + "l_v"));
            var time = g.Text(FD + "e_v").Split(' ')[0];
            g.Run("call Canvas shuerte_gm.onBack", "wait 1", "call Canvas shuerte_SelectGame.OnExamClick", "wait 1");
            // Reopening the test page shows the new best time without 秒, and the same level.
            Assert.Equal(float.Parse(time), float.Parse(g.Text("Canvas/h_v").TrimEnd('秒')));
            Assert.Equal("优（18岁以上）", g.Text("Canvas/l_v"));
        }
    }

    [Fact]
    public void ThirteenWrongTapsMakeTheTestInvalid()
    {
        using (var g = Test())
        {
            // Twelve wrong taps before a full run still give a valid level.
            for (int i = 0; i < 12; i++) Tap(g, 25);
            Play(g, 25);
            Assert.True(g.Find(FD + "l_v").activeSelf);
            var best = UserData.g_bestTimeCeyan;
            g.Run($"call {FD} shuerte_FinishDlg.OnRestart", "wait 5");
            // Thirteen wrong taps are more than half of 25, so the result is void: no level is
            // shown and the best time is unchanged.
            for (int i = 0; i < 13; i++) Tap(g, 25);
            Play(g, 25);
            Assert.Equal("13次,超过半数,成绩无效", g.Text(FD + "false_v"));
            Assert.False(g.Find(FD + "l_v").activeSelf);
            Assert.Equal(best, UserData.g_bestTimeCeyan);
        }
    }

    /// <summary>
    /// At age 3 the line between the top and second level falls between 13 and 13.5 seconds.
    /// </summary>
    [Theory]
    [InlineData(3, 13f, "优（18岁以上）")]
    [InlineData(3, 13.5f, "良（18岁以上）")]
    [InlineData(0, 58.5f, "不及格（5-6岁）")]
    public void LevelDependsOnAgeAndTime(int age, float time, string level) => Assert.Equal(level, UserData.checkLevelByAge(age, time));

    [Fact]
    public void SettingsOutliveWriteDataAndRestart()
    {
        using (var g = Setting())
        {
            Set(g, "modeDD", 1, "ExecMode"); Set(g, "cdDD", 0, "CountDown");
            // writeData saves, then the in-memory settings are cleared and Host.Boot restarts, so
            // the dropdowns can only be refilled from saved data.
            UserData.writeData();
            UserData.g_settingInfo = default(SettingInfo);
            Host.Boot();
            var t = g.Run("wait 3", "call Canvas StartScene.onShuerteClick", "wait 1", "call Canvas shuerte_SelectGame.OnExerClick", "wait 1", "tree Canvas");
            Assert.Contains("cdDD dropdown=0\n  modeDD dropdown=1", t);
        }
    }
}
