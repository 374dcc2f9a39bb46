/// <summary>
/// One bow, from bowconfig. Power is added to 1 as the launch speed factor.
/// </summary>
public class BowConfig
{
    public int id;
    public string Name;
    public double Power;
    public int Price;
    public string Desc;
}
