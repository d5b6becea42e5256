/*
 * Drives Android startup. Awake binds the Unity activity and a native rrsdk object, then asks the
 * activity whether storage permission is held. With permission the game starts at once, unless an
 * expansion path exists without its main file; in that case the file is fetched, waited for and
 * loaded first. Without permission, a permission panel in the device language is shown and the
 * activity is asked to request access. Start then runs a license check until a purchase flag is
 * stored. Static helpers wrap rrsdk calls for dialogs, language and backgrounding, and all of them
 * rely on Awake having set _rrsdk.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public class AndroidSDK : MonoBehaviour
{
    /// <summary>
    /// Passed unchanged to the native InitLVL call in LVLCheck.
    /// </summary>
    private const string BASE64_PUBLIC_KEY = "YOUR_BASE64_PUBLIC_KEY";
    #region Android 驗證
    /// <summary>
    /// Expansion file path from GooglePlayDownloader; it is set in CheckPermissionOnAwake and
    /// reused by loadLevel while it polls for the main file.
    /// </summary>
    private string expPath;
    /// <summary>
    /// Guards loadLevel so the main expansion file is loaded at most once per instance, even if the
    /// coroutine were started twice.
    /// </summary>
    private bool downloadStarted = false;

    /// <summary>
    /// jc is the UnityPlayer class and jo its current activity, which answers HasPermission and
    /// handles every permission request call.
    /// </summary>
    AndroidJavaClass jc;
    AndroidJavaObject jo;

    /// <summary>
    /// Language code that PopUpText passes to SetText; "en" matches no case there, so the texts
    /// already set are kept.
    /// </summary>
    public string getISO= "en";
    /// <summary>
    /// English defaults for the three permission messages; SetText overwrites them for the
    /// languages it knows, and PopUpText shows one of them in uitext.
    /// </summary>
    private string text1 = "This app uses the external storage of your device.\n\u00A0Please grant permission for the external storage to be used so our app runs smoothly on your device.";
    private string text2 = "To load our app we need read and write permission to the external storage of your device. Without this permission the app can not start.";
    private string text3 = "This app uses the external storage of your device. Please go to your device settings and grant permission to read and write the external storage, so our app runs smoothly on your device.";
    #endregion


    /// <summary>
    /// Static, so the static helpers below can reach it. It is set in Awake before
    /// CheckPermissionOnAwake, which needs it for GetCountryISO on a Chinese system.
    /// </summary>
    private static AndroidJavaObject _rrsdk = null;

    /// <summary>
    /// The activity and the rrsdk bridge must be set before CheckPermissionOnAwake, which calls
    /// into them straight away. The three panels are hidden first so each branch shows only what it needs.
    /// </summary>
    private void Awake()
    {
        jc = new UnityEngine.AndroidJavaClass("com.unity3d.player.UnityPlayer");
        jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        // The using block disposes only the class handle; the object returned by init stays
        // referenced in _rrsdk.
        using (AndroidJavaClass jclass = new AndroidJavaClass("com.rrsdk.RRClass"))
        {
            Debug.Log("init rrsdk SDK !!!!");
            _rrsdk = jclass.CallStatic<AndroidJavaObject>("init", jo);
        }

        gameloadingbar.SetActive(false);
        gameloading.SetActive(false);
        gameUI.SetActive(false);
        CheckPermissionOnAwake();
    }

    /// <summary>
    /// Asks for device admin through the native SleepManager, the same class AndroidSleepTimeout
    /// calls lockNow on. BindAdmin is stored whether or not the user accepts, so the request is
    /// made at most once per install.
    /// </summary>
    private void RequestLockPermission()
    {
        if (!PlayerPrefs.HasKey("BindAdmin"))
        {
            AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject mActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");

            using (AndroidJavaClass sleepMgrClass = new AndroidJavaClass("com.dortetro.animaldoctor.SleepManager"))
            {
                AndroidJavaObject mgr = sleepMgrClass.CallStatic<AndroidJavaObject>("init", mActivity);

                // The request is made only when admin is not already active.
                bool adminActive = mgr.Call<bool>("isAdminActive");
                if (!adminActive)
                {
                    mgr.Call("RequestAdminPermission");

                }
            }

            PlayerPrefs.SetInt("BindAdmin", 1);
        }

    }

    /// <summary>
    /// With permission: if there is no expansion path, or its main file is already present, the
    /// game starts at once. If a path exists but the main file does not, FetchOBB starts the fetch
    /// and loadLevel waits for it. Without permission, the panel is shown and a request is made.
    /// </summary>
    private void CheckPermissionOnAwake()
    {
        bool hasPermission = jo.Call<bool>("HasPermission");
        if (hasPermission)
        {
            Debug.Log("Already HasPermission  Enter Game");
            expPath = GooglePlayDownloader.GetExpansionFilePath();
            if (expPath != null)
            {
                string mainPath = GooglePlayDownloader.GetMainOBBPath(expPath);
                print(expPath);
                print(mainPath);
                if (mainPath == null)
                {
                    GooglePlayDownloader.FetchOBB();
                    StartCoroutine(loadLevel());
                }
                else
                {
                    EnterGame();
                }

            }
            else
            {
                EnterGame();
            }

        }
        else
        {

            //UpdateISO
            string languageCode = GetCountryISO();

            // Normalises the code for SetText. "zh-Hans" stays "zh-Hans", any other zh code
            // becomes "zh-Hant", and other codes keep their first two letters, e.g. "de" stays
            // "de". GetCountryISO only returns codes of two or more characters, so Substring(0,2)
            // has enough to cut.
            if (languageCode.Contains("zh"))
            {             
                languageCode = languageCode.Contains("Hans") ? "zh-Hans" : "zh-Hant";
            }
            else
            {
                languageCode = languageCode.Substring(0,2);
            }

            gameUI.SetActive(true);
            SetText(languageCode);

            // CheckP marks that the first request has been made. The first launch without
            // permission calls FirstPermissionCheck, and every later one calls DoRequestTwo. The
            // flag is saved right after the call, whatever the user answers.
            if (!PlayerPrefs.HasKey("CheckP"))
            {
                jo.Call("FirstPermissionCheck");
                PlayerPrefs.SetString("CheckP", "permission");
            }
            else
            {
                jo.Call("DoRequestTwo");
            }

        }
    }

    /// <summary>
    /// Public, with no caller in this file; it asks the activity to run DoRequest again.
    /// </summary>
    public void HitPermission()
    {
        jo.Call("DoRequest");
    }

 

    /// <summary>
    /// Polls every half second until GetMainOBBPath returns a path, with no limit on the wait, then
    /// loads that file through WWW with version 0. On a load error the permission panel is shown
    /// again instead of entering the game; on success EnterGame runs.
    /// </summary>
    protected IEnumerator loadLevel()
    {
        string mainPath;
        do
        {
            yield return new WaitForSeconds(0.5f);
            mainPath = GooglePlayDownloader.GetMainOBBPath(expPath);
            print("waiting mainPath " + mainPath);
        } while (mainPath == null);

        if (!downloadStarted)
        {
            downloadStarted = true;
            string uri = "file://" + mainPath;
            print("downloading " + uri);
            WWW www = WWW.LoadFromCacheOrDownload(uri, 0);
            yield return www;
            if (www.error != null)
            {
                print("wwww error " + www.error);
                gameUI.SetActive(true);
            }
            else
            {
                EnterGame();
            }
        }
    }

    /// <summary>
    /// Shared end of every successful startup path. It requests device admin once, records the
    /// permission in the static havepermission flag, swaps the permission panel for the loading
    /// screen, and shows the loading bar half a second later.
    /// </summary>
    private void EnterGame()
    {
        Debug.Log("User Set Allow Permission");
        RequestLockPermission();
        havepermission = true;
        gameloading.SetActive(true);
        gameUI.SetActive(false);
        // Invoke looks the method up by name, so renaming DelayShowBar stops the bar from
        // appearing without any compile error.
        Invoke("DelayShowBar", 0.5f);
        
    }

    void DelayShowBar()
    {
        gameloadingbar.SetActive(true);
        // Hides gameUI again so the panel stays hidden even if it was shown during the half-second
        // delay.
        gameUI.SetActive(false);
    }

    /// <summary>
    /// Runs after Awake, which has set _rrsdk.
    /// </summary>
    private void Start()
    {
        //this more important
        if (!PlayerPrefs.HasKey("Purchased"))
        {
            // Only the key's presence matters. LVLResult stores it with an empty value on result
            // "256", so later launches skip the license check.
            LVLCheck();
        }
        
    }

    /// <summary>
    /// Like every static helper here, this needs AndroidSDK.Awake to have run first; before that
    /// _rrsdk is null and the call throws NullReferenceException.
    /// </summary>
    public static void GoBack()
    {
        _rrsdk.CallStatic("GoBackground");
    }

    /// <summary>
    /// Get game language code (return SDK setting)
    /// </summary>
    /// <returns></returns>
    public static string GetLanguageISO()
    {
        // CallStatic on the object invokes a static Java method of the object's class.
        return _rrsdk.CallStatic<string>("GetGameLanguageISO");
    }


    /// <summary>
    /// Get the language code from the device's system language
    /// </summary>
    /// <returns></returns>
    public static string GetCountryISO()
    {
        // The table is local and rebuilt on each call, separate from the static dicLangWord field
        // declared further down.
        Dictionary<string, string> dicLangWord = new Dictionary<string, string>();
        dicLangWord.Add("German", "de");
        dicLangWord.Add("English", "en");
        dicLangWord.Add("Spanish", "es");
        dicLangWord.Add("French", "fr");
        dicLangWord.Add("Italian", "it");
        dicLangWord.Add("Japanese", "ja");
        dicLangWord.Add("Korean", "ko");
        dicLangWord.Add("Dutch", "nl");
        dicLangWord.Add("Portuguese", "pt");
        dicLangWord.Add("Russian", "ru");
        dicLangWord.Add("Swedish", "sv");
        dicLangWord.Add("Thai", "th");
        dicLangWord.Add("Turkish", "tr");
        dicLangWord.Add("Chinese", "zh");
        dicLangWord.Add("ChineseSimplified", "zh-Hans");
        dicLangWord.Add("ChineseTraditional", "zh-Hant");

        // Application.systemLanguage is an enum, so the lookup key is its name, e.g.
        // SystemLanguage.German gives "German", which maps to "de".
        string systemLang = Application.systemLanguage.ToString();
        Debug.Log("systemLang"+systemLang);
        // Plain Chinese does not say which script to use, so the user's country from rrsdk
        // decides: "TW" in any case gives zh-Hant, and any other country gives zh-Hans.
        // ChineseSimplified and ChineseTraditional are found in the table instead.
        if(systemLang == "Chinese")
        {
            string iso = _rrsdk.CallStatic<string>("GetUserCountryISO");
            iso = iso.ToLower();
            if(iso=="tw")
            {
                Debug.Log("Hant");
                return "zh-Hant";
            }
            Debug.Log("Hans");
            return "zh-Hans";
        }
        
        if (dicLangWord.ContainsKey(systemLang))
        {
            Debug.Log("is " + dicLangWord[systemLang]);
            return dicLangWord[systemLang];
        }
        else
        {
            // Any language not in the table, e.g. Polish, falls back to English.
            Debug.Log("is en");
            return "en";
        }
    }


    /// <summary>
    /// All five arguments go unchanged to the native ShowMessageBoxWithButtons; nothing is checked
    /// on this side.
    /// </summary>
    public static void PopupTwoButton(string title, string msg, string btok, string btcancel, int num)
    {
        _rrsdk.CallStatic("ShowMessageBoxWithButtons", title, msg, btok, btcancel, num);
    }

    /// <summary>
    /// Pop up a SDK alertView with one buttons.
    /// </summary>
    /// <param name="msg"></param>
    public static void PopupOneButton(string msg, string btok, int num)
    {
        _rrsdk.CallStatic("ShowMessageBox", msg, btok, num);
    }

    
    /// <summary>
    /// gameloading, gameloadingbar and gameUI are used from Awake on, so they must be assigned in
    /// the Inspector before the scene runs; gameBt and uitext are used only by PopUpText.
    /// </summary>
    public GameObject gameloading;
    public GameObject gameloadingbar;
    public GameObject gameUI;
    public GameObject gameBt;
    public Text uitext;
    /// <summary>
    /// Need use android SDK
    /// Execute LVL verification
    /// </summary>
    public void LVLCheck()
    {
        // Unlike the other rrsdk calls, this is an instance call on the object returned by init.
        _rrsdk.Call("InitLVL", BASE64_PUBLIC_KEY);
    }

    // this function will be called by ZALVIREN SDK
    private void MessageBoxWithButtonClick(string msg)
    {
        Debug.LogError(msg);
    }

    // this function will be called by ZALVIREN SDK
    private void MessageBoxClick(string msg)
    {
        // Any message containing "561" quits the app, e.g. "561" or "code561"; other messages are
        // ignored.
        if(msg.Contains("561"))
            Application.Quit();
    }

    /// <summary>
    /// tex picks the message: "text1" and "text2" show those texts, and any other value shows text3
    /// and hides gameBt, leaving the panel without its button.
    /// </summary>
    private void PopUpText(string tex)
    {
        SetText(getISO);
        if (tex == "text1")
        {
            uitext.text = text1;
        }
        else if(tex=="text2")
        {
            uitext.text = text2;
        }
        else
        {
            uitext.text = text3;
            gameBt.SetActive(false);
        }
    }

    /// <summary>
    /// Only "256" changes stored state, by saving the Purchased key. Every result, including codes
    /// not listed here, is also logged to Fabric Answers under the event LVL.
    /// </summary>
    private void LVLResult(string s)
    {
        Debug.Log(s);
        if (s == "561")
        {
            Fabric.Answers.Answers.LogCustom("LVL", new Dictionary<string, object>
            {
                { "Result", "Not Purchased" }
            });
        }
        else if (s == "256")
        {
            PlayerPrefs.SetString("Purchased", string.Empty);
            Fabric.Answers.Answers.LogCustom("LVL", new Dictionary<string, object>
            {
                { "Result", "Purchased" }
            });
        }
        else if (s == "291")
        {
            Fabric.Answers.Answers.LogCustom("LVL", new Dictionary<string, object>
            {
                { "Result", "timeout or failure" }
            });
        }
        else
        {
            Fabric.Answers.Answers.LogCustom("LVL", new Dictionary<string, object>
            {
                { "Result", "other failure code: " + s }
            });
        }
    }

    private static Dictionary<string, string> dicLangWord;
    /// <summary>
    /// Set true by EnterGame; static, so it is shared by all instances and readable as
    /// AndroidSDK.havepermission.
    /// </summary>
    public static bool havepermission;
    private static Dictionary<string, int> ck;
    

    /// <summary>
    /// Overwrites all three texts for each listed code. "en" and any unlisted code leave the texts
    /// as they were, so they are English only if no other language was set earlier.
    /// </summary>
    private void SetText(string lan)
    {
        switch (lan)
        {
            case "zh-Hans":
                text1 = "本App使用设备的外部存储。\n 请授予外部存储的使用权限，以使我们的 App 可以在你的设备上顺利运行。";
                text2 = "在加载本App前，我们需要设备外部存储的读写权限。如果没有此授权，本 App 无法启动。";
                text3 = "本App使用设备的外部存储。请至设备的“设置”，授予外部存储的读写权限，以使我们的 APP 可以在你的设备上顺利运行。";
                break;
            case "zh-Hant":
                text1 = "本App使用設備的外部存儲。\n 請授予外部存儲的使用權限，以使我們的 App 可以在你的設備上順利運行。";
                text2 = "在加載本App前，我們需要設備外部存儲的讀寫權限。如果沒有此授權，本 App 無法啟動。";
                text3 = "本App使用設備的外部存儲。請至設備的“設置”，授予外部存儲的讀寫權限，以使我們的 APP 可以在你的設備上順利運行。";
                break;
            case "de":
                text1 = "Diese App verwendet den externen Speicher Ihres Geräts.\n Bitte geben Sie den externen Speicher für die Nutzung frei, um einen reibungslosen Betrieb Ihrer App auf dem Gerät sicherzustellen.";
                text2 = "Um unsere App zu laden, muss der externe Speicher Ihres Geräts sowohl Lese- als auch Schreibrechte bereitstellen. Ohne diese Rechte kann die App nicht gestartet werden.";
                text3 = "Diese App verwendet den externen Speicher Ihres Geräts. Bitte geben Sie unter Geräteeinstellungen Lese- und Schreibrechte für den externen Speicher frei, um einen reibungslosen Betrieb Ihrer App auf dem Gerät sicherzustellen.";
                break;
            case "es":
                text1 = "Esta app utiliza el almacenamiento externo de tu dispositivo.\n Por favor, concede permisos para utilizar el almacenamiento externo y que la aplicación se ejecute sin problemas en tu dispositivo.";
                text2 = "Para cargar nuestra app necesitamos que concedas permisos de lectura y escritura en el almacenamiento externo de tu dispositivo. Sin este permiso, la app no podrá ejecutarse.";
                text3 = "Esta app utiliza el almacenamiento externo de tu dispositivo. Por favor, concede permisos de lectura y escritura en el almacenamiento externo para que nuestra app se ejecute sin problemas en tu dispositivo.";
                break;
            case "fr":
                text1 = "Cette application utilise le stockage externe de l’appareil.\n\u00A0Veuillez donner l’autorisation d'utiliser le stockage externe pour que notre application fonctionne correctement sur votre appareil.";
                text2 = "Pour charger notre application, nous devons lui donner l’autorisation d'accéder en lecture et en écriture au stockage externe de l’appareil. Sans cette autorisation, l’application ne peut pas démarrer.";
                text3 = "Cette application utilise le stockage externe de l’appareil. Rendez-vous dans les paramètres de votre appareil et donnez à l'application l'autorisation d'accéder en lecture et en écriture au stockage externe pour que notre application puisse fonctionner correctement sur votre appareil.";
                break;
            case "it":
                text1 = "Quest’app utilizza la memoria esterna del tuo dispositivo.\n Acconsenti all’uso della memoria esterna, in modo tale che la nostra app possa funzionare al meglio sul tuo dispositivo.";
                text2 = "Per caricare l’app, è necessario il permesso di lettura e scrittura sulla memoria esterna del tuo apparecchio. In assenza del permesso, l’app non potrà essere avviata.";
                text3 = "Quest’app utilizza la memoria esterna del tuo dispositivo. Accedi alle impostazioni del tuo dispositivo e concedi il permesso di lettura e scrittura sulla memoria esterna, in modo tale che la nostra app possa funzionare al meglio.";
                break;
            case "ja":
                text1 = "このアプリはデバイスの外部ストレージを使用します。\nデバイス上でアプリが正常に動作するよう、外部ストレージへのアクセスを許可してください。";
                text2 = "アプリをロードするためには、外部ストレージへの読み取りおよび書き込みアクセス許可が必要です。権限の許可なしではアプリは起動することができません。";
                text3 = "このアプリはデバイスの外部ストレージを使用します。デバイス上でアプリが正常に動作するよう、デバイスの設定から外部ストレージへの読み取りおよび書き込みアクセス権を許可してください。";
                break;
            case "ko":
                text1 = "이앱은사용자기기의외부저장공간을사용합니다.\n 사용하시는기기에서앱이원활하게작동되도록,앱의외부저장공간사용권한을허가하십시오.";
                text2 = "이앱을로딩하려면사용기기의외부저장공간을읽고기록할수있어야합니다.이러한사용권한없이는앱을시작할수없습니다.";
                text3 = "이앱은사용자기기의외부저장공간을사용합니다.앱의원활한작동을위해,사용기기의설정으로이동하여앱이외부저장공간을읽고기록할수있도록사용권한을허가하십시오.";
                break;
            case "nl":
                text1 = "Dezeappgebruikt de externe opslag van uwapparaat.\n Verleentoestemmingom de externe opslagtegebruiken, zodat de appsoepel werkt opuwapparaat.";
                text2 = "On onzeapptelezen, hebbenwelees- en schrijfmachtigingnodigvoor de externe opslag van uwapparaat. Zonderdezetoestemmingkan de appniet starten.";
                text3 = "Dezeappgebruikt de externe opslag van uwapparaat. Ganaar de instellingen van uwapparaat en verleenlees- en schrijftoestemmingvoor de externe opslag. Dan kanonzeappsoepelopuwapparaatwerken.";
                break;
            case "pt":
                text1 = "Esse app usa o armazenamento externo de seu aparelho.\n Por favor, aceite a utilização do armazenamento externo para que o nosso app possa funcionar normalmente em seu aparelho.";
                text2 = "Para carregar nosso app precisamos de permissão de leitura e gravação em seu aparelho. Sem essa permissão, o app não se pode iniciar.";
                text3 = "Esse app usa o armazenamento externo de seu aparelho. Vá aos ajustes do aparelho e dê permissão de leitura e gravação no armazenamento externo, para que o nosso app possa funcionar normalmente no seu aparelho.";
                break;
            case "ru":
                text1 = "Это приложение использует внешнюю память вашего устройства.\n Дайте разрешение на использование внешней памяти вашего устройства,  чтобы наше приложение без проблем работало на вашем устройстве.";
                text2 = "Чтобы загрузить наше приложение, нужно дать разрешение на чтение и запись данных во внешней памяти вашего устройства.";
                text3 = "Это приложение использует внешнюю память вашего устройства. Зайдите в настройки вашего устройства и дайте разрешение на чтение и запись данных во внешней памяти вашего устройства, чтобы наше приложение без проблем работало на вашем устройстве.";
                break;
            case "sv":
                text1 = "Den här appen använder den externa lagringen på din enhet.\n Vänligen bevilja behörighet för användning av den externa lagringen ,som ska användas så vår app fungerar smidigt på din enhet.";
                text2 = "För att ladda vår app behöver vi läs- och skrivbehörighet till den externa lagringen på enheten. Utan det här tillståndet kan appen inte starta.";
                text3 = "Den här appen använder den externa lagringen på enheten. Gå till enhetens inställningar och bevilja behörighet att läsa och skriva den externa lagringen, så vår app fungerar smidigt på enheten.";
                break;
            case "tr":
                text1 = "Bu uygulama, cihazınızın harici belleğini kullanır.\n Uygulamamızın cihazınızda sorunsuz çalışabilmesi içinlütfen harici bellek kullanımına izin verin.";
                text2 = "Uygulamamızın yüklenebilmesi için cihazınızın harici belleğineoku ve yaz izni gerekmektedir. Bu izin olmadan uygulama başlatılamaz.";
                text3 = "Bu uygulama, cihazınızın harici belleğini kullanır.Uygulamamızın cihazınızda sorunsuz çalışabilmesi için lütfen cihazınızın ayarlarına girip harici belleğe oku ve yaz iznini verin.";
                break;
        }
    }
}
