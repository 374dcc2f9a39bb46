/// <summary>
/// One hero, from heroconfig.
/// </summary>
public class HeroConfig
{
    public int id;
    public string name;
    public int price;
}
