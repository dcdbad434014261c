/*
 * Drives a map editor by switching between child map-handler objects, each carrying a MapHandler,
 * and tracking the active one by name in m_currHandlerName. Most handler-facing methods reach the
 * handler through GameObject.Find, which returns only active objects, so the handler must be
 * activated before it is queried. A question snapshot (toQuestionStr) and answer snapshots
 * (toAnswerStr) are taken from the active handler. exportMapData then combines them with the
 * description panel's fields into JSON and saves it through a native save dialog. importMapData
 * reads such JSON, selects the handler from map_type and loads the question data into it.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using System.IO;
using System;
using UnityEngine.SceneManagement;
using System.Linq;
using System.Text;
using System.Runtime.InteropServices;
using UnityEngine.UI;

public class Editor : MonoBehaviour
{
    /// <summary>
    /// Question snapshot taken from the handler by toQuestionStr; exportMapData writes it into
    /// question_data and toQuestionMap loads it back into the handler.
    /// </summary>
    public string m_question;
	public string m_timuDes;
    public string m_ruleStr;
    public string m_goalStr;
	/// <summary>
	/// Answer snapshots in the order toAnswerStr added them, duplicates included; switching to a
	/// Rect or Tri map, or calling clearAnswer, empties it.
	/// </summary>
	public List<string> m_answerList = new List<string>();
    /// <summary>
    /// Name of a child of this object that is used both for transform.Find and as the
    /// GameObject.Find key, so every handler call follows it.
    /// </summary>
    public string m_currHandlerName;

	// Use this for initialization
	void Start () {
        Global.g_bMapEditorMode = true;
        // Only the Rect2 handler is activated at start; it is the default map.
        m_currHandlerName = "mapHandler_Rect2";
        gameObject.transform.Find(m_currHandlerName).gameObject.SetActive(true);
    }
	
	// Update is called once per frame
	void Update () {
	}

    /// <summary>
    /// OnRect2Click and the seven Rect/Tri handlers after it run the same steps and differ only in
    /// the handler name. The old handler is hidden before the name changes, or it would stay
    /// visible. Answers are cleared because they were taken from the previous map. The new handler
    /// is then re-initialised with its own map type.
    /// </summary>
    public void OnRect2Click()
    {
        GameObject.Find("Canvas/BG/desPanel").transform.localPosition = new Vector3(0f, 491f, 0f);
        GameObject.Find("Canvas/BG/desPanel").gameObject.SetActive(true);
        GameObject.Find("Canvas/BG/titlePanel").gameObject.SetActive(false);
        gameObject.transform.Find(m_currHandlerName).gameObject.SetActive(false);

        m_currHandlerName = "mapHandler_Rect2";
        gameObject.transform.Find(m_currHandlerName).gameObject.SetActive(true);

		m_answerList.Clear();
		
        // The handler was activated just above, so GameObject.Find can now locate it.
        string mapType = GameObject.Find(m_currHandlerName).GetComponent<MapHandler>().exportMapType();
        GameObject.Find(m_currHandlerName).GetComponent<MapHandler>().initMapData(mapType);
    }
    
    /// <summary>
    /// Same steps as OnRect2Click, targeting the Rect3 handler.
    /// </summary>
    public void OnRect3Click()
    {
        GameObject.Find("Canvas/BG/desPanel").transform.localPosition = new Vector3(0f, 491f, 0f);
        GameObject.Find("Canvas/BG/desPanel").gameObject.SetActive(true);
        GameObject.Find("Canvas/BG/titlePanel").gameObject.SetActive(false);
        gameObject.transform.Find(m_currHandlerName).gameObject.SetActive(false);

        m_currHandlerName = "mapHandler_Rect3";
        gameObject.transform.Find(m_currHandlerName).gameObject.SetActive(true);

		m_answerList.Clear();

        string mapType = GameObject.Find(m_currHandlerName).GetComponent<MapHandler>().exportMapType();
        GameObject.Find(m_currHandlerName).GetComponent<MapHandler>().initMapData(mapType);
    }

    /// <summary>
    /// Same steps as OnRect2Click, targeting the Rect4 handler.
    /// </summary>
    public void OnRect4Click()
    {
        GameObject.Find("Canvas/BG/desPanel").transform.localPosition = new Vector3(0f, 491f, 0f);
        GameObject.Find("Canvas/BG/desPanel").gameObject.SetActive(true);
        GameObject.Find("Canvas/BG/titlePanel").gameObject.SetActive(false);
        gameObject.transform.Find(m_currHandlerName).gameObject.SetActive(false);

        m_currHandlerName = "mapHandler_Rect4";
        gameObject.transform.Find(m_currHandlerName).gameObject.SetActive(true);

		m_answerList.Clear();

        string mapType = GameObject.Find(m_currHandlerName).GetComponent<MapHandler>().exportMapType();
        GameObject.Find(m_currHandlerName).GetComponent<MapHandler>().initMapData(mapType);
    }

    /// <summary>
    /// Same steps as OnRect2Click, targeting the Rect5 handler.
    /// </summary>
    public void OnRect5Click()
    {
        GameObject.Find("Canvas/BG/desPanel").transform.localPosition = new Vector3(0f, 491f, 0f);
        GameObject.Find("Canvas/BG/desPanel").gameObject.SetActive(true);
        GameObject.Find("Canvas/BG/titlePanel").gameObject.SetActive(false);
        gameObject.transform.Find(m_currHandlerName).gameObject.SetActive(false);

        m_currHandlerName = "mapHandler_Rect5";
        gameObject.transform.Find(m_currHandlerName).gameObject.SetActive(true);

		m_answerList.Clear();

        string mapType = GameObject.Find(m_currHandlerName).GetComponent<MapHandler>().exportMapType();
        GameObject.Find(m_currHandlerName).GetComponent<MapHandler>().initMapData(mapType);
    }

    /// <summary>
    /// Same steps as OnRect2Click, targeting the Tri2 handler.
    /// </summary>
    public void OnTri2Click()
    {
        GameObject.Find("Canvas/BG/desPanel").transform.localPosition = new Vector3(0f, 491f, 0f);
        GameObject.Find("Canvas/BG/desPanel").gameObject.SetActive(true);
        GameObject.Find("Canvas/BG/titlePanel").gameObject.SetActive(false);
        gameObject.transform.Find(m_currHandlerName).gameObject.SetActive(false);

        m_currHandlerName = "mapHandler_Tri2";
        gameObject.transform.Find(m_currHandlerName).gameObject.SetActive(true);

		m_answerList.Clear();

        string mapType = GameObject.Find(m_currHandlerName).GetComponent<MapHandler>().exportMapType();
        GameObject.Find(m_currHandlerName).GetComponent<MapHandler>().initMapData(mapType);
    }

    /// <summary>
    /// Same steps as OnRect2Click, targeting the Tri3 handler.
    /// </summary>
    public void OnTri3Click()
    {
        GameObject.Find("Canvas/BG/desPanel").transform.localPosition = new Vector3(0f, 491f, 0f);
        GameObject.Find("Canvas/BG/desPanel").gameObject.SetActive(true);
        GameObject.Find("Canvas/BG/titlePanel").gameObject.SetActive(false);
        gameObject.transform.Find(m_currHandlerName).gameObject.SetActive(false);

        m_currHandlerName = "mapHandler_Tri3";
        gameObject.transform.Find(m_currHandlerName).gameObject.SetActive(true);

		m_answerList.Clear();

        string mapType = GameObject.Find(m_currHandlerName).GetComponent<MapHandler>().exportMapType();
        GameObject.Find(m_currHandlerName).GetComponent<MapHandler>().initMapData(mapType);
    }

    /// <summary>
    /// Same steps as OnRect2Click, targeting the Tri4 handler.
    /// </summary>
    public void OnTri4Click()
    {
        GameObject.Find("Canvas/BG/desPanel").transform.localPosition = new Vector3(0f, 491f, 0f);
        GameObject.Find("Canvas/BG/desPanel").gameObject.SetActive(true);
        GameObject.Find("Canvas/BG/titlePanel").gameObject.SetActive(false);
        gameObject.transform.Find(m_currHandlerName).gameObject.SetActive(false);

        m_currHandlerName = "mapHandler_Tri4";
        gameObject.transform.Find(m_currHandlerName).gameObject.SetActive(true);

		m_answerList.Clear();

        string mapType = GameObject.Find(m_currHandlerName).GetComponent<MapHandler>().exportMapType();
        GameObject.Find(m_currHandlerName).GetComponent<MapHandler>().initMapData(mapType);
    }

    /// <summary>
    /// Same steps as OnRect2Click, targeting the Tri5 handler.
    /// </summary>
    public void OnTri5Click()
    {
        GameObject.Find("Canvas/BG/desPanel").transform.localPosition = new Vector3(0f, 491f, 0f);
        GameObject.Find("Canvas/BG/desPanel").gameObject.SetActive(true);
        GameObject.Find("Canvas/BG/titlePanel").gameObject.SetActive(false);
        gameObject.transform.Find(m_currHandlerName).gameObject.SetActive(false);

        m_currHandlerName = "mapHandler_Tri5";
        gameObject.transform.Find(m_currHandlerName).gameObject.SetActive(true);

		m_answerList.Clear();
		
        string mapType = GameObject.Find(m_currHandlerName).GetComponent<MapHandler>().exportMapType();
        GameObject.Find(m_currHandlerName).GetComponent<MapHandler>().initMapData(mapType);
    }

    /// <summary>
    /// Only swaps the visible handler: the panels, the answer list and the handler's map data are
    /// left as they are.
    /// </summary>
    public void OnExpClick()
    {
        gameObject.transform.Find(m_currHandlerName).gameObject.SetActive(false);

        m_currHandlerName = "mapHandler_Exp";
        gameObject.transform.Find(m_currHandlerName).gameObject.SetActive(true);
    }

    /// <summary>
    /// Writes the current handler's map data to a fixed path relative to the working directory.
    /// FileMode.Create overwrites any earlier export, and the MapData_TmpFile directory must
    /// already exist.
    /// </summary>
    public void exportMapDataSimple()
    {
        string mapData = GameObject.Find(m_currHandlerName).GetComponent<MapHandler>().exportMapData();

        FileStream fs = new FileStream("MapData_TmpFile/export.json", FileMode.Create);
        byte[] data = System.Text.Encoding.UTF8.GetBytes(mapData);
        fs.Write(data, 0, data.Length);
        fs.Close();
    }

    /// <summary>
    /// Exports map type, rule, goal, description, question and answers as one JSON object, but only
    /// if the user confirms the save dialog.
    /// </summary>
    public void exportMapData()
    {
        string mapType = GameObject.Find(m_currHandlerName).GetComponent<MapHandler>().exportMapType();

		GameObject desPanel = GameObject.Find("Canvas/BG/desPanel");
		// Rule and goal are stored as "caption-text"; for example, caption Add with input 2 gives
		// "Add-2". The description step below splits on that hyphen.
		m_ruleStr = desPanel.transform.Find("DropdownRule").GetComponent<Dropdown>().captionText.text + "-" + desPanel.transform.Find("InputFieldRule").GetComponent<InputField>().text;
		m_goalStr = desPanel.transform.Find("DropdownGoal").GetComponent<Dropdown>().captionText.text + "-" + desPanel.transform.Find("InputFieldGoal").GetComponent<InputField>().text;
		m_timuDes = desPanel.transform.Find("InputFieldTimu_des").GetComponent<InputField>().text;

        // Builds the JSON array text by hand: answers a and b give ["a","b"], and an empty list
        // gives [].
        string answerListStr = "[";
        for (int i = 0; i < m_answerList.Count; i++)
        {
            answerListStr += "\"" + m_answerList[i] + "\"";
            if (i != m_answerList.Count - 1)
            {
                answerListStr += ",";
            }
        }
        answerListStr += "]";

        string exportStr = "{\r\n";
        exportStr += "\"map_type\":\"" + mapType + "\",\r\n";
		// Backslashes are escaped before quotes so that the backslashes added for quotes are not
		// doubled again.
		exportStr += "\"rule\":\"" + m_ruleStr.Replace("\\", "\\\\").Replace("\"", "\\\"") + "\",\r\n";
		exportStr += "\"goal\":\"" + m_goalStr.Replace("\\", "\\\\").Replace("\"", "\\\"") + "\",\r\n";
		// With no description typed, one is generated. Split('-')[1] takes the text after the
		// first hyphen, so "Add-2" yields "2". The action word is chosen by the first match among
		// Add, Del and Move, and the shape word by SQUARE, then TRI. With no match, the word stays
		// empty.
		if (m_timuDes == "") {
			string ruleActStr = "";
			string goalGeometryStr = "";
			string ruleNumStr = m_ruleStr.Split('-')[1];
			string goalNumStr = m_goalStr.Split('-')[1];
			if(m_ruleStr.Contains("Add")) {
				ruleActStr = "添加";
			}
			else if(m_ruleStr.Contains("Del")) {
				ruleActStr = "移除";
			}
			else if(m_ruleStr.Contains("Move")) {
				ruleActStr = "移动";
			}
			if(m_goalStr.Contains("SQUARE")) {
				goalGeometryStr = "正方形";
			}
			else if(m_goalStr.Contains("TRI")) {
				goalGeometryStr = "三角形";
			}
			// The result fills in action word, rule count, goal count and shape, in that order.
			m_timuDes = string.Format("{0}{1}根火柴棒，使之形成{2}个{3}",ruleActStr,ruleNumStr,goalNumStr,goalGeometryStr);
		}	
		exportStr += "\"timu_des\":\"" + m_timuDes.Replace("\\", "\\\\").Replace("\"", "\\\"") + "\",\r\n";
		exportStr += "\"question_data\":\"" + m_question + "\",\r\n";
        exportStr += "\"answer_data\":" + answerListStr + "\r\n";
        exportStr += "}";

        // The 256-char file buffer sets maxFile, the longest path the dialog can return; fileTitle
        // gets 64. The dialog starts in Application.dataPath, and defExt adds .json when the user
        // types no extension.
        OpenFileName openfilename = new OpenFileName();
        openfilename.structSize = Marshal.SizeOf(openfilename);
        openfilename.filter = "json文件(*.json)\0*.json\0\0";
		openfilename.file = new string(new char[256]);   
        openfilename.maxFile = openfilename.file.Length;
        openfilename.fileTitle = new string(new char[64]);
        openfilename.maxFileTitle = openfilename.fileTitle.Length;
        openfilename.initialDir = Application.dataPath;
        openfilename.title = "保存数据文件";
		openfilename.defExt = "json";
        openfilename.flags = 0x00080000 | 0x00001000 | 0x00000800 | 0x00000200 | 0x00000008;
        // On cancel nothing is written and the built string is discarded.
        if (LocalDialog.GetSaveFileName(openfilename))
        {
            // FileMode.Create replaces an existing file at the chosen path.
            FileStream fs = new FileStream(openfilename.file, FileMode.Create);
            byte[] data = System.Text.Encoding.UTF8.GetBytes(exportStr);
            fs.Write(data, 0, data.Length);
            fs.Close();
        }
    }

    /// <summary>
    /// Loads a saved JSON file: picks the handler named by map_type and loads the question data
    /// into it. The answers in the file are not read back into m_answerList.
    /// </summary>
    public void importMapData()
    {
        OpenFileName openfilename = new OpenFileName();
        openfilename.structSize = Marshal.SizeOf(openfilename);
        openfilename.filter = "json(*.json)\0*.json\0\0";
        openfilename.file = new string(new char[256]);
        openfilename.maxFile = openfilename.file.Length;
        openfilename.fileTitle = new string(new char[64]);
        openfilename.maxFileTitle = openfilename.fileTitle.Length;
        // The dialog starts in the StreamingAssets folder, with its slashes converted to
        // backslashes.
        openfilename.initialDir = Application.streamingAssetsPath.Replace('/', '\\');
        openfilename.title = "打开数据文件";
        openfilename.flags = 0x00080000 | 0x00001000 | 0x00000800 | 0x00000008;
        bool result = LocalDialog.GetOpenFileName(openfilename);
        if (result)
        {
            string createJsonStr = File.ReadAllText(openfilename.file);

			// JsonUtility fills the MapDataStruct fields whose names match the JSON keys, map_type
			// and question_data among them.
			MapHandler.MapDataStruct mapldata = JsonUtility.FromJson<MapHandler.MapDataStruct>(createJsonStr);
			// The current handler is hidden before the name may change, so that only one handler
			// stays visible.
			gameObject.transform.Find(m_currHandlerName).gameObject.SetActive(false);
			// If map_type matches none of these eight values, the name is unchanged and the
			// handler hidden above is simply reactivated and given the data.
			if(mapldata.map_type == "Rect2") {
				m_currHandlerName = "mapHandler_Rect2";
			}
			else if(mapldata.map_type == "Rect3") {
				m_currHandlerName = "mapHandler_Rect3";
			}
			else if(mapldata.map_type == "Rect4") {
				m_currHandlerName = "mapHandler_Rect4";
			}
			else if(mapldata.map_type == "Rect5") {
				m_currHandlerName = "mapHandler_Rect5";
			}
			else if(mapldata.map_type == "Tri2") {
				m_currHandlerName = "mapHandler_Tri2";
			}
			else if(mapldata.map_type == "Tri3") {
				m_currHandlerName = "mapHandler_Tri3";
			}
			else if(mapldata.map_type == "Tri4") {
				m_currHandlerName = "mapHandler_Tri4";
			}
			else if(mapldata.map_type == "Tri5") {
				m_currHandlerName = "mapHandler_Tri5";
			}
			gameObject.transform.Find(m_currHandlerName).gameObject.SetActive(true);
			// The same importData call as toQuestionMap, with the file's own map type.
			GameObject.Find(m_currHandlerName).GetComponent<MapHandler>().importData(mapldata.map_type, mapldata.question_data, true);
        }
    }
	
	/// <summary>
	/// Returns from the description panel to the title panel; the handler and the collected data
	/// are left untouched.
	/// </summary>
	public void returnUp()
	{
        GameObject.Find("Canvas/BG/desPanel").gameObject.SetActive(false);
        GameObject.Find("Canvas/BG/titlePanel").gameObject.SetActive(true);
	}

	/// <summary>
	/// Appends on every call, so pressing it twice stores the same snapshot twice.
	/// </summary>
	public void toAnswerStr() 
	{
        string mapData = GameObject.Find(m_currHandlerName).GetComponent<MapHandler>().exportMapData();
		m_answerList.Add(mapData);
	}

    /// <summary>
    /// Replaces any earlier question snapshot.
    /// </summary>
    public void toQuestionStr()
    {
        string mapData = GameObject.Find(m_currHandlerName).GetComponent<MapHandler>().exportMapData();
        m_question = mapData;
    }

	public void clearAnswer()
    {
	    m_answerList.Clear();
    }
	
	/// <summary>
	/// Restores the stored question layout into the current handler, using that handler's own map
	/// type.
	/// </summary>
	public void toQuestionMap()
	{
        string mapType = GameObject.Find(m_currHandlerName).GetComponent<MapHandler>().exportMapType();
        GameObject.Find(m_currHandlerName).GetComponent<MapHandler>().importData(mapType, m_question, true);
	}
}
