/*
 * Keeps the player's settings, unlock progress and records in static fields, and mirrors them to
 * Unity PlayerPrefs under fixed string keys. readData loads the fields from PlayerPrefs, falling
 * back to a default for each key when it is missing. It must run before anything that indexes
 * g_historyScoreList. writeData pushes most of the fields back in one pass. In between, narrow
 * savers such as checkWriteBestTime, saveHistoryScore and the memory and focus record methods
 * update one field and its key together, while checkEnableNewPass changes the unlock counters only
 * in memory; the active exec mode and grid size held in g_settingInfo decide which best-time field
 * the time methods read or write.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class UserData
{
    public static string g_userName = "";

    /// <summary>
    /// In-memory switches stored as 1 or 0 under the music and sound keys; readData treats only a
    /// stored 1 as on, and treats an absent key as on.
    /// </summary>
    public static bool g_music;
    public static bool g_sound;
    /// <summary>
    /// Current game options; readData and writeData copy its m_ fields one by one to the setting_
    /// keys, and m_execMode together with m_sizeKind selects the best-time field used by
    /// checkWriteBestTime and getCurrSizeBestTime.
    /// </summary>
    public static SettingInfo g_settingInfo;
    /// <summary>
    /// Only m_ageIndex is persisted here, under setting_ageIndexForCeyanMode; both writeData and
    /// saveShuerteSetting write it alongside g_settingInfo.
    /// </summary>
    public static SettingInfo g_settingInfoCeyan;
    /// <summary>
    /// Set from the firstRun key, which reads as 1 until modifyFirstRunFlag stores 0; that method
    /// does not touch this field, so the loaded value stays for the rest of the session.
    /// </summary>
    public static bool g_bFirstRun = false;
    /// <summary>
    /// Resolved by readData from a stored code, with Global.g_getCurrLanguageType() used when no
    /// recognised code is stored.
    /// </summary>
    public static MyLanguageType g_languageType;

    /// <summary>
    /// Best times for SUANSHI_MODE, one per grid size from three to ten; a smaller value is the
    /// better result, so checkWriteBestTime only replaces one with a strictly lower time. readData
    /// overwrites these initial values with stored values or with its own defaults.
    /// </summary>
    public static float g_bestTime3 = 60f;
    public static float g_bestTime4 = 60f;
    public static float g_bestTime5 = 60f;
    public static float g_bestTime6 = 100f;
    public static float g_bestTime7 = 200f;
    public static float g_bestTime8 = 300f;
    public static float g_bestTime9 = 400f;
    public static float g_bestTime10 = 500f;

    /// <summary>
    /// Same per-size best times for DAOLIU_MODE, kept under keys prefixed dl_.
    /// </summary>
    public static float g_dl_bestTime3 = 60f;
    public static float g_dl_bestTime4 = 60f;
    public static float g_dl_bestTime5 = 60f;
    public static float g_dl_bestTime6 = 100f;
    public static float g_dl_bestTime7 = 200f;
    public static float g_dl_bestTime8 = 300f;
    public static float g_dl_bestTime9 = 400f;
    public static float g_dl_bestTime10 = 500f;

    /// <summary>
    /// Same per-size best times for MATCH_WORD_MODE, kept under keys prefixed mw_.
    /// </summary>
    public static float g_mw_bestTime3 = 60f;
    public static float g_mw_bestTime4 = 60f;
    public static float g_mw_bestTime5 = 60f;
    public static float g_mw_bestTime6 = 100f;
    public static float g_mw_bestTime7 = 200f;
    public static float g_mw_bestTime8 = 300f;
    public static float g_mw_bestTime9 = 400f;
    public static float g_mw_bestTime10 = 500f;

    public static int g_exerNum = 0;
    /// <summary>
    /// Single best time for the quiz mode, independent of grid size; writeData saves it, but
    /// checkWriteBestTime never updates it.
    /// </summary>
    public static float g_bestTimeCeyan = 60f;
    public static int g_bMarket = 0;
    public static int g_enablePassPoemShuerte = 1;
    public static int g_currPassPoemShuerte = 1;
    public static int g_cyFinishIndex = 0;
    public static int g_cySettingSize = 4;
    public static int g_jinbiNum = 10;
    public static int g_currEnablePassNum_match = 1;
    public static int g_currPassNum_match = 1;
    /// <summary>
    /// Kind and pass number of the pass just played; checkEnableNewPass reads both to decide
    /// whether finishing it unlocks more.
    /// </summary>
    public static PassInfo g_currPassInfo;
    /// <summary>
    /// Unlocked pass counts per grid size from three to eight, where 0 means the size is still
    /// locked. Only size three starts open, and checkEnableNewPass sets the next size to 1 when a
    /// pass numbered 20 or more is finished at the edge of the unlocked range.
    /// </summary>
    public static int g_enableSize3 = 1;
    public static int g_enableSize4 = 0;
    public static int g_enableSize5 = 0;
    public static int g_enableSize6 = 0;
    public static int g_enableSize7 = 0;
    public static int g_enableSize8 = 0;

    /// <summary>
    /// Holds one entry per grid size from SIZE_THREE to SIZE_EIGHT, in order, so entry i belongs to
    /// size SIZE_THREE + i and to the key historyScore{SIZE_THREE + i}. readData fills it, and
    /// saveHistoryScore and getHistoryScore index it by kind - SIZE_THREE.
    /// </summary>
    public static List<int> g_historyScoreList = new List<int>();

    /// <summary>
    /// Latest counts for the three memory games; each is overwritten without comparison by its own
    /// SaveRecord method.
    /// </summary>
    public static int g_jiyi_szcc_number = 1;
    public static int g_jiyi_wnew_number = 1;
    public static int g_jiyi_emem_number = 1;

    /// <summary>
    /// Rises by exactly one per zylDYWE_NextLevel call and is saved at once.
    /// </summary>
    public static int g_zyl_dywe_level = 1;

    /// <summary>
    /// Highest color score so far; checkAndWriteForZYL_COLOR only ever raises it.
    /// </summary>
    public static int g_zyl_color_score = 0;

    //读取用户数据
    public static void readData()
    {
        //用户名
        g_userName = PlayerPrefs.GetString("UserName");

        //声音
        int iSound = PlayerPrefs.GetInt("sound", 1);
        // Any stored value other than 1 turns sound off, and an absent key reads as 1, so a
        // profile with nothing stored starts with sound on.
        if (iSound == 1)
            g_sound = true;
        else
            g_sound = false;

        //背景音乐
        int iMusic = PlayerPrefs.GetInt("music", 1);
        if (iMusic == 1)
            g_music = true;
        else
            g_music = false;


        //第一次运行
        int firstRun = PlayerPrefs.GetInt("firstRun", 1);
        // firstRun reads as 1 until modifyFirstRunFlag stores 0, so g_bFirstRun is true on every
        // launch before that call.
        if (firstRun == 1)
            g_bFirstRun = true;
        else
            g_bFirstRun = false;


        //语言模式
        string languageState = PlayerPrefs.GetString("language");
        // Only the exact strings CH and CH_TR are recognised. An absent key or any other text
        // falls back to Global.g_getCurrLanguageType(), so a profile that has never been written
        // follows that call's result.
        if (languageState == "CH")
            g_languageType = MyLanguageType.LAN_TYPE_CH;
        else if (languageState == "CH_TR")
            g_languageType = MyLanguageType.LAN_TYPE_CH_TR;
        else
            g_languageType = Global.g_getCurrLanguageType();

        //正下诗歌选择关卡
        g_currPassPoemShuerte = PlayerPrefs.GetInt("currPass_PoemShuerte", 1);
        g_enablePassPoemShuerte = PlayerPrefs.GetInt("enablePass_PoemShuerte", 1);
        g_cyFinishIndex = PlayerPrefs.GetInt("cyFinishIndex_CYShuerte", 0);
        g_cySettingSize = PlayerPrefs.GetInt("cySettingSize", 4);

        //设置的游戏行玩
        g_settingInfo.m_sizeKind = PlayerPrefs.GetInt("setting_sizeKind", MySizeKind.SIZE_FIVE);
        g_settingInfo.m_blockKind = PlayerPrefs.GetInt("setting_blockKind", 0);
        g_settingInfo.m_colorFlag = PlayerPrefs.GetInt("setting_colorFlag", 0);
        g_settingInfo.m_boxClickAction = PlayerPrefs.GetInt("setting_boxClickAction", 1);
        g_settingInfo.m_countDown = PlayerPrefs.GetInt("setting_countDown", 1);
        g_settingInfo.m_execMode = PlayerPrefs.GetInt("setting_execMode", MyExecMode.SUANSHI_MODE);

        g_settingInfoCeyan.m_ageIndex = PlayerPrefs.GetInt("setting_ageIndexForCeyanMode", MyCeyanAge.AGE7_11_INDEX);

        //历史最好成绩
        g_bestTime3 = PlayerPrefs.GetFloat("best_time3", 60f);
        g_bestTime4 = PlayerPrefs.GetFloat("best_time4", 60f);
        g_bestTime5 = PlayerPrefs.GetFloat("best_time5", 60f);
        g_bestTime6 = PlayerPrefs.GetFloat("best_time6", 80f);
        g_bestTime7 = PlayerPrefs.GetFloat("best_time7", 80f);
        g_bestTime8 = PlayerPrefs.GetFloat("best_time8", 100f);
        g_bestTime9 = PlayerPrefs.GetFloat("best_time9", 150f);
        g_bestTime10 = PlayerPrefs.GetFloat("best_time10", 200f);

        g_dl_bestTime3 = PlayerPrefs.GetFloat("dl_best_time3", 60f);
        g_dl_bestTime4 = PlayerPrefs.GetFloat("dl_best_time4", 60f);
        g_dl_bestTime5 = PlayerPrefs.GetFloat("dl_best_time5", 60f);
        g_dl_bestTime6 = PlayerPrefs.GetFloat("dl_best_time6", 100f);
        g_dl_bestTime7 = PlayerPrefs.GetFloat("dl_best_time7", 200f);
        g_dl_bestTime8 = PlayerPrefs.GetFloat("dl_best_time8", 300f);
        g_dl_bestTime9 = PlayerPrefs.GetFloat("dl_best_time9", 400f);
        g_dl_bestTime10 = PlayerPrefs.GetFloat("dl_best_time10", 500f);

        g_mw_bestTime3 = PlayerPrefs.GetFloat("mw_best_time3", 60f);
        g_mw_bestTime4 = PlayerPrefs.GetFloat("mw_best_time4", 60f);
        g_mw_bestTime5 = PlayerPrefs.GetFloat("mw_best_time5", 60f);
        g_mw_bestTime6 = PlayerPrefs.GetFloat("mw_best_time6", 100f);
        g_mw_bestTime7 = PlayerPrefs.GetFloat("mw_best_time7", 200f);
        g_mw_bestTime8 = PlayerPrefs.GetFloat("mw_best_time8", 300f);
        g_mw_bestTime9 = PlayerPrefs.GetFloat("mw_best_time9", 400f);
        g_mw_bestTime10 = PlayerPrefs.GetFloat("mw_best_time10", 500f);
        
        g_exerNum = PlayerPrefs.GetInt("exer_num",0);
        g_bestTimeCeyan = PlayerPrefs.GetFloat("best_timeCeyan", 60f);


        //是否购买
        g_bMarket = PlayerPrefs.GetInt("bool_market", 0);

        //成语词语和数学错题模式下
        g_currEnablePassNum_match = PlayerPrefs.GetInt("currEnablePassNum_match", 1);

        // Size three defaults to 1 unlocked pass and the other sizes to 0, so a fresh profile
        // opens only three-size passes until checkEnableNewPass opens more.
        g_enableSize3 = PlayerPrefs.GetInt("enableSize3", 1);
        g_enableSize4 = PlayerPrefs.GetInt("enableSize4", 0);
        g_enableSize5 = PlayerPrefs.GetInt("enableSize5", 0);
        g_enableSize6 = PlayerPrefs.GetInt("enableSize6", 0);
        g_enableSize7 = PlayerPrefs.GetInt("enableSize7", 0);
        g_enableSize8 = PlayerPrefs.GetInt("enableSize8", 0);

        g_jinbiNum = PlayerPrefs.GetInt("jinbi", 10);

        // The loop appends rather than replaces, so the list has exactly one entry per size only
        // when readData runs once on an empty list; the kind - SIZE_THREE offsets used later
        // depend on that order.
        for (int i= MySizeKind.SIZE_THREE; i<= MySizeKind.SIZE_EIGHT; i++)
        {
            // A missing score reads as 3600, the ceiling noted at saveHistoryScore, so with
            // nothing stored every size starts at 3600.
            int historyScore = PlayerPrefs.GetInt(string.Format("historyScore{0}",i), 3600);
            g_historyScoreList.Add(historyScore);
        }

        g_jiyi_szcc_number = PlayerPrefs.GetInt("jiyi_szcc_number", 1);
        g_jiyi_wnew_number = PlayerPrefs.GetInt("jiyi_wnew_number", 1);
        g_jiyi_emem_number = PlayerPrefs.GetInt("jiyi_emem_number", 1);


        g_zyl_dywe_level = PlayerPrefs.GetInt("zyl_dywe_level",1);

        g_zyl_color_score = PlayerPrefs.GetInt("zyl_color_score",0);
    }

    //写用户数据
    public static void writeData()
    {
        //用户名
        PlayerPrefs.SetString("UserName",g_userName);

        //背景音乐
        if (g_music)
            PlayerPrefs.SetInt("music",1);
        else
            PlayerPrefs.SetInt("music",0);

        //声音
        if (g_sound)
            PlayerPrefs.SetInt("sound", 1);
        else
            PlayerPrefs.SetInt("sound", 0);

        //语言模式
        if (g_languageType == MyLanguageType.LAN_TYPE_CH)
            PlayerPrefs.SetString("language", "CH");
        else
            PlayerPrefs.SetString("language", "CH_TR");

        // Any language other than LAN_TYPE_CH is written as CH_TR, so on the next readData it
        // loads as LAN_TYPE_CH_TR. The setting keys below match readData's keys one for one.
        PlayerPrefs.SetInt("setting_sizeKind", g_settingInfo.m_sizeKind);
        PlayerPrefs.SetInt("setting_blockKind", g_settingInfo.m_blockKind);
        PlayerPrefs.SetInt("setting_colorFlag", g_settingInfo.m_colorFlag);
        PlayerPrefs.SetInt("setting_boxClickAction", g_settingInfo.m_boxClickAction);
        // The quiz age index goes under the same key here and in saveShuerteSetting, and readData
        // restores it into g_settingInfoCeyan.
        PlayerPrefs.SetInt("setting_ageIndexForCeyanMode", g_settingInfoCeyan.m_ageIndex);
        PlayerPrefs.SetInt("setting_execMode", g_settingInfo.m_execMode);
        PlayerPrefs.SetInt("setting_countDown", g_settingInfo.m_countDown);

        // Every best time is written as it stands in memory, including any still at its loaded
        // default, so after the first writeData a key is no longer missing and readData's fallback
        // stops applying.
        PlayerPrefs.SetFloat("best_time3", g_bestTime3);
        PlayerPrefs.SetFloat("best_time4", g_bestTime4);
        PlayerPrefs.SetFloat("best_time5", g_bestTime5);
        PlayerPrefs.SetFloat("best_time6", g_bestTime6);
        PlayerPrefs.SetFloat("best_time7", g_bestTime7);
        PlayerPrefs.SetFloat("best_time8", g_bestTime8);
        PlayerPrefs.SetFloat("best_time9", g_bestTime9);
        PlayerPrefs.SetFloat("best_time10", g_bestTime10);

        PlayerPrefs.SetFloat("dl_best_time3", g_dl_bestTime3);
        PlayerPrefs.SetFloat("dl_best_time4", g_dl_bestTime4);
        PlayerPrefs.SetFloat("dl_best_time5", g_dl_bestTime5);
        PlayerPrefs.SetFloat("dl_best_time6", g_dl_bestTime6);
        PlayerPrefs.SetFloat("dl_best_time7", g_dl_bestTime7);
        PlayerPrefs.SetFloat("dl_best_time8", g_dl_bestTime8);
        PlayerPrefs.SetFloat("dl_best_time9", g_dl_bestTime9);
        PlayerPrefs.SetFloat("dl_best_time10", g_dl_bestTime10);

        PlayerPrefs.SetFloat("mw_best_time3", g_mw_bestTime3);
        PlayerPrefs.SetFloat("mw_best_time4", g_mw_bestTime4);
        PlayerPrefs.SetFloat("mw_best_time5", g_mw_bestTime5);
        PlayerPrefs.SetFloat("mw_best_time6", g_mw_bestTime6);
        PlayerPrefs.SetFloat("mw_best_time7", g_mw_bestTime7);
        PlayerPrefs.SetFloat("mw_best_time8", g_mw_bestTime8);
        PlayerPrefs.SetFloat("mw_best_time9", g_mw_bestTime9);
        PlayerPrefs.SetFloat("mw_best_time10", g_mw_bestTime10);

        PlayerPrefs.SetFloat("best_timeCeyan", g_bestTimeCeyan);


        //是否购买
        PlayerPrefs.SetInt("bool_market", g_bMarket);


        //成语和数学错题模式情况
        PlayerPrefs.SetInt("currEnablePassNum_match", g_currEnablePassNum_match);

        PlayerPrefs.SetInt("enableSize3", g_enableSize3);
        PlayerPrefs.SetInt("enableSize4", g_enableSize4);
        PlayerPrefs.SetInt("enableSize5", g_enableSize5);
        PlayerPrefs.SetInt("enableSize6", g_enableSize6);
        PlayerPrefs.SetInt("enableSize7", g_enableSize7);
        PlayerPrefs.SetInt("enableSize8", g_enableSize8);

        PlayerPrefs.SetInt("jinbi", g_jinbiNum);

        //历史分数排名
        for (int i = 0 ; i< g_historyScoreList.Count ; i++)
        {
            // Index i is turned back into the key historyScore{i + SIZE_THREE}, the same key
            // readData read it from; entry 0, for example, goes to historyScore{SIZE_THREE}.
            PlayerPrefs.SetInt(string.Format("historyScore{0}",i+MySizeKind.SIZE_THREE), g_historyScoreList[i]);
        }
    }

    //保存速识的设置
    public static void saveShuerteSetting()
    {
        //设置的游戏行玩
        PlayerPrefs.SetInt("setting_sizeKind", g_settingInfo.m_sizeKind);
        // Unlike writeData, this saves only the size, block, color, click and quiz age options;
        // m_execMode and m_countDown are not written here.
        PlayerPrefs.SetInt("setting_blockKind", g_settingInfo.m_blockKind);
        PlayerPrefs.SetInt("setting_colorFlag", g_settingInfo.m_colorFlag);
        PlayerPrefs.SetInt("setting_boxClickAction", g_settingInfo.m_boxClickAction);
        PlayerPrefs.SetInt("setting_ageIndexForCeyanMode", g_settingInfoCeyan.m_ageIndex);

    }

    //检测和保存最好成绩
    public static void checkWriteBestTime(float time)
    {
        // The exec mode picks one of three best-time sets and the size kind picks the field within
        // it. The new time is kept and written to its key only when it is strictly lower, so an
        // equal time changes nothing. For example, in SUANSHI_MODE at SIZE_FIVE with g_bestTime5
        // at 60, a time of 42.5 sets both g_bestTime5 and best_time5 to 42.5, and a later 50 is
        // ignored. Modes or sizes outside these branches do nothing.
        if(g_settingInfo.m_execMode == MyExecMode.SUANSHI_MODE)
        {
            if (g_settingInfo.m_sizeKind == MySizeKind.SIZE_THREE)
            {
                // The field and its key change together, so getCurrSizeBestTime sees the new
                // record at once and the stored key is updated without waiting for writeData.
                if (time < g_bestTime3)
                {
                    g_bestTime3 = time;
                    PlayerPrefs.SetFloat("best_time3", g_bestTime3);
                }
            }
            else if (g_settingInfo.m_sizeKind == MySizeKind.SIZE_FOUR)
            {
                if (time < g_bestTime4)
                {
                    g_bestTime4 = time;
                    PlayerPrefs.SetFloat("best_time4", g_bestTime4);
                }
            }
            else if (g_settingInfo.m_sizeKind == MySizeKind.SIZE_FIVE)
            {
                if (time < g_bestTime5)
                {
                    g_bestTime5 = time;
                    PlayerPrefs.SetFloat("best_time5", g_bestTime5);
                }
            }
            else if (g_settingInfo.m_sizeKind == MySizeKind.SIZE_SIX)
            {
                if (time < g_bestTime6)
                {
                    g_bestTime6 = time;
                    PlayerPrefs.SetFloat("best_time6", g_bestTime6);
                }
            }
            else if (g_settingInfo.m_sizeKind == MySizeKind.SIZE_SEVEN)
            {
                if (time < g_bestTime7)
                {
                    g_bestTime7 = time;
                    PlayerPrefs.SetFloat("best_time7", g_bestTime7);
                }
            }
            else if (g_settingInfo.m_sizeKind == MySizeKind.SIZE_EIGHT)
            {
                if (time < g_bestTime8)
                {
                    g_bestTime8 = time;
                    PlayerPrefs.SetFloat("best_time8", g_bestTime8);
                }
            }
            else if (g_settingInfo.m_sizeKind == MySizeKind.SIZE_NINE)
            {
                if (time < g_bestTime9)
                {
                    g_bestTime9 = time;
                    PlayerPrefs.SetFloat("best_time9", g_bestTime9);
                }
            }
            else if (g_settingInfo.m_sizeKind == MySizeKind.SIZE_TEN)
            {
                if (time < g_bestTime10)
                {
                    g_bestTime10 = time;
                    PlayerPrefs.SetFloat("best_time10", g_bestTime10);
                }
            }
        }
        else if(g_settingInfo.m_execMode == MyExecMode.DAOLIU_MODE)
        {
            if (g_settingInfo.m_sizeKind == MySizeKind.SIZE_THREE)
            {
                if (time < g_dl_bestTime3)
                {
                    g_dl_bestTime3 = time;
                    PlayerPrefs.SetFloat("dl_best_time3", g_dl_bestTime3);
                }
            }
            else if (g_settingInfo.m_sizeKind == MySizeKind.SIZE_FOUR)
            {
                if (time < g_dl_bestTime4)
                {
                    g_dl_bestTime4 = time;
                    PlayerPrefs.SetFloat("dl_best_time4", g_dl_bestTime4);
                }
            }
            else if (g_settingInfo.m_sizeKind == MySizeKind.SIZE_FIVE)
            {
                if (time < g_dl_bestTime5)
                {
                    g_dl_bestTime5 = time;
                    PlayerPrefs.SetFloat("dl_best_time5", g_dl_bestTime5);
                }
            }
            else if (g_settingInfo.m_sizeKind == MySizeKind.SIZE_SIX)
            {
                if (time < g_dl_bestTime6)
                {
                    g_dl_bestTime6 = time;
                    PlayerPrefs.SetFloat("dl_best_time6", g_dl_bestTime6);
                }
            }
            else if (g_settingInfo.m_sizeKind == MySizeKind.SIZE_SEVEN)
            {
                if (time < g_dl_bestTime7)
                {
                    g_dl_bestTime7 = time;
                    PlayerPrefs.SetFloat("dl_best_time7", g_dl_bestTime7);
                }
            }
            else if (g_settingInfo.m_sizeKind == MySizeKind.SIZE_EIGHT)
            {
                if (time < g_dl_bestTime8)
                {
                    g_dl_bestTime8 = time;
                    PlayerPrefs.SetFloat("dl_best_time8", g_dl_bestTime8);
                }
            }
            else if (g_settingInfo.m_sizeKind == MySizeKind.SIZE_NINE)
            {
                if (time < g_dl_bestTime9)
                {
                    g_dl_bestTime9 = time;
                    PlayerPrefs.SetFloat("dl_best_time9", g_dl_bestTime9);
                }
            }
            else if (g_settingInfo.m_sizeKind == MySizeKind.SIZE_TEN)
            {
                if (time < g_dl_bestTime10)
                {
                    g_dl_bestTime10 = time;
                    PlayerPrefs.SetFloat("dl_best_time10", g_dl_bestTime10);
                }
            }
        }
        else if(g_settingInfo.m_execMode == MyExecMode.MATCH_WORD_MODE)
        {
            if (g_settingInfo.m_sizeKind == MySizeKind.SIZE_THREE)
            {
                if (time < g_mw_bestTime3)
                {
                    g_mw_bestTime3 = time;
                    PlayerPrefs.SetFloat("mw_best_time3", g_mw_bestTime3);
                }
            }
            else if (g_settingInfo.m_sizeKind == MySizeKind.SIZE_FOUR)
            {
                if (time < g_mw_bestTime4)
                {
                    g_mw_bestTime4 = time;
                    PlayerPrefs.SetFloat("mw_best_time4", g_mw_bestTime4);
                }
            }
            else if (g_settingInfo.m_sizeKind == MySizeKind.SIZE_FIVE)
            {
                if (time < g_mw_bestTime5)
                {
                    g_mw_bestTime5 = time;
                    PlayerPrefs.SetFloat("mw_best_time5", g_mw_bestTime5);
                }
            }
            else if (g_settingInfo.m_sizeKind == MySizeKind.SIZE_SIX)
            {
                if (time < g_mw_bestTime6)
                {
                    g_mw_bestTime6 = time;
                    PlayerPrefs.SetFloat("mw_best_time6", g_mw_bestTime6);
                }
            }
            else if (g_settingInfo.m_sizeKind == MySizeKind.SIZE_SEVEN)
            {
                if (time < g_mw_bestTime7)
                {
                    g_mw_bestTime7 = time;
                    PlayerPrefs.SetFloat("mw_best_time7", g_mw_bestTime7);
                }
            }
            else if (g_settingInfo.m_sizeKind == MySizeKind.SIZE_EIGHT)
            {
                if (time < g_mw_bestTime8)
                {
                    g_mw_bestTime8 = time;
                    PlayerPrefs.SetFloat("mw_best_time8", g_mw_bestTime8);
                }
            }
            else if (g_settingInfo.m_sizeKind == MySizeKind.SIZE_NINE)
            {
                if (time < g_mw_bestTime9)
                {
                    g_mw_bestTime9 = time;
                    PlayerPrefs.SetFloat("mw_best_time9", g_mw_bestTime9);
                }
            }
            else if (g_settingInfo.m_sizeKind == MySizeKind.SIZE_TEN)
            {
                if (time < g_mw_bestTime10)
                {
                    g_mw_bestTime10 = time;
                    PlayerPrefs.SetFloat("mw_best_time10", g_mw_bestTime10);
                }
            }
        }
    }

    //保存尺寸
    public static void saveSizeKindOption()
    {
        // Writes only the size option and leaves the other setting_ keys as they were last saved.
        PlayerPrefs.SetInt("setting_sizeKind", g_settingInfo.m_sizeKind);
    }

    //得到当前尺寸的最好成绩
    public static float getCurrSizeBestTime()
    {
        // Uses the same mode and size dispatch as checkWriteBestTime, so it returns the record
        // that method compares against; for example, DAOLIU_MODE with SIZE_SEVEN returns
        // g_dl_bestTime7.
        if (g_settingInfo.m_execMode == MyExecMode.SUANSHI_MODE)
        {
            if (g_settingInfo.m_sizeKind == MySizeKind.SIZE_THREE)
            {
                return g_bestTime3;
            }
            else if (g_settingInfo.m_sizeKind == MySizeKind.SIZE_FOUR)
            {
                return g_bestTime4;
            }
            else if (g_settingInfo.m_sizeKind == MySizeKind.SIZE_FIVE)
            {
                return g_bestTime5;
            }
            else if (g_settingInfo.m_sizeKind == MySizeKind.SIZE_SIX)
            {
                return g_bestTime6;
            }
            else if (g_settingInfo.m_sizeKind == MySizeKind.SIZE_SEVEN)
            {
                return g_bestTime7;
            }
            else if (g_settingInfo.m_sizeKind == MySizeKind.SIZE_EIGHT)
            {
                return g_bestTime8;
            }
            else if (g_settingInfo.m_sizeKind == MySizeKind.SIZE_NINE)
            {
                return g_bestTime9;
            }
            else if (g_settingInfo.m_sizeKind == MySizeKind.SIZE_TEN)
            {
                return g_bestTime10;
            }
            // A size outside three to ten returns 0 here, so callers get 0 rather than a stored
            // time in that case.
            return 0;
        }
        else if (g_settingInfo.m_execMode == MyExecMode.DAOLIU_MODE)
        {
            if (g_settingInfo.m_sizeKind == MySizeKind.SIZE_THREE)
            {
                return g_dl_bestTime3;
            }
            else if (g_settingInfo.m_sizeKind == MySizeKind.SIZE_FOUR)
            {
                return g_dl_bestTime4;
            }
            else if (g_settingInfo.m_sizeKind == MySizeKind.SIZE_FIVE)
            {
                return g_dl_bestTime5;
            }
            else if (g_settingInfo.m_sizeKind == MySizeKind.SIZE_SIX)
            {
                return g_dl_bestTime6;
            }
            else if (g_settingInfo.m_sizeKind == MySizeKind.SIZE_SEVEN)
            {
                return g_dl_bestTime7;
            }
            else if (g_settingInfo.m_sizeKind == MySizeKind.SIZE_EIGHT)
            {
                return g_dl_bestTime8;
            }
            else if (g_settingInfo.m_sizeKind == MySizeKind.SIZE_NINE)
            {
                return g_dl_bestTime9;
            }
            else if (g_settingInfo.m_sizeKind == MySizeKind.SIZE_TEN)
            {
                return g_dl_bestTime10;
            }
            return 0;
        }
        else if (g_settingInfo.m_execMode == MyExecMode.MATCH_WORD_MODE)
        {
            if (g_settingInfo.m_sizeKind == MySizeKind.SIZE_THREE)
            {
                return g_mw_bestTime3;
            }
            else if (g_settingInfo.m_sizeKind == MySizeKind.SIZE_FOUR)
            {
                return g_mw_bestTime4;
            }
            else if (g_settingInfo.m_sizeKind == MySizeKind.SIZE_FIVE)
            {
                return g_mw_bestTime5;
            }
            else if (g_settingInfo.m_sizeKind == MySizeKind.SIZE_SIX)
            {
                return g_mw_bestTime6;
            }
            else if (g_settingInfo.m_sizeKind == MySizeKind.SIZE_SEVEN)
            {
                return g_mw_bestTime7;
            }
            else if (g_settingInfo.m_sizeKind == MySizeKind.SIZE_EIGHT)
            {
                return g_mw_bestTime8;
            }
            else if (g_settingInfo.m_sizeKind == MySizeKind.SIZE_NINE)
            {
                return g_mw_bestTime9;
            }
            else if (g_settingInfo.m_sizeKind == MySizeKind.SIZE_TEN)
            {
                return g_mw_bestTime10;
            }
        }

        // Reached for a mode matching none of the three branches, and also by MATCH_WORD_MODE with
        // a size outside three to ten, since that branch has no fallback return of its own.
        return 0;
    }

    //检测当前等级
    public static string checkLevelByAge(int ageIndex,float timeSpend)
    {
        // Starts at the lowest level, so an age index that matches none of the four groups still
        // yields LEVEL_5.
        int level = MyCeyanLevel.LEVEL_5;

        // Each group compares timeSpend against four inclusive upper bounds, fastest first, and
        // the first bound met decides the level; here 35 gives LEVEL_1, 35.1 gives LEVEL_2, and
        // anything above 58 gives LEVEL_5.
        if(ageIndex == MyCeyanAge.AGE5_6_INDEX)
        {
            if(timeSpend <= 35)
            {
                level = MyCeyanLevel.LEVEL_1;
            }
            else if(timeSpend <= 45)
            {
                level = MyCeyanLevel.LEVEL_2;
            }
            else if (timeSpend <= 52)
            {
                level = MyCeyanLevel.LEVEL_3;
            }
            else if (timeSpend <= 58)
            {
                level = MyCeyanLevel.LEVEL_4;
            }
            else
            {
                level = MyCeyanLevel.LEVEL_5;
            }
        }
        else if(ageIndex == MyCeyanAge.AGE7_11_INDEX)
        {
            // Worked case: a timeSpend of 30 fails the 28 bound but meets the 34 bound, giving
            // LEVEL_2.
            if (timeSpend <= 28)
            {
                level = MyCeyanLevel.LEVEL_1;
            }
            else if (timeSpend <= 34)
            {
                level = MyCeyanLevel.LEVEL_2;
            }
            else if (timeSpend <= 40)
            {
                level = MyCeyanLevel.LEVEL_3;
            }
            else if (timeSpend <= 45)
            {
                level = MyCeyanLevel.LEVEL_4;
            }
            else
            {
                level = MyCeyanLevel.LEVEL_5;
            }
        }
        else if(ageIndex == MyCeyanAge.AGE12_17_INDEX)
        {
            // Older groups use tighter bounds; a time of 16 here fails 15 and meets 19, giving
            // LEVEL_2.
            if (timeSpend <= 15)
            {
                level = MyCeyanLevel.LEVEL_1;
            }
            else if (timeSpend <= 19)
            {
                level = MyCeyanLevel.LEVEL_2;
            }
            else if (timeSpend <= 25)
            {
                level = MyCeyanLevel.LEVEL_3;
            }
            else if (timeSpend <= 30)
            {
                level = MyCeyanLevel.LEVEL_4;
            }
            else
            {
                level = MyCeyanLevel.LEVEL_5;
            }
        }
        else if(ageIndex == MyCeyanAge.AGE18UP_INDEX)
        {
            // Only one unit separates the last two bounds in this group, so 19.5 gives LEVEL_4 and
            // 20.5 gives LEVEL_5.
            if (timeSpend <= 13)
            {
                level = MyCeyanLevel.LEVEL_1;
            }
            else if (timeSpend <= 16)
            {
                level = MyCeyanLevel.LEVEL_2;
            }
            else if (timeSpend <= 19)
            {
                level = MyCeyanLevel.LEVEL_3;
            }
            else if (timeSpend <= 20)
            {
                level = MyCeyanLevel.LEVEL_4;
            }
            else
            {
                level = MyCeyanLevel.LEVEL_5;
            }
        }

        // level indexes this five-entry array directly, so every MyCeyanLevel value must lie from
        // 0 to 4, or the lookup throws IndexOutOfRangeException.
        string[] ceyanLevelTitle = new string[]
        {
            "优", "良", "中","及格","不及格"
        };

        // ageIndex indexes this array without a bounds check, so an index outside 0 to 3 throws
        // IndexOutOfRangeException here even though the level has fallen back to LEVEL_5.
        string[] ages = new string[] {

            "5-6岁","7-11岁","12-17岁","18岁以上"

        };

        // Returns the level title followed by the age group inside full-width parentheses, with no
        // space between them.
        return string.Format("{0}（{1}）",ceyanLevelTitle[level],ages[ageIndex]);
    }

    //保存历史成绩 < 3600
    public static void saveHistoryScore(int kind,int score)
    {
        // Overwrites the entry without comparing it to the old one, unlike checkWriteBestTime.
        // kind must be from SIZE_THREE to SIZE_EIGHT, and readData must already have filled the
        // list, or the index is out of range.
        g_historyScoreList[kind - MySizeKind.SIZE_THREE] = score;
        // The key is built from kind itself, which matches readData's historyScore{i} key for that
        // size.
        PlayerPrefs.SetInt(string.Format("historyScore{0}",kind), g_historyScoreList[kind - MySizeKind.SIZE_THREE]);
    }

    //得到历史得分
    public static int getHistoryScore(int kind)
    {
        // Uses the same offset as saveHistoryScore, so it returns whatever was loaded or last
        // saved for that size, which is 3600 if nothing was ever stored.
        return g_historyScoreList[kind - MySizeKind.SIZE_THREE];
    }

    //修改首次运行标识
    public static void modifyFirstRunFlag() {
        // Only the stored flag changes; g_bFirstRun keeps its value until readData runs again.
        PlayerPrefs.SetInt("firstRun", 0);
    }

    //解锁新的关卡
    public static int checkEnableNewPass()
    {
        // A pass numbered 20 or more at the unlock edge opens the next size, and one numbered 50
        // or more stops further unlocks for its own size.
        int newEnableGap = 20;
        int fanpaiEnableGap = 50;

        // Besides these, the method returns 0 when the pass lies inside the unlocked range or its
        // kind is not three to eight, and 4 when size eight hits its cap.
        int retValue = 1;   //1表示无新的，2表示达到20证书了   3表示超过50之后的情况

        // 如果是3格
        if (g_currPassInfo.kind== MySizeKind.SIZE_THREE && g_currPassInfo.passNum + 1 > g_enableSize3)
        {
            // The outer test passNum + 1 > g_enableSize3 means passNum is at or past the last
            // unlocked pass, so replaying an earlier pass falls through to the final else and
            // returns 0. Worked case: passNum 5 with g_enableSize3 at 5 gives 6 > 5, fails both
            // gap tests, raises g_enableSize3 to 6 and returns 1.
            if (g_currPassInfo.passNum + 1 > fanpaiEnableGap)
            {
                // Past 50 the counter is not raised, so it stops at 50: passNum 49 with 49
                // unlocked raises it to 50, and passNum 50 then returns 3 with no change.
                retValue = 3;
            }
            else if (g_currPassInfo.passNum + 1 > newEnableGap)
            {
                // Worked case: passNum 20 with g_enableSize3 at 20 gives 21 > 20. If size four is
                // still 0, it becomes 1, size three rises to 21 and the result is 2; once size
                // four is open, later passes in this range only raise size three and return 1.
                if (g_enableSize4 == 0)
                {
                    g_enableSize4 = 1;
                    g_enableSize3++;
                    retValue = 2;
                }
                else
                {
                    g_enableSize3++;
                    retValue = 1;
                }
            }
            else
            {
                g_enableSize3++;
                retValue = 1;
            }
        }
        else if(g_currPassInfo.kind== MySizeKind.SIZE_FOUR && g_currPassInfo.passNum +1 > g_enableSize4)
        {
            if (g_currPassInfo.passNum + 1 > fanpaiEnableGap)
            {
                retValue = 3;
            }
            else if (g_currPassInfo.passNum + 1 > newEnableGap)
            {
                // Same rules as the size-three branch one step up: crossing 20 here opens size
                // five.
                if (g_enableSize5 == 0)
                {
                    g_enableSize5 = 1;
                    g_enableSize4++;
                    retValue = 2;
                }
                else
                {
                    g_enableSize4++;
                    retValue = 1;
                }
            }
            else
            {
                g_enableSize4++;
                retValue = 1;
            }
        }
        else if(g_currPassInfo.kind== MySizeKind.SIZE_FIVE && g_currPassInfo.passNum +1 > g_enableSize5)
        {
            if (g_currPassInfo.passNum + 1 > fanpaiEnableGap)
            {
                retValue = 3;
            }
            else if (g_currPassInfo.passNum + 1 > newEnableGap)
            {
                // Same rules again: crossing 20 at size five opens size six.
                if (g_enableSize6 == 0)
                {
                    g_enableSize6 = 1;
                    g_enableSize5++;
                    retValue = 2;
                }
                else
                {
                    g_enableSize5++;
                    retValue = 1;
                }
            }
            else
            {
                g_enableSize5++;
                retValue = 1;
            }
        }
        else if(g_currPassInfo.kind== MySizeKind.SIZE_SIX && g_currPassInfo.passNum +1 > g_enableSize6)
        {
            if (g_currPassInfo.passNum + 1 > fanpaiEnableGap)
            {
                retValue = 3;
            }
            else if (g_currPassInfo.passNum + 1 > newEnableGap)
            {
                // Same rules again: crossing 20 at size six opens size seven.
                if (g_enableSize7 == 0)
                {
                    g_enableSize7 = 1;
                    g_enableSize6++;
                    retValue = 2;
                }
                else
                {
                    g_enableSize6++;
                    retValue = 1;
                }
            }
            else
            {
                g_enableSize6++;
                retValue = 1;
            }
        }
        else if(g_currPassInfo.kind== MySizeKind.SIZE_SEVEN && g_currPassInfo.passNum +1 > g_enableSize7)
        {
            if (g_currPassInfo.passNum + 1 > fanpaiEnableGap)
            {
                retValue = 3;
            }
            else if (g_currPassInfo.passNum + 1 > newEnableGap)
            {
                // Same rules again: crossing 20 at size seven opens size eight, the last size with
                // a counter.
                if (g_enableSize8 == 0)
                {
                    g_enableSize8 = 1;
                    g_enableSize7++;
                    retValue = 2;
                }
                else
                {
                    g_enableSize7++;
                    retValue = 1;
                }
            }
            else
            {
                g_enableSize7++;
                retValue = 1;
            }
        }
        else if(g_currPassInfo.kind== MySizeKind.SIZE_EIGHT && g_currPassInfo.passNum +1 > g_enableSize8)
        {
            // Size eight has no larger size to open, so there is no 20 threshold. Below the cap it
            // only raises g_enableSize8, and past 50 it returns 4 instead of 3 while leaving the
            // count unchanged.
            if (g_currPassInfo.passNum + 1 > fanpaiEnableGap)
            {
                retValue = 4;
            }
            else
            {
                g_enableSize8++;
                retValue = 1;
            }
        }
        else
        {
            // Reached when the pass already lies within the unlocked range for its size, or when
            // its kind is not three to eight; no counter changes.
            retValue = 0;
        }

        // Counters change only in memory here; within this class, writeData is what writes them to
        // the enableSize keys.
        return retValue;
    }

    //记忆游戏保存记录统计
    public static void jiyiSZCC_SaveRecord(int number)
    {
        // Stores the given count as it is, even if it is lower than the previous one; the other
        // two memory-game savers below behave the same way with their own keys.
        g_jiyi_szcc_number = number;
        PlayerPrefs.SetInt("jiyi_szcc_number",g_jiyi_szcc_number);
    }

    public static void jiyiWNEW_SaveRecord(int number)
    {
        g_jiyi_wnew_number = number;
        PlayerPrefs.SetInt("jiyi_wnew_number", g_jiyi_wnew_number);
    }

    public static void jiyiEMEM_SaveRecord(int number)
    {
        g_jiyi_emem_number = number;
        PlayerPrefs.SetInt("jiyi_emem_number", g_jiyi_emem_number);
    }

    //专注里的DYWE记录
    public static void zylDYWE_NextLevel()
    {
        // Each call raises the level by one and saves it at once, with no upper limit here.
        g_zyl_dywe_level++;
        PlayerPrefs.SetInt("zyl_dywe_level", g_zyl_dywe_level);
    }

    //测试里的颜色记录
    public static void checkAndWriteForZYL_COLOR(int score)
    {
        // Only a strictly greater score is kept, so an equal score is not rewritten; for example,
        // with 120 stored, 120 is ignored and 135 replaces it.
        if(score> g_zyl_color_score)
        {
            g_zyl_color_score = score;
            PlayerPrefs.SetInt("zyl_color_score", g_zyl_color_score);
        }
    }
}
