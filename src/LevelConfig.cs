/// <summary>
/// One level's settings, from levelconfig.
/// </summary>
public class LevelConfig
{
    public int id;
    public double WindMin;
    public double WindMax;
    public int ArrowNum;
    /// <summary>
    /// The three task scores are kept as separate ints, one field per task.
    /// </summary>
    public int TaskOneScore;
    public int TaskTwoScore;
    public int TaskThreeScore;
    public int MoveSpeed;
    public int JianbaMode;
    public double JianBaDistance;
    public string Tip;
    public double HSpeed;
}
