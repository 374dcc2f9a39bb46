// Stand-in for the iOS native CppBridge (store rating and level analytics): nothing to call here, so each call does nothing.
public class CppBridge
{
    public static void GoToRate()
    {
    }

    public static void StartLevel(string level)
    {
    }

    public static void FinishLevel(string level)
    {
    }

    public static void FailLevel(string level)
    {
    }

    public static void LevelStar(string level, string star)
    {
    }
}
