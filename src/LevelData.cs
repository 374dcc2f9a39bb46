/// <summary>
/// A level's saved result: the best medal (Metal) and score.
/// </summary>
public class LevelData
{
    public int id;
    public int Metal;
    public int Score;
}
