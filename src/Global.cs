/*
 * Static helpers and shared state for a Unity game. Audio calls are passed to an AudioManager on a
 * shared GameObject, and Android calls go through the JNI bridge. Other helpers compute a
 * screen-ratio layout offset, format currency and rank text, create windows and toasts under
 * "Canvas", load question lists from JSON resources, and cycle a store-rating prompt and an
 * interstitial ad. Many methods find objects by hierarchy path with GameObject.Find, so those
 * paths must exist in the loaded scene. Public static fields hold the state, which persists across
 * scene loads for the life of the process.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System;				//FOR TextRtra
using System.Security.Cryptography;

using Newtonsoft.Json.Linq;

//////
public class Global : MonoBehaviour
{
    /// <summary>
    /// Holds the same eight color names that g_colorTextToColor recognises, in the same order.
    /// </summary>
    public static string[] g_colorChi = { "红色", "绿色", "蓝色", "黄色", "白色", "黑色", "紫色", "灰色" };
    public static bool	   g_bMapEditorMode = false;
    public static bool     g_bEncrypte=false;

    public static string   g_confuseStr;

    public static Vector3 FAR_AWAY = new Vector3(10000, 10000, 0);
    public static bool g_bRunning = false;

    public static bool g_enableInput = true;

    ////广告次数
    public static int g_adShowCounter = 0;
    ////几个全局的音频播放器。不是游戏音频播放器
    public static GameObject g_audioManager;
    
    public static void g_initAdmobAD()
    {
  
    }


    ///////广告
    public static void g_showAdmobBanner()
    {


    }

    /////DIY的广告
    public static void g_requestAdmobPopAD()
    {
  
    }
    public static void g_showAdmobPopAD()
    {

    }



    ///////////////打乱数组func
    private static int GetRandomSeed()
    {
        // Fills four bytes from the cryptographic generator and reinterprets them as an int, so
        // the seed can be any Int32 value, negative included.
        byte[] bytes = new byte[4];
        System.Security.Cryptography.RNGCryptoServiceProvider rng = new System.Security.Cryptography.RNGCryptoServiceProvider();
        rng.GetBytes(bytes);
        int seed = BitConverter.ToInt32(bytes, 0);
        return seed;
    }

    /// <summary>
    /// Shuffles the first num elements of arr in place. For each index, it swaps in an element
    /// picked from positions index..num-1. num must not exceed arr.Length, and elements past num
    /// are left untouched.
    /// </summary>
    public static void g_randomArr(ref int[] arr,int num)
    {
        System.Random ran = new System.Random(GetRandomSeed());
        int index, n;
        int tmp;
        for (index = 0; index < num; index++)
        {
            // ran.Next() is non-negative, so n falls in [index, num-1]. For example, with num 5
            // and index 2, the remainder is 0..2 and n is 2..4.
            n = (ran.Next() % (num - index)) + index;
            tmp = arr[index];
            arr[index] = arr[n];
            arr[n] = tmp;
        }
    }



    public static void g_feedback()
    {
        // Android only: this invokes a Java method named "feedback" on the current Unity activity,
        // which must define it.
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = jc.GetStatic<AndroidJavaObject>("currentActivity");
        currentActivity.Call("feedback");
    }


    public static void g_marketClick()
    {

        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaClass jc1 = new AndroidJavaClass("android.content.Intent");
        AndroidJavaClass jc2 = new AndroidJavaClass("android.net.Uri");
        AndroidJavaObject up = jc.GetStatic<AndroidJavaObject>("currentActivity");
        // Wraps the store URI in a Java String, which is passed to Uri.parse, and the result is
        // placed in an ACTION_VIEW Intent that the current activity starts.
        AndroidJavaObject gp = new AndroidJavaObject("java.lang.String", "market://details?id=com.example.shuerte");

        AndroidJavaObject jo = new AndroidJavaObject("android.content.Intent", new object[2] { jc1.GetStatic<AndroidJavaObject>("ACTION_VIEW"), jc2.CallStatic<AndroidJavaObject>("parse", new object[1] { gp }) });
        up.Call("startActivity", jo);
    }
    public static void g_shareClick()
    {


    }


    ////////////game language type
    public static MyLanguageType g_getCurrLanguageType()
    {
        MyLanguageType retValue = MyLanguageType.LAN_TYPE_CH;
        // Simplified or generic Chinese maps to LAN_TYPE_CH. Every other system language, English
        // included, maps to LAN_TYPE_CH_TR.
        if (Application.systemLanguage == SystemLanguage.ChineseSimplified || Application.systemLanguage == SystemLanguage.Chinese)		//网易这种游戏的就是目标受众
        {
            retValue = MyLanguageType.LAN_TYPE_CH;
        }
        else
        {
            retValue = MyLanguageType.LAN_TYPE_CH_TR;
        }
        return retValue;
    }

    public static void g_playSound(string name)
    {
        // Does nothing unless g_audioManager has been assigned and sound is enabled in UserData,
        // so callers need no null check.
        if (g_audioManager && UserData.g_sound)
        {
            AudioManager play = g_audioManager.GetComponent<AudioManager>();
            play.PlayAudioEffect(name);
        }
    }

    public static void g_playSound2(string name)
    {
        if (g_audioManager && UserData.g_sound)
        {
            AudioManager play = g_audioManager.GetComponent<AudioManager>();
            play.PlayAudioEffect2(name);
        }
    }

    public static void g_playBGMusic(string name, float volume = 1.0f)
    {
        // The volume argument is never passed on; only the clip name reaches PlayBGaudio.
        if (UserData.g_sound && g_audioManager)
        {
            AudioManager play = g_audioManager.GetComponent<AudioManager>();
            play.PlayBGaudio(name);
        }
    }

    public static void g_stopBGMusic()
    {
        // Unlike the play and resume helpers, this ignores UserData.g_sound, so music can still be
        // stopped after sound is turned off.
        if (g_audioManager)
        {
            AudioManager play = g_audioManager.GetComponent<AudioManager>();
            play.StopBGAudio();
        }
    }

    public static void g_resumeBGMusic()
    {
        if (UserData.g_sound && g_audioManager)
        {
            AudioManager play = g_audioManager.GetComponent<AudioManager>();
            play.ResumeBGAudio();
        }
    }

    /// <summary>
    /// Returns true on the first call of each local calendar day and records that day under the
    /// "DATE" key. On a first run the stored value is empty, so it returns true.
    /// </summary>
    public static bool g_dailyAddCoin()
    {
        string nowTime = System.DateTime.Now.ToString("yyyy-MM-dd");
        string lastTime = PlayerPrefs.GetString("DATE", "");

        if (nowTime != lastTime)
        {
            PlayerPrefs.SetString("DATE", nowTime);
            return true;
        }
        return false;
    }

    public static void g_adjustMenuByScreen(Transform obj)
    {
        float MIN = (16.0f / 9.0f);
        float MAX = (25.0f / 12.0f);
        // Maps the height/width ratio linearly: 16:9 gives 0 and 25:12 gives 100. For example,
        // 1080x2340 has a ratio of 2.1667, and (2.1667-1.7778)/0.3056*100 = 127.27, truncated to
        // 127. Only negative values are clamped, so taller screens exceed 100.
        int bottomH = (int)(((Screen.height * 1.0f / Screen.width) - MIN) / (MAX - MIN) * 100);
        if (bottomH < 0) bottomH = 0;
        obj.localPosition = obj.localPosition + new Vector3(0, bottomH, 0);
    }

    public static int g_getAdjustMenuByScreen()
    {
        float MIN = (16.0f / 9.0f);
        float MAX = (25.0f / 12.0f);
        // Same offset as g_adjustMenuByScreen, returned instead of applied.
        int bottomH = (int)(((Screen.height * 1.0f / Screen.width) - MIN) / (MAX - MIN) * 100);
        if (bottomH < 0) bottomH = 0;

        return bottomH;
    }
    public static string g_coinChangeToDisplayTxt(int coinNum)
    {
        // Splits coins into units of 10000, 1000 and 1. For example, 12345 gives coinNum/1000 =
        // 12, so gold is 1, silver is 2 and copper is 345.
        int goldNum = (coinNum / 1000) / 10;
        int silverNum = (coinNum / 1000) % 10;
        int copperNum = (coinNum % 1000);
        List<string> list = new List<string>();
        string remainMoney = "";
        if (goldNum != 0)
        {
            list.Add(String.Format("{0}两黄金", goldNum));
        }

        if (silverNum != 0)
        {
            list.Add(String.Format("{0}两白银", silverNum));
        }

        if (copperNum != 0)
        {
            list.Add(String.Format("{0}文铜钱", copperNum));
        }

        // Joins only the nonzero parts, with ", " between them and none after the last.
        for (int i = 0; i < list.Count; i++)
        {
            remainMoney += list[i];
            if (i != list.Count - 1)
            {
                remainMoney += ", ";
            }
        }

        // A zero total produces an empty list, so it falls back to a fixed zero-money message.
        if (list.Count == 0)
        {
            remainMoney = "0文铜钱，没钱啦~~";
        }
        return remainMoney;
    }

    public static string g_knumChangeToDisplayTxt(int knum)
    {
        string[] knumTitleArr = {
            "初学乍练",
            "略知一二",
            "粗通皮毛",
            "半生不熟",
            "马马虎虎",
            "略有小成",
            "驾轻就熟",
            "豁然贯通",
            "出类拔萃",
            "登峰造极",
            "举世无双",
            "一代天骄",
            "震古铄今",
            "深不可测",
            "返璞归真"
        };

        int[] knumArr = {
            0,
            20,
            40,
            80,
            160,
            320,
            640,
            1280,
            2560,
            5120,
            10240,
            20480,
            40960,
            81920,
            163940
        };

        // Picks the first threshold that is at least knum. For example, knum 100 skips 0, 20, 40
        // and 80 and stops at 160, giving index 4. Values of 0 or less give index 0.
        int titleIndex = 0;
        for (int i = 0;i < 15;i++)
        {
            if (knum <= knumArr[titleIndex])
            {
                break;
            }
            else
            {
                titleIndex++;
            }
        }
        // Values above the last threshold leave titleIndex at 15 after the loop, so it is clamped
        // to the last title.
        if (titleIndex >= knumTitleArr.Length)
        {
            titleIndex = knumTitleArr.Length - 1;
        }
        return knumTitleArr[titleIndex];
    }


    public static string g_coinChangeToDisplayTxt2(int coinNum)
    {
        int goldNum = (coinNum / 1000) / 10;
        int silverNum = (coinNum / 1000) % 10;
        int copperNum = (coinNum % 1000);
        List<string> list = new List<string>();
        string remainMoney = "";
        if (goldNum != 0)
        {
            list.Add(String.Format("{0}两黄金", goldNum));
        }

        if (silverNum != 0)
        {
            list.Add(String.Format("{0}两白银", silverNum));
        }

        if (copperNum != 0)
        {
            list.Add(String.Format("{0}文铜钱", copperNum));
        }

        // Shows only the largest nonzero unit followed by "...". For example, 12345 shows only its
        // gold part, and "..." is appended even when that unit is the only one.
        if (list.Count > 0)
        {
            remainMoney = list[0] + "...";
        }

        if (list.Count == 0)
        {
            remainMoney = "0文铜钱，没钱啦~~";
        }
        return remainMoney;
    }




    public static void DestroyChildren(Transform tar)
    {
        // Destroy is deferred until later in the frame, so the children stay attached and
        // childCount reads the same on each pass.
        for (int i = tar.childCount - 1; i >= 0; --i)
        {
            GameObject.Destroy(tar.GetChild(i).gameObject);
        }
    }

    public static string g_replaceBreakingSpace(string text)
    {
        string str = text;
        if (text.Contains(" "))
        {
            // Replaces each ordinary space with U+00A0, the no-break space. The Contains check
            // skips the Replace call when there is no space.
            str = text.Replace(" ", "\u00a0");
        }
        return str;
    }

    public static void g_showToast(string str)
    {
        // Moves the toast panel to the last sibling so that it draws above the other Canvas
        // children.
        GameObject.Find("Canvas/toastPanel").transform.SetAsLastSibling();
        Vector3 pos = new Vector3(0, 2.4f, 0);
        // With a parent given, Instantiate treats pos as a world position, here (0, 2.4, 0).
        GameObject toast = GameObject.Instantiate(Resources.Load("prefabs/toast") as GameObject, pos, Quaternion.Euler(0, 0, 0), GameObject.Find("Canvas/toastPanel").transform);
        ToastHandler toastHandler = toast.GetComponent<ToastHandler>();
        toastHandler.m_str = str;
        // Floats the toast 150 local units upward over 3 seconds.
        toast.transform.DOLocalMoveY(toast.transform.localPosition.y + 150f, 3);
    }

    public static void g_showToast(string str, Vector3 pos)
    {
        GameObject.Find("Canvas/toastPanel").transform.SetAsLastSibling();
        GameObject toast = GameObject.Instantiate(Resources.Load("prefabs/toast") as GameObject, pos, Quaternion.Euler(0, 0, 0), GameObject.Find("Canvas/toastPanel").transform);
        ToastHandler toastHandler = toast.GetComponent<ToastHandler>();
        toastHandler.m_str = str;
        toast.transform.DOLocalMoveY(toast.transform.localPosition.y + 150f, 3);
    }

    //游戏模式
    public static Schulte_GameMode g_schulteGameMode = Schulte_GameMode.SCHULTE_GAME_XUNLIAN;
    public static HRD_GameMode g_hrdGameMode = HRD_GameMode.HRD_GAME_PASSMODE;
    ///////////////////////////////
    public static List<TIMU_ITEM> g_timuList = new List<TIMU_ITEM>();
    public static TIMU_INFO_QUICKMODE g_timuInfo_quickMode = new TIMU_INFO_QUICKMODE();
    /// <summary>
    /// Reloads g_timuList from the TextAsset at Resources path mapData/hrd_gm/&lt;sizeName&gt;, and
    /// clears the list first so earlier entries are discarded.
    /// </summary>
    public static void readTimuFile(string sizeName)
    {
        g_timuList.Clear();
        string jsonMapStr = ((TextAsset)Resources.Load(string.Format("mapData/hrd_gm/" + sizeName))).text;

        // Drops the first four characters and parses the rest as the level kind. For example, a
        // name like "abcd5" yields 5, and a non-numeric remainder throws.
        int levelKind = int.Parse(sizeName.Remove(0, 4));

        JObject jsonMap = JObject.Parse(jsonMapStr);

        int timuNum = jsonMap["timuNum"].ToObject<int>();
        // Reads the keys questionStr1/answerStr1 through questionStr<timuNum>/answerStr<timuNum>.
        // A missing key throws when ToString is called on the null result.
        for (int index = 1; index <= timuNum; index++)
        {
            TIMU_ITEM timuItem = new TIMU_ITEM();
            string questionStrName = string.Format("questionStr{0}", index);
            string answerStrName = string.Format("answerStr{0}", index);
            timuItem.kind = levelKind;
            timuItem.questionStr = jsonMap[questionStrName].ToString();
            timuItem.answerStr = jsonMap[answerStrName].ToString();

            g_timuList.Add(timuItem);
        }
    }



    ///////展示服务器的系统参数
    public static ServerParaStruct g_serverPara = new ServerParaStruct();


    ////////////////时间格式化, 按00:00:00
    public static string secondToTimeFormat(int allsecond)
    {
        int hour;
        int minute;
        int second;
        // Splits the total into hours, minutes and seconds. For example, 3725 gives 1, 2 and 5,
        // printed as "01:02:05". Hours above 99 print with more digits.
        hour = allsecond / 3600;
        minute = (allsecond - hour * 3600) / 60;
        second = (allsecond - hour * 3600 - minute * 60);

        return string.Format("{0:D2}:{1:D2}:{2:D2}", hour, minute, second);
    }




    ////留评log

    private static int s_queryMarketNumber = 0;

    static void cancelHandler()
    {

    }

    /// <summary>
    /// Opens the store page and persists the flag, so checkMarketComment will not show the rating
    /// box again.
    /// </summary>
    static void doMarketComment()
    {
        g_marketClick();
        UserData.g_bMarket = 1;
        PlayerPrefs.SetInt("bool_market", UserData.g_bMarket);
    }

    public static void checkMarketComment()
    {
        // The counter starts at 0 each launch and is incremented after the check. The 6th, 12th
        // and later calls show the rating box if the user has not rated yet. The 4th, 10th and
        // later calls show an interstitial ad.
        if (s_queryMarketNumber % 6 == 5)
        {
            if (UserData.g_bMarket == 0)
            {
                CommonUI.showMarketMessageBox(doMarketComment, cancelHandler);
            }
        }
        else if (s_queryMarketNumber % 6 == 3)
        {
            // Requires a "Canvas/MyADObj" object with a MyAD component in the current scene.
            GameObject.Find("Canvas/MyADObj").GetComponent<MyAD>().showIntersitiAD();
        }
        s_queryMarketNumber++;
    }

    public static JIYI_GM_TYPE g_jiyi_type = JIYI_GM_TYPE.JIYI_GM_TYPE_SZKJ;

    
    public static GameObject g_createPrefabWnd(string wndName)
    {
        GameObject obj;
        // Reuses an existing direct child of Canvas with this name before loading the prefab from
        // Resources/prefabs.
        obj = GameObject.Find("Canvas/" + wndName);
        if (obj == null)
        {
            obj = GameObject.Instantiate(Resources.Load("prefabs/" + wndName) as GameObject);
            obj.transform.parent = GameObject.Find("Canvas").transform;
            obj.transform.localScale = Vector3.one;
            // Renaming removes the "(Clone)" suffix so that the Find above matches this window on
            // later calls.
            obj.name = wndName;
        }
        // Setting transform.parent keeps the world position, so scale and local position are reset
        // afterwards to center the window in Canvas.
        obj.transform.localPosition = Vector3.zero;
        obj.transform.SetAsLastSibling();
        obj.transform.DOLocalMove(Vector3.zero, 0.5f);

        return obj;
    }

    public static IEnumerator g_requestPermission()
    {

        // This coroutine only waits 0.1 seconds and then ends.
        yield return new WaitForSeconds(0.1f);

    }

    public static void noHandle()
    {

    }
    /// <summary>
    /// Same as the other overload, except the prefab is loaded from an explicit Resources path
    /// while the window is still looked up and named by wndName.
    /// </summary>
    public static GameObject g_createPrefabWnd(string prefPath, string wndName)
    {
        GameObject obj;
        obj = GameObject.Find("Canvas/" + wndName);
        if (obj == null)
        {
            obj = GameObject.Instantiate(Resources.Load(prefPath) as GameObject);
            obj.transform.parent = GameObject.Find("Canvas").transform;
            obj.transform.localScale = Vector3.one;
            obj.name = wndName;
        }
        obj.transform.localPosition = Vector3.zero;
        obj.transform.SetAsLastSibling();
        obj.transform.DOLocalMove(Vector3.zero, 0.5f);

        return obj;
    }

    //通用看视频结束回调
    public static void g_CSJ_RewardADOverToInvoke(string rewardName)
    {
        // Dispatches on the reward key. Each branch finds its target by a fixed hierarchy path, so
        // that window must be open. Unrecognised keys do nothing.
        if (rewardName == "paihang_tip")
        {
            GameObject paihangBtn = GameObject.Find("Canvas/FINISH_DLG_TESTMODE/btnPaihang");
            paihangBtn.GetComponent<shuerte_handlePaiHang>().OnPaiHang();
        }
        else if (rewardName == "paihang_tip_mineWnd")
        {
            GameObject paihangBtn = GameObject.Find("Canvas/mineWindow/rect/bottom_Panel/paiHangBtn");
            paihangBtn.GetComponent<shuerte_handlePaiHang>().OnPaiHang();
        }
        else if (rewardName == "match_tip")
        {
            GameObject.Find("Canvas").GetComponent<GM_Main>().onlyShowTipDlg();
        }else if (rewardName == "hrd_tip")
        {
            GameObject.Find("Canvas").GetComponent<hrd_gm>().onlyShowTipDlg();
        }
    }

    public static Color g_colorTextToColor(string colorTxt)
    {
        Color colorValue;
        // An unrecognised name returns the default Color, with all four components 0, which is
        // transparent black.
        colorValue = new Color();
        if (colorTxt == "红色")
        {
            colorValue = Color.red;
        }
        else if (colorTxt == "绿色")
        {
            colorValue = Color.green;
        }
        else if (colorTxt == "蓝色")
        {
            colorValue = Color.blue;
        }
        else if (colorTxt == "黄色")
        {
            colorValue = Color.yellow;
        }
        else if (colorTxt == "白色")
        {
            colorValue = Color.white;
        }
        else if (colorTxt == "黑色")
        {
            colorValue = Color.black;
        }
        else if (colorTxt == "紫色")
        {
            colorValue = Color.magenta;
        }
        else if (colorTxt == "灰色")
        {
            colorValue = Color.gray;
        }
        return colorValue;
    }


}
