using UnityEngine;

//分页滚动视图：子物体为各页，m_currPage 为当前显示的页（0 为第一页）
public class ScrollPage : MonoBehaviour
{
    public int m_currPage = 0;

    //回到第一页
    public void resetDisplay()
    {
        m_currPage = 0;
    }
}
