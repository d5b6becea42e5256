/*
 * Holds FPS-related fields, but Start, Update and OnGUI have empty bodies, so nothing is drawn.
 */
using UnityEngine;

public class FpsShow : MonoBehaviour
{
    float fpsCounter;
    float timecount;
    string fps;
	GUIStyle gs;
    void Start()
    {
    }

    void Update()
    {
    }
    void OnGUI()
    {
    }
}
