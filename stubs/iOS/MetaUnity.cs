// Stand-in for the iOS ad SDK's MetaUnity bridge: no ad network here, so commands are dropped.
public class MetaUnity
{
    public enum META_CMD_ENUM
    {
        META_BANNER_AD_SHOW,
        META_BANNER_AD_HIDE,
        META_INTERSTIAL_AD_SHOW,
        META_GIFT_AD_CHECK,
        META_GIFT_AD_SHOW,
        META_VEDIO_AD_CHECK,
        META_VEDIO_AD_SHOW,
        META_NATIVE_AD_CHECK,
        META_NATIVE_AD_SHOW,
        META_NATIVE_AD_HIDE
    }

    public static void invokeMeta(int cmd, string param)
    {
    }
}
