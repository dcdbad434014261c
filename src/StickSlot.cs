/*
 * A slot in a stick puzzle grid that is null, empty or filled, drawn with sprites taken from the
 * MapHandler on its grandparent. In map editor mode a click cycles the slot through the three
 * statuses. In play, a click applies the current rule (add/delete or move) against the counters in
 * GM_Main's m_actionInfo, and each accepted change asks GM_Main to check the result. A move picks
 * a stick up by cloning this slot as a floating pickup object, and that clone is destroyed when
 * the stick is dropped into an empty slot. statusToStr and changeStatusByStr store a status as
 * "0", "1" or "2".
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class StickSlot : MonoBehaviour
{
    public enum SS_Status
    {
        ISNULL,
        Empty,
        Filled,
    }
    public SS_Status m_status;
    /// <summary>
    /// This flag is true while the slot differs from its loaded state because of the player. It
    /// flips on each accepted change, chooses the "by user" sprites, and decides whether a change
    /// uses up a counter or gives one back.
    /// </summary>
    public bool m_bChangedByUser;
    /// <summary>
    /// The flag is set only on the floating pickup clone, which ignores clicks in play.
    /// </summary>
    public bool m_bPickUped;
    public bool m_canChange = true;
    // Start is called before the first frame update
    void Start()
    {
        // Start always resets the slot to Empty. A status loaded from a layout must therefore be
        // applied after the first frame, or this reset replaces it.
        initByStatus(SS_Status.Empty);
    }
    
    // Update is called once per frame
    void Update()
    {
        
    }
    /// <summary>
    /// Only the play flags are reset here. The status and sprite stay as they are.
    /// </summary>
    public void init(bool bCanChange = true)
    {
        m_canChange = bCanChange;
        m_bChangedByUser = false;
        m_bPickUped = false;
    }
    private void updateStatus(bool bAnimation = false)
    {
        // The code expects the MapHandler two levels up the hierarchy, and every sprite comes from
        // it.
        MapHandler mapHandler = this.gameObject.transform.parent.parent.gameObject.GetComponent<MapHandler>();
        if (m_status == SS_Status.Empty)
        {
            if (m_bChangedByUser)
            {
                this.gameObject.GetComponent<Image>().sprite = mapHandler.m_emptyByUserSprite;
            }
            else
            {
                this.gameObject.GetComponent<Image>().sprite = mapHandler.m_emptySprite;
            }
        }else if (m_status == SS_Status.Filled)
        {
            if (m_bChangedByUser)
            {
                this.gameObject.GetComponent<Image>().sprite = mapHandler.m_fillByUserSprite;
            }
            else
            {
                this.gameObject.GetComponent<Image>().sprite = mapHandler.m_filledSprite;
                
            }
            if (bAnimation)
            {
                // Completing any running tween first keeps shakes from stacking and keeps the
                // scale from being left mid-animation.
                this.gameObject.transform.DOKill(true);
                this.gameObject.transform.DOShakeScale(0.5f, 0.7f, 10, 10.0f); 
            }
        }
        else if(m_status == SS_Status.ISNULL)
        {
            // Null slots get a visible sprite in editor mode so they can be clicked and changed.
            if (Global.g_bMapEditorMode)
            {
                this.gameObject.GetComponent<Image>().sprite = mapHandler.m_nullEditorSprite;
            }
            else{
                this.gameObject.GetComponent<Image>().sprite = mapHandler.m_nullSprite;
            }
        }
    }

    /// <summary>
    /// This marks the clone at once, then swaps in the pickup sprite after a 0.05 s wait. The clone
    /// stops catching raycasts so clicks reach the slots under it, and it is moved last in its
    /// parent so it draws on top.
    /// </summary>
    public IEnumerator initByPickUped()
    {
        this.m_bPickUped = true;
        
        yield return new WaitForSeconds(0.05f);
        
        MapHandler mapHandler = this.gameObject.transform.parent.parent.gameObject.GetComponent<MapHandler>();
        
        this.gameObject.GetComponent<Image>().sprite = mapHandler.m_pickupSprite;
        this.gameObject.GetComponent<Image>().raycastTarget = false;
        
        this.gameObject.transform.SetAsLastSibling();
    }
    public void initByStatus(SS_Status status)
    {
        // Inactive slots ignore status changes, and their m_status stays as it was.
        if (!this.gameObject.activeSelf) return;
        this.m_status = status;
        updateStatus(false);
    }

    public void changeStatus(SS_Status status)
    {
        if (!this.gameObject.activeSelf) return;
        this.m_status = status;
        updateStatus();
    }

    public void onClick()
    {
        if (Global.g_bMapEditorMode)
        {
          // The editor cycle is Empty, then Filled, then ISNULL, then back to Empty.
          if (m_status == SS_Status.Empty)
          {
              m_status = SS_Status.Filled;
              
          }else if (m_status == SS_Status.Filled)
          {
              m_status = SS_Status.ISNULL;
          }
          else if (m_status == SS_Status.ISNULL)
          {
              m_status = SS_Status.Empty;
          }
          
          updateStatus();
        }else{
            if (!Global.g_enableInput || this.m_bPickUped || !this.m_canChange) return;
            
            GM_Main.ActionInfo info = GameObject.Find("Canvas").GetComponent<GM_Main>().m_actionInfo;
            
            if( info.ruleType == GM_Main.RULE_TYPE.RULE_ADD || info.ruleType == GM_Main.RULE_TYPE.RULE_DEL)
            {
                // addOrDelete
                if (m_status == SS_Status.Empty)
                {
                    // Filling a slot that the player has not touched counts as an add, limited by
                    // canAddStickNum. For example, with canAddStickNum = 2 and currAddStickNum = 2
                    // the click is rejected with a sound. Refilling a slot the player emptied
                    // undoes that delete instead.
                    if (!m_bChangedByUser)
                    {
                        if (info.currAddStickNum >= info.canAddStickNum)
                        {
                            Global.g_playSound("falseAct");
                            return;
                        }
                        info.currAddStickNum++;
                    }else{
                        info.currDelStickNum--;
                    }
                    m_status = SS_Status.Filled;
                }
                else if (m_status == SS_Status.Filled)
                {
                    // This mirrors the Empty case: emptying an untouched slot counts as a delete,
                    // while emptying a slot the player filled undoes that add.
                    if (!m_bChangedByUser)
                    {
                        if (info.currDelStickNum >= info.canDelStickNum)
                        {
                            Global.g_playSound("falseAct");
                            return;
                        }
                        info.currDelStickNum++;
                    }else{
                        info.currAddStickNum--;
                    }
                    m_status = SS_Status.Empty;
                }
                m_bChangedByUser = !m_bChangedByUser;
            }else if ( info.ruleType == GM_Main.RULE_TYPE.RULE_MOVE)
            {
                if (m_status == SS_Status.Filled)
                {
                    // A stick can be picked up only if none is already held and moves remain. With
                    // canMoveStickNum = 1 and currMoveStickNum = 1, the pickup is refused.
                    if(info.m_currMoveStick == null && info.currMoveStickNum < info.canMoveStickNum)
                    {
                        info.m_currMoveStick = this.gameObject;
                        m_status = SS_Status.Empty;
                        m_bChangedByUser = !m_bChangedByUser;
                        
                        //pickup
                        float stickOffsetScale = this.gameObject.transform.localScale.x;
                        this.gameObject.transform.DOKill(true);
                        // The clone is parented beside the original, so its own MapHandler lookup
                        // still works. It is offset 30 units left and up, scaled by the slot's x
                        // scale.
                        info.m_currPickupObj = Instantiate(this.gameObject, this.gameObject.transform.parent);
                        info.m_currPickupObj.transform.localPosition = new Vector3(
                            this.gameObject.transform.localPosition.x - 30 * stickOffsetScale,
                            this.gameObject.transform.localPosition.y + 30 * stickOffsetScale,
                            this.gameObject.transform.localPosition.z
                            );
                        
                        StartCoroutine(info.m_currPickupObj.GetComponent<StickSlot>().initByPickUped());
                    }
                    else
                    {
                        Global.g_playSound("falseAct");
                        return;
                    }
                }else if (m_status == SS_Status.Empty)
                {
                    if (info.m_currMoveStick != null)
                    {
                        // Dropping the stick back into the slot it came from does not count as a
                        // move. For example, picking up and putting back leaves currMoveStickNum
                        // unchanged.
                        if (info.m_currMoveStick != this.gameObject)
                        {
                            info.currMoveStickNum++;
                        }
                        info.m_currMoveStick = null;
                        this.m_status = SS_Status.Filled;
                        m_bChangedByUser = !m_bChangedByUser;

                        if (info.m_currPickupObj != null)
                        {
                            GameObject.Destroy(info.m_currPickupObj);
                            info.m_currPickupObj = null;
                        }
                    }else{
                        Global.g_playSound("falseAct");
                        return;
                    }
                }
            }
            
            // Only accepted changes reach this point. Every rejected branch above has already
            // returned.
            Global.g_playSound("pick");
            bool bAnimation = false;
            if (this.m_status == SS_Status.Filled)
            {
                bAnimation = true;
            }
            updateStatus(bAnimation);

            // The result is checked after every accepted change, including a pickup that leaves
            // the stick still in the air.
            GameObject.Find("Canvas").GetComponent<GM_Main>().checkResult();
        }
    }

    public string statusToStr()
    {
        string str = "";
        if (m_status == SS_Status.ISNULL)
        {
            str = "0";
        }else if (m_status == SS_Status.Empty)
        {
            str = "1";
        }
        else if (m_status == SS_Status.Filled)
        {
            str = "2";
        }

        return str;
    }

    public void changeStatusByStr(string statusStr)
    {
        // A string other than "0", "1" or "2" falls back to ISNULL.
        SS_Status s = SS_Status.ISNULL;
        if (statusStr == "0")
        {
            s = SS_Status.ISNULL;
        }else if (statusStr == "1")
        {
            s = SS_Status.Empty;
        }
        else if (statusStr == "2")
        {
            s = SS_Status.Filled;
        }
        
        changeStatus(s);
    }
}
