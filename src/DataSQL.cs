/*
 * Keeps connection records, saved SQL favorites and a capped SQL history in a local SQLite file,
 * and creates the file with its three tables on first use. Each public method gets an open
 * connection from getConnection, runs its command, maps rows to Hashtables or Conexao objects, and
 * closes that connection, so no connection is shared between calls. postDataHistory calls
 * getHistoryExists and deleteDataOldHistory, and each of these opens a second connection while the
 * caller's is still open. addUpdates adds X_NAME to a favorites table that lacks it and replaces
 * null names with an empty string.
 */
using System;
using System.Collections;
using System.Linq;
using System.Text;
using System.Data;
using System.Data.SQLite;

/// <summary>
/// Data access for the local store. Every public method opens its own connection through
/// getConnection and closes it before returning; apart from postData and updateSQLFavorites, an
/// exception in between leaves that connection open.
/// </summary>
public class DataSQL
{
    /// <summary>
    /// The path is relative, so it resolves against the process's current working directory. It is
    /// used both in the connection string and in the File.Exists check, so the two must name the
    /// same file.
    /// </summary>
    private static String DatabaseFileName = ".\\ZALVATRA.db";
    public DataSQL()
    {
    }

    /// <summary>
    /// Returns an already opened connection, and the caller is responsible for closing it.
    /// </summary>
    private SQLiteConnection getConnection()
    {
        SQLiteConnection conn = new SQLiteConnection("Data Source=" + DatabaseFileName + ";Version=3;New=True;");

        try
        {

            // Existence is checked before Open because opening creates an empty file. If the check
            // came after Open, the schema would never be built.
            if (!System.IO.File.Exists(DatabaseFileName))
            {
                conn.Open();
                // A failure while building the schema removes the half-built file and is passed
                // on, so the next call builds the schema again.
                try
                {
                    System.Data.Common.DbCommand cmd = conn.CreateCommand();
                    cmd.CommandText = "CREATE TABLE XX_TAB_CONNS (Id INTEGER PRIMARY KEY AUTOINCREMENT, X_CONN_NAME VARCHAR (100) NOT NULL, X_CONN_TYPE VARCHAR (20) NOT NULL, X_PASS VARCHAR (500) NOT NULL, X_URL VARCHAR (1000) NOT NULL, X_USER VARCHAR (150) NOT NULL, X_CONFIGURED TEXT (1) DEFAULT 'N');";
                    cmd.ExecuteNonQuery();

                    System.Data.Common.DbCommand cmdx = conn.CreateCommand();
                    cmdx.CommandText = "CREATE TABLE XX_TAB_FAVORITES (Id INTEGER PRIMARY KEY AUTOINCREMENT, X_NAME TEXT, X_SQL TEXT NOT NULL);";
                    cmdx.ExecuteNonQuery();

                    System.Data.Common.DbCommand cmdHist = conn.CreateCommand();
                    // CURRENT_TIMESTAMP is stored by SQLite as UTC text, not local time.
                    cmdHist.CommandText = "CREATE TABLE XX_TAB_HIST (Id INTEGER PRIMARY KEY AUTOINCREMENT, X_SQL TEXT NOT NULL, X_CONN VARCHAR (100) NOT NULL, X_EXEC_TIME DATETIME DEFAULT CURRENT_TIMESTAMP);";
                    cmdHist.ExecuteNonQuery();

                    System.Data.Common.DbCommand cmd2 = conn.CreateCommand();
                    // Connection names must be unique, so a second postData with an existing name
                    // fails with a constraint error. updateData never sets the name, so it cannot
                    // hit this index.
                    cmd2.CommandText = "CREATE UNIQUE INDEX XX_TAB_CONNS_N01 ON XX_TAB_CONNS (X_CONN_NAME);";
                    cmd2.ExecuteNonQuery();

                    System.Data.Common.DbCommand cmd3 = conn.CreateCommand();
                    // Seeds a single row named TEST with X_CONFIGURED 'N' into the new table.
                    cmd3.CommandText = "INSERT INTO XX_TAB_CONNS (X_CONN_NAME, X_CONN_TYPE, X_PASS, X_URL, X_USER, X_CONFIGURED) VALUES ('TEST', 'LOCAL', 'xxxx', 'https://fa-XXXX-test-saasfaprod1.fa.ocs.oraclecloud.com', 'xxxx', 'N');";
                    cmd3.ExecuteNonQuery();



                }
                catch (Exception exc)
                {
                    // The connection is closed first because an open connection still holds the
                    // file that Delete must remove.
                    conn.Close();
                    System.IO.File.Delete(DatabaseFileName);
                    throw;
                }
            }
            else
            {
                conn.Open();
            }
        }
        catch (Exception ex)
        {
            // Only the message is kept; the inner exception type and stack are dropped.
            throw new Exception(ex.Message);
        }
        return conn;
    }

    public void postData( String connName, String connType, String connUrl, String connUser, String connPass, String configured)
    {
        SQLiteConnection conn = getConnection();
        SQLiteCommand oCmd = conn.CreateCommand();
        // Id is assigned by AUTOINCREMENT. All values are bound as parameters, so quotes in names
        // or passwords need no escaping.
        oCmd.CommandText = "INSERT INTO XX_TAB_CONNS (X_CONN_NAME, X_CONN_TYPE, X_PASS, X_URL, X_USER, X_CONFIGURED) VALUES(@name, @type, @pass, @url, @user, @configured); ";
        oCmd.Parameters.AddWithValue("@name", connName);
        oCmd.Parameters.AddWithValue("@type", connType);
        oCmd.Parameters.AddWithValue("@pass", connPass);
        oCmd.Parameters.AddWithValue("@url", connUrl);
        oCmd.Parameters.AddWithValue("@user", connUser);
        oCmd.Parameters.AddWithValue("@configured", configured);
        // Logs the command text with its @ placeholders only, not the bound values.
        Console.WriteLine("postData " + oCmd.CommandText);
        try
        {
            oCmd.ExecuteNonQuery();
        }
        finally
        {
            // The finally block closes the connection even when the unique name index rejects the
            // row.
            conn.Close();
        }
        
    }

    /// <summary>
    /// The string id is compared with the INTEGER Id column, and SQLite's type affinity converts
    /// numeric text for the match. An unknown id updates zero rows without raising an error.
    /// </summary>
    public void updateData(String id,  String connName, String connType, String connUrl, String connUser, String connPass, String configured)
    {
        SQLiteConnection conn = getConnection();
        SQLiteCommand oCmd = conn.CreateCommand();
        oCmd.CommandText = "UPDATE XX_TAB_CONNS SET X_CONN_TYPE = @type, X_PASS = @pass, X_URL = @url, X_USER = @user, X_CONFIGURED = @configured WHERE Id = @id; ";
        oCmd.Parameters.AddWithValue("@type", connType);
        oCmd.Parameters.AddWithValue("@pass", connPass);
        oCmd.Parameters.AddWithValue("@url", connUrl);
        oCmd.Parameters.AddWithValue("@user", connUser);
        oCmd.Parameters.AddWithValue("@configured", configured);
        oCmd.Parameters.AddWithValue("@id", id);
        Console.WriteLine("updateData " + oCmd.CommandText);
        oCmd.ExecuteNonQuery();
        conn.Close();
    }

    /// <summary>
    /// An id that matches no row deletes nothing and raises no error.
    /// </summary>
    public void deleteData(String id)
    {
        SQLiteConnection conn = getConnection();
        System.Data.Common.DbCommand cmd = conn.CreateCommand();
        cmd.CommandText = "DELETE FROM XX_TAB_CONNS WHERE Id = @id; ";
        System.Data.Common.DbParameter idParam = cmd.CreateParameter();
        idParam.ParameterName = "@id";
        idParam.Value = id;
        cmd.Parameters.Add(idParam);
        cmd.ExecuteNonQuery();
        conn.Close();
    }

    /// <summary>
    /// connName is a LIKE pattern, and SQLite LIKE ignores case for ASCII. For example, "%" returns
    /// every connection and "t%" returns TEST, both sorted by name. Each row becomes a Hashtable
    /// keyed by column name.
    /// </summary>
    public ArrayList readData( String connName)
    {
        SQLiteConnection conn = getConnection();
        SQLiteCommand oCmd = conn.CreateCommand();
        oCmd.CommandText = "SELECT Id, X_CONN_NAME, X_CONN_TYPE, X_PASS, X_URL, X_USER, X_CONFIGURED FROM XX_TAB_CONNS WHERE X_CONN_NAME LIKE @name ORDER BY X_CONN_NAME; ";
        oCmd.Parameters.AddWithValue("@name", connName);
        SQLiteDataReader oReader = oCmd.ExecuteReader();

        System.Collections.ArrayList list = new ArrayList();
        while (oReader.Read())
        {
            Hashtable val = new Hashtable();
            // GetString would fail on a NULL value. Every column here except X_CONFIGURED is
            // declared NOT NULL, and X_CONFIGURED defaults to 'N'.
            val.Add("Id", oReader.GetInt32(0));
            val.Add("X_CONN_NAME", oReader.GetString(1));
            val.Add("X_CONN_TYPE", oReader.GetString(2));
            val.Add("X_PASS", oReader.GetString(3));
            val.Add("X_URL", oReader.GetString(4));
            val.Add("X_USER", oReader.GetString(5));
            val.Add("X_CONFIGURED", oReader.GetString(6));

            list.Add(val);
        }
        conn.Close();

        return list;
    }

    public Object getConexao(int id)
    {
        MDIEditor.models.Conexao con = null;

        SQLiteConnection conn = getConnection();
        SQLiteCommand oCmd = conn.CreateCommand();
        // This select reads X_USER, X_URL and X_PASS in a different order from readData, and the
        // Conexao constructor receives them in this order.
        oCmd.CommandText = "SELECT Id, X_CONN_NAME, X_CONN_TYPE, X_USER, X_URL, X_PASS, X_CONFIGURED FROM XX_TAB_CONNS WHERE Id = " + id.ToString() + "; ";
        SQLiteDataReader oReader = oCmd.ExecuteReader();

        // Id is the primary key, so this loop runs at most once. con stays null and is returned as
        // null when no row matches.
        while (oReader.Read())
        {
            con = new MDIEditor.models.Conexao( oReader.GetInt32(0), oReader.GetString(1), oReader.GetString(2), oReader.GetString(3), oReader.GetString(4), oReader.GetString(5), oReader.GetString(6));
        }

        conn.Close();
        return con;
    }

    public Object getConexaoByName(String name)
    {
        MDIEditor.models.Conexao con = null;

        SQLiteConnection conn = getConnection();
        SQLiteCommand oCmd = conn.CreateCommand();
        // Unlike readData's LIKE, this comparison is exact and case-sensitive under SQLite's
        // default BINARY collation. The unique index allows at most one matching row.
        oCmd.CommandText = "SELECT Id, X_CONN_NAME, X_CONN_TYPE, X_USER, X_URL, X_PASS, X_CONFIGURED FROM XX_TAB_CONNS WHERE X_CONN_NAME = @name; ";
        oCmd.Parameters.AddWithValue("@name", name);
        SQLiteDataReader oReader = oCmd.ExecuteReader();

        while (oReader.Read())
        {
            con = new MDIEditor.models.Conexao(oReader.GetInt32(0), oReader.GetString(1), oReader.GetString(2), oReader.GetString(3), oReader.GetString(4), oReader.GetString(5), oReader.GetString(6));
        }

        conn.Close();
        return con;
    }

    public int getHistoryExists(String sql)
    {
        SQLiteConnection conn = getConnection();

        int val = 0;
        SQLiteCommand oCmd = conn.CreateCommand();
        // upper() on both sides makes the match ignore case, so 'select 1' matches a stored
        // 'SELECT 1'. SQLite's upper folds ASCII letters only.
        oCmd.CommandText = "SELECT count(*) total FROM XX_TAB_HIST WHERE upper(X_SQL) = upper(@sql); ";
        oCmd.Parameters.AddWithValue("@sql", sql);
        SQLiteDataReader oReader = oCmd.ExecuteReader();
        while (oReader.Read())
        {
            // count(*) always yields exactly one row, so val ends as the count, which is 0 when
            // the SQL has not been stored.
            val = oReader.GetInt32(0);
        }
        conn.Close();

        return val;
    }

    public void deleteDataOldHistory()
    {
        SQLiteConnection conn = getConnection();
        System.Data.Common.DbCommand cmd = conn.CreateCommand();
        // LIMIT 0, 500 means offset 0 and count 500, so the 500 rows with the highest Id are kept.
        // Because this runs before each insert, the table peaks at 501 rows: with 500 rows nothing
        // is deleted and the insert makes 501, and the next call trims back to 500 before
        // inserting again.
        cmd.CommandText = "delete from xx_tab_hist where id not in (select id from xx_tab_hist order by id desc limit 0, 500);";
        cmd.ExecuteNonQuery();
        conn.Close();
    }


    public void postDataHistory(String connName, String sql)
    {
        SQLiteConnection conn = getConnection();
        SQLiteCommand oCmd = conn.CreateCommand();

        // When the same SQL is already stored, ignoring case, nothing is written. Rerunning a
        // query therefore keeps its first time and connection name.
        if (getHistoryExists(sql) < 1)
        {
            deleteDataOldHistory();

            oCmd.CommandText = "INSERT INTO XX_TAB_HIST (X_CONN, X_SQL, X_EXEC_TIME) VALUES(@conn, @sql, CURRENT_TIMESTAMP); ";
            oCmd.Parameters.AddWithValue("@conn", connName);
            oCmd.Parameters.AddWithValue("@sql", sql);
            Console.WriteLine("postDataHistory " + oCmd.CommandText);
            oCmd.ExecuteNonQuery();
        }
        conn.Close();

    }


    public ArrayList getSQLHistory()
    {
        SQLiteConnection conn = getConnection();
        SQLiteCommand oCmd = conn.CreateCommand();
        // Newest entries come first, because X_EXEC_TIME text in SQLite's timestamp format sorts
        // chronologically.
        oCmd.CommandText = "SELECT ID, X_SQL, X_CONN, X_EXEC_TIME FROM XX_TAB_HIST ORDER BY X_EXEC_TIME DESC; ";
        SQLiteDataReader oReader = oCmd.ExecuteReader();

        System.Collections.ArrayList list = new ArrayList();
        while (oReader.Read())
        {
            Hashtable val = new Hashtable();
            val.Add("ID", oReader.GetInt32(0));
            val.Add("X_SQL", oReader.GetString(1));
            val.Add("X_CONN", oReader.GetString(2));
            val.Add("X_EXEC_TIME", oReader.GetString(3));

            list.Add(val);
        }
        conn.Close();

        return list;
    }



    public void postDataFavorites(String sql)
    {
        SQLiteConnection conn = getConnection();
        SQLiteCommand oCmd = conn.CreateCommand();
        // X_NAME starts as an empty string rather than NULL, so GetString in getSQLFavorites can
        // read it. The same SQL can be saved more than once, since nothing checks for duplicates.
        oCmd.CommandText = "INSERT INTO XX_TAB_FAVORITES (X_NAME, X_SQL) VALUES('', @sql); ";
        oCmd.Parameters.AddWithValue("@sql", sql);
        Console.WriteLine("postDataFavorites " + oCmd.CommandText);
        oCmd.ExecuteNonQuery();
        conn.Close();

    }

    public void deleteDataFavorites(String id)
    {
        SQLiteConnection conn = getConnection();
        System.Data.Common.DbCommand cmd = conn.CreateCommand();
        cmd.CommandText = "DELETE FROM XX_TAB_FAVORITES WHERE Id = @id; ";
        System.Data.Common.DbParameter idParam = cmd.CreateParameter();
        idParam.ParameterName = "@id";
        idParam.Value = id;
        cmd.Parameters.Add(idParam);
        cmd.ExecuteNonQuery();
        conn.Close();
    }

    public ArrayList getSQLFavorites()
    {
        SQLiteConnection conn = getConnection();
        SQLiteCommand oCmd = conn.CreateCommand();
        // Ordering by Id descending lists the most recently added favorites first.
        oCmd.CommandText = "SELECT ID, X_NAME, X_SQL FROM XX_TAB_FAVORITES ORDER BY ID DESC; ";
        SQLiteDataReader oReader = oCmd.ExecuteReader();

        System.Collections.ArrayList list = new ArrayList();
        while (oReader.Read())
        {
            Hashtable val = new Hashtable();
            val.Add("ID", oReader.GetInt32(0));
            val.Add("X_NAME", oReader.GetString(1));
            val.Add("X_SQL", oReader.GetString(2));

            list.Add(val);
        }
        conn.Close();

        return list;
    }


    public void checkDatabaseExists()
    {
        // getConnection builds the schema here if the file is missing.
        SQLiteConnection conn = getConnection();
        System.Data.Common.DbCommand cmd = conn.CreateCommand();
        // AUTOINCREMENT only assigns positive ids, so this DELETE changes no rows. It still fails
        // if XX_TAB_HIST does not exist, which is what makes it a check.
        cmd.CommandText = "DELETE FROM XX_TAB_HIST WHERE Id = -99999; ";
        cmd.ExecuteNonQuery();
        conn.Close();
    }

    public void addUpdates()
    {
        SQLiteConnection conn = getConnection();
        SQLiteCommand oCmd = conn.CreateCommand();

        try
        {
            // When X_NAME already exists, including in every schema built by getConnection, the
            // ALTER fails and the empty catch ignores it. This lets addUpdates run on every start.
            oCmd.CommandText = "ALTER TABLE XX_TAB_FAVORITES ADD X_NAME TEXT; ";
            oCmd.ExecuteNonQuery();

        }
        catch (Exception ex)
        {
        }

        try
        {
            // This runs in its own try so the backfill still happens when the ALTER above failed.
            // It turns the NULL names left by the new column into '', which getSQLFavorites can
            // read with GetString.
            oCmd.CommandText = "UPDATE XX_TAB_FAVORITES SET X_NAME = '' WHERE X_NAME IS NULL; ";
            oCmd.ExecuteNonQuery();

        }
        catch (Exception ex)
        {
        }

        conn.Close();
    }

    public void updateSQLFavorites(String id, String val)
    {
        SQLiteConnection conn = getConnection();
        SQLiteCommand oCmd = conn.CreateCommand();

        // Failures are passed on to the caller; an unknown id changes nothing.
        try
        {
            // The new name is stored exactly as given, and an empty string clears it back to the
            // same value postDataFavorites starts with.
            oCmd.CommandText = "UPDATE XX_TAB_FAVORITES SET X_NAME = @name WHERE ID = @id; ";
            oCmd.Parameters.AddWithValue("@name", val);
            oCmd.Parameters.AddWithValue("@id", id);
            oCmd.ExecuteNonQuery();

        }
        finally
        {
            conn.Close();
        }
    }

}
