/*
 * Picks the UI language once in Awake from AndroidSDK.GetCountryISO and normalises it into the
 * static LangABBR. LangABBR then selects the matching child of a panel and a language-specific
 * title prefab, falling back to English in both cases. On a Chinese system GetCountryISO calls
 * into rrsdk, so AndroidSDK's Awake must have run first.
 */
using UnityEngine;
using System;

public class LangConfig : MonoBehaviour
{
    public static string LangABBR = "ja";

    public static LangConfig Instance;
    public static bool getLang;

    public void SetMoreAppAndTitle(Transform moreApp)
    {
        SetMultiLang(moreApp);
        do_multi_lang_static_title("B01_Title_LittleFox");
    }

    void Awake()
    {
        Instance = this;
        GetPreferredLanguage(GetDeviceLanguage());
    }

    string GetDeviceLanguage()
    {
        return AndroidSDK.GetCountryISO();
    }

    void GetPreferredLanguage(string lang)
    {
        LangABBR = lang;
        if (LangABBR.Contains("zh"))
        {
            LangABBR = LangABBR.Contains("Hans") ? "zh-Hans" : "zh-Hant";
        }
        else
        {
            LangABBR = LangABBR.Substring(0, 2);
        }

        Debug.Log("Get Preferred Language Pre -> " + lang);
        Debug.Log("Get Preferred Language Cur -> " + LangABBR);
    }


    public void SetMultiLang(Transform moreApp)
    {
        bool check = false;
        GameObject en = null;

        foreach (Transform item in moreApp)
        {
            // The code is the text after the last underscore, e.g. "Icon_de" gives "de"; a name
            // with no underscore gives the whole name.
            string w = item.name.Substring(item.name.LastIndexOf('_') + 1);

            if (w == "en")
            {
                en = item.gameObject;
            }

            if (w != LangABBR)
            {
                item.gameObject.SetActive(false);
            }
            else
            {
                check = true;
                item.gameObject.SetActive(true);
            }
        }


        // If no child matched, the child ending in "_en" is shown; if several match, all of them
        // stay active.
        if (!check && en != null)
        {
            en.SetActive(true);
        }
    }

    private void do_multi_lang_static_title(string name)
    {
        // Loads e.g. Title/B01_Title_LittleFox_de, or the _en prefab when that one is missing.
        UnityEngine.Object obj = Resources.Load("Title/" + name + "_" + LangABBR);
        if (obj == null)
        {
            obj = Resources.Load("Title/" + name + "_en");
        }
        GameObject bus = Instantiate(obj) as GameObject;
        bus.SetActive(false);

        Transform ParentBus;
        //find Title Pos
        if (ZalviRen.RR_ScreenState.GetScreenSize() == ZalviRen.RR_ScreenState.EScreenSize._16to9)
        {
            ParentBus = GameObject.Find("TitlePos_16:9").transform;
        }
        else
        {
            ParentBus = GameObject.Find("TitlePos_4:3").transform;
        }
        // Setting parent keeps the world pose, so the local position and rotation are zeroed to
        // sit exactly on the anchor.
        bus.transform.parent = ParentBus;
        bus.transform.localPosition = Vector3.zero;
        bus.transform.localEulerAngles = Vector3.zero;
    }
}
