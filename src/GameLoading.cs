/*
 * The Loading scene. The caller sets levelName (and level) before it loads "Loading"; on Start
 * this loads levelName in the background and raises EventLoading with the progress 0..100, one
 * step a frame towards what has been loaded (LoadingAnimatorCtrl follows it). At 100 it sets
 * cangoback (the back key is allowed on the menu once a level has loaded through here) and lets
 * the new scene open.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameLoading : MonoBehaviour
{
	/// <summary>
	/// 0: the main screen; every caller sets 0.
	/// </summary>
	public static int level;

	/// <summary>
	/// The scene to load; before anyone names one, the menu.
	/// </summary>
	public static string levelName = GameUtility.IntroMenu;

	public static System.Action<int> EventLoading;

	public static bool cangoback;

	IEnumerator Start()
	{
		AsyncOperation operation = SceneManager.LoadSceneAsync(levelName);
		operation.allowSceneActivation = false;

		int progress = 0;
		Loading(progress);
		while (progress < 100)
		{
			yield return null;
			// Without activation the load stops at 0.9, which means loaded.
			int loaded = Mathf.RoundToInt(Mathf.Clamp01(operation.progress / 0.9f) * 100);
			if (progress < loaded)
			{
				progress++;
				Loading(progress);
			}
		}

		cangoback = true;
		operation.allowSceneActivation = true;
	}

	void Loading(int progress)
	{
		if (EventLoading != null)
		{
			EventLoading(progress);
		}
	}
}
