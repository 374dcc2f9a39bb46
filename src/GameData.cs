using UnityEngine;
using System.IO;
using System.Collections.Generic;

public class GameData
{
    public static bool test;
    public static bool quickUnlock;
    public SqliteDatabase Sql;
    private static GameData _instance;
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
            // The database file is copied before SqliteDatabase is created, so the new instance
            // finds it in persistentDataPath.
            _instance.overrideDBFile("Archery_config.sqlite");
            _instance.Sql = new SqliteDatabase();
        }
        return _instance;
    }

    public static int GetLocalVersion()
    {
        // A missing key returns 0, which differs from the client version 1, so the first run
        // always copies the database.
        return PlayerPrefs.GetInt("version", 0);
    }

    public static void SetLocalVersion(int v)
    {
        PlayerPrefs.SetInt("version", v);
    }

    public static int GetClientVersion()
    {
        return version;
    }

    public void DealSignData()
    {
        string sql = "select * from signconfig";
        DataTable query = Sql.ExecuteQuery(sql);
        int row = query.Rows.Count;
        for (int i = 0; i < row; ++i)
        {
            DataRow drow = query.Rows[i];
            SignConfig a = new SignConfig();
            // Rows are keyed by day, so a duplicate day overwrites the earlier row. The sign flag
            // always starts false.
            a.day = (int)drow["day"];
            a.sign = false;
            a.coin = (int)drow["coin"];
            // Indexer assignment replaces an existing key instead of throwing as Add would.
            SignData[a.day] = a;
        }
    }

    public void DealHeroData()
    {
        string sql = "select * from heroconfig";
        DataTable query = Sql.ExecuteQuery(sql);
        int row = query.Rows.Count;
        for (int i = 0; i < row; ++i)
        {
            DataRow drow = query.Rows[i];
            HeroConfig a = new HeroConfig();
            a.id = (int)drow["id"];
            a.name = (string)drow["name"];
            a.price = (int)drow["price"];
            HeroData[a.id] = a;
        }
    }

    public void DealLevelData()
    {
        string sql = "select * from levelconfig";
        DataTable query = Sql.ExecuteQuery(sql);
        int row = query.Rows.Count;
        for (int i = 0; i < row; ++i)
        {
            DataRow drow = query.Rows[i];
            LevelConfig a = new LevelConfig();
            a.id = (int)drow["id"];
            // These casts throw if a column's stored type does not box to exactly int, double or
            // string; a null column also fails.
            a.WindMin = (double)drow["windmin"];
            a.WindMax = (double)drow["windmax"];
            a.ArrowNum = (int)drow["arrownum"];
            a.TaskOneScore = (int)drow["taskonescore"];
            a.TaskTwoScore = (int)drow["tasktwoscore"];
            a.TaskThreeScore = (int)drow["taskthreescore"];
            a.MoveSpeed = (int)drow["movespeed"];
            a.JianbaMode = (int)drow["jianbatype"];
            a.JianBaDistance = (double)drow["jianbadistance"];
            a.Tip = (string)drow["tip"];
            a.HSpeed = (double)drow["hspeed"];
            // Same effect as the indexer used in the other loaders: the last row with a given id
            // wins.
            if(levelsData.ContainsKey(a.id))
            {
                levelsData[a.id] = a;
            }
            else
            {
                levelsData.Add(a.id, a);
            }
        }
    }

    public void DealBowData()
    {
        string sql = "select * from bowconfig";
        DataTable query = Sql.ExecuteQuery(sql);
        int row = query.Rows.Count;
        for (int i = 0; i < row; ++i)
        {
            DataRow drow = query.Rows[i];
            BowConfig a = new BowConfig();
            a.id = (int)drow["id"];
            a.Name = (string)drow["name"];
            a.Power = (double)drow["power"];
            a.Price = (int)drow["price"];
            a.Desc = (string)drow["desc"];
            bowData[a.id] = a;
        }
    }

    public void DealArrowData()
    {
        string sql = "select * from arrowconfig";
        DataTable query = Sql.ExecuteQuery(sql);
        int row = query.Rows.Count;
        for (int i = 0; i < row; ++i)
        {
            DataRow drow = query.Rows[i];
            ArrowConfig a = new ArrowConfig();
            a.id = (int)drow["id"];
            a.Name = (string)drow["name"];
            a.Defend = (double)drow["defend"];
            a.Price = (int)drow["price"];
            a.Desc = (string)drow["desc"];
            arrowData[a.id] = a;
        }
    }

    public void DealMissionData()
    {
        string sql = "select * from missionconfig";
        DataTable query = Sql.ExecuteQuery(sql);
        int row = query.Rows.Count;
        for (int i = 0; i < row; ++i)
        {
            DataRow drow = query.Rows[i];
            MissionConfig a = new MissionConfig();
            a.id = (int)drow["id"];
            a.name = (string)drow["name"];
            a.desc = (string)drow["desc"];
            a.reward = (int)drow["reward"];
            a.time = (int)drow["time"];
            MissionData[a.id] = a;
        }
    }

    /// <summary>
    /// Level data is not loaded here; DealLevelData must be called on its own.
    /// </summary>
    public void GetData()
    {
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
            // In test mode all saved prefs are wiped, including "version", so the database is
            // copied again every launch.
            PlayerPrefs.DeleteAll();
        }
        if(GetClientVersion() == GetLocalVersion())
        {
            return;
        }
        // Marks the run as a first launch whenever a new database copy is made.
        PlayerPrefs.SetInt("first", 0);
        string streamingAssetPath = Path.Combine(Application.streamingAssetsPath, fileName); //streamingassetpath是Unity中"StreamingAssets"的路径
        string outPath = Path.Combine(Application.persistentDataPath, fileName); //persistentDataPath是Unity中手机上的绝对路径

        //如果当前平台是android 那么就用 WWW读取不用File类 至于原因 你需要理解android平台的文件系统
        if (streamingAssetPath.Contains("://")) //Application.streamingAssetsPath会自动补齐"jar:file://"
        {
            // Busy-waits on the main thread until the read finishes, so this call blocks until the
            // bytes are available.
            WWW www = new WWW(streamingAssetPath);
            while (!www.isDone) { }
            // On a read error nothing is written and any old copy stays in place. The version is
            // not updated in this method.
            if (string.IsNullOrEmpty(www.error))
                File.WriteAllBytes(outPath, www.bytes);
        }

        //如果是PC平台没那么变态 就直接是文件系统
        else
        {
            if (File.Exists(streamingAssetPath))
            {
                // Overwrites any existing copy in persistentDataPath.
                File.Copy(streamingAssetPath, outPath, true);
            }
            else
            {
                Debug.Log("ERROR: the file DB named " + fileName + " doesn't exist in the StreamingAssets Folder, please copy it there.");
            }
        }
    }
}
