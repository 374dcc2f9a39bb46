/*
 * Static globals shared across scripts: the current target, the hand, the grade and the hit flag,
 * plus caps such as 100 levels and 12 bows.
 */
using UnityEngine;

public class GameShare  {

    public static Target CurTarget;
    public static Transform Hand;
    public static int CurGrade;
    public static bool HitCollider;

    public static int LevelMax = 100;
    public static int BowMax = 12;
    public static int ArrowMax = 12;
    public static int SightMax = 12;
    public static int HeroMax = 10;
    public static int RateLevel = 15;
	
}
