/*
 * Formats whole seconds as zero-padded hours:minutes:seconds; for example, 3725 becomes 01:02:05.
 */
using UnityEngine;

public static class UtilFunction
{
    /// <summary>
    /// 将秒转化为时分秒
    /// </summary>
    public static string ConvertToTimeStr(int s)
    {
        int hour=s/3600;
        int min=s%3600/60;
        int second=s%3600%60;

        return string.Format("{0:D2}:{1:D2}:{2:D2}", hour, min, second);
    }
}
