/*
 * Replays a puzzle's solution on the dialog's own hrd_blockPanel. playAnswer stops any earlier
 * replay, resets the board to the current mode's puzzle taken from the parent hrd_gm, and splits
 * its answerStr on spaces into m_currAnswerPath. It then starts internalPlayAnswer, which animates
 * one move every half second.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class hrd_tipDlg : MonoBehaviour
{
    public GameObject m_panelObj;
    public Coroutine m_coroutinePlayAnswer;

    void Start()
    {

    }

    void Update()
    {

    }

    public void playAnswer()
    {
        if (m_coroutinePlayAnswer != null)
            stopPlay();

        TIMU_ITEM timuItem = new TIMU_ITEM();

        if (Global.g_hrdGameMode == HRD_GameMode.HRD_GAME_PASSMODE)
        {
            timuItem = this.gameObject.GetComponentInParent<hrd_gm>().m_timuItemPassMode;
        }
        else if (Global.g_hrdGameMode == HRD_GameMode.HRD_GAME_QUICKMODE)
        {
            timuItem = this.gameObject.GetComponentInParent<hrd_gm>().m_timuItemQuickMode;
        }

        // Rebuilding the board first means each replay starts from the puzzle's initial layout.
        m_panelObj.GetComponent<hrd_blockPanel>().readyTimu(timuItem, true);

        m_panelObj.GetComponent<hrd_blockPanel>().m_currAnswerPath.Clear();
        string[] path = timuItem.answerStr.Split(' ');
        for (int i = 0; i < path.Length; i++)
        {
            m_panelObj.GetComponent<hrd_blockPanel>().m_currAnswerPath.Add(path[i]);
        }

        m_coroutinePlayAnswer = StartCoroutine(internalPlayAnswer());
    }

    IEnumerator internalPlayAnswer()
    {
        // A 1.5-second pause comes before the first move.
        yield return new WaitForSeconds(1.5f);

        List<string> answerList = m_panelObj.GetComponent<hrd_blockPanel>().m_currAnswerPath;
        // Steps are played from the last entry of the path back to the first.
        for (int index = answerList.Count - 1; index >= 0; index--) //注意方向
        {
            // Each step has four '|'-separated fields: a kind containing MVX or MVY, two x,y block
            // positions and a step count; for example 'MVX|1,2|1,3|1' gives block1 (1,2), block2
            // (1,3) and step 1.
            string[] steps = answerList[index].Split('|');
            int block1_x = int.Parse(steps[1].Split(',')[0]);
            int block1_y = int.Parse(steps[1].Split(',')[1]);
            int block2_x = int.Parse(steps[2].Split(',')[0]);
            int block2_y = int.Parse(steps[2].Split(',')[1]);
            int step = int.Parse(steps[3]);

            Vector2Int block1 = new Vector2Int(block1_x, block1_y);
            Vector2Int block2 = new Vector2Int(block2_x, block2_y);

            if (steps[0].Contains("MVX"))
            {
                m_panelObj.GetComponent<hrd_blockPanel>().moveBlocksX(block1, block2, step, true);
                yield return new WaitForSeconds(0.5f);
            }
            else if (steps[0].Contains("MVY"))
            {
                m_panelObj.GetComponent<hrd_blockPanel>().moveBlocksY(block1, block2, step, true);
                yield return new WaitForSeconds(0.5f);
            }
            else
            {
                // Steps of an unknown kind wait one frame instead of half a second.
                yield return null;
            }
        }
    }

    void stopPlay()
    {        
        StopCoroutine(m_coroutinePlayAnswer);
    }

    public void onClose()
    {
        stopPlay();
        Vector3 topPos = Vector3.zero + new Vector3(0, 2500, 0);
        this.gameObject.transform.DOLocalMove(topPos, 0.5f);
    }
}
