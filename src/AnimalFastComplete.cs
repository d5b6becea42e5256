/*
 * A UI button that finishes the current animal's treatment at once and loads the WaitingRoom
 * scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class AnimalFastComplete : MonoBehaviour {
	
	void FastComplete()
	{
		AnimalBase.Instance.FastCompleteMission();
		SceneManager.LoadScene("WaitingRoom");
	}
	
	void Awake()
	{
		GetComponent<Button>().onClick.AddListener(FastComplete);
	}

}
