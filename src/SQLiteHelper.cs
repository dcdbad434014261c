/*
 * Wraps one SQLite connection and turns calls into SQL text, mostly by string concatenation, with
 * a few queries binding a single named parameter. Every query goes through ExecuteQuery, which
 * stores the latest command and reader in fields and returns the reader still open. Callers must
 * close that reader unless the method closes it itself, as queryExist and the count helpers do.
 * The constructor opens the connection at once, and after a failed open or CloseConnection,
 * OpenConnection must run before any further query. Insert helpers wrap text values with Quote and
 * pass ids as bare literals.
 */
using System;
using UnityEngine;
using Mono.Data.Sqlite;
using UnityEngine.Networking;
public class SQLiteHelper
{
    

    /**<summary>
     * SQLiteHelper 构造函数
     * </summary>*/
    public SQLiteHelper(string connectionString)
    {
        // A failed open is only logged and leaves dbConnection null; m_connStr is already stored,
        // so OpenConnection can try again.
        try
        {
            m_connStr = connectionString;
            dbConnection = new SqliteConnection(m_connStr);
            dbConnection.Open();
        }
        catch (Exception ex)
        {
            Debug.Log(ex.Message);
            dbConnection = null;
        }
    }

    /**<summary>
     * ExecuteQuery
     * </summary>*/
    public SqliteDataReader ExecuteQuery(string queryString)
    {
        // Each call replaces dbCommand and dataReader, so only the latest reader is remembered for
        // CloseConnection. A null dbConnection makes this throw a NullReferenceException.
        dbCommand = dbConnection.CreateCommand();
        dbCommand.CommandText = queryString;
        dataReader = dbCommand.ExecuteReader();
        return dataReader;
    }

    private SqliteDataReader ExecuteQuery(string queryString, string paramName, string paramValue)
    {
        dbCommand = dbConnection.CreateCommand();
        dbCommand.CommandText = queryString;
        // A null value is bound as an empty string, so null never reaches the command.
        dbCommand.Parameters.AddWithValue(paramName, paramValue ?? "");
        dataReader = dbCommand.ExecuteReader();
        return dataReader;
    }

    private static string Quote(string value)
    {
        // Doubles every single quote and wraps the result in quotes, so it's becomes 'it''s'.
        return "'" + (value ?? "").Replace("'", "''") + "'";
    }



    /**<summary>
     * OpenConnection
     * </summary>*/
    public void OpenConnection()
    {
        // Only a null field triggers a new connection; an existing connection object is not
        // checked or reopened.
        if (dbConnection == null)
        {
            dbConnection = new SqliteConnection(m_connStr);
            dbConnection.Open();
        }

    }

    /**<summary>
     * CloseConnection
     * </summary>*/
    public void CloseConnection()
    {
        // Clean up the command
        if (dbCommand != null)
        {
            // Every field ends null whether or not it was set, and a null dbConnection is what
            // OpenConnection tests for.
            dbCommand.Cancel();
        }
        dbCommand = null;

        //Clean up the reader
        if (dataReader != null)
        {
            dataReader.Close();
        }
        dataReader = null;

        // Clean up the connection
        if (dbConnection != null)
        {
            dbConnection.Close();
        }
        dbConnection = null;
    }


    /**<summary>
     * Fetch table data from tableName, filtered by whereStr
     * </summary>*/
    public SqliteDataReader ReadDataByWhere(String tableName, String whereStr)
    {
        // whereStr is added verbatim after a space, so it must bring its own WHERE keyword, as in
        // where rowId = 2; an empty whereStr reads the whole table.
        string queryString = "SELECT * FROM " + tableName + " " + whereStr;
        return ExecuteQuery(queryString);
    }

    public SqliteDataReader ReadTimu(int levelIndex, string keyword)
    {
        string queryString = "SELECT * FROM timu where level_index = " + levelIndex.ToString() + " and keyword like @keyword";
        // The keyword is wrapped in % wildcards, which makes this a substring match. An empty
        // keyword matches every non-null keyword at that level.
        return ExecuteQuery(queryString, "@keyword", "%" + keyword + "%");
    }

    public SqliteDataReader ReadTimu(string timuID)
    {
        // timuID is appended without quotes, so callers pass a bare number.
        string queryString = "SELECT * FROM timu where timuID = " + timuID;
        return ExecuteQuery(queryString);
    }

    public SqliteDataReader GetTimuKeywordsForSHSB(int gatherIndex)
    {
        // Joins shsb_gather to timu on timuID, pairing each entry of one gather with its keyword
        // and poem id.
        string queryString = "select shsbID,shsb_gather.timuID,timu.keyword,timu.poemid,gather_index from shsb_gather,timu where shsb_gather.timuID = timu.timuID";
        queryString = queryString + " and shsb_gather.gather_index = " + gatherIndex.ToString();
        return ExecuteQuery(queryString);
    }

    public SqliteDataReader ReadPoem(int rowId)
    {
        string queryString = "select * from poem where rowId = " + rowId.ToString();
        return ExecuteQuery(queryString);
    }

    public SqliteDataReader ReadCY(string cyname)
    {
        string queryString = "select * from cy where chengyu = @chengyu";
        return ExecuteQuery(queryString, "@chengyu", cyname);
    }

    public SqliteDataReader ReadAllPoemTitle()
    {
        string queryString = "select title from poem";
        return ExecuteQuery(queryString);
    }

    public SqliteDataReader ReadAllLingPai()
    {
        string queryString = "select distinct ling from feihua_gather";
        return ExecuteQuery(queryString);
    }


    public SqliteDataReader ReadLingList(string ling)
    {
        string queryString = "select * from feihua_gather where ling = @ling";
        return ExecuteQuery(queryString, "@ling", ling);
    }


    public SqliteDataReader ReadAllPrizeBook()
    {
        string queryString = "select code from prize_book";
        return ExecuteQuery(queryString);
    }

    public SqliteDataReader ReadAllPrizePeople()
    {
        string queryString = "select code from prize_people";
        return ExecuteQuery(queryString);
    }

    public SqliteDataReader ReadAllPrizeCulture()
    {
        string queryString = "select code from prize_culture";
        return ExecuteQuery(queryString);
    }

    public SqliteDataReader QueryUserPrizeCode()
    {
        string queryString = "select prize_code from user_prize";
        return ExecuteQuery(queryString);
    }


    public SqliteDataReader QueryPrizeName(string prizeCode)
    {
        string tableName = "";

        // The first substring found picks the table, tested in the order book, people, culture, so
        // a code containing both book and people uses prize_book. A code containing none leaves
        // the table name empty.
        if (prizeCode.Contains("book"))
        {
            tableName = "prize_book";
        }
        else if (prizeCode.Contains("people"))
        {
            tableName = "prize_people";
        }
        else if (prizeCode.Contains("culture"))
        {
            tableName = "prize_culture";
        }

        // Only the table name is formatted into the text; the code itself is bound as @code.
        string queryString = string.Format("select name from {0} where code =  @code", tableName);

        return ExecuteQuery(queryString, "@code", prizeCode);
    }

    public SqliteDataReader QueryPrizeInfo(string prizeCode)
    {
        string tableName = "";

        // Picks the table the same way as QueryPrizeName but returns every column of the matching
        // row.
        if (prizeCode.Contains("book"))
        {
            tableName = "prize_book";
        }
        else if (prizeCode.Contains("people"))
        {
            tableName = "prize_people";
        }
        else if (prizeCode.Contains("culture"))
        {
            tableName = "prize_culture";
        }

        string queryString = string.Format("select * from {0} where code =  @code", tableName);

        return ExecuteQuery(queryString, "@code", prizeCode);
    }

    /**<summary>
     * Fetch the whole table data. From tabel tableName
     * </summary>*/
    public SqliteDataReader ReadFullTable(String tableName)
    {
        string queryString = "SELECT * FROM " + tableName;
        return ExecuteQuery(queryString);
    }

    public void addRecordToFinishSHSB(string shsbID, string gather_index, string timuID, string poemID, string name, string author, string age)
    {
        // VALUES is positional, so the array order must follow the table's column order. Ids go in
        // as bare literals and text goes through Quote.
        InsertValues("user_finish_shsb",new string[] { shsbID, gather_index, timuID, poemID, Quote(name), Quote(author), Quote(age) });
    }

    public void addRecordToFinishFEIHUA(string feihuaID, string timuID, string poemID, string name, string author, string age)
    {
        InsertValues("user_finish_feihua", new string[] { feihuaID, timuID, poemID, Quote(name), Quote(author), Quote(age) });
    }

    public void insertRecordCY(int passNum, string cyList)
    {
        InsertValues("timu", new string[] { passNum.ToString(), Quote(cyList) });
    }

    public void addRecordToUserPrize(string prizeCode, string name, string type)
    {
        // The array, not the parameter list, sets the column order: name, then code, then type.
        InsertValues("user_prize", new string[] { Quote(name), Quote(prizeCode) , Quote(type) });
    }


    public void addRecordToUserLoveShici( string poemid, string timuID ,   string name, string author, string age)
    {
        InsertValues("user_love_shici", new string[] {  poemid, timuID,  Quote(name), Quote(author), Quote(age) });
    }

    public void delRecordFromUserLoveShici(string poemid)
    {
        // Deletes every row whose poemid equals the value, which is passed unquoted.
        DeleteValuesAND("user_love_shici", new string[] { "poemid" }, new string[] { "=" }, new string[] { poemid });
    }

    public SqliteDataReader QueryLoveShici(string poemid)
    {
        string queryString = string.Format("select * from user_love_shici where poemid =  {0}", poemid);

        return ExecuteQuery(queryString);
    }

    public bool queryExist(string table, string fieldName, string value)
    {
        // All three parts go in as written, so a text value must arrive already quoted. The reader
        // is closed here, and only whether a first row exists is returned.
        string queryString = string.Format("select * from {0} where {1} =  {2}", table, fieldName, value);

        SqliteDataReader reader = ExecuteQuery(queryString);

        bool exist = reader.Read();
        reader.Close();
        return exist;
    }

    /**<summary>
     * Insert values in a table 
     * INSERT INTO tableName VALUES (values[0],values[0],...);
     * </summary>*/
    public SqliteDataReader InsertValues(String tableName,
                                                String[] values)
    {

        //获得表的字段数
        int fieldCount = ReadFullTable(tableName).FieldCount;
        // ReadFullTable is used only to learn the column count. ExecuteQuery stored its reader in
        // dataReader, and that reader is closed before the INSERT runs.
        dataReader.Close();
        //当插入的数据长度不等于字段数时引发异常
        if (values.Length != fieldCount)
        {
            // A table always has at least one column, so an empty values array is rejected here
            // before values[0] is read.
            throw new SqliteException("values.Length!=fieldCount");
        }

        // Values are joined as written: {"3", "'abc'"} on a two-column table gives INSERT INTO t
        // VALUES (3, 'abc' ).
        String queryString = "INSERT INTO " + tableName + " VALUES (" + values[0];
        for (int i = 1; i < values.Length; i++)
        {
            queryString += ", " + values[i];
        }
        queryString += " )";
        return ExecuteQuery(queryString);
    }


    /**<summary>
     * Update values in a table 
     * e.g.:
     * UPDATE tableName SET colNames[0]=colValues[0] , colNames[1]=colValues[1],... WHERE key=value;
     * </summary>*/
    public SqliteDataReader UpdateValues(String tableName, 
                                                String[] colNames, String[] colValues,
                                                String key, String operation, String value)
    {
        //当字段名称和字段数值不对应时引发异常
        if (colNames.Length != colValues.Length)
        {
            // Equal lengths also pass when both arrays are empty, but at least one column is
            // required because colNames[0] is read next.
            throw new SqliteException("colNames.Length!=colValues.Length");
        }

        String queryString = "UPDATE " + tableName + " SET " + colNames[0] + "=" + colValues[0];
        for (int i = 1; i < colValues.Length; i++)
        {
            queryString += ", " + colNames[i] + "=" + colValues[i];
        }
        // key, operation and value are joined with no spaces, so id, = and 5 give WHERE id=5.
        queryString += " WHERE " + key + operation + value;
        return ExecuteQuery(queryString);
    }

    /**<summary>
     * Delete values from a table with OR operator
     * e.g.:
     * DELETE FROM tableName WHERE colNames[0]=colValues[0] OR colNames[1]=colValues[1]...
     * </summary>*/
    public SqliteDataReader DeleteValuesOR(string tableName,
                                           String[] colNames, String[] operations, String[] colValues)
    {
        //当字段名称和字段数值不对应时引发异常
        //当运算符数量与字段数量不对应时引发异常
        if (colNames.Length != colValues.Length||operations.Length != colNames.Length || operations.Length != colValues.Length)
        {
            // All three arrays must have the same length and at least one entry, because index 0
            // is read unconditionally.
            throw new SqliteException("colNames.Length!=colValues.Length || operations.Length!=colNames.Length || operations.Length!=colValues.Length");
        }

        String queryString = "DELETE FROM " + tableName + " WHERE " + colNames[0] + operations[0] + colValues[0];
        for (int i = 1; i < colValues.Length; i++)
        {
            // With OR, a row is deleted when any single condition matches.
            queryString += " OR " + colNames[i] + operations[i] + colValues[i];
        }
        return ExecuteQuery(queryString);
    }

    /**<summary>
     * Delete values from a table with AND operator
     * e.g.:
     * DELETE FROM tableName WHERE colNames[0]=colValues[0] AND colNames[1]=colValues[1]...
     * </summary>*/
    public SqliteDataReader DeleteValuesAND(string tableName,
                                           String[] colNames, String[] operations, String[] colValues)
    {
        //当字段名称和字段数值不对应时引发异常
        //当运算符数量与字段数量不对应时引发异常
        if (colNames.Length != colValues.Length || operations.Length != colNames.Length || operations.Length != colValues.Length)
        {
            throw new SqliteException("colNames.Length!=colValues.Length || operations.Length!=colNames.Length || operations.Length!=colValues.Length");
        }

        String queryString = "DELETE FROM " + tableName + " WHERE " + colNames[0] + operations[0] + colValues[0];
        for (int i = 1; i < colValues.Length; i++)
        {
            // With AND, a row is deleted only when every condition holds.
            queryString += " AND " + colNames[i] + operations[i] + colValues[i];
        }
        return ExecuteQuery(queryString);
    }

    /**<summary>
     * Create a table, name tableName with columns, column names are colNames[] and colTypes[]
     * e.g.:
     * CREATE TABLE tableName (	colNames[0]	colTypes[0], 
     *							colNames[1]	colTypes[1],
     *							...		...					);
     * </summary>*/
    public SqliteDataReader CreateTable(string tableName, String[] colNames, String[] colTypes)
    {
        // colTypes is indexed alongside colNames without a length check, so it must be at least as
        // long.
        String queryString = "CREATE TABLE " + tableName + "( " + colNames[0] + " " + colTypes[0];
        for (int i = 1; i < colNames.Length; i++)
        {
            queryString += ", " + colNames[i] + " " + colTypes[i];
        }
        queryString += "  ) ";
        return ExecuteQuery(queryString);
    }

    /**<summary>
     * Reads value of a cell in a certain table
     * e.g.:
     * SELECT items[0], items[1],... FROM tableName WHERE colNames[0] operations[0] colValues[0] AND ...; 
     * </summary>*/
    public SqliteDataReader ReadTable(string tableName, String[] items,
                                                 String[] colNames, String[] operations, String[] colValues)
    {
        String queryString = "SELECT " + items[0];
        for (int i = 1; i < items.Length; i++)
        {
            queryString += ", " + items[i];
        }
        // Spaces are placed around each operator, so word operators such as like also work;
        // colValues are inserted unquoted.
        queryString += " FROM " + tableName + " WHERE " + colNames[0] + " " + operations[0] + " " + colValues[0];
        for (int i = 1; i < colNames.Length; i++)
        {
            queryString += " AND " + colNames[i] + " " + operations[i] + " " + colValues[i] + " ";
        }
        return ExecuteQuery(queryString);
    }

    public int getSHSHGatherNum(int gather_index)
    {
        int gatherNum = 0;

        // Counts distinct shsbID values in one gather, so repeated rows for the same shsbID count
        // once.
        string queryString = string.Format("select   count(distinct(shsbID)) as shshnum from shsb_gather where gather_index={0}", gather_index);

        SqliteDataReader reader = ExecuteQuery(queryString);

        // With no row or a NULL count, the result stays at the default 0. The reader is closed
        // before returning.
        if (reader.Read() && !reader.IsDBNull(reader.GetOrdinal("shshnum")) )
        {
            gatherNum=reader.GetInt32(reader.GetOrdinal("shshnum"));
        }
        reader.Close();

        return gatherNum;
    }

    public int getFeiHuaGatherNum( )
    {
        int gatherNum = 0;

        string queryString = string.Format("select   count(distinct(feihuaID)) as feihuanum from feihua_gather");

        SqliteDataReader reader = ExecuteQuery(queryString);

        if (reader.Read() && !reader.IsDBNull(reader.GetOrdinal("feihuanum")))
        {
            gatherNum = reader.GetInt32(reader.GetOrdinal("feihuanum"));
        }
        reader.Close();

        return gatherNum;
    }

    public int getFinishedFeiHuaGatherNum()
    {
        int gatherNum = 0;

        string queryString = string.Format("select   count(distinct(feihuaID)) as feihuanum from user_finish_feihua");

        SqliteDataReader reader = ExecuteQuery(queryString);

        if (reader.Read() && !reader.IsDBNull(reader.GetOrdinal("feihuanum")))
        {
            gatherNum = reader.GetInt32(reader.GetOrdinal("feihuanum"));
        }
        reader.Close();

        return gatherNum;
    }

    public int getFinishedSHSHGatherNum(int gather_index)
    {
        int gatherNum = 0;

        // Finished progress counts distinct timuID values in user_finish_shsb, so repeated records
        // for one timuID count once.
        string queryString = string.Format("select count(distinct(timuID)) as shshnum  from user_finish_shsb where gather_index ={0}", gather_index);

        SqliteDataReader reader = ExecuteQuery(queryString);

        if (reader.Read() && !reader.IsDBNull(reader.GetOrdinal("shshnum")))
        {
            gatherNum = reader.GetInt32(reader.GetOrdinal("shshnum"));
        }
        reader.Close();

        return gatherNum;
    }


    public SqliteDataReader ReadFinishedSHSBGatherInfo(string gaher_index)
    {
        // The gather index arrives as a string and is appended unquoted.
        string queryString = "select poemID, timuID, name,author,age from user_finish_shsb where user_finish_shsb.gather_index=" + gaher_index;
        return ExecuteQuery(queryString);
    }

    public SqliteDataReader ReadFinishedFeiHuaGatherInfo()
    {
        string queryString = string.Format("select poemID, timuID, name,author,age from user_finish_feihua");
        return ExecuteQuery(queryString);
    }

    public SqliteDataReader ReadAllCY()
    {
        string queryString = string.Format("select cylist from timu");
        return ExecuteQuery(queryString);
    }

    /**<summary>
     * Declarations
     * </summary>*/
    private SqliteConnection dbConnection;
    /// <summary>
    /// These hold the most recent command and reader created by ExecuteQuery; CloseConnection
    /// cancels and closes these.
    /// </summary>
    private SqliteCommand dbCommand;
    private SqliteDataReader dataReader;

    /// <summary>
    /// Kept so OpenConnection can build a new connection after CloseConnection or a failed open.
    /// </summary>
    private string m_connStr = null;
}
