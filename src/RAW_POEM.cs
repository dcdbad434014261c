/*
 * Plain data holders: RAW_POEM holds one poem's text fields and its row id, and RAW_CY holds one
 * chengyu entry with its pinyin, explanation and finished flag.
 */
using UnityEngine;
using Mono.Data.Sqlite;

public class RAW_POEM
{
    public string title = "";
    public string content = "";
    public string author = "";
    public string age = "";
    public string content_1 = "";
    public string desc1 = "";
    public string desc2 = "";
    public string desc3 = "";

    public int rowId = 1;
}

public class RAW_CY
{
    public string chengyu = "";
    public string pinyin = "";
    public string explain = "";

    public bool bFinished;

}
