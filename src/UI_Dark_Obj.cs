/*
 * Fades the screen by changing the alpha of the _TintColor on a mesh held in front of the main
 * camera, and loads scenes behind that fade. While fadetobright is set, Update lowers the alpha
 * and raises EventOnLight at the end; while the static fadeout flag is set, it raises the alpha
 * and raises EventOnDrak once it reaches 1. Because fadeout is static, other scripts can start a
 * darkening by setting it directly. FadeDarkBright and FadeBrightDark start the second fade when
 * the first ends. With no target assigned, Start begins fully dark and fades to bright.
 */
using UnityEngine;
using System;
using UnityEngine.SceneManagement;
/**
 * this use the UI and 3D layer UI
 * because of this can not use the image alpha
 * fade will use this alpha 
 */
public class UI_Dark_Obj : MonoBehaviour
{
    private const float originBrightTime = 3f;
    private const float originDarkTime = 2f;
    /// <summary>
    /// Static, so any script can start or stop darkening without a reference to this component.
    /// </summary>
    public static bool fadeout = false;
    [SerializeField]
    GameObject target;
    Material dackobj;
    Color objcolor;
    string levelName;
    bool fadetobright = false;
    bool fadeDarkBright = false;
    bool fadeBrightDark = false;
    float brightTime = 0;
    float darkTime = 0;
    float brightAdd = 0;
    float darkAdd = 0;
    public static System.Action EventOnLight;
    public static System.Action EventOnDrak;
    /**
     * set a singleton for this
     */
    public static UI_Dark_Obj Instance = null;
    /**
     * fade default from bright to dark
     * alpha will be set to 0
     */
    public void FadeDark(float time = originDarkTime)
    {
        darkTime = time;
        // Rate in alpha per second: a 2-second fade adds 0.5 per second, about 0.0083 per frame at
        // 60 fps.
        darkAdd = 1.0f / darkTime;
        fadetobright = false;
        fadeout = true;
        // The alpha jumps to 0 wherever the fade was.
        objcolor.a = 0.0f;
    }
    /**
     * interchange to bright
     * alpha will be set to 1
     */
    public void FadeBright(float time = originBrightTime)
    {
        brightTime = time;
        brightAdd = 1.0f / brightTime;
        fadeout = false;
        fadetobright = true;
        objcolor.a = 1.0f;
    }
    /**
     * interchage bright and dark
     */
    public void FadeDarkBright()
    {
        brightTime = 1;
        brightAdd = 1.0f / brightTime;
        darkTime = 1;
        darkAdd = 1.0f / darkTime;
        fadeDarkBright = true;
        // Darkening runs first; Update starts the brightening when the alpha reaches 1.
        FadeDark(darkTime);
    }
    /**
     * interchange dark and bright
     */
    public void FadeBrightDark()
    {
        brightTime = 1;
        brightAdd = 1.0f / brightTime;
        darkTime = 1;
        darkAdd = 1.0f / darkTime;
        fadeBrightDark = true;
        // Brightening runs first; Update starts the darkening when the alpha drops below 0.01.
        FadeBright(brightTime);
    }
    /**
     * set the pos and rot 
     */
    public void ResetPosRos(Transform parent = null)
    {
        if (parent != null)
        {
            transform.parent = parent;
        }
        // One unit ahead on the parent's z axis, with rotation cleared.
        transform.localPosition = new Vector3(0, 0, 1 );
        transform.localEulerAngles = Vector3.zero;
    }
    /**
     * load the scene with the name
     */
    public void LoadScenes(string name, bool loading = false)
    {
        // The alpha is not reset, so darkening continues from its current value. The 1.2 second
        // wait is shorter than the 2-second fade, so the alpha has risen by about 0.6 when the
        // scene loads.
        darkTime = originDarkTime;
        darkAdd = 1.0f / darkTime;
        fadeout = true;
        levelName = name;
        if (loading)
            Invoke("BackFadeLoading", 1.2f);
        else
            Invoke("BackFade", 1.2f);
    }
    void BackFade()
    {
        fadeout = false;
        SceneManager.LoadScene(levelName);
    }
    void BackFadeLoading()
    {
        fadeout = false;
        // Passes the target scene name to the Loading scene through GameLoading's static fields.
        GameLoading.level = 0;
        GameLoading.levelName = levelName;
        SceneManager.LoadScene("Loading");
    }
    void OnDestroy()
    {
        Instance = null;
    }
    void Awake()
    {
        Instance = this;
    }
    void Start()
    {
        // Reparented under the main camera so the mesh follows the view.
        transform.parent = Camera.main.transform;
        ResetPosRos();
        dackobj = GetComponent<MeshRenderer>().material;
        // Reads the current tint so that later changes affect only the alpha.
        objcolor = dackobj.GetColor("_TintColor");
        if (target == null)
        {
            target = this.gameObject;
            objcolor.a = 1;
            dackobj.SetColor("_TintColor", objcolor);
            fadetobright = true;
        }
        brightTime = originBrightTime;
        brightAdd = 1.0f / brightTime;
        darkTime = originDarkTime;
        darkAdd = 1.0f / darkTime;
    }
    void Update()
    {
        if (fadetobright)
        {
            // Example: with brightAdd at 1/3, the alpha falls from 1 to below 0.01 in just under 3
            // seconds.
            objcolor.a -= Time.deltaTime * brightAdd;
            dackobj.SetColor("_TintColor", objcolor);
            // Compared against 0.01 rather than 0 because the per-frame steps rarely land exactly
            // on zero; the alpha may end slightly negative.
            if (objcolor.a < 0.01f)
            {
                fadetobright = false;
                if (EventOnLight != null)
                    EventOnLight();
                if (fadeBrightDark)
                {
                    fadeBrightDark = false;
                    // FadeDark sets fadeout, so the darkening block below takes its first step in
                    // this same frame.
                    FadeDark(darkTime);
                }
            }
        }
        if (fadeout)
        {
            // If the alpha is already at 1 or above, fadeout stays set and EventOnDrak does not
            // fire.
            if (objcolor.a < 1)
            {
                objcolor.a += Time.deltaTime * darkAdd;
                dackobj.SetColor("_TintColor", objcolor);
                if (objcolor.a >= 1)
                {
                    fadeout = false;
                    if (EventOnDrak != null)
                        EventOnDrak();
                    if (fadeDarkBright)
                    {
                        fadeDarkBright = false;
                        FadeBright(brightTime);
                    }
                }
            }
        }
    }
}
