/*
 * One numbered tile of the sliding puzzle. It must be a child of an hrd_blockPanel: it takes its
 * size from that panel's cell length, passes presses on to it, and shifts by whole cells when the
 * panel moves it. The panel owns the grid and decides which moves are legal. The tile only keeps
 * its m_posIndex (x = column, y = row) in step with each move. An animated move runs as a DOTween
 * tween, and its completion sets the panel's m_bActive back to true, which unlocks input after a
 * user move.
 */
using UnityEngine;
using DG.Tweening;

public class hrd_Block : MonoBehaviour
{
    private const int BLOCK_W_THREE = 234;  //3宫格时，块元素的实际宽度（由w*h的UI图片定义）

    //块的索引
    public Vector2Int m_posIndex;

    //每个块的数字标识
    public int m_number;

    //块的实际长度，由kind决定
    private int m_blockLength;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    //根据kind初始化一个块，根据kind 大小，变化块的显示大小
    public void init(int kind, int number)
    {
        //根据父panel大小，校正块的大小
        m_blockLength = this.gameObject.transform.parent.GetComponent<hrd_blockPanel>().m_stepLength;
        // The panel assigns m_stepLength before it creates tiles, so each tile is a square exactly
        // one cell wide.
        this.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(m_blockLength, m_blockLength);

        //初始文字大小80，kind >= 6 时 = 80 / kind * 5
        int fontSize = 80;
        if (kind >= MySizeKind.SIZE_SIX)
        {
            // The division happens first and truncates: kind 6 gives 80 / 6 = 13, times 5 = 65,
            // and kind 8 gives 50.
            fontSize = fontSize / kind * 5;
        }

        m_number = number;
        this.gameObject.GetComponentInChildren<UnityEngine.UI.Text>().fontSize = fontSize;
        this.gameObject.GetComponentInChildren<UnityEngine.UI.Text>().text = string.Format("{0}", m_number);
    }

    //块被鼠标左键按下，触发上报到Panel
    public void onMouseDown()
    {
        // The panel's finish sequence switches global input off, so presses made then are ignored.
        if (Global.g_enableInput)
        {
            this.gameObject.transform.parent.GetComponent<hrd_blockPanel>().blockClickHandler(this.gameObject, true);
        }
    }

    public void setPosIndex(Vector2Int pos)
    {
        m_posIndex = pos;
    }

    //移动一步，单位=块长度个像素
    public void moveStepX(int step, bool bAnimation=false)
    {
        if (bAnimation)
        {
            Vector3 dstPos = this.gameObject.transform.localPosition + new Vector3(step * m_blockLength, 0, 0);
            // The move takes 0.15 s per cell. The index update below happens at once, not when the
            // tween ends.
            this.gameObject.transform.DOLocalMove(dstPos, Mathf.Abs(step) * 0.15f)
                .OnComplete(() => {
                    this.gameObject.transform.parent.GetComponent<hrd_blockPanel>().m_bActive = true;
                });
        }
        else
        {
            this.gameObject.transform.localPosition = this.gameObject.transform.localPosition + new Vector3(step * m_blockLength, 0, 0);
        }

        //同步更新索引
        setPosIndex(new Vector2Int(m_posIndex.x + step, m_posIndex.y));
    }

    //移动一步，单位=块长度个像素
    public void moveStepY(int step, bool bAnimation=false)
    {
        if (bAnimation)
        {
            // The row index grows downward while local y grows upward, so step 1 moves the tile
            // one cell down the screen.
            Vector3 dstPos = this.gameObject.transform.localPosition + new Vector3(0, 0 - step * m_blockLength, 0);
            this.gameObject.transform.DOLocalMove(dstPos, Mathf.Abs(step) * 0.15f)
                .OnComplete(() => {
                    this.gameObject.transform.parent.GetComponent<hrd_blockPanel>().m_bActive = true;
                });
        }
        else
        {
            this.gameObject.transform.localPosition = this.gameObject.transform.localPosition + new Vector3(0, 0 - step * m_blockLength, 0);
        }

        //同步更新索引
        setPosIndex(new Vector2Int(m_posIndex.x, m_posIndex.y + step));
    }
}
