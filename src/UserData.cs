using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

/// <summary>
/// The player's profile, kept in PlayerPrefs: coins, owned and equipped bows, arrows and heroes,
/// levels, the daily sign-in and the running mission.
/// </summary>
public class UserData
{
    private static UserData _instance;

    /// <summary>
    /// True once GetInstance has made the profile; SDKManager shows no ads before that.
    /// </summary>
    public static bool inited = false;

    /// <summary>
    /// The clock the daily sign-in reads. Missions use System.DateTime.Now, as MissionButton does.
    /// </summary>
    public static System.Func<System.DateTime> Now = () => System.DateTime.Now;

    public static UserData GetInstance()
    {
        if (_instance == null)
        {
            _instance = new UserData();
            _instance.Init();
            inited = true;
        }
        return _instance;
    }

    /// <summary>
    /// "first" is 0 whenever GameData copied a new database; the starting profile is written then,
    /// and the version saved so later launches keep the copy and the profile.
    /// </summary>
    private void Init()
    {
        if (PlayerPrefs.GetInt("first", 0) == 0)
        {
            PlayerPrefs.SetInt("coin", 0);
            UnlockBow(1);
            EquipBow(1);
            UnlockArrow(1);
            EquipArrow(1);
            UnlockHero(1);
            EquipHero(1);
            UnlockLevel(1);
            PlayerPrefs.SetInt("first", 1);
            GameData.SetLocalVersion(GameData.GetClientVersion());
        }
    }

    // coin
    public int GetCoin()
    {
        return PlayerPrefs.GetInt("coin", 0);
    }

    /// <summary>
    /// n below 0 spends; the balance is not checked here.
    /// </summary>
    public void AddCoin(int n)
    {
        PlayerPrefs.SetInt("coin", GetCoin() + n);
        BaseAllSceneSingleton<MSGCenter>.GetInstance().RunListener("Msg_CoinUpdate", null);
    }

    // bow 1-4
    public bool HaveOwnBow(int i)
    {
        return PlayerPrefs.GetInt("bow" + i, 0) == 1;
    }

    public void UnlockBow(int i)
    {
        PlayerPrefs.SetInt("bow" + i, 1);
    }

    public void EquipBow(int i)
    {
        PlayerPrefs.SetInt("equipbow", i);
    }

    public bool HaveEquipBow(int i)
    {
        return GetEquipBow() == i;
    }

    public int GetEquipBow()
    {
        return PlayerPrefs.GetInt("equipbow", 1);
    }

    // arrow 1-6
    public bool HaveOwnArrow(int i)
    {
        return PlayerPrefs.GetInt("arrow" + i, 0) == 1;
    }

    public void UnlockArrow(int i)
    {
        PlayerPrefs.SetInt("arrow" + i, 1);
    }

    public void EquipArrow(int i)
    {
        PlayerPrefs.SetInt("equiparrow", i);
    }

    public bool HaveEquipArrow(int i)
    {
        return GetEquipArrow() == i;
    }

    public int GetEquipArrow()
    {
        return PlayerPrefs.GetInt("equiparrow", 1);
    }

    // hero 1-10
    public bool HaveOwnHero(int i)
    {
        return PlayerPrefs.GetInt("hero" + i, 0) == 1;
    }

    public void UnlockHero(int i)
    {
        PlayerPrefs.SetInt("hero" + i, 1);
    }

    public void EquipHero(int i)
    {
        PlayerPrefs.SetInt("equiphero", i);
    }

    public bool HaveEquipHero(int i)
    {
        return GetEquipHero() == i;
    }

    public int GetEquipHero()
    {
        return PlayerPrefs.GetInt("equiphero", 1);
    }

    // level
    public bool IsLevelUnlock(int id)
    {
        return PlayerPrefs.GetInt("level" + id, 0) == 1;
    }

    public void UnlockLevel(int id)
    {
        PlayerPrefs.SetInt("level" + id, 1);
        if (id > GetLatestLevel())
        {
            PlayerPrefs.SetInt("latestlevel", id);
        }
    }

    /// <summary>
    /// The highest unlocked level id.
    /// </summary>
    public int GetLatestLevel()
    {
        return PlayerPrefs.GetInt("latestlevel", 1);
    }

    /// <summary>
    /// A new LevelData each call, with the saved best score and medal (0 when never won).
    /// </summary>
    public LevelData GetLevelInfo(int id)
    {
        LevelData data = new LevelData();
        data.id = id;
        data.Score = PlayerPrefs.GetInt("levelscore" + id, 0);
        data.Metal = PlayerPrefs.GetInt("levelmetal" + id, 0);
        return data;
    }

    public void ChangeLevelInfo(int id, int score, int metal)
    {
        PlayerPrefs.SetInt("levelscore" + id, score);
        PlayerPrefs.SetInt("levelmetal" + id, metal);
    }

    // daily sign-in, a cycle of 7 days
    private static string Today()
    {
        return Now().ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// The day of the cycle (1 to 7) that today claims, or claimed when today is already signed.
    /// </summary>
    public int GetSignDayIndex()
    {
        int last = PlayerPrefs.GetInt("signday", 0);
        if (IsSignToday())
        {
            return last;
        }
        // After day 7 the cycle starts again at 1.
        return last % 7 + 1;
    }

    /// <summary>
    /// Whether that day of the current cycle is claimed; once day 7 was claimed on an earlier
    /// calendar day, a new cycle has begun and no day is.
    /// </summary>
    public bool IsSign(int day)
    {
        int last = PlayerPrefs.GetInt("signday", 0);
        if (last == 7 && !IsSignToday())
        {
            return false;
        }
        return day <= last;
    }

    public bool IsSignToday()
    {
        return PlayerPrefs.GetString("signdate", string.Empty) == Today();
    }

    /// <summary>
    /// Claims today's day once a calendar day and adds its coins.
    /// </summary>
    public void Sign()
    {
        if (IsSignToday())
        {
            return;
        }
        int day = GetSignDayIndex();
        PlayerPrefs.SetInt("signday", day);
        PlayerPrefs.SetString("signdate", Today());
        AddCoin(GameData.GetInstance().SignData[day].coin);
    }

    // mission
    /// <summary>
    /// The running mission's id; 0 when none runs.
    /// </summary>
    public int GetLastMissionType()
    {
        return PlayerPrefs.GetInt("missiontype", 0);
    }

    /// <summary>
    /// When the running mission started, kept as DateTime ticks.
    /// </summary>
    public System.DateTime GetLastMissionTime()
    {
        return new System.DateTime(long.Parse(PlayerPrefs.GetString("missiontime", "0")));
    }

    public bool IsLastMissionComplete()
    {
        int type = GetLastMissionType();
        if (type == 0)
        {
            return false;
        }
        return GetTimeOffset(System.DateTime.Now, GetLastMissionTime()) >= GameData.GetInstance().MissionData[type].time;
    }

    public int RandMission()
    {
        List<int> ids = new List<int>(GameData.GetInstance().MissionData.Keys);
        return ids[Random.Range(0, ids.Count)];
    }

    public void GetMission(int id)
    {
        PlayerPrefs.SetInt("missiontype", id);
        PlayerPrefs.SetString("missiontime", System.DateTime.Now.Ticks.ToString());
        BaseAllSceneSingleton<MSGCenter>.GetInstance().RunListener("Msg_GetMission", id);
    }

    public void CompleteMission(int id)
    {
        AddCoin(GameData.GetInstance().MissionData[id].reward);
        PlayerPrefs.SetInt("missiontype", 0);
        PlayerPrefs.SetString("missiontime", "0");
        BaseAllSceneSingleton<MSGCenter>.GetInstance().RunListener("Msg_CompleteMission", id);
    }

    /// <summary>
    /// Whole seconds from last to now.
    /// </summary>
    public static int GetTimeOffset(System.DateTime now, System.DateTime last)
    {
        return (int)(now - last).TotalSeconds;
    }
}
