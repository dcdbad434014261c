/*
 * Owns the sliding-puzzle board. It builds the numbered tiles for side length kind, places them
 * from a dash-separated layout string, and applies moves in which a tile in the blank's row or
 * column slides toward the blank, pushing the tiles between. m_objMapping is indexed [row, column]
 * with null marking the blank, and each tile's m_posIndex holds (column, row); the move methods
 * keep the two in step. readyTimuAutoGen shuffles the solved layout with random moves and logs
 * them. User clicks go through blockClickHandler, which counts the move, checks for the solved
 * layout and runs the finish sequence that opens hrd_FinishDlg.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.SceneManagement;

public class hrd_blockPanel : MonoBehaviour
{
    /// <summary>
    /// Sets the size of the grid array, so kind can be at most 8.
    /// </summary>
    private const int maxKind = 8;

    public int m_kind = MySizeKind.SIZE_THREE;  //3阶空格拼图....
    public int m_stepLength;  //每个格子的间距

    //使用高位在前的表示方式
    private GameObject[,] m_objMapping = new GameObject[maxKind, maxKind];   //拼图块和空格状态图

    /// <summary>
    /// Filled only by shuffle moves (bUserAction false) and cleared by ready. An entry reads MVX or
    /// MVY, then start, end and step.
    /// </summary>
    public List<string> m_currTimuPath;     //log:之前的操作路径
    /// <summary>
    /// Each entry here undoes the move at the same index in m_currTimuPath.
    /// </summary>
    public List<string> m_currAnswerPath;   //log:操作路径的逆操作

    /// <summary>
    /// Holds the layout after each logged move. checkInvalidAction compares these snapshots to
    /// detect a move followed by its reversal.
    /// </summary>
    public List<string> m_currMappingStrList;  //log:mappingStr快照


    /// <summary>
    /// Tiles are created in order, so the tile numbered n sits at index n - 1.
    /// placeBlocksByMappingStr relies on this to map layout numbers to tiles.
    /// </summary>
    public List<GameObject> m_initBlocksList;   //生成后保留的所有初始块

    /// <summary>
    /// The input lock for user moves. A user click clears it, and the tile's tween completion or a
    /// click off the blank's row and column sets it again.
    /// </summary>
    public bool m_bActive = true;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Fills the grid row by row with numbers 1 to kind² - 1, leaving the bottom-right cell null as
    /// the blank. Each tile is parented before init because init reads m_stepLength from the
    /// parent.
    /// </summary>
    private void createBlocksByKind()
    {
        int curr_number = 1;

        for (int i = 0; i < m_kind; i++)
        {
            for (int j = 0; j < m_kind; j++)
            {
                //最后一个为空格
                if ((i == m_kind - 1) && (j == m_kind - 1))
                {
                    // On the last row this ends the inner loop at the final cell, which is the
                    // last iteration anyway.
                    break;
                }

                GameObject obj = GameObject.Instantiate(Resources.Load("prefabs/hrd/hrd_block") as GameObject);
                obj.transform.parent = this.gameObject.transform;
                // Scale is reset after reparenting so the tile keeps its prefab size under the
                // panel.
                obj.transform.localScale = Vector3.one;
                obj.GetComponent<hrd_Block>().init(m_kind, curr_number++);

                m_objMapping[i, j] = obj;

                m_initBlocksList.Add(obj);
            }
        }
    }

    //成功生成了一个题目后，结算kind, disorderNum.     返回题目内容
    public TIMU_ITEM readyTimuAutoGen(int kind, int disorderNum, bool bCreateBlocks)
    {
        string questionStr;
        TIMU_ITEM item;

        // With bCreateBlocks false, the existing tiles and m_kind are reused and the kind argument
        // is not read.
        if (bCreateBlocks)
        {
            //根据kind生成块
            m_kind = kind;

            //初始化数组
            for (int i = 0; i < maxKind; i++)
            {
                for (int j = 0; j < maxKind; j++)
                {
                    m_objMapping[i, j] = null;
                }
            }

            // Each length times kind comes to about 696 px (232×3, 174×4, 139×5 = 695, 116×6, 99×7
            // = 693, 87×8). That matches the 696 px square starting at (-348, 348) in
            // placeBlocksByMappingStr.
            if (m_kind == MySizeKind.SIZE_THREE)
            {
                m_stepLength = 232;
            }
            else if (m_kind == MySizeKind.SIZE_FOUR)
            {
                m_stepLength = 174;
            }
            else if (m_kind == MySizeKind.SIZE_FIVE)
            {
                m_stepLength = 139;
            }
            else if (m_kind == MySizeKind.SIZE_SIX)
            {
                m_stepLength = 116;
            }
            else if (m_kind == MySizeKind.SIZE_SEVEN)
            {
                m_stepLength = 99;
            }
            else if (m_kind == MySizeKind.SIZE_EIGHT)
            {
                m_stepLength = 87;
            }

            createBlocksByKind();
        }

        //ready (恢复颜色 & 初始化坐标)
        questionStr = "";
        // Builds the solved layout; for kind 3 it is "1-2-3-4-5-6-7-8-0".
        for (int i = 0; i < m_kind * m_kind; i++)
        {
            if (i != (m_kind * m_kind - 1))
            {
                questionStr += (i + 1).ToString() + "-";
            }
            else
            {
                questionStr += "0";
            }
        }
        // Places the solved layout without animation so that grid, tile indices and logs are all
        // reset before shuffling.
        ready(questionStr, false);

        //错乱块
        item = disorderBlocks(disorderNum);
        // This ready clears the logs again, but item already holds the answer string built by
        // disorderBlocks.
        ready(item.questionStr, true);

        return item;
    }

    //当前关卡保存结果可用于再现
    public void readyTimu(TIMU_ITEM item, bool bCreateBlocks)
    {
        // Loads a stored puzzle. When bCreateBlocks is true it rebuilds tiles for item.kind using
        // the same size table as readyTimuAutoGen.
        if (bCreateBlocks)
        {
            //根据kind生成块
            m_kind = item.kind;

            //初始化数组
            for (int i = 0; i < maxKind; i++)
            {
                for (int j = 0; j < maxKind; j++)
                {
                    m_objMapping[i, j] = null;
                }
            }

            if (m_kind == MySizeKind.SIZE_THREE)
            {
                m_stepLength = 232;
            }
            else if (m_kind == MySizeKind.SIZE_FOUR)
            {
                m_stepLength = 174;
            }
            else if (m_kind == MySizeKind.SIZE_FIVE)
            {
                m_stepLength = 139;
            }
            else if (m_kind == MySizeKind.SIZE_SIX)
            {
                m_stepLength = 116;
            }
            else if (m_kind == MySizeKind.SIZE_SEVEN)
            {
                m_stepLength = 99;
            }
            else if (m_kind == MySizeKind.SIZE_EIGHT)
            {
                m_stepLength = 87;
            }

            createBlocksByKind();
        }

        ready(item.questionStr, true);
    }

    //打乱指定条数
    private TIMU_ITEM disorderBlocks(int counter)
    {
        TIMU_ITEM item;
        string answerStr;

        // Each pass makes one legal move. checkInvalidAction can drop a move and its reversal, so
        // fewer than counter moves may end up logged.
        for (int i = 0; i < counter; i++)
        {
            Vector2Int blankPos = getBlankPos();

            //可用于移动的
            List<GameObject> tempList = new List<GameObject>();
            // Gathers every tile in the blank's row and column, 2 × (kind - 1) of them, since the
            // blank cell itself is null.
            for (int j = 0; j < m_kind; j++)
            {
                if (m_objMapping[blankPos.y, j] != null)
                {
                    tempList.Add(m_objMapping[blankPos.y, j]);
                }

                if (m_objMapping[j, blankPos.x] != null)
                {
                    tempList.Add(m_objMapping[j, blankPos.x]);
                }
            }

            // The integer overload of Random.Range excludes the upper bound, so any index in the
            // list can be chosen.
            int randomIndex = Random.Range(0, tempList.Count);
            GameObject obj = tempList[randomIndex];
            // As a non-user move it runs without animation, lock or move count, but it is logged
            // and checked by checkInvalidAction.
            blockClickHandler(obj, false);
        }

        item = new TIMU_ITEM();
        item.kind = Global.g_timuInfo_quickMode.kind;   //根据难度变化
        item.questionStr = getMappingStr();
        // Inverse moves are joined with spaces in shuffle order. Undoing the shuffle means
        // applying them from last to first.
        answerStr = "";
        for (int i = 0; i < this.m_currAnswerPath.Count; i++)
        {
            answerStr += this.m_currAnswerPath[i];
            if (i != this.m_currAnswerPath.Count - 1)
            {
                answerStr += " ";
            }
        }
        item.answerStr = answerStr;

        return item;
    }

    //获取当前空格格子的索引
    private Vector2Int getBlankPos()
    {
        // Scans row by row and returns (column, row) of the first null cell.
        for (int i = 0; i < m_kind; i++)
        {
            for (int j = 0; j < m_kind; j++)
            {
                if (m_objMapping[i, j] == null)
                {
                    return new Vector2Int(j, i);
                }
            }
        }
        // Reached only when the grid has no null cell.
        return new Vector2Int(-1, -1);
    }

    /// <summary>
    /// start is the clicked tile and end is the tile next to the blank, both in one row. Every tile
    /// from start to end moves step cells.
    /// </summary>
    public void moveBlocksX(Vector2Int startBlockPos, Vector2Int endBlockPos, int step, bool bUserAction = true)
    {
        //方向向右
        if (step > 0)
        {
            // Moving right, the loop starts at the tile nearest the blank so each target cell is
            // already empty. Example: blank at x 3, click at x 1 moves x 2 to 3, then x 1 to 2,
            // and x 1 becomes the blank.
            for (int i = endBlockPos.x; i >= startBlockPos.x; --i)
            {
                Vector2Int pos = new Vector2Int(i, startBlockPos.y);

                //移动块位置
                m_objMapping[pos.y, pos.x].GetComponent<hrd_Block>().moveStepX(step, bUserAction);
                // The grid entry follows the tile; the tile updated its own m_posIndex inside
                // moveStepX.
                m_objMapping[pos.y, pos.x + step] = m_objMapping[pos.y, pos.x];
                m_objMapping[pos.y, pos.x] = null;
            }
        }
        else if (step < 0)
        {
            // Moving left, end is the cell right of the blank and the loop runs up to start, again
            // filling the vacated cell first.
            for (int i = endBlockPos.x; i <= startBlockPos.x; ++i)
            {
                Vector2Int pos = new Vector2Int(i, startBlockPos.y);

                //移动块位置
                m_objMapping[pos.y, pos.x].GetComponent<hrd_Block>().moveStepX(step, bUserAction);
                m_objMapping[pos.y, pos.x + step] = m_objMapping[pos.y, pos.x];
                m_objMapping[pos.y, pos.x] = null;
            }
        }

        //Log路径保存
        if (!bUserAction)
        {
            string timustr = string.Format("MVX|{0},{1}|{2},{3}|{4}", startBlockPos.x, startBlockPos.y, endBlockPos.x, endBlockPos.y, step);
            // The inverse swaps start and end, shifts both by step and negates step. Example:
            // MVX|1,0|2,0|1 becomes MVX|3,0|2,0|-1, which slides cells 2 to 3 back left.
            string answerstr = string.Format("MVX|{0},{1}|{2},{3}|{4}", endBlockPos.x + step, endBlockPos.y, startBlockPos.x + step, startBlockPos.y, (0 - step));
            m_currTimuPath.Add(timustr);
            m_currAnswerPath.Add(answerstr);
            // The snapshot is taken after the move, so it shows the board that results from this
            // entry.
            m_currMappingStrList.Add(getMappingStr());
        }
    }

    //获取当前的Mapping字符串表示
    public string getMappingStr()
    {
        // Writes every cell in row order as its tile number, or 0 for the blank, with dashes
        // between and none at the end.
        string pathStr = "";
        int counter = 1;

        for (int i = 0; i < m_kind; i++)
        {
            for (int j = 0; j < m_kind; j++)
            {
                GameObject obj = m_objMapping[i, j];
                if (obj != null)
                {
                    pathStr += obj.GetComponent<hrd_Block>().m_number.ToString();
                }
                else
                {
                    pathStr += "0";
                }
                if (counter++ != m_kind * m_kind)
                {
                    pathStr += "-";
                }
            }
        }

        return pathStr;
    }

    /// <summary>
    /// Mirrors moveBlocksX along a column. A positive step moves tiles to higher rows, which is
    /// down the screen.
    /// </summary>
    public void moveBlocksY(Vector2Int startBlockPos, Vector2Int endBlockPos, int step, bool bUserAction = true)
    {
        //方向向下
        if (step > 0)
        {
            for (int i = endBlockPos.y; i >= startBlockPos.y; --i)
            {
                Vector2Int pos = new Vector2Int(startBlockPos.x, i);

                //移动块位置
                m_objMapping[pos.y, pos.x].GetComponent<hrd_Block>().moveStepY(step, bUserAction);

                m_objMapping[pos.y + step, pos.x] = m_objMapping[pos.y, pos.x];
                m_objMapping[pos.y, pos.x] = null;
            }
        }
        else if (step < 0)
        {
            for (int i = endBlockPos.y; i <= startBlockPos.y; ++i)
            {
                Vector2Int pos = new Vector2Int(startBlockPos.x, i);

                //移动块位置
                m_objMapping[pos.y, pos.x].GetComponent<hrd_Block>().moveStepY(step, bUserAction);

                m_objMapping[pos.y + step, pos.x] = m_objMapping[pos.y, pos.x];
                m_objMapping[pos.y, pos.x] = null;
            }
        }

        //Log路径保存
        if (!bUserAction)
        {
            string timustr = string.Format("MVY|{0},{1}|{2},{3}|{4}", startBlockPos.x, startBlockPos.y, endBlockPos.x, endBlockPos.y, step);
            // Same inverse rule as the row case: for example, MVY|0,1|0,2|1 becomes
            // MVY|0,3|0,2|-1.
            string answerstr = string.Format("MVY|{0},{1}|{2},{3}|{4}", endBlockPos.x, endBlockPos.y + step, startBlockPos.x, startBlockPos.y + step, (0 - step));

            m_currTimuPath.Add(timustr);
            m_currAnswerPath.Add(answerstr);
            m_currMappingStrList.Add(getMappingStr());
        }
    }

    /// <summary>
    /// If the newest snapshot equals the one two moves back, the last two shuffle moves cancel each
    /// other, so all three logs lose two entries. The check needs at least three snapshots.
    /// </summary>
    private void checkInvalidAction()
    {
        int listCount = m_currMappingStrList.Count;
        if (listCount >= 3)
        {
            if (m_currMappingStrList[listCount - 1] == m_currMappingStrList[listCount - 3])
            {
                for (int i = 0; i < 2; i++)
                {
                    m_currTimuPath.RemoveAt(m_currTimuPath.Count - 1);
                    m_currAnswerPath.RemoveAt(m_currAnswerPath.Count - 1);
                    m_currMappingStrList.RemoveAt(m_currMappingStrList.Count - 1);
                }
            }
        }
    }

    //动态调整一个块的位置
    public void blockClickHandler(GameObject blockObj, bool bUserAction = true)
    {
        // Only user clicks honour and set the lock, so shuffle moves run while the lock is down.
        if (bUserAction)
        {
            if (!m_bActive)
            {
                return;
            }
            m_bActive = false;
        }

        Vector2Int clickBlockPos = blockObj.GetComponent<hrd_Block>().m_posIndex;
        Vector2Int blankPos = getBlankPos();
        bool bValid = true;

        //在同一行
        if (clickBlockPos.y == blankPos.y)
        {
            int step = 0;
            if (blankPos.x > clickBlockPos.x)
            {
                step = 1;
            }
            else
            {
                step = -1;
            }
            Vector2Int startBlockPos = clickBlockPos;
            // Step points from the click toward the blank, and end is the tile just before the
            // blank on the clicked side.
            Vector2Int endBlockPos = new Vector2Int(blankPos.x - step, blankPos.y);

            moveBlocksX(startBlockPos, endBlockPos, step, bUserAction);
        }
        else if (clickBlockPos.x == blankPos.x)
        {
            int step = 0;
            if (blankPos.y > clickBlockPos.y)
            {
                step = 1;
            }
            else
            {
                step = -1;
            }
            Vector2Int startBlockPos = clickBlockPos;
            // Same rule for a column: end is the tile just above or below the blank.
            Vector2Int endBlockPos = new Vector2Int(blankPos.x, blankPos.y - step);

            moveBlocksY(startBlockPos, endBlockPos, step, bUserAction);
        }
        else
        {
            //都没点击到，继续操作
            m_bActive = true;
            // A tile off the blank's row and column does nothing. The lock is released because no
            // tween will release it.
            bValid = false;
        }


        if (bValid)
        {
            if (bUserAction)
            {
                //Step+1
                GameObject.Find("Canvas").GetComponent<hrd_gm>().updateMoveNum(1);

                Global.g_playSound("blockClick");

                //获取当前顺序，判断成功了吗？
                if (checkResult())
                {
                    // The timer stops before the finish sequence starts, so the time the dialog
                    // reads is final.
                    GameObject.Find("Canvas").GetComponent<hrd_gm>().cancelOnTime();

                    showFinishDlg();
                }
            }
            else
            {
                // Shuffle moves never check for a solved board; they only prune move pairs that
                // cancel out.
                checkInvalidAction();
            }
        }
    }


    //结束弹窗
    public void showFinishDlg()
    {
        StartCoroutine(showFinishDlgInternal());
    }

    //结束弹窗
    public IEnumerator showFinishDlgInternal()
    {
        // Input stays off for the whole sequence, including the green wave and the slide-in.
        Global.g_enableInput = false;

        yield return new WaitForSeconds(0.5f);


        Global.g_playSound("huanhu");

        // The same status is passed to hrd_FinishDlg.init, which chooses the stamp and next button
        // from it. Data is written here only for status 1 or 2.
        int status = UserData.checkEnableNewPass();
        if (status == 1)
        {
            //激活了下一章
            //更新game数据
            UserData.writeData();
        }
        else if (status == 2)
        {
            //激活了下一章 And 章节过渡
            //更新game数据
            UserData.writeData();
        }

        //渐渐变绿
        for (int i = 0; i < m_initBlocksList.Count; i++)
        {
            if (m_initBlocksList[i] != null)
            {
                // Tiles turn green one after another, each over 0.5 s, starting 0.2 s apart in
                // creation order.
                m_initBlocksList[i].GetComponent<UnityEngine.UI.Image>().DOColor(new Color(0 / 255F, 255 / 255F, 0 / 255F), 0.5f).SetDelay(0.2f * i);
            }
        }

        // The wait covers the whole wave plus a pause. For 3x3 that is 8 tiles × 0.2 + 1.5 = 3.1
        // s.
        float delaySeconds = 0.2f * m_initBlocksList.Count + 1.5f;
        GameObject dlg = GameObject.Find("Canvas/FINISH_DLG");
        yield return new WaitForSeconds(delaySeconds);

        // The dialog is filled while still off-screen at y 1500, then slides to the centre over 1
        // s.
        dlg.GetComponent<hrd_FinishDlg>().init(status);
        dlg.transform.localPosition = Vector3.zero + new Vector3(0, 1500, 0);
        dlg.transform.DOLocalMove(Vector3.zero, 1);

        Global.g_playSound("finish");

        Global.g_enableInput = true;
    }

    //核心操作：方块board摆放 （字符串中0表示空格）
    public void placeBlocksByMappingStr(string mappingStr, bool bHasAnimation=false)
    {
        int w = m_stepLength;  //左上角第一个点，重排版main之后的偏移调整

        // srcPos is the centre of the top-left cell. For kind 3, w is 232 and w / 2 is 116, giving
        // (-232, 232).
        Vector3 srcPos = new Vector3(-348, 348) + new Vector3(w / 2, 0 - w / 2, 0);
        int counter = 0;
        string[] mappingArr = mappingStr.Split('-');
        Vector3 hidePos = new Vector3(0, -800, 0);  //隐藏的坐标

        for (int i = 0; i < m_kind; i++)
        {
            for (int j = 0; j < m_kind; j++)
            {
                // The string must hold at least kind² numeric entries. A non-numeric entry makes
                // int.Parse throw.
                int number = int.Parse(mappingArr[counter++]);
                if (number == 0)
                {
                    // The blank only clears its grid cell; no tile object stands for it.
                    m_objMapping[i, j] = null;
                }
                else
                {
                    // Number n takes the tile at index n - 1, and its index is updated to this
                    // cell.
                    m_objMapping[i, j] = m_initBlocksList[number - 1];
                    m_objMapping[i, j].GetComponent<hrd_Block>().setPosIndex(new Vector2Int(j, i));

                    Vector3 newPos = srcPos + new Vector3(j * w, 0 - i * w, 0);
                    if (bHasAnimation)
                    {
                        m_objMapping[i, j].transform.localPosition = hidePos;

                        // Each tile flies in from (0, -800) over 0.3 s, with start delays 0.02 s
                        // apart in cell order.
                        m_objMapping[i, j].transform.DOLocalMove(newPos, 0.3f).SetDelay(counter * 0.02f);
                    }
                    else
                    {
                        m_objMapping[i, j].transform.localPosition = newPos;
                    }
                }
            }
        }
        //中间消失出现
        if (bHasAnimation)
        {
            Transform mText = this.gameObject.transform.parent.Find("mText");
            Color bgColor = mText.GetComponent<UnityEngine.UI.Image>().color;
            mText.transform.localScale = Vector3.zero;
            mText.GetComponent<UnityEngine.UI.Image>().color = new Color(bgColor.r, bgColor.g, bgColor.b, 1);

            // mText starts growing 0.3 s after the last tile's delay and starts fading 0.3 s
            // later. For 3x3 that is 9 × 0.02 + 0.3 = 0.48 s and 0.78 s.
            mText.transform.DOScale(2f, 0.6f).SetDelay(counter * 0.02f + 0.3f);
            mText.GetComponent<UnityEngine.UI.Image>().DOFade(0, 0.5f).SetDelay(counter * 0.02f + 0.3f + 0.3f);
        }
    }

    //调用方入口
    public void ready(string questionStr, bool bHasAnimation = false)
    {
        // Every ready clears the move logs, so only moves made after it are recorded.
        m_currTimuPath.Clear();
        m_currAnswerPath.Clear();
        m_currMappingStrList.Clear();

        //恢复颜色
        for (int i = 0; i < m_initBlocksList.Count; i++)
        {
            if (m_initBlocksList[i] != null)
            {
                // Resets the tint to white, undoing the green from a previous finish sequence.
                m_initBlocksList[i].GetComponent<UnityEngine.UI.Image>().color = new Color(255 / 255F, 255 / 255F, 255 / 255F);
            }
        }

        placeBlocksByMappingStr(questionStr, bHasAnimation);
    }

    //开发者测试用，导出题目
    public string exportTimu()
    {
        string str = "";

        //生成所有的题目，然后导出
        string questionStr = "";
        for (int i = 0; i < m_kind * m_kind; i++)
        {
            if (i != (m_kind * m_kind - 1))
            {
                questionStr += (i + 1).ToString() + "-";
            }
            else
            {
                questionStr += "0";
            }
        }

        // Produces 50 puzzles, each a 100-move shuffle from the solved layout, as quoted key-value
        // lines without enclosing braces.
        int MAX_COUNTER = 50;
        int disorderCount = 100;
        str += "\"timuNum\":" + MAX_COUNTER + ",\r\n";
        string s;

        for (int i = 0; i < MAX_COUNTER; i++)
        {
            // Each round resets to the solved layout and clears the logs, so every answer covers
            // only its own shuffle. The board is left in the last shuffled state.
            ready(questionStr, false);
            TIMU_ITEM item = disorderBlocks(disorderCount);

            s = string.Format("\"questionStr{0}\":\"{1}\",\r\n", (i + 1), item.questionStr);
            str += s;
            if (i != MAX_COUNTER - 1)
            {
                s = string.Format("\"answerStr{0}\":\"{1}\",\r\n", (i + 1), item.answerStr);
            }
            else
            {
                // The last line has no trailing comma.
                s = string.Format("\"answerStr{0}\":\"{1}\"\r\n", (i + 1), item.answerStr);
            }
            str += s;
        }


        return str;
    }

    //检查成功了吗
    public bool checkResult()
    {
        //根据倒排mapping结果确定（兼容普通模式的不同本地数据和快速模式的数据）
        bool bSuccess = false;
        // Compares the current layout with the solved layout built for the current mode's item. A
        // match means the puzzle is solved.
        string value_mapping = getMappingStr();
        TIMU_ITEM item = default(TIMU_ITEM);
        if (Global.g_hrdGameMode == HRD_GameMode.HRD_GAME_PASSMODE)
        {
            item = GameObject.Find("Canvas").GetComponent<hrd_gm>().m_timuItemPassMode;
        }
        else if (Global.g_hrdGameMode == HRD_GameMode.HRD_GAME_QUICKMODE)
        {
            item = GameObject.Find("Canvas").GetComponent<hrd_gm>().m_timuItemQuickMode;
        }
        //最终排版
        string value_right = "";
        for (int i = 0; i < item.kind * item.kind; i++)
        {
            if (i != (m_kind * m_kind - 1))
            {
                value_right += (i + 1).ToString() + "-";
            }
            else
            {
                value_right += "0";
            }
        }
        if (value_mapping.Equals(value_right))
        {
            bSuccess = true;
        }

        return bSuccess;
    }
}
