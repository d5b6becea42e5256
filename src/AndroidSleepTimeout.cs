/*
 * Counts down from the last input, and when sleepTimeout seconds pass with none, locks the device
 * through the native SleepManager. If device admin was not active at startup, it hands screen
 * sleep back to the system setting instead. Focus, resume, scene loads and releases of mouse or
 * touch restart the countdown; presses and pauses stop it. The object survives scene changes, and
 * while the countdown runs Unity's own screen sleep is switched off.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class AndroidSleepTimeout : MonoBehaviour 
{
    /// <summary>
    /// In seconds; SetSleepTime replaces it with the value it is given.
    /// </summary>
    [SerializeField] private float sleepTimeout = 180;

    private float currentTime;
    private Coroutine coroutine;
    private bool touchDown;
    AndroidJavaObject manager;
    /// <summary>
    /// Read only once, in Awake.
    /// </summary>
    bool adminRequestedAndDeny;

	void Awake () 
    {
        DontDestroyOnLoad(this.gameObject);

        AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject mActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");

        using (AndroidJavaClass sleepMgrClass = new AndroidJavaClass("com.dortetro.animaldoctor.SleepManager"))
        {
            manager = sleepMgrClass.CallStatic<AndroidJavaObject>("init", mActivity);

            bool adminActive = manager.Call<bool>("isAdminActive");
            if (!adminActive)
            {
                adminRequestedAndDeny = true;
            }
        }


	}

    void OnApplicationPause(bool b)
    {
        if (b)
        {
            CancelSleep();
        }
        else
        {
            SetSleepTime(sleepTimeout);
        }
    }

    void OnApplicationFocus(bool b)
    {
        if (b)
        {
           SetSleepTime(sleepTimeout);
        }
        else
        {
           CancelSleep();
        }
    }

    void OnLevelWasLoaded(int level)
    {
        SetSleepTime(sleepTimeout);
    }

    void Start()
    {
        SetSleepTime(sleepTimeout);
    }
	
    IEnumerator Sleep()
    {
       

        // The deadline is fixed when the coroutine starts, e.g. starting at Time.time 10 with 180
        // fires once Time.time reaches 190.
        currentTime = Time.time + sleepTimeout;
        

        while (Time.time < currentTime)
        {
            yield return null;
        }
        
        // Any exception from the native call is swallowed, so the coroutine still restarts below.
        try
        {
            if (adminRequestedAndDeny)
            {
                Screen.sleepTimeout = SleepTimeout.SystemSetting;
            }
            else
            {
                manager.Call("lockNow");
            }
        }
        catch
        {

        }

        // Restarts itself, so the action repeats every sleepTimeout seconds until input cancels
        // it.
        coroutine = StartCoroutine(Sleep());
    }

    public void SetSleepTime(float time)
    {
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        sleepTimeout = time;
        CancelSleep();
        touchDown = false;
        coroutine = StartCoroutine(Sleep());
    }

    public void CancelSleep()
    {
        if (coroutine != null)
        {
            StopCoroutine(coroutine);
        }
    }

    void Update()
    {
        if (Input.GetMouseButtonDown(0) ||
                   Input.GetMouseButtonDown(1) ||
                   Input.GetMouseButtonDown(2))
        {
            CancelSleep();
        }
        else
        if (Input.GetMouseButtonUp(0) ||
            Input.GetMouseButtonUp(1) ||
            Input.GetMouseButtonUp(2))
        {
            SetSleepTime(sleepTimeout);
        }

        // touchDown makes the cancel happen only on the first frame with touches, and the restart
        // happen once when all touches end; SetSleepTime clears it.
        if (!touchDown && Input.touchCount > 0)
        {
            CancelSleep();
            touchDown = true;
        }
        else if (touchDown && Input.touchCount <= 0)
        {
            SetSleepTime(sleepTimeout);
        }
    }
}
