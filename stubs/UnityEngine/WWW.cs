// Stand-in for Unity's WWW: reads a file:// URL or a plain path from disk; a coroutine that yields
// it resumes once it is done.
using System.IO;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction
    {
        public WWW(string url)
        {
            string path = url.StartsWith("file://") ? url.Substring("file://".Length) : url;
            if (File.Exists(path))
            {
                bytes = File.ReadAllBytes(path);
            }
            else
            {
                error = "file not found: " + path;
            }
            isDone = true;
        }

        public static WWW LoadFromCacheOrDownload(string url, int version)
        {
            return new WWW(url);
        }

        public bool isDone { get; private set; }
        public byte[] bytes { get; private set; }
        public string error { get; private set; }

        public override bool keepWaiting { get { return !isDone; } }
    }
}
