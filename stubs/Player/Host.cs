// The host example: plays Unity's part for the game. It holds the scene table (which script sits where)
// and the prefab table, runs frames on the simulated clock and takes typed commands for a player's taps.
using System;
using System.Collections.Generic;
using Component = UnityEngine.Component;
using TypeDescriptor = System.ComponentModel.TypeDescriptor;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public static class Host
{
    /// <summary>Scene name -> "path:Script,Script; path:Script field=path field=value" ("!name" starts inactive; {a,b} and {1..3} expand as in a shell).</summary>
    public static readonly Dictionary<string, string> Scenes = new Dictionary<string, string>
    {
        ["loading"] = "Canvas:MyLoading",
        ["StartScene"] = "Canvas:StartScene",
        ["selectLevel_shuerte"] = "Canvas:shuerte_SelectGame",
        ["setting"] = "Canvas:shuerte_SetDlg",
        ["gm"] = "Canvas:shuerte_gm" + Help,
        ["selectLevel"] = "Canvas:shuerte_testSelect",
        ["gm_shuerte_poem"] = "Canvas:shuerte_gm_poem",
        ["gm_shuerte_cy"] = "Canvas:shuerte_gm_cy",
        ["gm_shuerte_dz"] = Duel,
        ["gm_duizhan"] = Duel,
        ["selectLevel_jiyi"] = "Canvas:jiyi_SelectGame",
        ["gm_jiyi"] = "Canvas:gm_jiyi",
        ["selectLevel_zyl"] = "Canvas:zyl_SelectGame",
        ["gm_dywe"] = "Canvas/GM_DYWE:gm_zyl_dywe",
        ["gm_color"] = "Canvas/GM_COLOR:gm_zyl_color",
        ["gm_jmz"] = "Canvas:gm_zyl_jmz",
        ["selectLevel_luoji"] = "Canvas:luoji_SelectGame",
        ["selectLevel_yuyan"] = "Canvas:yuyan_SelectGame",
        ["match_selectLevel"] = "Canvas:BookPage; Canvas/levelPage:LevelPage bookPage=Canvas/bookPage; Canvas/levelPage/!prefabPageItem/!prefabItem:SelectItem",
        ["match_gm"] = "Canvas:GM_Main" + Boards("Canvas/{BG,TIP_DLG}/timuPanel/"),
        ["selectLevel_hrd"] = "Canvas/bookPage:hrd_BookPage",
        ["gm_hrd"] = "Canvas:hrd_gm" + Help,
        ["Editor"] = "Canvas:Editor" + Boards("Canvas/"),
    };

    const string Help = "; Canvas/HELP_DLG/!prefabPageItem:Image";
    const string Duel = "Canvas:shuerte_gm_dz; Canvas/BG/toolPanel/timer1:TimeCounter2 text_timeSpend2=Canvas/BG/toolPanel/timer2" + Help;

    /// <summary>The matchstick boards under a path, all sticks in place (their Start runs before a level is laid on them).</summary>
    static string Boards(string at) => string.Concat(Enumerable.Range(2, 4).Select(n => $"; {at}!mapHandler_Rect{n}:MapHandler m_type=Rect{n}; {at}!mapHandler_Tri{n}:MapHandler m_type=Tri{n}; {at}!mapHandler_Rect{n}/vertex{{1..{n + 2}}}-{{1..{n + 1}}}/stickSlot_{{first,second}}:StickSlot; {at}!mapHandler_Tri{n}/vertex{{1..{n + 2}}}-{{1..{n + 1}}}/stickSlot_{{first,second,third}}:StickSlot"))
        + $"; {at}!mapHandler_Exp{{,2}}:MapHandler m_type=Exp; {at}!mapHandler_Exp/{{number1,number2,result1,!result2}}/stickSlot_{{1..7}}:StickSlot; {at}!mapHandler_Exp2/{{number11,number12,number21,number22,result1,!result2}}/stickSlot_{{1..7}}:StickSlot; {at}!mapHandler_Exp{{,2}}/symbol/stickSlot_{{1..4}}:StickSlot; {at}!mapHandler_Exp{{,2}}/eq/stickSlot_{{1..2}}:StickSlot";

    /// <summary>Prefab path below prefabs/ -> what it holds beyond lazy parts, in the scene form with paths below the prefab ("" is the prefab itself).</summary>
    public static readonly Dictionary<string, string> Prefabs = new Dictionary<string, string>
    {
        ["MyAudioManager"] = ":AudioSource,AudioSource,AudioSource,AudioManager",
        ["AboutWnd"] = ":About",
        ["toast"] = ":ToastHandler",
        ["SendMe_DLG"] = ":Feedback",
        ["PaiHang_DLG"] = ":shuerte_paiHangDLG",
        ["mineWindow"] = "",
        ["moreDLG"] = ":MorePage",
        ["Stats_DLG"] = ":shuerte_StatsDLG",
        ["AgreementWnd"] = ":AgreementWnd",
        ["PrivacyWnd"] = ":AgreementWnd",
        ["shuerte/HELP_DLG"] = "!prefabPageItem:Image",
    };

    public static void Boot(string scene = "loading")
    {
        Engine.Reset();
        // Scenes are built from the text tables above rather than loaded from saved scene assets.
        // A name missing from Scenes makes the builder return false.
        Engine.SceneBuilder = name => Scenes.TryGetValue(name, out var table) && Build(null, table);
        Engine.PrefabTable = (name, go) =>
        {
            var table = Prefabs.FirstOrDefault(p => Path.GetFileName(p.Key) == Path.GetFileName(name)).Value;
            return table != null && (go == null || Build(go, table));
        };
        Engine.LoadScene(scene);
        Engine.Frame();
        Engine.Run(1);
    }

    /// <summary>Lays a table out: under the root given (a prefab), else from the scene's roots.</summary>
    static bool Build(GameObject root, string table)
    {
        foreach (var entry in table.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries).SelectMany(Expand))
        {
            var parts = entry.Split(':');
            var go = root;
            foreach (var seg in parts[0].Trim().Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries))
            {
                go = go == null ? GameObject.Find(seg.TrimStart('!')) : go.transform.Find(seg.TrimStart('!')).gameObject;
                if (seg[0] == '!') go.SetActive(false);
            }
            var list = parts[1].Split(',').Select(x => x.Trim().Split(' ')).ToList();
            foreach (var w in list)
            {
                var t = Engine.FindType(w[0]);
                var c = list.IndexOf(w) > list.FindIndex(x => x[0] == w[0]) ? go.AddComponent(t) : go.GetComponent(t); // a type listed again is one more of it
                foreach (var f in w.Skip(1).Select(x => x.Split('=')))
                {
                    var fi = c.GetType().GetField(f[0]);
                    var ft = fi.FieldType;
                    var v = ft == typeof(GameObject) || typeof(Component).IsAssignableFrom(ft) ? GameObject.Find(f[1]) : Convert(f[1], ft);
                    if (fi.GetValue(c) is GameObject blank) GameObject.DestroyImmediate(blank); // the blank child the default made
                    fi.SetValue(c, v is GameObject o && ft != typeof(GameObject) ? o.GetComponent(ft) : v);
                }
            }
        }
        return true;
    }

    static int Main(string[] args)
    {
        bool interactive = !Console.IsInputRedirected;
        Console.OutputEncoding = new UTF8Encoding(false);
        Console.InputEncoding = new UTF8Encoding(false);
        Boot(args.Length > 0 ? args[0] : "loading");
        string line;
        while (!Engine.QuitRequested && (!interactive || Prompt()) && (line = Console.ReadLine()) != null)
            Exec(line);
        return 0;
    }
    static IEnumerable<string> Expand(string s)
    {
        int i = s.IndexOf('{');
        if (i < 0) return new[] { s };
        int j = s.IndexOf('}', i);
        var body = s.Substring(i + 1, j - i - 1);
        var r = body.Split(new[] { ".." }, StringSplitOptions.None);
        var opts = r.Length == 2 ? Enumerable.Range(int.Parse(r[0]), int.Parse(r[1]) - int.Parse(r[0]) + 1).Select(n => n.ToString()) : body.Split(',');
        return opts.SelectMany(o => Expand(s.Substring(0, i) + o + s.Substring(j + 1)));
    }

    static bool Prompt() { Console.Write("> "); return true; }

    /// <summary>Runs one command line; what it prints goes to the output (and is returned).</summary>
    public static string Exec(string line)
    {
        var sb = new StringBuilder();
        var old = Engine.Output;
        Engine.Output = s => { sb.AppendLine(s); old(s); };
        try { Command(line.Trim()); }
        catch (Exception e) { Engine.Print("error: " + (e.InnerException ?? e).Message); }
        finally { Engine.Output = old; }
        return sb.ToString();
    }

    static void Command(string line)
    {
        var words = Split(line);
        if (words.Count == 0) return;
        switch (words[0])
        {
            case "tree": Tree(words.Count > 1 ? words[1] : null); return;
            case "wait": Engine.Run(float.Parse(words[1])); return;
            case "quit": Engine.QuitRequested = true; return;
            case "key": Input.Press((KeyCode)Enum.Parse(typeof(KeyCode), words[1])); break;
            case "tap":
                var b = Resolve(words[1]).GetComponent<Button>();
                // Calls onClick directly after checking that the button is active and
                // interactable. This skips the event system's raycast, so a panel that would cover
                // the button in Unity does not block the tap here.
                if (!b.isActiveAndEnabled || !b.interactable) Engine.Print("(not interactable)"); else b.onClick.Invoke();
                break;
            case "call":
            {
                var (comp, member) = Member(words[1], words[2]);
                var m = comp.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)
                    .First(x => x.Name == member && x.GetParameters().Length == words.Count - 3);
                var args = m.GetParameters().Select((p, i) => Convert(words[i + 3], p.ParameterType)).ToArray();
                var r = m.Invoke(comp, args);
                // A called method that returns an IEnumerator is started as a coroutine. In C#,
                // calling such a method only creates the enumerator and runs none of its body.
                if (r is System.Collections.IEnumerator e) ((MonoBehaviour)comp).StartCoroutine(e);
                else if (m.ReturnType != typeof(void)) Engine.Print("= " + r);
                break;
            }
            case "set":
            {
                var (comp, member) = Member(words[1], words[2]);
                var value = string.Join(" ", words.Skip(3));
                var f = comp.GetType().GetField(member);
                if (f != null) f.SetValue(comp, Convert(value, f.FieldType));
                else { var p = comp.GetType().GetProperty(member); p.SetValue(comp, Convert(value, p.PropertyType)); }
                break;
            }
            default: Engine.Print("unknown command: " + words[0]); return;
        }
        Engine.Frame();
    }

    static List<string> Split(string line)
    {
        var words = new List<string>();
        foreach (var w in line.Split('"').Select((s, i) => (s, i)))
            if (w.i % 2 == 1) words.Add(w.s); else words.AddRange(w.s.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries));
        return words;
    }

    static (Component, string) Member(string path, string spec)
    {
        var dot = spec.LastIndexOf('.');
        return (Resolve(path).GetComponent(Engine.FindType(spec.Substring(0, dot)) ?? throw new Exception("no script " + spec.Substring(0, dot))), spec.Substring(dot + 1));
    }

    static object Convert(string s, Type t) => t == typeof(string) ? s : TypeDescriptor.GetConverter(t).ConvertFromInvariantString(s);

    /// <summary>A path as `tree` prints it: name[i] picks the i-th of siblings with the same name.</summary>
    public static GameObject Resolve(string path)
    {
        GameObject go = null;
        foreach (var part in path.Trim('/').Split('/'))
        {
            var br = part.IndexOf('[');
            var name = br < 0 ? part : part.Substring(0, br);
            int idx = br < 0 ? 0 : int.Parse(part.Substring(br + 1).TrimEnd(']'));
            var same = (go == null ? Roots() : Children(go)).Where(g => g.name == name).ToList();
            go = idx < same.Count ? same[idx] : go == null ? GameObject.Find(name) : go.transform.Find(name).gameObject;
        }
        return go;
    }
    static IEnumerable<GameObject> Roots() => Engine.Roots();
    static IEnumerable<GameObject> Children(GameObject g) => Enumerable.Range(0, g.transform.childCount).Select(i => g.transform.GetChild(i).gameObject);

    static void Tree(string path)
    {
        if (path == null) foreach (var r in Label(Roots().Where(g => g.activeSelf))) Print(r.go, r.label, 0);
        else { var go = Resolve(path); Print(go, path, 0); }
    }
    static IEnumerable<(GameObject go, string label)> Label(IEnumerable<GameObject> list)
    {
        var l = list.ToList();
        return l.Select(g => (g, l.Count(x => x.name == g.name) > 1 ? g.name + "[" + l.Where(x => x.name == g.name).ToList().IndexOf(g) + "]" : g.name));
    }
    static void Print(GameObject go, string label, int depth)
    {
        var sb = new StringBuilder(new string(' ', depth * 2) + label);
        foreach (var c in go.GetComponents<Component>())
            switch (c)
            {
                case Text t: sb.Append(" text=\"" + t.text.Replace("\n", "\\n") + "\"" + (t.color != Color.white ? " color=" + t.color : "")); break;
                case Image i: sb.Append(" image=" + (i.sprite != null ? i.sprite.name : "none") + (i.color != Color.white ? " color=" + i.color : "")); break;
                case Button b: sb.Append(b.interactable ? " [button]" : " [button disabled]"); break;
                case Dropdown d: sb.Append(" dropdown=" + d.value); break;
                case XCharts.LineChart lc: sb.Append(" chart=" + string.Join(",", lc.series.SelectMany(x => x).Select(x => (float)x))); break;
                case MonoBehaviour m when m.GetType().Assembly.GetName().Name == "Assembly-CSharp": sb.Append(" {" + m.GetType().Name + "}"); break;
            }
        Engine.Print(sb.ToString());
        var kids = Label(Children(go).Where(g => g.activeSelf)).ToList();
        foreach (var k in kids) Print(k.go, k.label, depth + 1);
    }
}
