/// <summary>
/// One day of the 7-day sign-in cycle, from signconfig.
/// </summary>
public class SignConfig
{
    public int day;
    public bool sign;
    public int coin;
}
