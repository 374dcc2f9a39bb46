/// <summary>
/// One tip in TipsManager's queue, sent as the data of "Msg_Tips".
/// </summary>
public class TipInfo
{
}
