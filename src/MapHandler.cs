using System.Collections.Generic;
using UnityEngine;

public class MapHandler : MonoBehaviour
{
	/// <summary>
	/// Each sprite field is public and visible in the Inspector, but Awake overwrites it from fixed
	/// Resources paths. Resources.Load returns null when no asset exists at the path.
	/// </summary>
	public Sprite m_nullSprite;//=null 
	public Sprite m_nullEditorSprite;//=null 编辑器特质
	public Sprite m_emptySprite;//=stickEmpty 
	public Sprite m_emptyByUserSprite;//=stick_change_empty 
	public Sprite m_filledSprite;//=stick1  火柴的矩形边
	public Sprite m_fillByUserSprite;//=stick_change_fill 
	public Sprite m_pickupSprite;//=stick_pickup  点击火柴（抬起）
	
	/// <summary>
	/// 地图类型
	/// </summary>
	public enum MAP_TYPE
	{
		/// <summary>
		/// exportMapData and importData map these names to vertex grids: Rect2 and Tri2 use 4×3,
		/// Rect3 and Tri3 use 5×4, Rect4 and Tri4 use 6×5, and Rect5 and Tri5 use 7×6. Exp is
		/// handled separately and reads named number, symbol and equals children instead of a
		/// vertex grid.
		/// </summary>
		Rect2, //2-1+1=2
		Rect3, //3-1+1=3
		Rect4, //4-1+1=4
		Rect5, //5-1+1=5
		Tri2, //2-1+1=2
		Tri3,
		Tri4,
		Tri5,
		Exp,   //算式 类型
	}
	/// <summary>
	/// Selects the branch taken by exportMapType and exportMapData. initMapData and importData do
	/// not read this field; they take the type as a string argument.
	/// </summary>
	public MAP_TYPE m_type;
	
	
	/// <summary>
	/// 地图数据结构
	/// </summary>
	public class MapDataStruct
	{
		public string map_type;
		public string rule;
		public string goal;
		public string timu_des;
		public string question_data;
		public List<string> answer_data;
	}
	
	
	
	// Use this for initialization
    void Awake()
    {
		// The sprite set depends on two things: whether this object's name contains "Exp", and the
		// current level number in UserData.g_currPassNum_match.
		if ( !this.gameObject.name.Contains("Exp") )
		{
			// Levels up to 100 get the first stick sprite set and levels 101–200 get the second.
			// Above 200, neither branch runs, so the five stick sprites keep their Inspector
			// values.
			if ( UserData.g_currPassNum_match <= 100 )
			{
				m_emptySprite = Resources.Load<Sprite>("pic/shape/stickEmpty");
				m_emptyByUserSprite = Resources.Load<Sprite>("pic/shape/stick_change_empty");
				m_filledSprite = Resources.Load<Sprite>("pic/shape/stick1");
				m_fillByUserSprite = Resources.Load<Sprite>("pic/shape/stick_change_fill");
				m_pickupSprite = Resources.Load<Sprite>("pic/shape/stick_pickup");
			}
			else if ( UserData.g_currPassNum_match <= 200 )
			{
				// Only the empty sprite path is shared with the first range; the other four
				// sprites come from the alternative set.
				m_emptySprite = Resources.Load<Sprite>("pic/shape/stickEmpty");
				m_emptyByUserSprite = Resources.Load<Sprite>("pic/shape/stick2_change_empty");
				m_filledSprite = Resources.Load<Sprite>("pic/shape/stick2");
				m_fillByUserSprite = Resources.Load<Sprite>("pic/shape/stick2_change_fill");
				m_pickupSprite = Resources.Load<Sprite>("pic/shape/stick2_pickup");
			}
			
		}else
		{
			// These are the same level ranges as the non-Exp branch, but the paths point to the
			// pic/exp folder. The only difference between the two ranges is the filled sprite.
			if ( UserData.g_currPassNum_match <= 100 )
			{
				m_emptySprite = Resources.Load<Sprite>("pic/exp/stickEmpty_exp");
				m_emptyByUserSprite = Resources.Load<Sprite>("pic/exp/stick_change_empty_exp");
				m_filledSprite = Resources.Load<Sprite>("pic/exp/stick_exp");
				m_fillByUserSprite = Resources.Load<Sprite>("pic/exp/stick_change_fill_exp");
				m_pickupSprite = Resources.Load<Sprite>("pic/exp/stick_pickup_exp");
			}
			else if ( UserData.g_currPassNum_match <= 200 )
			{
				m_emptySprite = Resources.Load<Sprite>("pic/exp/stickEmpty_exp");
				m_emptyByUserSprite = Resources.Load<Sprite>("pic/exp/stick_change_empty_exp");
				m_filledSprite = Resources.Load<Sprite>("pic/exp/stick2_exp");
				m_fillByUserSprite = Resources.Load<Sprite>("pic/exp/stick_change_fill_exp");
				m_pickupSprite = Resources.Load<Sprite>("pic/exp/stick_pickup_exp");
			}
		}
		
		
		
		// The two null sprites load on every path, whatever the object name or level.
		m_nullSprite = Resources.Load<Sprite>("pic/stickNULL");
		m_nullEditorSprite = Resources.Load<Sprite>("pic/stickNULL_editor");
    }
    void Start()
	{
		
	}
	
	// Update is called once per frame
	void Update()
	{
		
	}
	
    /// <summary>
    /// Returns the enum member's name as a string. The names match the strings that initMapData and
    /// importData compare against, so the result can be passed straight back into them. An
    /// undefined enum value returns "".
    /// </summary>
    public string exportMapType()
    {
	    string str_type = "";
	    if ( m_type == MAP_TYPE.Rect2 )
	    {
		    str_type = "Rect2";
	    }
	    else if (m_type == MAP_TYPE.Rect3 )
	    {
		    str_type = "Rect3";
	    }
	    else if ( m_type == MAP_TYPE.Rect4 )
	    {
		    str_type = "Rect4";
	    }
	    else if ( m_type == MAP_TYPE.Rect5 )
	    {
		    str_type = "Rect5";
	    }
	    else if ( m_type == MAP_TYPE.Tri2 )
	    {
		    str_type = "Tri2";
	    }
	    else if ( m_type == MAP_TYPE.Tri3 )
	    {
		    str_type = "Tri3";
	    }
	    else if ( m_type == MAP_TYPE.Tri4 )
	    {
		    str_type = "Tri4";
	    }
	    else if ( m_type == MAP_TYPE.Tri5 )
	    {
		    str_type = "Tri5";
	    }else if ( m_type == MAP_TYPE.Exp )
	    {
		    str_type = "Exp";
	    }

	    // Stays "" only when m_type holds a value outside the nine named members.
	    return str_type;
    }
    /// <summary>
    /// Serialises the board's current stick statuses into a string. Grid types produce rows of
    /// concatenated StickSlot status characters joined by '|'. Exp produces the recognised
    /// expression text, built by exportExpNumber, exportSymbol and exportEq.
    /// </summary>
    public string exportMapData()
    {
	    //格式固定格式 由4为矩阵和3为矩阵组成
	    //矩阵的行用'|'分割开
	    //例如：
	    //101212211212221212122122122122222212221212122212222212211212111|201121211222221212221112221212222212122222112121111|101121121002201212212211212111
	    //上面数据经过转化后：
	    /*
	     棍子数据：
	     行：1  
	     1-1：1 0 
	     1-2：1 2
	     1-3：... 
	     1-4：1 1
	     
	     行：2
	     2-1：2 1 
	     2-2：1 2
	     ... ... 
	     2-4：2 1
	     
	     行：3
	     3-1：1 0
	     3-2：0 2
	     ... ... 
	     3-4：2 1
	     */

	    string map_data = "";
	    // These defaults match Rect2/Tri2, but every grid branch below reassigns both values
	    // before using them.
	    int hang = 4;
	    int lie = 3;
	    //矩形从4*3开始 以后每加多1行就多一个顶点 line1 v5-4 line2 v6-5 line3 v7-6
	    if ( this.m_type == MAP_TYPE.Rect2 || this.m_type == MAP_TYPE.Rect3 || this.m_type == MAP_TYPE.Rect4 || this.m_type == MAP_TYPE.Rect5 )
	    {
		    // The grid has hang rows and lie columns of vertices. Rect2 therefore has 4 rows of 3
		    // vertices, with two status characters per vertex: 6 characters per row, 4 rows and 3
		    // separators, for 27 characters in total.
		    if ( this.m_type == MAP_TYPE.Rect2 )
		    {
			    hang = 4;
			    lie = 3;
		    }
		    else if ( this.m_type == MAP_TYPE.Rect3 )
		    {
			    hang = 5;
			    lie = 4;
		    }
		    else if ( this.m_type == MAP_TYPE.Rect4 )
		    {
			    hang = 6;
			    lie = 5;
		    }
		    else if ( this.m_type == MAP_TYPE.Rect5 )
		    {
			    hang = 7;
			    lie = 6;
		    }
		    
		    
		    //遍历火柴
		    for ( int i=1;i<=hang;i++) {
			    
			    // Vertices are found by the child name "vertex{row}-{col}" with 1-based indices.
			    // Find returns null for a missing child, so reading .gameObject then throws; every
			    // vertex in the grid must exist.
			    for ( int j=1;j<=lie;j++)
			    {
				    // For example, i=2 and j=3 give "vertex2-3".
				    string tmpVertName = System.String.Format("vertex{0}-{1}",i,j);
				    GameObject tmpObjVert = this.gameObject.transform.Find(tmpVertName).gameObject;
				    
				    //横棍子
				    map_data += tmpObjVert.transform.Find("stickSlot_first").GetComponent<StickSlot>().statusToStr();
				    //竖棍子
				    map_data += tmpObjVert.transform.Find("stickSlot_second").GetComponent<StickSlot>().statusToStr();
			    }
				    
			    //以'|'分割
			    if ( i != hang )
			    {
				    // The separator is added only between rows, so a 4-row grid has exactly 3 '|'
				    // characters and none trailing. This matches the Split in importData.
				    map_data += "|";
			    }
		    }
	    }
	    else if ( this.m_type == MAP_TYPE.Tri2 || this.m_type == MAP_TYPE.Tri3 || this.m_type == MAP_TYPE.Tri4 || this.m_type == MAP_TYPE.Tri5 )
	    {
		    
		    //三角形从4*3开始 以后每加多1行就多一个顶点 line1 v5-4 line2 v6-5 line3 v7-6
		    if ( this.m_type == MAP_TYPE.Tri2 )
		    {
			    hang = 4;
			    lie = 3;
		    }
		    else if ( this.m_type == MAP_TYPE.Tri3 )
		    {
			    hang = 5;
			    lie = 4;
		    }
		    else if ( this.m_type == MAP_TYPE.Tri4 )
		    {
			    hang = 6;
			    lie = 5;
		    }
		    else if ( this.m_type == MAP_TYPE.Tri5 )
		    {
			    hang = 7;
			    lie = 6;
		    }
		    
		    //遍历火柴
		    for ( int i=1;i<=hang;i++) {
			    
			    // Triangle vertices carry three slots each, so every row is 3*lie characters long.
			    // Tri2 gives 9 characters per row.
			    for ( int j=1;j<=lie;j++)
			    {
				    string tmpVertName = System.String.Format("vertex{0}-{1}",i,j);
				    GameObject tmpObjVert = this.gameObject.transform.Find(tmpVertName).gameObject;
				    
				    //横棍子
				    map_data += tmpObjVert.transform.Find("stickSlot_first").GetComponent<StickSlot>().statusToStr();
				    //左斜边
				    map_data += tmpObjVert.transform.Find("stickSlot_second").GetComponent<StickSlot>().statusToStr();
				    //右斜边
				    map_data += tmpObjVert.transform.Find("stickSlot_third").GetComponent<StickSlot>().statusToStr();
			    }
				    
			    //以'|'分割
			    if ( i != hang )
			    {
				    map_data += "|";
			    }
		    }
	    }
	    else if ( this.m_type == MAP_TYPE.Exp )
	    {
		    //mapHandler_Exp、mapHandler_Exp2 本质一样 只是表现形式不一样
		    if ( this.gameObject.name == "mapHandler_Exp" )
		    {
			    // The choice between the two Exp layouts is made by exact object name. Any other
			    // name under MAP_TYPE.Exp returns "".
			    GameObject objNumber1 = gameObject.transform.Find("number1").gameObject;
			    GameObject objNumber2 = gameObject.transform.Find("number2").gameObject;
			    GameObject objSymbol = gameObject.transform.Find("symbol").gameObject;
			    GameObject objEq = gameObject.transform.Find("eq").gameObject;
			    GameObject objResult1 = gameObject.transform.Find("result1").gameObject;
			    GameObject objResult2 = gameObject.transform.Find("result2").gameObject;
			    // The output follows the on-screen order: operand, operator, operand, equals sign,
			    // then two result digits. An inactive result2 contributes "", so a one-digit
			    // result such as "3+4=7" still exports cleanly.
			    map_data += exportExpNumber(objNumber1);
			    map_data += exportSymbol(objSymbol);
			    map_data += exportExpNumber(objNumber2);
			    map_data += exportEq(objEq);
			    map_data += exportExpNumber(objResult1);
			    map_data += exportExpNumber(objResult2);
			    
		    }else if ( this.gameObject.name == "mapHandler_Exp2" )
		    {
			    // This layout gives each operand two digit positions. importData hides the unused
			    // position of a one-digit operand, and exportExpNumber skips inactive objects, so
			    // "3+12=15" exports without a placeholder.
			    GameObject objNumber1 = gameObject.transform.Find("number11").gameObject;
			    GameObject objNumber2 = gameObject.transform.Find("number12").gameObject;
			    GameObject objNumber3 = gameObject.transform.Find("number21").gameObject;
			    GameObject objNumber4 = gameObject.transform.Find("number22").gameObject;
			    GameObject objSymbol = gameObject.transform.Find("symbol").gameObject;
			    GameObject objEq = gameObject.transform.Find("eq").gameObject;
			    GameObject objResult1 = gameObject.transform.Find("result1").gameObject;
			    GameObject objResult2 = gameObject.transform.Find("result2").gameObject;
			    // The tens position (number11) comes before the ones position (number12), matching
			    // how importData splits num1.
			    map_data += exportExpNumber(objNumber1);
			    map_data += exportExpNumber(objNumber2);
			    map_data += exportSymbol(objSymbol);
			    map_data += exportExpNumber(objNumber3);
			    map_data += exportExpNumber(objNumber4);
			    map_data += exportEq(objEq);
			    map_data += exportExpNumber(objResult1);
			    map_data += exportExpNumber(objResult2);
		    }
		    
	    }
	    
	    // Returns "" for an Exp object with an unrecognised name.
	    return map_data;
    }
    /// <summary>
    /// Resets every slot in the grid for the given type to an editable starting status. An Exp type
    /// or an unrecognised type string leaves the board untouched.
    /// </summary>
    public void initMapData( string map_type )
    {
	    // These defaults are never used by the grid branches, because each one assigns both values
	    // first.
	    int hang = 5;
	    int lie = 4;
	    if ( map_type == "Rect2" || map_type == "Rect3" || map_type == "Rect4" || map_type == "Rect5" )
	    {
		    if ( map_type == "Rect2" )
		    {
			    hang = 4;
			    lie = 3;
		    }
		    else if ( map_type == "Rect3" )
		    {
			    hang = 5;
			    lie = 4;
		    }
		    else if ( map_type == "Rect4" )
		    {
			    hang = 6;
			    lie = 5;
		    }
		    else if ( map_type == "Rect5" )
		    {
			    hang = 7;
			    lie = 6;
		    }
		    
		    //遍历火柴
		    for ( int i=1;i<=hang;i++) {
			    
			    for ( int j=1;j<=lie;j++)
			    {
				    string tmpVertName = System.String.Format("vertex{0}-{1}",i,j);
				    GameObject tmpObjVert = this.gameObject.transform.Find(tmpVertName).gameObject;

				    //横棍子
				    tmpObjVert.transform.Find("stickSlot_first").GetComponent<StickSlot>().init(true);
				    // In the rectangle grid, every slot gets status "1" whether or not it is
				    // active.
				    tmpObjVert.transform.Find("stickSlot_first").GetComponent<StickSlot>().changeStatusByStr("1");
				    //竖棍子
				    tmpObjVert.transform.Find("stickSlot_second").GetComponent<StickSlot>().init(true);
				    tmpObjVert.transform.Find("stickSlot_second").GetComponent<StickSlot>().changeStatusByStr("1");
			    }

		    }
	    }else if ( map_type == "Tri2" || map_type == "Tri3" || map_type == "Tri4" || map_type == "Tri5" )
	    {
		    if ( map_type == "Tri2" )
		    {
			    hang = 4;
			    lie = 3;
		    }
		    else if ( map_type == "Tri3" )
		    {
			    hang = 5;
			    lie = 4;
		    }
		    else if ( map_type == "Tri4" )
		    {
			    hang = 6;
			    lie = 5;
		    }
		    else if ( map_type == "Tri5" )
		    {
			    hang = 7;
			    lie = 6;
		    }
		    
		    //遍历火柴
		    for ( int i=1;i<=hang;i++) {
			    
			    for ( int j=1;j<=lie;j++)
			    {
				    string tmpVertName = System.String.Format("vertex{0}-{1}",i,j);
				    GameObject tmpObjVert = this.gameObject.transform.Find(tmpVertName).gameObject;
				    
				    //横棍子
				    tmpObjVert.transform.Find("stickSlot_first").GetComponent<StickSlot>().init(true);
				    
				    // In the triangle grid, a slot gets "1" only when both the slot and its vertex
				    // are activeSelf, and "0" otherwise. This lets the triangular shape mark
				    // unused corners of the rectangular vertex grid. activeSelf ignores inactive
				    // parents further up the hierarchy.
				    if (tmpObjVert.transform.Find("stickSlot_first").gameObject.activeSelf && tmpObjVert.activeSelf)
				    {
					    tmpObjVert.transform.Find("stickSlot_first").GetComponent<StickSlot>().changeStatusByStr("1");
				    }
				    else
				    {
					    tmpObjVert.transform.Find("stickSlot_first").GetComponent<StickSlot>().changeStatusByStr("0");
				    }
				    
				    //左斜边
				    tmpObjVert.transform.Find("stickSlot_second").GetComponent<StickSlot>().init(true);
				    
				    if (tmpObjVert.transform.Find("stickSlot_second").gameObject.activeSelf && tmpObjVert.activeSelf)
				    {
					    tmpObjVert.transform.Find("stickSlot_second").GetComponent<StickSlot>().changeStatusByStr("1");
				    }
				    else
				    {
					    tmpObjVert.transform.Find("stickSlot_second").GetComponent<StickSlot>().changeStatusByStr("0");
				    }
				    
				    //右斜边
				    tmpObjVert.transform.Find("stickSlot_third").GetComponent<StickSlot>().init(true);
				    
				    if (tmpObjVert.transform.Find("stickSlot_third").gameObject.activeSelf && tmpObjVert.activeSelf)
				    {
					    tmpObjVert.transform.Find("stickSlot_third").GetComponent<StickSlot>().changeStatusByStr("1");
				    }
				    else
				    {
					    tmpObjVert.transform.Find("stickSlot_third").GetComponent<StickSlot>().changeStatusByStr("0");
				    }
			    }
		    }
        }
        
        
    }
    /// <summary>
    /// Loads a saved board. The grid types parse the '|'-separated format produced by
    /// exportMapData. Exp parses expression text such as "12+3=15". bCanAction is passed to every
    /// StickSlot.init call, so an imported board can be made read-only.
    /// </summary>
    public void importData(string map_type, string mapData, bool bCanAction=true)
    {
	    int hang = 5;
	    int lie = 4;
	    if ( map_type == "Rect2" || map_type == "Rect3" || map_type == "Rect4" || map_type == "Rect5" )
	    {
		    
		    if ( map_type == "Rect2" )
		    {
			    hang = 4;
			    lie = 3;
		    }
		    else if ( map_type == "Rect3" )
		    {
			    hang = 5;
			    lie = 4;
		    }
		    else if ( map_type == "Rect4" )
		    {
			    hang = 6;
			    lie = 5;
		    }
		    else if ( map_type == "Rect5" )
		    {
			    hang = 7;
			    lie = 6;
		    }
		    
		    char[] delimiterChars = { '|' };
		    // arrData must hold at least hang segments, and each segment at least 2*lie
		    // characters; otherwise the indexing below throws IndexOutOfRangeException. Extra
		    // segments or trailing characters are ignored.
		    string[] arrData = mapData.Split(delimiterChars);
		    //遍历火柴
		    for ( int i=1;i<=hang;i++) {
			    // Row i is read from segment i-1, because the loop counts from 1 like the vertex
			    // names.
			    string strRowData = arrData[i-1];
			    for ( int j=1;j<=lie;j++)
			    {
				    string tmpVertName = System.String.Format("vertex{0}-{1}",i,j);
				    GameObject tmpObjVert = this.gameObject.transform.Find(tmpVertName).gameObject;
				    
				    // Each vertex takes a pair of characters. For j=3 it reads indices 4 and 5:
				    // the first goes to stickSlot_first and the second to stickSlot_second.
				    string strStatus_first = strRowData[(j-1)*2].ToString();
				    string strStatus_second = strRowData[(j-1)*2+1].ToString();
				    tmpObjVert.transform.Find("stickSlot_first").GetComponent<StickSlot>().init(bCanAction);
				    tmpObjVert.transform.Find("stickSlot_first").GetComponent<StickSlot>().changeStatusByStr(strStatus_first);
				    tmpObjVert.transform.Find("stickSlot_second").GetComponent<StickSlot>().init(bCanAction);
				    tmpObjVert.transform.Find("stickSlot_second").GetComponent<StickSlot>().changeStatusByStr(strStatus_second);
			    }
		    }
	    }else if ( map_type == "Tri2" || map_type == "Tri3" || map_type == "Tri4" || map_type == "Tri5" )
	    {
		    if ( map_type == "Tri2" )
		    {
			    hang = 4;
			    lie = 3;
		    }
		    else if ( map_type == "Tri3" )
		    {
			    hang = 5;
			    lie = 4;
		    }
		    else if ( map_type == "Tri4" )
		    {
			    hang = 6;
			    lie = 5;
		    }
		    else if ( map_type == "Tri5" )
		    {
			    hang = 7;
			    lie = 6;
		    }
		    
		    char[] delimiterChars = { '|' };
		    string[] arrData = mapData.Split(delimiterChars);
		    //遍历火柴
		    for ( int i=1;i<=hang;i++) {
			    string strRowData = arrData[i-1];
			    for ( int j=1;j<=lie;j++)
			    {
				    string tmpVertName = System.String.Format("vertex{0}-{1}",i,j);
				    GameObject tmpObjVert = this.gameObject.transform.Find(tmpVertName).gameObject;
				    
				    // Each triangle vertex takes a triple of characters. For j=2 it reads indices
				    // 3, 4 and 5 for the first, second and third slots.
				    string strStatus_first = strRowData[(j-1)*3].ToString();
				    string strStatus_second = strRowData[(j-1)*3+1].ToString();
				    string strStatus_three = strRowData[(j-1)*3+2].ToString();
				    tmpObjVert.transform.Find("stickSlot_first").GetComponent<StickSlot>().init(bCanAction);
				    tmpObjVert.transform.Find("stickSlot_first").GetComponent<StickSlot>().changeStatusByStr(strStatus_first);
				    tmpObjVert.transform.Find("stickSlot_second").GetComponent<StickSlot>().init(bCanAction);
				    tmpObjVert.transform.Find("stickSlot_second").GetComponent<StickSlot>().changeStatusByStr(strStatus_second);
				    tmpObjVert.transform.Find("stickSlot_third").GetComponent<StickSlot>().init(bCanAction);
				    tmpObjVert.transform.Find("stickSlot_third").GetComponent<StickSlot>().changeStatusByStr(strStatus_three);
			    }
		    }
	    }else if ( map_type == "Exp" )
	    {
		    //=之后的结果数据
		    string result =mapData.Split('=')[1]; 
		    // The text must contain '='. Without it, Split('=')[1] throws, and whatever follows a
		    // second '=' is dropped.
		    string tmpMapData =mapData.Split('=')[0];
		    //=前面的数据
		    string[] arrData = tmpMapData.Split('+','-','*','/');
		    // Splitting on any of the four operators gives the operands. The expression needs at
		    // least one operator, or arrData[1] throws.
		    string num1 = arrData[0];
		    string num2 = arrData[1];
		    // The layout is chosen by the length of the left-hand side. "3+4" (3 characters) uses
		    // the one-digit-per-operand children number1 and number2. "12+3" (4 characters) uses
		    // the two-position children number11, number12, number21 and number22.
		    if ( tmpMapData.Length <= 3)
		    {
			    GameObject objNumber1 = gameObject.transform.Find("number1").gameObject;
			    GameObject objNumber2 = gameObject.transform.Find("number2").gameObject;
			    importDataForExpNumber(objNumber1, num1, bCanAction);
			    importDataForExpNumber(objNumber2, num2, bCanAction);
			    string strSymbol = "";
			    GameObject objResult1 = gameObject.transform.Find("result1").gameObject;
			    // result1 always gets the first character. result2 is shown and filled only when
			    // the result has a second character and hidden otherwise; for example "=7" hides
			    // it and "=15" sets it to 5.
			    importDataForExpNumber(objResult1,result[0].ToString(),bCanAction);
			    if (result.Length >= 2){ 
				    GameObject objResult2 = gameObject.transform.Find("result2").gameObject;
				    objResult2.SetActive(true);
				    importDataForExpNumber(objResult2, result[1].ToString(),bCanAction);
			    }
			    else{
				    GameObject objResult2 = gameObject.transform.Find("result2").gameObject;
				    objResult2.SetActive(false);
			    }
			    // Every character before '=' that is not a digit is collected as the operator. A
			    // single operator gives one of the four strings importSymbol knows; anything else
			    // leaves the symbol untouched.
			    for ( int i=0;i<tmpMapData.Length;i++)
			    {
				    if ( (tmpMapData[i] < '0') || (tmpMapData[i] > '9') )
					    strSymbol+=tmpMapData[i];
			    }
			    GameObject objSymbol = gameObject.transform.Find("symbol").gameObject;
			    importSymbol(objSymbol,strSymbol,bCanAction);
			    
			    GameObject objEq = gameObject.transform.Find("eq").gameObject;
			    objEq.transform.Find("stickSlot_1").gameObject.GetComponent<StickSlot>().init(bCanAction);
			    // Both equals slots always get "2". exportEq reads that pair as "=".
			    objEq.transform.Find("stickSlot_1").gameObject.GetComponent<StickSlot>().changeStatusByStr("2");
			    objEq.transform.Find("stickSlot_2").gameObject.GetComponent<StickSlot>().init(bCanAction);
			    objEq.transform.Find("stickSlot_2").gameObject.GetComponent<StickSlot>().changeStatusByStr("2");
        
        
		    }else
		    {
			    // For "12+3=15": num1 "12" fills number11 with 1 and number12 with 2; num2 "3" has
			    // one digit, so number22 is hidden and number21 gets 3; the result fills result1
			    // with 1 and result2 with 5.
			    GameObject objNumber1 = gameObject.transform.Find("number11").gameObject;
			    GameObject objNumber2 = gameObject.transform.Find("number12").gameObject;
			    // Only the first two characters of an operand are used, so a three-digit operand
			    // loses its last digit.
			    if ( num1.Length >= 2 )
			    {
				    importDataForExpNumber(objNumber1, num1[0].ToString(), bCanAction);
				    importDataForExpNumber(objNumber2, num1[1].ToString(), bCanAction);
			    }
			    else
			    {
				    objNumber1.SetActive(false);
				    importDataForExpNumber(objNumber2, num1[0].ToString(), bCanAction);
			    }
			    
			    GameObject objNumber3 = gameObject.transform.Find("number21").gameObject;
			    GameObject objNumber4 = gameObject.transform.Find("number22").gameObject;
			    if ( num2.Length >= 2 )
			    {
				    importDataForExpNumber(objNumber3, num2[0].ToString(), bCanAction);
				    importDataForExpNumber(objNumber4, num2[1].ToString(), bCanAction);
			    }
			    else
			    {
				    // A one-digit second operand hides the ones position (number22) and uses
				    // number21. The first operand does the reverse: it hides number11 and uses
				    // number12.
				    objNumber4.SetActive(false);
				    importDataForExpNumber(objNumber3, num2[0].ToString(), bCanAction);
			    }
			    GameObject objResult1 = gameObject.transform.Find("result1").gameObject;
			    importDataForExpNumber(objResult1, result[0].ToString(), bCanAction);
			    if (result.Length >= 2){ 
				    GameObject objResult2 = gameObject.transform.Find("result2").gameObject;
				    objResult2.SetActive(true);
				    importDataForExpNumber(objResult2, result[1].ToString(), bCanAction);
			    }
			    else{
				    GameObject objResult2 = gameObject.transform.Find("result2").gameObject;
				    objResult2.SetActive(false);
			    }
			    //导入符号
			    string strSymbol = "";
			    // The operator is extracted the same way as in the short layout.
			    for ( int i=0;i<tmpMapData.Length;i++)
			    {
				    if ( (tmpMapData[i] < '0') || (tmpMapData[i] > '9') )
					    strSymbol+=tmpMapData[i];
			    }
			    GameObject objSymbol = gameObject.transform.Find("symbol").gameObject;
			    importSymbol(objSymbol,strSymbol,bCanAction);
			    
			    //导入等号
			    GameObject objEq = gameObject.transform.Find("eq").gameObject;
			    // The equals sign is rebuilt with status "2" on both slots, so it exports as "=".
			    objEq.transform.Find("stickSlot_1").gameObject.GetComponent<StickSlot>().init(bCanAction);
			    objEq.transform.Find("stickSlot_1").gameObject.GetComponent<StickSlot>().changeStatusByStr("2");
			    objEq.transform.Find("stickSlot_2").gameObject.GetComponent<StickSlot>().init(bCanAction);
			    objEq.transform.Find("stickSlot_2").gameObject.GetComponent<StickSlot>().changeStatusByStr("2");
		    }

		    
	    }
    }
    
    /// <summary>
    /// 导出算式数值 0-9任意类型
    /// </summary>
    /// <returns></returns>
    private string exportExpNumber( GameObject objNumber )
    {
	    // An inactive digit position adds nothing to the export. This is how hidden positions drop
	    // out of the expression text.
	    if (objNumber.activeSelf == false)
		    return "";
	    
	    // Each entry holds the statuses of stickSlot_1 to stickSlot_7, in order, for the digit at
	    // that index. importDataForExpNumber uses the same table, so an imported digit exports as
	    // the same digit.
	    string[] arrNumberData =
	    {
		    "2222212", //0
		    "1212111", //1
		    "1221222", //2
		    "1212222", //3
		    "2212121", //4
		    "2112222", //5
		    "2122222", //6
		    "1212211", //7
		    "2222222", //8
		    "2212222"  //9
	    };
	    
	    string strNumber = "";
	    //数字有7根火柴
	    for ( int i=0;i<7;i++)
	    {
		    string tmpStickName = System.String.Format("stickSlot_{0}",i+1);
		    GameObject tmpObjStick = objNumber.transform.Find(tmpStickName).gameObject;
		    // All seven slots must exist under objNumber, because a missing child makes
		    // .gameObject throw.
		    strNumber += tmpObjStick.GetComponent<StickSlot>().statusToStr();
	    }
	    int found = -1;
	    for ( int i=0;i<10;i++)
	    {
		    if ( strNumber == arrNumberData[i] )
		    {
			    found = i;
			    break;
		    }
	    }
	    //找到的根据找到结果导出表示
	    if ( found != -1 )
	    {
		    // Adding 48 turns the table index into its ASCII digit: found=7 gives 55, which is
		    // '7'.
		    return ((char)(found+48)).ToString();
	    }
	    //找不到返回&
	    return "&";
    }
    /// <summary>
    /// 导出算式符号 
    /// </summary>
    /// <param name="objSymbol"></param>
    /// <returns></returns>
    private string exportSymbol(GameObject objSymbol)
    {
	    // Four slots are read, whether or not they are active, and the concatenated statuses are
	    // compared against one fixed pattern per operator.
	    string strSymbol = "";
	    string strStick = "";
	    for ( int i=0;i<4;i++)
	    {
		    string tmpStickName = System.String.Format("stickSlot_{0}",i+1);
		    GameObject tmpObjStick = objSymbol.transform.Find(tmpStickName).gameObject;
		    strStick+=tmpObjStick.GetComponent<StickSlot>().statusToStr();
	    }

	    // Each operator is recognised only by an exact four-character match. Any other
	    // combination, including partly moved sticks, exports as "&".
	    if ( strStick == "2211" )
	    {
		    strSymbol = "+";
	    }else if ( strStick == "1211" )
	    {
		    strSymbol = "-";
	    }else if ( strStick == "1122" )
	    {
		    strSymbol = "*";
	    }else if ( strStick == "1112" )
	    {
		    strSymbol = "/";
	    }
	    //其他返回&
	    else
	    {
		    strSymbol = "&";
	    }

	    return strSymbol;
	    
    }
    /// <summary>
    /// Reads the two equals-sign slots into a two-character pattern.
    /// </summary>
    private string exportEq(GameObject objSymbol)
    {
	    string strSymbol = "";
	    string strStick = "";
	    for ( int i=0;i<2;i++)
	    {
		    string tmpStickName = System.String.Format("stickSlot_{0}",i+1);
		    GameObject tmpObjStick = objSymbol.transform.Find(tmpStickName).gameObject;
		    strStick+=tmpObjStick.GetComponent<StickSlot>().statusToStr();
	    }

	    // "22" is an equals sign. "12" and "21" both read as "-", so an equals sign with one stick
	    // changed becomes a minus in the exported text. Anything else gives "&".
	    if ( strStick == "22" )
	    {
		    strSymbol = "=";
	    }else if ( strStick == "12" )
	    {
		    strSymbol = "-";
	    }else if ( strStick == "21" )
	    {
		    strSymbol = "-";
	    }
	    //其他符号为&
	    else
	    {
		    strSymbol = "&";
	    }

	    return strSymbol;
    }
    /// <summary>
    /// Shows the slot pair for the operator and hides the other pair, then sets the first slot's
    /// status to tell the operators apart. An unrecognised symbol string changes nothing.
    /// </summary>
    private void importSymbol(GameObject objSymbol, string symbol,bool bCanChanged)
    {
	    // "+" and "-" both use slots 1 and 2 and hide 3 and 4. They differ only in slot 1: "2" for
	    // "+" and "1" for "-".
	    if ( symbol == "+" )
	    {

		    objSymbol.transform.Find("stickSlot_1").gameObject.SetActive(true);
		    objSymbol.transform.Find("stickSlot_2").gameObject.SetActive(true);
		    objSymbol.transform.Find("stickSlot_3").gameObject.SetActive(false);
		    objSymbol.transform.Find("stickSlot_4").gameObject.SetActive(false);
			    
		    objSymbol.transform.Find("stickSlot_1").gameObject.GetComponent<StickSlot>().init(bCanChanged);
		    objSymbol.transform.Find("stickSlot_1").gameObject.GetComponent<StickSlot>().changeStatusByStr("2");
		    objSymbol.transform.Find("stickSlot_2").gameObject.GetComponent<StickSlot>().init(bCanChanged);
		    objSymbol.transform.Find("stickSlot_2").gameObject.GetComponent<StickSlot>().changeStatusByStr("2");
	    }else if ( symbol == "-" )
	    {

		    objSymbol.transform.Find("stickSlot_1").gameObject.SetActive(true);
		    objSymbol.transform.Find("stickSlot_2").gameObject.SetActive(true);
		    objSymbol.transform.Find("stickSlot_3").gameObject.SetActive(false);
		    objSymbol.transform.Find("stickSlot_4").gameObject.SetActive(false);
			    
		    objSymbol.transform.Find("stickSlot_1").gameObject.GetComponent<StickSlot>().init(bCanChanged);
		    objSymbol.transform.Find("stickSlot_1").gameObject.GetComponent<StickSlot>().changeStatusByStr("1");
		    objSymbol.transform.Find("stickSlot_2").gameObject.GetComponent<StickSlot>().init(bCanChanged);
		    objSymbol.transform.Find("stickSlot_2").gameObject.GetComponent<StickSlot>().changeStatusByStr("2");
	    }else if ( symbol == "*" )
	    {
		    // "*" and "/" use slots 3 and 4 and hide 1 and 2. Slot 3 gets "2" for "*" and "1" for
		    // "/".
		    objSymbol.transform.Find("stickSlot_1").gameObject.SetActive(false);
		    objSymbol.transform.Find("stickSlot_2").gameObject.SetActive(false);
		    objSymbol.transform.Find("stickSlot_3").gameObject.SetActive(true);
		    objSymbol.transform.Find("stickSlot_4").gameObject.SetActive(true);
			    
		    objSymbol.transform.Find("stickSlot_3").gameObject.GetComponent<StickSlot>().init(bCanChanged);
		    objSymbol.transform.Find("stickSlot_3").gameObject.GetComponent<StickSlot>().changeStatusByStr("2");
		    objSymbol.transform.Find("stickSlot_4").gameObject.GetComponent<StickSlot>().init(bCanChanged);
		    objSymbol.transform.Find("stickSlot_4").gameObject.GetComponent<StickSlot>().changeStatusByStr("2");
	    }else if ( symbol == "/" )
	    {
		    objSymbol.transform.Find("stickSlot_1").gameObject.SetActive(false);
		    objSymbol.transform.Find("stickSlot_2").gameObject.SetActive(false);
		    objSymbol.transform.Find("stickSlot_3").gameObject.SetActive(true);
		    objSymbol.transform.Find("stickSlot_4").gameObject.SetActive(true);
			    
		    objSymbol.transform.Find("stickSlot_3").gameObject.GetComponent<StickSlot>().init(bCanChanged);
		    objSymbol.transform.Find("stickSlot_3").gameObject.GetComponent<StickSlot>().changeStatusByStr("1");
		    objSymbol.transform.Find("stickSlot_4").gameObject.GetComponent<StickSlot>().init(bCanChanged);
		    objSymbol.transform.Find("stickSlot_4").gameObject.GetComponent<StickSlot>().changeStatusByStr("2");
	    }
	    
    }
    /// <summary>
    /// 导入算式数字 0-9任意类型
    /// </summary>
    /// <returns></returns>
    private void importDataForExpNumber( GameObject numberObj,string number,bool bCanChanged)
    {

	    //数字对应的火柴状态
	    string[] arrNumberData =
	    {
		    "2222212", //0
		    "1212111", //1
		    "1221222", //2
		    "1212222", //3
		    "2212121", //4
		    "2112222", //5
		    "2122222", //6
		    "1212211", //7
		    "2222222", //8
		    "2212222"  //9
	    };
	    // number must be a single digit from 0 to 9. A non-numeric string such as "&" makes
	    // int.Parse throw FormatException, and a larger value goes past the ten-entry table.
	    int tmpNum = int.Parse(number);
	    string strStateData=arrNumberData[tmpNum];
	    //数字有7根火柴
	    for ( int i=0;i<7;i++)
	    {
		    string tmpStickName = System.String.Format("stickSlot_{0}",i+1);
		    GameObject tmpObjStick = numberObj.transform.Find(tmpStickName).gameObject;
		    tmpObjStick.GetComponent<StickSlot>().init(bCanChanged);
		    // Character i of the pattern goes to stickSlot_{i+1}. For "7", the pattern "1212211"
		    // sets stickSlot_1 to "1", stickSlot_2 to "2", and so on through stickSlot_7.
		    tmpObjStick.GetComponent<StickSlot>().changeStatusByStr( strStateData[i].ToString());
	    }
    }
}
