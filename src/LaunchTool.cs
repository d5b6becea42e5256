/*
 * Runs once at game start through RuntimeInitializeOnLoadMethod. It adds a hidden, persistent
 * FpsShow object, creates the audio object, enables multitouch and targets 60 frames per second.
 */
using UnityEngine;

public class LaunchTool
{
	[RuntimeInitializeOnLoadMethod]
	static void Init(){
		GameObject go = new GameObject("FPS",typeof(FpsShow));
		go.hideFlags = HideFlags.HideInHierarchy;
		
		Object.DontDestroyOnLoad(go);

		FabricAudio.CreateFabricObject();
		
		Input.multiTouchEnabled = true;
		
		Application.targetFrameRate = 60;
		GameConfig config = new GameConfig();
		config.ConfigIOS();
	}
}
