/// <summary>
/// What BuySurePanel offers: BuyType 1 is arrows (id indexes arrowData), any other the bow sight.
/// </summary>
public class BuyData
{
    public int BuyType;
    public int price;
    public int id;
}
