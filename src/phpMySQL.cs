/*
 * Coroutines that post forms carrying an action field to one server script to submit, update and
 * query records and to send feedback. Results go into shared statics. m_error is reset to empty
 * when a call starts and holds the request error afterwards. m_queryRow receives a single row,
 * with no set to "-1" when nothing is found, and m_queryRows100 receives the list. Callers run a
 * coroutine to completion and then read these statics.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Text.RegularExpressions;

//服务器url
public class phpMySQL : MonoBehaviour
{
    private string url = "http://203.0.113.10/app_api/shuerte/handleRecord.php";
    
    /// <summary>
    /// no is the sentinel: "-1" means no row. It is set in Start and at the start of each
    /// single-row query.
    /// </summary>
    public static PaiHangRow m_queryRow = new PaiHangRow(); 
    public static List<PaiHangRow> m_queryRows100 = new List<PaiHangRow>();

    public static string m_error = "";

	void Start () {
        m_queryRow.no = "-1";
        m_queryRows100.Clear();
	}
	
	void Update () {
		
	}

    public IEnumerator submit_record(string player_name,float player_record)
    {
        m_error = "";   //做比较操作～null也不行,因为他是引用类型～我日

        WWWForm form = new WWWForm();
        form.AddField("action", "submit_record");
        form.AddField("name", player_name);
        // The float goes out through ToString, so its text follows the current culture's number
        // format.
        form.AddField("record", player_record.ToString());

        WWW www = new WWW(url, form);
        
        yield return www;
        
        // A failed request is logged and kept in m_error, but the coroutine still goes on to log
        // the reply.
        if (!string.IsNullOrEmpty(www.error))
        {
            Debug.Log(www.error);
            m_error = www.error;
        }

        Debug.Log(www.text);
        www.Dispose();
    }

    public IEnumerator update_record(string player_name, float player_record)
    {
        m_error = "";   //做比较操作～null也不行,因为他是引用类型～我日

        WWWForm form = new WWWForm();
        form.AddField("action", "update_record");
        form.AddField("name", player_name);
        form.AddField("record", player_record.ToString());

        WWW www = new WWW(url, form);

        yield return www;

        if (!string.IsNullOrEmpty(www.error))
        {
            Debug.Log(www.error);
            m_error = www.error;
        }
        www.Dispose();
    }

    public IEnumerator query_record100()
    {
        // Cleared up front, so callers see an empty list until the reply has been parsed.
        m_queryRows100.Clear();
        m_error = "";   //做比较操作～null也不行,因为他是引用类型～我日

        WWWForm form = new WWWForm();
        form.AddField("action", "query_100record");
        
        WWW www = new WWW(url, form);

        yield return www;

        if (!string.IsNullOrEmpty(www.error))
        {
            Debug.Log(www.error);
            m_error = www.error;
        }

        // The reply holds fields separated by </next>, in triples of no, name and record. A
        // trailing separator leaves one extra empty element, hence Length-1. For example,
        // "1</next>a</next>9.5</next>" splits into 4 parts and yields one row; a partial final
        // triple is dropped.
        string[] parse = Regex.Split(www.text, "</next>");
        www.Dispose();

        for (int i = 0; i < (parse.Length-1) / 3; i++)
        {
            PaiHangRow row= new PaiHangRow();

            row.no = parse[3 * i + 0];
            row.name = parse[3 * i + 1];
            row.record = parse[3 * i + 2];

            m_queryRows100.Add(row);
        }
    }

    public IEnumerator query_record(string player_name) //只查刷新记录就够了。。。
    {
        m_queryRow.no = "-1";

        m_error = "";   //做比较操作～null也不行,因为他是引用类型～我日

        WWWForm form = new WWWForm();
        form.AddField("action", "query_record");
        form.AddField("name", player_name);

        WWW www = new WWW(url, form);

        yield return www;

        if (!string.IsNullOrEmpty(www.error))
        {
            Debug.Log(www.error);
            m_error = www.error;
        }

        string[] parse = Regex.Split(www.text, "</next>");
        www.Dispose();
        // Fewer than three parts leaves no at "-1"; any parts after the first triple are ignored.
        if (parse.Length < 3)
        {
            yield break;
        }
        
        m_queryRow.no = parse[0];
        m_queryRow.name = parse[1];
        m_queryRow.record = parse[2];
    }
    public IEnumerator query_spendTime(string player_name)
    {
        m_queryRow.no = "-1";

        m_error = "";   //做比较操作～null也不行,因为他是引用类型～我日

        //对方才把这条记录删掉了 所以查询时显示为空

        
        WWWForm form = new WWWForm();
        form.AddField("action", "query_spendTime");
        form.AddField("name", player_name);

        WWW www = new WWW(url, form);

        yield return www;

        if (!string.IsNullOrEmpty(www.error))
        {
            Debug.Log(www.error);
            m_error = www.error;
        }

        Debug.Log(www.text);

        // An empty reply means no record. Otherwise the first two parts are name and record, and
        // no becomes "0" as a found marker.
        if (www.text == "")
        {
            m_queryRow.no = "-1";
        }
        else
        {
            string[] parse = Regex.Split(www.text, "</next>");

            m_queryRow.no = "0";
            m_queryRow.name = parse[0];
            m_queryRow.record = parse[1];
        }
        www.Dispose();
    }

    public IEnumerator submit_feedback(string contact, string message)
    {
        m_error = "";   //做比较操作～null也不行,因为他是引用类型～我日


        // Tags the version with an _android suffix and sends the local time in the current
        // culture's default string format.
        string version = Application.version;
        version += "_android";
        System.DateTime dt = System.DateTime.Now;
        dt = dt.ToLocalTime();
        string dates = dt.ToString();

        WWWForm form = new WWWForm();
        form.AddField("action", "submit_feedback");
        form.AddField("contact", contact);
        form.AddField("message", message);
        form.AddField("vv", version);
        form.AddField("dates", dates);

        WWW www = new WWW(url, form);

        yield return www;

        if (!string.IsNullOrEmpty(www.error))
        {
            Debug.Log(www.error);
            m_error = www.error;
        }

        Debug.Log(www.text);
        www.Dispose();
    }
}
