using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class AttentionTests
{
    const string Board = "Canvas/GM_DYWE/timuPanel/blockPanel", Opts = "Canvas/GM_COLOR/timuPanel/blockPanel";

    static Game Menu()
    {
        var g = new Game();
        g.Run("call Canvas StartScene.OnStartZYL", "wait 1");
        return g;
    }

    static zyl_dywe_item[] Items(Game g) =>
        Enumerable.Range(0, g.Find(Board).transform.childCount).Select(i => g.Find(Board).transform.GetChild(i).GetComponent<zyl_dywe_item>()).ToArray();

    // Taps the unique item `right` times and another item `wrong` times.
    static void PlayDywe(Game g, int right, int wrong)
    {
        for (int i = 0; i < right + wrong; i++)
        {
            Items(g).First(x => x.m_stru.bOnlyOne == i < right).handleClick();
            g.Run("wait 0");
        }
    }

    static void Answer(Game g, bool right)
    {
        var q = g.Find(Opts + "/questionTxt").GetComponent<Text>().text;
        Enumerable.Range(0, 3).Select(i => g.Find(Opts + "/zyl_color_optItem(Clone)[" + i + "]").GetComponent<zyl_color_optItem>())
            .First(o => (o.m_color == q) == right).onClick();
        g.Run("wait 0.1");
    }

    [Fact]
    public void DyweMinuteWith15RightSavesNextLevel()
    {
        using (var g = Menu())
        {
            Assert.Equal("已完成 ( 1 / 50 )", g.Text("Canvas/BookPanel/dyweBtn/jinduText"));
            Assert.Equal("纪录：0 分", g.Text("Canvas/BookPanel/zsysBtn/jinduText"));
            g.Run("call Canvas zyl_SelectGame.OnDYWEClick", "wait 0.1");
            Assert.Equal("01:00", g.Text("Canvas/GM_DYWE/titlePanel/timer"));
            var items = Items(g);
            Assert.Equal(8, items.Length);
            var single = items.GroupBy(x => x.m_stru.shapeName + x.m_stru.colorName).Where(k => k.Count() == 1).ToList();
            Assert.True(single.Count == 1 && single[0].Single().m_stru.bOnlyOne);
            PlayDywe(g, 1, 0);
            Assert.Equal("正确 1，错误 0", g.Text("Canvas/GM_DYWE/titlePanel/stats"));
            Assert.Equal("pic/dywe/i_right", g.Find("Canvas/GM_DYWE/checkImg").GetComponent<Image>().sprite.name);
            PlayDywe(g, 14, 1);
            Assert.Equal("正确 15，错误 1", g.Text("Canvas/GM_DYWE/titlePanel/stats"));
            g.Run("wait 61");
            Assert.Equal("15 个", g.Text("Canvas/zyl/FINISH_DLG_DYWE/e_v"));
            Assert.Equal("当前关卡：1", g.Text("Canvas/zyl/FINISH_DLG_DYWE/info"));
            Assert.Equal(2, PlayerPrefs.GetInt("zyl_dywe_level"));
            Assert.Contains("continueBtn", g.Tree("Canvas/zyl"));
            g.Run("call Canvas/zyl/FINISH_DLG_DYWE zyl_dywe_finishDLG.onContinue", "wait 1");
            Assert.Equal("正确 0，错误 0", g.Text("Canvas/GM_DYWE/titlePanel/stats"));
            Assert.Equal(8, Items(g).Length);
            g.Run("call Canvas/GM_DYWE gm_zyl_dywe.backBtnClick", "wait 1");
            Assert.Equal("已完成 ( 2 / 50 )", g.Text("Canvas/BookPanel/dyweBtn/jinduText"));
        }
    }

    [Fact]
    public void DyweMinuteWithFewerOffersRestart()
    {
        using (var g = Menu())
        {
            g.Run("call Canvas zyl_SelectGame.OnDYWEClick", "wait 0.1");
            PlayDywe(g, 14, 2);
            g.Run("wait 61");
            var tree = g.Tree("Canvas/zyl");
            Assert.Contains("restartBtn", tree);
            Assert.DoesNotContain("continueBtn", tree);
            Assert.Equal(1, UserData.g_zyl_dywe_level);
            g.Run("call Canvas/zyl/FINISH_DLG_DYWE zyl_dywe_finishDLG.onRestart", "wait 1");
            Assert.Equal("正确 0，错误 0", g.Text("Canvas/GM_DYWE/titlePanel/stats"));
            Assert.Equal("01:00", g.Text("Canvas/GM_DYWE/titlePanel/timer"));
        }
    }

    [Fact]
    public void DyweLastLevelPassedSaysAllDone()
    {
        using (var g = Menu())
        {
            UserData.g_zyl_dywe_level = 50;
            g.Run("call Canvas zyl_SelectGame.OnDYWEClick", "wait 0.1", "call Canvas/GM_DYWE gm_zyl_dywe.testClick", "wait 3");
            Assert.Equal("20 个", g.Text("Canvas/zyl/FINISH_DLG_DYWE/e_v"));
            Assert.Contains("全部被你解决", g.Text("Canvas/MessageBox/win/Text"));
            Assert.Contains("backBtn", g.Tree("Canvas/zyl"));
            Assert.Equal(50, UserData.g_zyl_dywe_level);
        }
    }

    [Fact]
    public void ColorMinuteScoredAndRecordSaved()
    {
        using (var g = Menu())
        {
            g.Run("call Canvas zyl_SelectGame.OnColorClick", "wait 0.1");
            var q = g.Find(Opts + "/questionTxt").GetComponent<Text>();
            Assert.NotEqual(Global.g_colorTextToColor(q.text), q.color);
            for (int i = 0; i < 4; i++) Answer(g, true);
            Answer(g, false);
            Assert.Equal("正确 4，错误 1", g.Text("Canvas/GM_COLOR/titlePanel/stats"));
            g.Run("wait 61");
            const string d = "Canvas/zyl/FINISH_DLG_COLOR/";
            Assert.Equal("4 个", g.Text(d + "rT/r_v"));
            Assert.Equal("1 个", g.Text(d + "eT/e_v"));
            Assert.Equal("2 分", g.Text(d + "score/v"));
            Assert.Equal("0 分", g.Text(d + "hisScore/v"));
            Assert.Equal(2, PlayerPrefs.GetInt("zyl_color_score"));
            g.Run("call Canvas/zyl/FINISH_DLG_COLOR zyl_color_finishDLG.backBtnClick", "wait 1");
            Assert.Equal("纪录：2 分", g.Text("Canvas/BookPanel/zsysBtn/jinduText"));
        }
    }

    [Fact]
    public void ColorWrongAnswerCountsAndKeepsRecord()
    {
        using (var g = Menu())
        {
            UserData.g_zyl_color_score = 5;
            g.Run("call Canvas zyl_SelectGame.OnColorClick", "wait 0.1");
            Answer(g, false);
            Assert.Equal("正确 0，错误 1", g.Text("Canvas/GM_COLOR/titlePanel/stats"));
            Assert.Equal("pic/dywe/i_false", g.Find("Canvas/GM_COLOR/checkImg").GetComponent<Image>().sprite.name);
            g.Run("wait 61");
            Assert.Equal("-2 分", g.Text("Canvas/zyl/FINISH_DLG_COLOR/score/v"));
            Assert.Equal("5 分", g.Text("Canvas/zyl/FINISH_DLG_COLOR/hisScore/v"));
            Assert.Equal(5, UserData.g_zyl_color_score);
        }
    }

    [Fact]
    public void JmzOpensWithoutError()
    {
        using (var g = Menu())
        {
            g.Run("call Canvas zyl_SelectGame.returnClick", "wait 1");
            Assert.Equal("StartScene", g.Scene);
            var output = g.Run("call Canvas StartScene.OnStartZYL", "wait 1", "call Canvas zyl_SelectGame.OnJMZClick", "wait 1");
            Assert.Equal("gm_jmz", g.Scene);
            Assert.DoesNotContain("Exception", output);
        }
    }
}
