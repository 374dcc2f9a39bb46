/// <summary>
/// Declares no members, so an instance carries no settings.
/// </summary>
public class QuiverConfig
{
}
