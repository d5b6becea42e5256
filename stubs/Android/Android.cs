// Stand-in for Unity's Android bridge (UnityEngine.AndroidJavaObject, AndroidJavaClass) and, in
// AndroidJavaSide, for the Java code behind it: the UnityPlayer activity, com.rrsdk.RRClass and
// the game's SleepManager class. Calls are answered from host settings and logged; the
// Java side's messages to Unity (PopUpText, LVLResult, MessageBoxClick) are delivered by
// GameObject.SendMessage at the start of the next frame, as UnitySendMessage would.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        internal readonly string className;

        internal AndroidJavaObject(string className)
        {
            this.className = className;
        }

        public void Call(string methodName, params object[] args)
        {
            AndroidJavaSide.Invoke(className, methodName, args);
        }

        public ReturnType Call<ReturnType>(string methodName, params object[] args)
        {
            return (ReturnType)AndroidJavaSide.Invoke(className, methodName, args);
        }

        public void CallStatic(string methodName, params object[] args)
        {
            AndroidJavaSide.Invoke(className, methodName, args);
        }

        public ReturnType CallStatic<ReturnType>(string methodName, params object[] args)
        {
            return (ReturnType)AndroidJavaSide.Invoke(className, methodName, args);
        }

        public FieldType GetStatic<FieldType>(string fieldName)
        {
            return (FieldType)AndroidJavaSide.GetStatic(className, fieldName);
        }

        public void Dispose()
        {
        }

        public override string ToString()
        {
            return AndroidJavaSide.ShortName(className);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }
    }

    /// <summary>
    /// The Java side. Settings are public static fields (ResetState restores the defaults); Calls
    /// and Sent are logs. The licence check InitLVL always answers LVLResult("561") (not licensed)
    /// and shows message box 561; no setting changes that.
    /// </summary>
    public static class AndroidJavaSide
    {
        private const string UnityPlayerClass = "com.unity3d.player.UnityPlayer";
        private const string ActivityClass = "com.unity3d.player.UnityPlayerActivity";
        private const string RRClass = "com.rrsdk.RRClass";
        private const string NotLicensed = "561";

        /// <summary>Answer of the activity's HasPermission (storage permission).</summary>
        public static bool HasStoragePermission = true;
        /// <summary>
        /// What the activity sends to PopUpText after a permission request (FirstPermissionCheck,
        /// DoRequestTwo, DoRequest), e.g. "text1", "text2", "text3"; null sends nothing.
        /// </summary>
        public static string PermissionRequestAnswer = null;
        /// <summary>Answer of SleepManager.isAdminActive (device admin).</summary>
        public static bool AdminActive = false;
        /// <summary>Whether the user grants device admin when RequestAdminPermission asks.</summary>
        public static bool AdminGrantedOnRequest = false;
        /// <summary>Answer of RRClass.GetUserCountryISO.</summary>
        public static string CountryISO = "US";
        /// <summary>Answer of RRClass.GetGameLanguageISO.</summary>
        public static string GameLanguageISO = "en";
        /// <summary>Name of the GameObject the Java side sends its messages to.</summary>
        public static string UnityObjectName = "AndroidSDK";

        private static readonly List<string> s_Calls = new List<string>();
        private static readonly List<string> s_Sent = new List<string>();
        private static readonly List<KeyValuePair<string, string>> s_Queue = new List<KeyValuePair<string, string>>();
        private static readonly List<KeyValuePair<int, bool>> s_MessageBoxes = new List<KeyValuePair<int, bool>>();

        /// <summary>
        /// Every Java call in order: "Class.method" plus "(arg, arg)" when it has arguments, with
        /// the short class name, e.g. "SleepManager.lockNow", "RRClass.InitLVL(key)",
        /// "SleepManager.init(UnityPlayerActivity)".
        /// </summary>
        public static IReadOnlyList<string> Calls { get { return s_Calls; } }

        /// <summary>
        /// Every message sent to Unity, when delivered: "method(arg)", e.g. "LVLResult(561)".
        /// </summary>
        public static IReadOnlyList<string> Sent { get { return s_Sent; } }

        /// <summary>
        /// Numbers of the message boxes on screen, the newest last.
        /// </summary>
        public static IReadOnlyList<int> MessageBoxes
        {
            get
            {
                List<int> numbers = new List<int>();
                foreach (KeyValuePair<int, bool> box in s_MessageBoxes)
                    numbers.Add(box.Key);
                return numbers;
            }
        }

        /// <summary>
        /// Host: the user taps the newest message box. It closes and its number goes to
        /// MessageBoxClick (one button) or MessageBoxWithButtonClick (two buttons).
        /// </summary>
        public static void ClickMessageBox()
        {
            KeyValuePair<int, bool> box = s_MessageBoxes[s_MessageBoxes.Count - 1];
            s_MessageBoxes.RemoveAt(s_MessageBoxes.Count - 1);
            Send(box.Value ? "MessageBoxWithButtonClick" : "MessageBoxClick", box.Key.ToString());
        }

        internal static string ShortName(string className)
        {
            return className.Substring(className.LastIndexOf('.') + 1);
        }

        internal static object GetStatic(string className, string fieldName)
        {
            if (className == UnityPlayerClass && fieldName == "currentActivity")
                return new AndroidJavaObject(ActivityClass);
            throw new InvalidOperationException("No Java field " + className + "." + fieldName);
        }

        internal static object Invoke(string className, string methodName, object[] args)
        {
            s_Calls.Add(ShortName(className) + "." + methodName + (args.Length > 0 ? "(" + string.Join(", ", args) + ")" : ""));
            switch (ShortName(className) + "." + methodName)
            {
                case "UnityPlayerActivity.HasPermission":
                    return HasStoragePermission;
                case "UnityPlayerActivity.FirstPermissionCheck":
                case "UnityPlayerActivity.DoRequestTwo":
                case "UnityPlayerActivity.DoRequest":
                    if (PermissionRequestAnswer != null)
                        Send("PopUpText", PermissionRequestAnswer);
                    return null;
                case "SleepManager.init":
                    return new AndroidJavaObject(className);
                case "SleepManager.isAdminActive":
                    return AdminActive;
                case "SleepManager.RequestAdminPermission":
                    if (AdminGrantedOnRequest)
                        AdminActive = true;
                    return null;
                case "SleepManager.lockNow":
                    return null;
                case "RRClass.init":
                    return new AndroidJavaObject(RRClass);
                case "RRClass.GoBackground":
                    return null;
                case "RRClass.GetGameLanguageISO":
                    return GameLanguageISO;
                case "RRClass.GetUserCountryISO":
                    return CountryISO;
                case "RRClass.ShowMessageBox":
                    s_MessageBoxes.Add(new KeyValuePair<int, bool>(Convert.ToInt32(args[2]), false));
                    return null;
                case "RRClass.ShowMessageBoxWithButtons":
                    s_MessageBoxes.Add(new KeyValuePair<int, bool>(Convert.ToInt32(args[4]), true));
                    return null;
                case "RRClass.InitLVL":
                    Send("LVLResult", NotLicensed);
                    s_MessageBoxes.Add(new KeyValuePair<int, bool>(int.Parse(NotLicensed), false));
                    return null;
            }
            throw new InvalidOperationException("No Java method " + className + "." + methodName);
        }

        private static void Send(string methodName, string message)
        {
            s_Queue.Add(new KeyValuePair<string, string>(methodName, message));
            Player.EarlyUpdate -= Deliver;
            Player.EarlyUpdate += Deliver;
        }

        private static void Deliver()
        {
            List<KeyValuePair<string, string>> queue = new List<KeyValuePair<string, string>>(s_Queue);
            s_Queue.Clear();
            foreach (KeyValuePair<string, string> message in queue)
            {
                s_Sent.Add(message.Key + "(" + message.Value + ")");
                GameObject target = GameObject.Find(UnityObjectName);
                if (target != null)
                    target.SendMessage(message.Key, message.Value, SendMessageOptions.DontRequireReceiver);
            }
        }

        internal static void ResetState()
        {
            HasStoragePermission = true;
            PermissionRequestAnswer = null;
            AdminActive = false;
            AdminGrantedOnRequest = false;
            CountryISO = "US";
            GameLanguageISO = "en";
            UnityObjectName = "AndroidSDK";
            s_Calls.Clear();
            s_Sent.Clear();
            s_Queue.Clear();
            s_MessageBoxes.Clear();
        }
    }
}
