/// <summary>
/// Where a full-screen ad is shown, passed to SDKManager.ShowFullScreenAd as an int.
/// </summary>
public enum FullScreenAdPos
{
    Back,
}
