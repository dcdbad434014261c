/*
 * One cell of a Schulte grid. The cell holds its grid position and number, sizes itself and its
 * label for the grid kind, and shows its number or a letter. Clicks go to the classic controller
 * shuerte_gm or to the duel controller shuerte_gm_dz, depending on the mode set by init. onOk,
 * onFalse and waring give feedback for correct and wrong picks, and UserData.g_settingInfo picks
 * colours, sprites and the letter display.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class shuerte_Block : MonoBehaviour
{
    public Vector2Int m_posIndex;

    public int m_number;

    public bool m_bfound;

    /// <summary>
    /// This is set only when init receives kind -1, and it chooses which Canvas controller receives
    /// clicks.
    /// </summary>
    private bool m_dzmode;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// kind -1 selects duel mode with font size 60. Other kinds pick a size against the MySizeKind
    /// thresholds, and kinds above SIZE_FIVE use integer math (80 / kind) * 5. For example, kind 7
    /// gives 11 * 5 = 55 and kind 9 gives 8 * 5 = 40.
    /// </summary>
    public void init(int kind,int stepLength)
    {
       
        this.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(stepLength,stepLength);
        
        //初始化设置字体大小
        int fontSz = 80;
        if (kind == -1)
        {
            fontSz = 60;
            m_dzmode = true;
        }else if (kind <= MySizeKind.SIZE_FOUR)
        {
            fontSz = 80;
        }else if (kind <=MySizeKind.SIZE_FIVE)
        {
            fontSz = 70;
        }
        else {
            fontSz = (fontSz / kind) * 5;
        }
        
        this.gameObject.GetComponentInChildren<Text>().fontSize = fontSz;
        // The label is shifted down by 14 * fontSz / 80, for example 14 units at size 80 or 10.5
        // at size 60. The shift is added to the current position, so calling init again moves the
        // label further.
        this.gameObject.GetComponentInChildren<Text>().gameObject.transform.localPosition+=new Vector3(0, (0 - 14 * fontSz / 80f), 0);
        this.gameObject.GetComponentInChildren<Text>().gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(stepLength,stepLength);
    }

    public void setNumber(int num, bool bdisplay = false)
    {
        this.m_number = num;
        this.displayNumber(bdisplay);
    }
    public void displayNumber(bool bDisplay)
    {
        if (bDisplay)
        {
            this.gameObject.GetComponentInChildren<Text>().text = getBlockDisplayText();

            // Light text is used only in classic mode with m_colorFlag 1. Every other case uses
            // black.
            if (Global.g_schulteGameMode == Schulte_GameMode.SCHULTE_GAME_CLASS && UserData.g_settingInfo.m_colorFlag == 1)
            {
                //黑夜模式
                this.gameObject.GetComponentInChildren<Text>().color = new Color(254f/255,246f/255,254f/255);
            }else {
                this.gameObject.GetComponentInChildren<Text>().color = Color.black;
            }
        }
        else {
            this.gameObject.GetComponentInChildren<Text>().text = "";
        }
    }

    public string getBlockDisplayText()
    {
        string zimu = "ABCDEFGHIJKLMNOPQRSTUVWXYZ"; 
        
        string txt = "";
        // Letters replace numbers only in classic mode, at SIZE_FIVE or smaller, with blockKind 1.
        // Number 1 maps to "A", so m_number must be between 1 and 26 here.
        if (Global.g_schulteGameMode == Schulte_GameMode.SCHULTE_GAME_CLASS && UserData.g_settingInfo.m_sizeKind <= MySizeKind.SIZE_FIVE && UserData.g_settingInfo.m_blockKind == 1)
        {
            txt = string.Format("{0}",zimu[this.m_number-1].ToString());
        }
        else
        {
            txt =  string.Format("{0}",this.m_number);
        }

        return txt;
    }
    
    
    
    public void onMouseDown()
    {
        if (Global.g_enableInput)
        {
            if (!this.m_dzmode)
            {
                GameObject.Find("Canvas").GetComponent<shuerte_gm>().blockClickHandle(this.gameObject);
            }
            else {
                GameObject.Find("Canvas").GetComponent<shuerte_gm_dz>().blockClickHandle(this.gameObject);
                
            }
        }
    }

    public void drawBlock(bool bBegin = false)
    {
        if (bBegin)
        {
            // The begin state hides the block and loads the plain sprite before it is shown.
            this.gameObject.SetActive(false);
            
            this.gameObject.GetComponent<Image>().sprite = Resources.Load<Sprite>(string.Format("pic/gm_shuerte/block"));
            
        }else{
            
            
            this.gameObject.SetActive(true);

            //随机选择block样式
            if (Global.g_schulteGameMode == Schulte_GameMode.SCHULTE_GAME_CLASS && UserData.g_settingInfo.m_colorFlag == 1)
            {
                // Random.Range with int arguments excludes the upper bound, so the sprite is one
                // of block1 to block11.
                int k = UnityEngine.Random.Range(1, 12);
              
                 this.gameObject.GetComponent<Image>().sprite = Resources.Load<Sprite>(string.Format("pic/gm_shuerte/block{0}",k));   
                 
                 
                 
            }
            else {
                 this.gameObject.GetComponent<Image>().sprite = Resources.Load<Sprite>(string.Format("pic/gm_shuerte/block"));
            }
        }
        
        // The tint is reset to white, which clears any red left from waring.
        this.gameObject.GetComponent<Image>().color = Color.white;
        
    }

    public void onOk(Schulte_GameMode mode)
    {
        Global.g_playSound("pick");
        m_bfound = true;

        // Every correct pick sets m_bfound. The sprite changes only in classic mode with
        // boxClickAction 1, or in duel mode, and m_colorFlag 0 keeps the text colour.
        if (mode == Schulte_GameMode.SCHULTE_GAME_CLASS && UserData.g_settingInfo.m_boxClickAction == 1) 
        {
            if (UserData.g_settingInfo.m_colorFlag == 1)
            {
                this.gameObject.GetComponent<Image>().sprite = Resources.Load<Sprite>(string.Format("pic/gm_shuerte/block_f2"));
                this.gameObject.GetComponentInChildren<Text>().color = Color.gray;
            }
            else if (UserData.g_settingInfo.m_colorFlag == 0)
            {
                this.gameObject.GetComponent<Image>().sprite = Resources.Load<Sprite>(string.Format("pic/gm_shuerte/block_f"));
            }
        }else if (mode == Schulte_GameMode.SCHULTE_GAME_DUIZHAN)
        {
            this.gameObject.GetComponent<Image>().sprite = Resources.Load<Sprite>(string.Format("pic/gm_shuerte/block_f"));
            this.gameObject.GetComponentInChildren<Text>().color = Color.gray;
        }
    }

    public void onFalse()
    {
        Global.g_playSound("blockClick");

        // In duel mode a wrong pick only plays the sound. Otherwise the classic controller shows
        // its warning and counts the miss.
        if (Global.g_schulteGameMode != Schulte_GameMode.SCHULTE_GAME_DUIZHAN)
        {
            GameObject.Find("Canvas").GetComponent<shuerte_gm>().warning();
            
            GameObject.Find("Canvas").GetComponent<shuerte_gm>().m_falseNumber ++;
        }
    }

    public void waring()
    {
        Color color = Color.white;
        this.gameObject.GetComponent<Image>().color = Color.red;
        // Existing tweens on the image are rewound, so repeated wrong clicks restart the fade from
        // red to white over 0.5 s.
        this.gameObject.GetComponent<Image>().DORewind(true);
        this.gameObject.GetComponent<Image>().DOColor(color, 0.5f);
    }

    public void setPosIndex(Vector2Int pos)
    {
        this.m_posIndex = pos;
    }
}
