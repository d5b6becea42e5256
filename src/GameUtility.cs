/*
 * Scene names as string constants, passed to loaders such as UI_Dark_Obj.LoadScenes and
 * GameLoading.
 */
using UnityEngine;

public class GameUtility
{
    public static readonly string IntroMenu = "IntroMenu"; 	// 开始菜单
    public static readonly string WaitingRoom = "WaitingRoom"; 	 // 等待室
    public static readonly string DoctorOffice = "DoctorOffice";  // 医生办公室
	public static readonly string EndingScene = "EndingScene";
}
