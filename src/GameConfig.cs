/*
 * Holds device-class flags, all false by default; ConfigIOS has an empty body and sets none of
 * them.
 */
using UnityEngine;

public class GameConfig
{
    //是否低端机
    public static bool IsLowDevices = false;
    //是否中端机
    public static bool IsMedDevices = false;
    //是否是高清屏幕
    public static bool IsRetina = false;

    public static bool isIphone = false;

    public void ConfigIOS()
    {
    }
}
