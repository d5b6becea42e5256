// Stand-in for Fabric's Answers analytics kit (Fabric.Answers.Answers): custom events are kept in a
// log instead of being sent.
using System.Collections.Generic;

namespace Fabric.Answers
{
    public class Answers
    {
        private static readonly List<string> s_Logged = new List<string>();

        /// <summary>
        /// One entry per LogCustom: the event name, then ": key=value" pairs joined by ", ", e.g.
        /// "LVL: Result=Not Purchased".
        /// </summary>
        public static IReadOnlyList<string> Logged { get { return s_Logged; } }

        public static void LogCustom(string eventName, Dictionary<string, object> customAttributes = null)
        {
            List<string> pairs = new List<string>();
            if (customAttributes != null)
            {
                foreach (KeyValuePair<string, object> pair in customAttributes)
                    pairs.Add(pair.Key + "=" + pair.Value);
            }
            s_Logged.Add(pairs.Count > 0 ? eventName + ": " + string.Join(", ", pairs) : eventName);
        }

        internal static void ResetState()
        {
            s_Logged.Clear();
        }
    }
}
