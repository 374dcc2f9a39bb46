/*
 * Loads game configuration from a bundled SQLite database into dictionaries keyed by id. On first
 * access the singleton copies the database file from StreamingAssets to persistent storage unless
 * the version saved in PlayerPrefs matches the client version, then builds a SqliteDatabase. The
 * Deal methods each query one table and turn every row into a config object; a later row with the
 * same id replaces an earlier one. GetData runs five of them to fill the sign, bow, arrow, hero
 * and mission tables.
 */
using UnityEngine;
using System.IO;
using System.Collections.Generic;

public class GameData
{
    public static bool test;
    public static bool quickUnlock;
    public SqliteDatabase Sql;
    private static GameData _instance;
    /// <summary>
    /// Compared with the "version" key in PlayerPrefs; whenever the two differ, the database file
    /// is copied again.
    /// </summary>
    private static int version = 1;
    // level
    public Dictionary<int, LevelConfig> levelsData = new Dictionary<int, LevelConfig>();
    public Dictionary<int, BowConfig> bowData = new Dictionary<int, BowConfig>();
    public Dictionary<int, ArrowConfig> arrowData = new Dictionary<int, ArrowConfig>();
    public Dictionary<int, ComConfig> comData = new Dictionary<int, ComConfig>();
    public Dictionary<int, QuiverConfig> quiverData = new Dictionary<int, QuiverConfig>();
    public Dictionary<int, SignConfig> SignData = new Dictionary<int, SignConfig>();
    public Dictionary<int, HeroConfig> HeroData = new Dictionary<int, HeroConfig>();
    public Dictionary<int, MissionConfig> MissionData = new Dictionary<int, MissionConfig>();
    public static GameData GetInstance()
    {
        if (_instance == null)
        {
            _instance = new GameData();
            // The copy finishes before SqliteDatabase is constructed, since the Android branch
            // waits in a loop for its read.
            _instance.overrideDBFile("Archery_config.sqlite");
            _instance.Sql = new SqliteDatabase();
        }
        return _instance;
    }

    public static int GetLocalVersion()
    {
        // Returns 0 when the key has never been saved, so a fresh install differs from version 1
        // and triggers the copy.
        return PlayerPrefs.GetInt("version", 0);
    }

    public static void SetLocalVersion(int v)
    {
        // Saving GetClientVersion here makes later overrideDBFile calls return early without
        // copying.
        PlayerPrefs.SetInt("version", v);
    }

    public static int GetClientVersion()
    {
        return version;
    }

    public void DealSignData()
    {
        // Keyed by day, so one entry per day; sign always starts false here rather than coming
        // from the table.
        string sql = "select * from signconfig";
        DataTable query = Sql.ExecuteQuery(sql);
        int rowCount = query.Rows.Count;
        for (int i = 0; i < rowCount; ++i)
        {
            DataRow drow = query.Rows[i];
            SignConfig config = new SignConfig();
            // These casts unbox the row values, so a column boxed as another type than the cast
            // throws InvalidCastException.
            config.day = (int)drow["day"];
            config.sign = false;
            config.coin = (int)drow["coin"];
            SignData[config.day] = config;
        }
    }

    public void DealHeroData()
    {
        string sql = "select * from heroconfig";
        DataTable query = Sql.ExecuteQuery(sql);
        int rowCount = query.Rows.Count;
        for (int i = 0; i < rowCount; ++i)
        {
            DataRow drow = query.Rows[i];
            HeroConfig config = new HeroConfig();
            config.id = (int)drow["id"];
            config.name = (string)drow["name"];
            config.price = (int)drow["price"];
            HeroData[config.id] = config;
        }
    }

    public void DealLevelData()
    {
        string sql = "select * from levelconfig";
        DataTable query = Sql.ExecuteQuery(sql);
        int rowCount = query.Rows.Count;
        for (int i = 0; i < rowCount; ++i)
        {
            DataRow drow = query.Rows[i];
            LevelConfig config = new LevelConfig();
            config.id = (int)drow["id"];
            config.WindMin = (double)drow["windmin"];
            config.WindMax = (double)drow["windmax"];
            config.ArrowNum = (int)drow["arrownum"];
            config.TaskOneScore = (int)drow["taskonescore"];
            config.TaskTwoScore = (int)drow["tasktwoscore"];
            config.TaskThreeScore = (int)drow["taskthreescore"];
            config.MoveSpeed = (int)drow["movespeed"];
            config.JianbaMode = (int)drow["jianbatype"];
            config.JianBaDistance = (double)drow["jianbadistance"];
            config.Tip = (string)drow["tip"];
            config.HSpeed = (double)drow["hspeed"];
            // Same effect as the indexer assignment the other methods use: a repeated id
            // overwrites the earlier row.
            if(levelsData.ContainsKey(config.id))
            {
                levelsData[config.id] = config;
            }
            else
            {
                levelsData.Add(config.id, config);
            }
        }
    }

    public void DealBowData()
    {
        string sql = "select * from bowconfig";
        DataTable query = Sql.ExecuteQuery(sql);
        int rowCount = query.Rows.Count;
        for (int i = 0; i < rowCount; ++i)
        {
            DataRow drow = query.Rows[i];
            BowConfig config = new BowConfig();
            config.id = (int)drow["id"];
            config.Name = (string)drow["name"];
            config.Power = (double)drow["power"];
            config.Price = (int)drow["price"];
            config.Desc = (string)drow["desc"];
            bowData[config.id] = config;
        }
    }

    public void DealArrowData()
    {
        string sql = "select * from arrowconfig";
        DataTable query = Sql.ExecuteQuery(sql);
        int rowCount = query.Rows.Count;
        for (int i = 0; i < rowCount; ++i)
        {
            DataRow drow = query.Rows[i];
            ArrowConfig config = new ArrowConfig();
            config.id = (int)drow["id"];
            config.Name = (string)drow["name"];
            config.Defend = (double)drow["defend"];
            config.Price = (int)drow["price"];
            config.Desc = (string)drow["desc"];
            arrowData[config.id] = config;
        }
    }

    public void DealMissionData()
    {
        string sql = "select * from missionconfig";
        DataTable query = Sql.ExecuteQuery(sql);
        int rowCount = query.Rows.Count;
        for (int i = 0; i < rowCount; ++i)
        {
            DataRow drow = query.Rows[i];
            MissionConfig config = new MissionConfig();
            config.id = (int)drow["id"];
            config.name = (string)drow["name"];
            config.desc = (string)drow["desc"];
            config.reward = (int)drow["reward"];
            config.time = (int)drow["time"];
            MissionData[config.id] = config;
        }
    }

    public void GetData()
    {
        // The order only decides which table loads first; each method fills its own dictionary.
        DealSignData();
        DealBowData();
        DealArrowData();
        DealHeroData();
        DealMissionData();
    }

    private void overrideDBFile(string fileName)
    {
        if(test)
        {
            // In test mode all PlayerPrefs are wiped, which resets the stored version to 0 and
            // forces a fresh copy below.
            PlayerPrefs.DeleteAll();
        }
        if(GetClientVersion() == GetLocalVersion())
        {
            return;
        }
        // The "first" key is reset to 0 each time the database file is replaced.
        PlayerPrefs.SetInt("first", 0);
        string streamingAssetPath = Path.Combine(Application.streamingAssetsPath, fileName); //streamingassetpath是Unity中"StreamingAssets"的路径
        string outPath = Path.Combine(Application.persistentDataPath, fileName); //persistentDataPath是Unity中手机上的绝对路径

        //如果当前平台是android 那么就用 WWW读取不用File类 至于原因 你需要理解android平台的文件系统
        if (streamingAssetPath.Contains("://")) //Application.streamingAssetsPath会自动补齐"jar:file://"
        {
            // The empty loop blocks the calling thread until the read finishes; on error nothing
            // is written and any earlier copy stays.
            WWW www = new WWW(streamingAssetPath);
            while (!www.isDone) { }
            if (string.IsNullOrEmpty(www.error))
                File.WriteAllBytes(outPath, www.bytes);
        }

        //如果是PC平台没那么变态 就直接是文件系统
        else
        {
            if (File.Exists(streamingAssetPath))
            {
                // The third argument lets this overwrite an existing copy in persistent storage.
                File.Copy(streamingAssetPath, outPath, true);
            }
            else
            {
                Debug.Log("ERROR: the file DB named " + fileName + " doesn't exist in the StreamingAssets Folder, please copy it there.");
            }
        }
    }
}
