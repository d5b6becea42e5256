/*
 * Static helpers that each test whether the app runs on the iPhone player platform.
 */
using UnityEngine;

public class xCodeBridge {

	public	static void ShowMoreApps() {
		if( Application.platform == RuntimePlatform.IPhonePlayer ){

			
		}
	}
	
	public	static void GetPath(string thepath) {
		if( Application.platform == RuntimePlatform.IPhonePlayer ){

			
		}	
	}
	
}
