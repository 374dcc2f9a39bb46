/// <summary>
/// One arrow, from arrowconfig.
/// </summary>
public class ArrowConfig
{
    public int id;
    public string Name;
    public double Defend;
    public int Price;
    public string Desc;
}
