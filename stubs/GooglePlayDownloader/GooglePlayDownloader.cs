// Stand-in for the Google Play expansion-file downloader plug-in (GooglePlayDownloader): answers
// from files on disk. The expansion folder is a host setting; FetchOBB "downloads" by writing the
// main expansion file there at once.
using System.IO;

public static class GooglePlayDownloader
{
    /// <summary>
    /// Host setting: the folder of the expansion files, or null when there is none (no external
    /// storage), in which case the game does not look for one.
    /// </summary>
    public static string ExpansionFilePath = null;

    /// <summary>
    /// Host setting: the main expansion file's name inside that folder.
    /// </summary>
    public static string MainOBBFileName = "main.obb";

    public static string GetExpansionFilePath()
    {
        return ExpansionFilePath;
    }

    /// <summary>
    /// The main expansion file's path if the file exists, else null.
    /// </summary>
    public static string GetMainOBBPath(string expansionFilePath)
    {
        if (expansionFilePath == null)
            return null;
        string path = Path.Combine(expansionFilePath, MainOBBFileName);
        return File.Exists(path) ? path : null;
    }

    /// <summary>
    /// Writes an empty main expansion file into ExpansionFilePath.
    /// </summary>
    public static void FetchOBB()
    {
        Directory.CreateDirectory(ExpansionFilePath);
        File.WriteAllBytes(Path.Combine(ExpansionFilePath, MainOBBFileName), new byte[0]);
    }

    internal static void ResetState()
    {
        ExpansionFilePath = null;
        MainOBBFileName = "main.obb";
    }
}
