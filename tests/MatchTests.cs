using System;
using System.IO;
using System.Runtime.InteropServices;
using UnityEngine;
using Xunit;

public class MatchTests
{
    const string Rect = "Canvas/BG/timuPanel/mapHandler_Rect2/", Exp = "Canvas/BG/timuPanel/mapHandler_Exp/number1/stickSlot_";

    static Game Level(int n, int open = 1, int coins = 10)
    {
        var g = new Game();
        UserData.g_currEnablePassNum_match = open;
        UserData.g_jinbiNum = coins;
        g.Run("call Canvas StartScene.OnStartLuoji", "wait 1", "call Canvas luoji_SelectGame.OnMathFireStickClick", "wait 1", "call Canvas BookPage.onBookClick1", "wait 1",
            $"call Canvas/levelPage/prefabPageItem(Clone)[{(n - 1) / 24}]/prefabItem(Clone)[{(n - 1) % 24}] SelectItem.onClick", "wait 1");
        Assert.Equal("match_gm", g.Scene);
        return g;
    }
    [DllImport("libc")] static extern int dup2(int from, int to);
    [DllImport("libc")] static extern int open(string path, int flags);
    static string Click(string stick) => "call " + stick + " StickSlot.onClick";

    [Fact]
    public void BooksLevelPageAndBack()
    {
        using (var g = new Game())
        {
            g.Run("call Canvas StartScene.OnShowMoreWnd", "wait 1", "call Canvas/moreDLG MorePage.startMatchGame", "wait 1");
            Assert.Equal("match_selectLevel", g.Scene);
            Assert.Equal("disable", g.Find("Canvas/bookPage/book2").tag);
            g.Run("call Canvas BookPage.onBookClick2", "wait 1");
            Assert.Equal(0, g.Find("Canvas/bookPage").transform.localPosition.x);
            g.Run("call Canvas BookPage.onBookClick1", "wait 1");
            Assert.Equal(-1200, g.Find("Canvas/bookPage").transform.localPosition.x);
            Assert.Equal(100, g.Find("Canvas/levelPage").GetComponentsInChildren<SelectItem>().Length);
            Assert.Equal("1", g.Text("Canvas/levelPage/prefabPageItem(Clone)[0]/prefabItem(Clone)[0]"));
            Assert.Contains("prefabItem(Clone)[23] {SelectItem} text=\"\" image=pic/lock_level", g.Tree("Canvas/levelPage/prefabPageItem(Clone)[0]"));
            g.Run("key Escape", "wait 1");
            Assert.Equal(0, g.Find("Canvas/bookPage").transform.localPosition.x);
            g.Run("key Escape", "wait 1");
            Assert.Equal("StartScene", g.Scene);
            UserData.g_currEnablePassNum_match = 301;
            g.Run("call Canvas StartScene.OnStartLuoji", "wait 1", "call Canvas luoji_SelectGame.OnMathFireStickClick", "wait 1", "call Canvas BookPage.onBookClick3", "wait 1",
                "call Canvas/levelPage/prefabPageItem(Clone)[0]/prefabItem(Clone)[0] SelectItem.onClick", "wait 1");
            Assert.Contains("即将更新，尽请期待", g.Tree("Canvas/toastPanel"));
            Assert.Equal("match_selectLevel", g.Scene);
        }
    }

    [Fact]
    public void RectLevelWonUnlocksNext()
    {
        using (var g = Level(100, 100))
        {
            Assert.Contains("移除2根火柴棒，使之形成3个正方形", g.Tree("Canvas/BG/titlePanel"));
            Assert.Equal("0 / 2", g.Text("Canvas/BG/titlePanel/txtActionNum"));
            g.Run(Click(Rect + "vertex1-1/stickSlot_first"), Click(Rect + "vertex1-1/stickSlot_second"), "wait 5");
            Assert.Equal("10 + 3 = 13", g.Text("Canvas/FINISH_DLG/a_v"));
            Assert.Equal("1 - 100", g.Text("Canvas/FINISH_DLG/passNumTxt"));
            Assert.Equal(101, PlayerPrefs.GetInt("currEnablePassNum_match"));
            g.Run("call Canvas/FINISH_DLG FinishDlg.nextTimu", "wait 1");
            Assert.Equal("第 101 关", g.Text("Canvas/BG/bottomPanel/passNumTxt"));
        }
    }

    [Fact]
    public void WrongBoardAndOverLimitRefused()
    {
        using (var g = Level(1))
        {
            var output = g.Run(Click(Rect + "vertex1-2/stickSlot_first"), Click(Rect + "vertex1-1/stickSlot_first"), Click(Rect + "vertex1-1/stickSlot_second"), "wait 1");
            Assert.Contains("错误！请点击【重来】按钮", g.Tree("Canvas/toastPanel"));
            Assert.Contains("play falseAct", output);
            Assert.Equal("2", g.Find(Rect + "vertex1-1/stickSlot_second").GetComponent<StickSlot>().statusToStr());
            g.Run("call Canvas GM_Main.reStart", "wait 1");
            Assert.Equal("0 / 2", g.Text("Canvas/BG/titlePanel/txtActionNum"));
            Assert.Equal(1, UserData.g_currEnablePassNum_match);
        }
    }

    [Fact]
    public void EquationLevelWonByMovingAStick()
    {
        using (var g = Level(2, 2))
        {
            Assert.Equal("0 / 1", g.Text("Canvas/BG/titlePanel/txtActionNum"));
            g.Run(Click("Canvas/BG/timuPanel/mapHandler_Exp/eq/stickSlot_1"), "wait 0.2", Click(Exp + "2"), "wait 1");
            Assert.Contains("错误！请点击【重来】按钮", g.Tree("Canvas/toastPanel"));
            g.Run("call Canvas GM_Main.reStart", "call Canvas GM_Main.reStart", "wait 2");
            Assert.Equal(0, g.Find("Canvas/BG/timuPanel").transform.localPosition.x, 2);
            g.Run(Click(Exp + "6"), "wait 0.2", Click(Exp + "2"), "wait 5");
            Assert.Equal(3, UserData.g_currEnablePassNum_match);
            Assert.Contains("FinishDlg", g.Tree("Canvas/FINISH_DLG"));
        }
    }

    [Fact]
    public void TipCostsCoinsOrSlidesHint()
    {
        using (var g = Level(2, 2, 6))
        {
            g.Run("call Canvas GM_Main.showTipDlg", "wait 1.5");
            Assert.Equal("1", g.Find("Canvas/TIP_DLG/timuPanel/mapHandler_Exp/number1/stickSlot_6").GetComponent<StickSlot>().statusToStr());
            Assert.Equal("1", g.Text("Canvas/BG/bottomPanel/imgCoin/Text"));
            const string tip = "Canvas/TIP_DLG/timuPanel/mapHandler_Exp";
            g.Run($"call {tip} MapHandler.importData Exp 2*2=4 False", Click(tip + "/symbol/stickSlot_3"));
            Assert.Equal("2", g.Find(tip + "/symbol/stickSlot_3").GetComponent<StickSlot>().statusToStr());
            g.Run("call Canvas GM_Main.showTipDlg", "wait 1.1");
            Assert.Equal(1, UserData.g_jinbiNum);
            Assert.Equal(g.Find("Canvas/BG/titlePanel").transform.localPosition.y, g.Find("Canvas/BG/tipPanel").transform.localPosition.y);
            g.Run("wait 5");
            Assert.Equal(1000, g.Find("Canvas/BG/tipPanel").transform.localPosition.x);
            g.Run("call Canvas GM_Main.onMarket");
            Assert.Equal(51, PlayerPrefs.GetInt("jinbi"));
        }
    }

    [Fact]
    public void EditorExportsAndImportsALevel()
    {
        using (var g = new Game())
        {
            var file = Path.Combine(g.Dir, "level.json");
            dup2(open("/dev/null", 0), 0); // the file dialog asks a terminal when stdin is one
            Engine.LoadScene("Editor");
            g.Run("wait 1", "call Canvas Editor.OnRect2Click", Click("Canvas/mapHandler_Rect2/vertex1-1/stickSlot_first"), "call Canvas Editor.toQuestionStr",
                "set Canvas/BG/desPanel/DropdownRule/Label Text.text Del", "set Canvas/BG/desPanel/InputFieldRule InputField.text 2",
                "set Canvas/BG/desPanel/DropdownGoal/Label Text.text SQUARE", "set Canvas/BG/desPanel/InputFieldGoal InputField.text 3");
            Environment.SetEnvironmentVariable("PROGRAM_FILE_DIALOG", "");
            g.Run("call Canvas Editor.exportMapData");
            Assert.False(File.Exists(file));
            Environment.SetEnvironmentVariable("PROGRAM_FILE_DIALOG", file);
            g.Run("call Canvas Editor.exportMapData");
            g.Run("call Canvas Editor.OnRect2Click", "call Canvas Editor.OnTri2Click", "call Canvas Editor.importMapData");
            var level = JsonUtility.FromJson<MapHandler.MapDataStruct>(File.ReadAllText(file));
            Assert.Equal("移除2根火柴棒，使之形成3个正方形", level.timu_des);
            Assert.Equal("211111|111111|111111|111111", level.question_data);
            Assert.False(g.Find("Canvas/mapHandler_Tri2").activeSelf);
            Assert.Equal(level.question_data, g.Find("Canvas/mapHandler_Rect2").GetComponent<MapHandler>().exportMapData());
            Environment.SetEnvironmentVariable("PROGRAM_FILE_DIALOG", "");
        }
    }

    [Fact]
    public void EditorBoardsQuickExportTheirOwnShape()
    {
        using (var g = new Game())
        {
            var cwd = Environment.CurrentDirectory;
            Environment.CurrentDirectory = Directory.CreateDirectory(Path.Combine(g.Dir, "MapData_TmpFile")).Parent.FullName;
            Engine.LoadScene("Editor");
            g.Run("wait 1");
            try
            {
                foreach (var b in new[] { "Rect2", "Rect3", "Rect4", "Rect5", "Tri5", "Tri4", "Tri3", "Tri2", "Exp" })
                {
                    g.Run($"call Canvas Editor.On{b}Click", "call Canvas Editor.exportMapDataSimple");
                    var rows = File.ReadAllText("MapData_TmpFile/export.json").Split('|');
                    int n = b == "Exp" ? -1 : b[b.Length - 1] - '0';
                    Assert.Equal(n + 2, rows.Length);
                    if (n > 0) Assert.All(rows, r => Assert.Equal((b[0] == 'R' ? 2 : 3) * (n + 1), r.Length));
                }
            }
            finally { Environment.CurrentDirectory = cwd; }
        }
    }
}
