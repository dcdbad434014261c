/*
 * Reads poems, idioms and poem titles from the SQLite file shuerte.db in Unity's StreamingAssets
 * folder. Each public method opens its own SQLiteHelper connection, walks one reader and closes
 * the connection before it returns, so no connection is shared between calls.
 */
using System.Collections.Generic;
using UnityEngine;
using Mono.Data.Sqlite;

public static class DBHandler
{
    private static SQLiteHelper openDB()
    {
        return new SQLiteHelper("URI=file:" + Application.streamingAssetsPath + "/shuerte.db");
    }

    public static RAW_POEM getPoem(int rowId)
    {
        RAW_POEM poem = new RAW_POEM();
        poem.rowId = rowId;
        SQLiteHelper db = openDB();
        SqliteDataReader reader = db.ReadPoem(rowId);
        // Only the first matching row is read. If no row matches, the returned poem keeps its
        // default field values, with only rowId set.
        if (reader.Read())
        {
            poem.title = reader["title"].ToString();
            poem.content = reader["content"].ToString();
            poem.author = reader["author"].ToString();
            poem.age = reader["age"].ToString();
            poem.content_1 = reader["content_1"].ToString();
            poem.desc1 = reader["desc1"].ToString();
            poem.desc2 = reader["desc2"].ToString();
            poem.desc3 = reader["desc3"].ToString();
        }
        db.CloseConnection();
        return poem;
    }

    public static RAW_CY getCYData(string cyname)
    {
        RAW_CY cy = new RAW_CY();
        SQLiteHelper db = openDB();
        SqliteDataReader reader = db.ReadCY(cyname);
        // If the name matches no row, an empty RAW_CY with default fields comes back.
        if (reader.Read())
        {
            cy.chengyu = reader["chengyu"].ToString();
            cy.pinyin = reader["pinyin"].ToString();
            cy.explain = reader["explain"].ToString();
        }
        db.CloseConnection();
        return cy;
    }

    public static List<string> getPoemTitleList()
    {
        List<string> list = new List<string>();
        SQLiteHelper db = openDB();
        SqliteDataReader reader = db.ReadAllPoemTitle();
        // Titles are added in the order the reader yields them, and an empty table gives an empty
        // list.
        while (reader.Read())
        {
            list.Add(reader["title"].ToString());
        }
        db.CloseConnection();
        return list;
    }
}
