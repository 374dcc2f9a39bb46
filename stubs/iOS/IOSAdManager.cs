// Stand-in for the iOS ad manager that keeps the ad SDK's availability flags: no ad network here, so no ad is ever available.
public class IOSAdManager
{
    private static IOSAdManager _instance;

    public bool hasGiftAd;
    public bool hasVideo;
    public bool hasNative;

    public static IOSAdManager GetInstance()
    {
        if (_instance == null)
        {
            _instance = new IOSAdManager();
        }
        return _instance;
    }
}
