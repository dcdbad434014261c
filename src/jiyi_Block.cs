/*
 * Drives one card-like tile for three memory modes: a numbered tile that must be tapped in
 * ascending order, a picture tile that must match the round's goal picture, and tiles that are
 * either hidden targets or empty cells. One of the init methods sets the tile's mode and first
 * state. The click handlers then check that state, look up the round controller under the Canvas
 * by path, and report hits and misses back to it. Flips are two-step rotations run by coroutines,
 * guarded so a second flip cannot start while the first step is still running.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// Each instance keeps its own mode and state, and both click handlers branch on them first.
/// </summary>
public class jiyi_Block : MonoBehaviour {
    
    public int m_picIndex;
    public int m_number;
    public int m_posIndex;

    /// <summary>
    /// Drives click handling: only READY numbered tiles answer back clicks, and FALSE empty cells
    /// ignore later clicks.
    /// </summary>
    public JIYI_Block_State m_state;
    public JIYI_Block_Type m_type;

    /// <summary>
    /// Set only during the first half of a flip; while it is set, StartBack and StartFront drop the
    /// call.
    /// </summary>
    private bool isActive = false;
    /// <summary>
    /// Duration in seconds of each half of a flip, so a full flip with the default 0.1 lasts about
    /// 0.2 s.
    /// </summary>
    public float mTime = 0.1f;

    public GameObject mFront;
    public GameObject mBack;

    // Start is called before the first frame update
    void Start() {
        
    }

    // Update is called once per frame
    void Update() {
                
    }

    /// <summary>
    /// Numbered tiles start in INIT with the number written on the front; setReadyState later turns
    /// them face down so they can be clicked.
    /// </summary>
    public void initBySZKJ(int number, int posIndex) {
        m_type = JIYI_Block_Type.JIYI_BLOCK_SZKJ;

        m_number = number;
        m_posIndex = posIndex;

        m_state = JIYI_Block_State.JIYI_BLOCK_INIT;

        mFront.GetComponentInChildren<Text>().text = string.Format("{0}", m_number);
    }

    public void initByWNEW(int picindex, int posIndex) {
        m_picIndex = picindex;
        m_type = JIYI_Block_Type.JIYI_BLOCK_WNEW;

        m_state = JIYI_Block_State.JIYI_BLOCK_INIT;
        gameObject.GetComponentInChildren<Text>().text = "";
        mFront.GetComponent<Image>().sprite = Resources.Load<Sprite>("pic/gm_jiyi/" + (m_picIndex + 1));
    }    

    /// <summary>
    /// Target tiles start as DISAPPEAR with the empty sprite, so they look like empty cells until
    /// changeToAppear swaps in the target sprite.
    /// </summary>
    public void initByEMEM(int posIndex) {
        m_type = JIYI_Block_Type.JIYI_BLOCK_EMEM;

        m_state = JIYI_Block_State.JIYI_BLOCK_DISAPPEAR;
        gameObject.GetComponentInChildren<Text>().text = "";
        mFront.GetComponent<Image>().sprite = Resources.Load<Sprite>("pic/gm_jiyi/empty");
    }

    public void initEmptyByEMEM(int posIndex) {
        m_type = JIYI_Block_Type.JIYI_BLOCK_EMEM_EMPTY;

        m_state = JIYI_Block_State.JIYI_BLOCK_INIT;
        gameObject.GetComponentInChildren<Text>().text = "";
        mFront.GetComponent<Image>().sprite = Resources.Load<Sprite>("pic/gm_jiyi/empty");
    }

    /// <summary>
    /// Only an untouched empty cell can be marked wrong, so each empty cell is marked at most once.
    /// </summary>
    public void changeToFalse() {
        if (m_type == JIYI_Block_Type.JIYI_BLOCK_EMEM_EMPTY && m_state == JIYI_Block_State.JIYI_BLOCK_INIT) {
            mFront.GetComponent<Image>().sprite = Resources.Load<Sprite>("pic/gm_jiyi/emem_false");
            m_state = JIYI_Block_State.JIYI_BLOCK_FALSE;
        }
    }

    /// <summary>
    /// Has no state guard, so clicking an already revealed target reloads the same sprite and sets
    /// APPEAR again.
    /// </summary>
    public void changeToAppear() {
        if (m_type == JIYI_Block_Type.JIYI_BLOCK_EMEM) {
            mFront.GetComponent<Image>().sprite = Resources.Load<Sprite>("pic/gm_jiyi/emem");
            m_state = JIYI_Block_State.JIYI_BLOCK_APPEAR;
        }
    }

    public void onFrontClick() {
        if (m_type == JIYI_Block_Type.JIYI_BLOCK_WNEW) {
            // Clicks are ignored while the picture round is inactive, for example after a miss has
            // ended it.
            if (!GameObject.Find("Canvas/GM_WNEW").GetComponent<gm_jiyi_wnew>().m_bactive) {
                return;
            }
            // On a match the front pulses, and the next question starts only when the tween
            // completes. On a miss the round is deactivated at once, so further clicks are ignored
            // while the shake plays, and then the finish dialog opens.
            if (GameObject.Find("Canvas/GM_WNEW").GetComponent<gm_jiyi_wnew>().m_goalPicIndex == this.m_picIndex) {
                Global.g_playSound("right");
                mFront.transform.DOScale(1.5f, 0.3f).SetLoops(1, LoopType.Yoyo).OnComplete(() => {
                    GameObject.Find("Canvas/GM_WNEW").GetComponent<gm_jiyi_wnew>().NextTimu();
                });
            } else {
                GameObject.Find("Canvas/GM_WNEW").GetComponent<gm_jiyi_wnew>().m_bactive = false;
                Global.g_playSound("false");
                // Completes any tweens still running on this transform before the shake, so the
                // shake starts from the settled scale.
                transform.DOKill(true);
                transform.DOShakeScale(1f, 0.5f, 10, 90, true).OnComplete(() => {
                    GameObject.Find("Canvas/GM_WNEW").GetComponent<gm_jiyi_wnew>().showFinishDlg();
                });
            }
            return;
        } else if (m_type == JIYI_Block_Type.JIYI_BLOCK_EMEM) {
            if (!GameObject.Find("Canvas/GM_EMEM").GetComponent<gm_jiyi_emem>().m_bactive) {
                return;
            }
            changeToAppear();
            Global.g_playSound("blockClick");
            GameObject.Find("Canvas/GM_EMEM").GetComponent<gm_jiyi_emem>().checkFinish();
        } else if (m_type == JIYI_Block_Type.JIYI_BLOCK_EMEM_EMPTY) {
            // A cell already marked wrong returns before the counter, so repeat clicks add no
            // extra misses.
            if (m_state == JIYI_Block_State.JIYI_BLOCK_FALSE) {
                return;
            }
            if (!GameObject.Find("Canvas/GM_EMEM").GetComponent<gm_jiyi_emem>().m_bactive) {
                return;
            }
            changeToFalse();
            Global.g_playSound("false");
            // The miss count is raised before checkOver, so checkOver sees this miss.
            GameObject.Find("Canvas/GM_EMEM").GetComponent<gm_jiyi_emem>().m_falseNumber++;
            GameObject.Find("Canvas/GM_EMEM").GetComponent<gm_jiyi_emem>().checkOver();
        }
    }

    public void onBackClick() {
        if (m_type == JIYI_Block_Type.JIYI_BLOCK_SZKJ) {
            if (m_state == JIYI_Block_State.JIYI_BLOCK_READY) {
                if (!GameObject.Find("Canvas/GM_SZKJ").GetComponent<gm_jiyi_szkj>().m_bactive) {
                    return;
                }
                // The tapped number must equal the controller's current expected number. For
                // example, with a goal of 5, a correct tap on 5 raises the current number to 6,
                // which exceeds 5 and opens the finish dialog.
                int number = GameObject.Find("Canvas/GM_SZKJ").GetComponent<gm_jiyi_szkj>().m_currNumber;

                if (m_number == number) {
                    setOkState();
                    GameObject.Find("Canvas/GM_SZKJ").GetComponent<gm_jiyi_szkj>().m_currNumber++;

                    if (GameObject.Find("Canvas/GM_SZKJ").GetComponent<gm_jiyi_szkj>().m_currNumber > GameObject.Find("Canvas/GM_SZKJ").GetComponent<gm_jiyi_szkj>().m_goalNumber) {

                        GameObject.Find("Canvas/GM_SZKJ").GetComponent<gm_jiyi_szkj>().showFinishDlg();
                    }
                } else {
                    // A wrong number deactivates the round right away and opens the fail dialog
                    // only after the one-second shake.
                    GameObject.Find("Canvas/GM_SZKJ").GetComponent<gm_jiyi_szkj>().m_bactive = false;
                    Global.g_playSound("false");
                    transform.DOKill(true);
                    transform.DOShakeScale(1f, 0.5f, 10, 90, true).OnComplete(() => {
                        GameObject.Find("Canvas/GM_SZKJ").GetComponent<gm_jiyi_szkj>().showFailDlg();
                    });
                }
            }
        }
    }

    public void setReadyState() {
        m_state = JIYI_Block_State.JIYI_BLOCK_READY;
        // The sequence created here is not kept or used; the flip below does the work.
        DOTween.Sequence();
        StartBack();
    }

    public void setOkState() {
        m_state = JIYI_Block_State.JIYI_BLOCK_OK;
        Global.g_playSound("blockClick");
        StartFront();
    }
    public void StartBack() {
        if(isActive == true) { return; }
        StartCoroutine(ToBack());
    }
    public void StartFront() {
        if (isActive == true) { return; }
        StartCoroutine(ToFront());
    }
    /// <summary>
    /// Rotates the front edge-on, waits one half-duration, then turns the back face-on. isActive is
    /// cleared as soon as the second tween starts, so the guard covers only the first half.
    /// </summary>
    IEnumerator ToBack() {
        isActive = true;
        mFront.transform.DORotate(new Vector3(0, 90, 0), mTime);
        yield return new WaitForSeconds(mTime);
        mBack.transform.DORotate(new Vector3(0, 0, 0), mTime);
        isActive = false;
    }

    /// <summary>
    /// Mirror of ToBack: hides the back edge-on, then turns the front face-on.
    /// </summary>
    IEnumerator ToFront() {
        isActive = true;
        mBack.transform.DORotate(new Vector3(0, 90, 0), mTime);
        yield return new WaitForSeconds(mTime);
        mFront.transform.DORotate(new Vector3(0, 0, 0), mTime);
        isActive = false;
    }
}
