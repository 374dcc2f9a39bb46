/*
 * Holds the state of one archery level run as a lazily created singleton: arrows left, bull
 * totals, draw strength and medal progress. A run starts with InitCurData, which needs data and
 * config already assigned and resets the per-run counters. Shoot spends an arrow, OneShootResult
 * adds each hit's bull value and checks the three task thresholds, and CalResult pays coins and
 * merges the run into the saved LevelData. Changes are broadcast as MSGCenter messages so
 * listeners can refresh.
 */
using UnityEngine;

public class GameConfig
{
    private static GameConfig _instance;
    public static float PreLen = -28f;
    public static float StrenthLimite = 10f;
    public LevelData data;
    public LevelData CurData;
    public LevelInfo config;
    public static int guide = 1;
    public static int LevelId = 1;
    public int ArrowNum;
    public int CurBull = 0;
    public int TotalBull = 0;
    public float strenth;
    public float oldStrenth;
    public float angle = 0;
    public int Coin;
    public bool removeWind;
    public bool ShouldDraw = true;
    public Transform Center { get; set; }
    public int reviveNum = 1;
    public float flag = 1f;

    /// <summary>
    /// Creates the instance on the first call and returns that same object on every later call.
    /// </summary>
    public static GameConfig GetInstance()
    {
        if (_instance == null)
        {
            _instance = new GameConfig();
        }
        return _instance;
    }

    public string GetShowArrow()
    {
        return "prefab/arrow/jian" + UserData.GetInstance().GetEquipArrow();
    }

    public string GetBow()
    {
        return "prefab/bow/bow_" + UserData.GetInstance().GetEquipBow();
    }

    public void InitCurData()
    {
        // CurData is this run's own record; data keeps the saved best until CalResult.
        CurData = new LevelData();
        // Only the id is carried over, so the run's Score and Metal start at whatever a new
        // LevelData holds.
        CurData.id = data.id;
        ArrowNum = config.arrowNum;
        Coin = 0;
        CurBull = 0;
        TotalBull = 0;
        strenth = 0;
        oldStrenth = 0;
        reviveNum = 1;
    }
    public bool CanShoot()
    {
        // In quick-unlock mode no shot is allowed; the run's score is set straight to 30000
        // instead.
        if (GameData.quickUnlock)
        {
            CurData.Score = 30000;
            return false;
        }
        if (ArrowNum > 0)
        {
            return true;
        }
        return false;
    }
    public bool CanBuyArrow()
    {
        // Buying is offered only once every arrow is spent and the stored coin balance is at least
        // 1000.
        if (ArrowNum <= 0 && UserData.GetInstance().GetCoin() >= 1000)
        {
            return true;
        }
        return false;
    }
    public void Shoot()
    {
        ShouldDraw = false;
        AddArrow(-1);
        // AddArrow has already changed and announced the count; this second message reports a
        // decrease of one.
        BaseAllSceneSingleton<MSGCenter>.GetInstance().RunListener("Msg_DecreaseArrowNum", 1);
    }

    public void AddArrow(int num)
    {
        // num may be negative, as Shoot passes -1; no lower bound is applied here.
        ArrowNum = ArrowNum + num;
        BaseAllSceneSingleton<MSGCenter>.GetInstance().RunListener("Msg_ArrowNum", null);
    }

    public void TaskOneJudge()
    {
        if (CurData.Metal == 0)
        {
            if (TotalBull >= config.taskOneScore)
            {
                CurData.Metal = 1;
            }
        }
    }
    public void TaskTwoJudge()
    {
        if (CurData.Metal == 1)
        {
            if (TotalBull >= config.taskTwoScore)
            {
                CurData.Metal = 2;
            }
        }
    }

    public void TaskThreeJudge()
    {
        if (CurData.Metal == 2)
        {
            if (TotalBull >= config.taskThreeScore)
            {
                CurData.Metal = 3;
            }
        }
    }
    public void OneShootResult(int bull)
    {
        // CurBull keeps only the latest shot's value, while TotalBull accumulates across the run.
        removeWind = false;
        CurBull = bull;
        TotalBull = TotalBull + bull;
        BaseAllSceneSingleton<MSGCenter>.GetInstance().RunListener("Msg_HitResult", bull);
        BaseAllSceneSingleton<MSGCenter>.GetInstance().RunListener("Msg_BullNum", null);
        // The judges form a chain: each acts only when Metal equals the previous level, so calling
        // them in order lets one shot climb several levels, e.g. from 0 straight to 3 if TotalBull
        // already meets all three scores.
        TaskOneJudge();
        TaskTwoJudge();
        TaskThreeJudge();
    }

    public void CalResult()
    {
        // With taskThreeScore 10, Metal 3 gives ceil(10 * 2) = 20 coins, Metal 1 gives 10, and
        // Metal 0 gives ceil(10 * 0.5) = 5.
        Coin = Mathf.CeilToInt(config.taskThreeScore * (1 + (CurData.Metal - 1) * 0.5f));
        UserData.GetInstance().AddCoin(Coin);
        // The saved best is kept: this run's values replace it only where they are higher.
        int bestScore = data.Score;
        if (CurData.Score > bestScore)
        {
            bestScore = CurData.Score;
        }
        int bestMetal = data.Metal;
        if (CurData.Metal > bestMetal)
        {
            bestMetal = CurData.Metal;
        }
        if (GameData.quickUnlock)
        {
            // Quick unlock saves fixed values for this level in UserData, while data below still
            // takes the merged best.
            UserData.GetInstance().ChangeLevelInfo(config.levelId, 300, 3);
        }
        else
        {
            UserData.GetInstance().ChangeLevelInfo(config.levelId, bestScore, bestMetal);
        }
        data.Score = bestScore;
        data.Metal = bestMetal;
        // Finishing any run unlocks the next level id, whatever medal was earned.
        if(!UserData.GetInstance().IsLevelUnlock(config.levelId + 1))
        {
            UserData.GetInstance().UnlockLevel(config.levelId + 1);
        }
    }
}
