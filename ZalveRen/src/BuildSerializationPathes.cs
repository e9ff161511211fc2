using System.IO;
using UnityEngine;

/// <summary>
/// Where the build keeps its saved data: the project folder in the editor, the persistent data folder in
/// a player (as LanguageManager does). The ProjectSerialization folder under it is made when missing.
/// </summary>
public static class BuildSerializationPathes
{
    public static string CurrentSerializationPath
    {
        get
        {
            string path = Application.isEditor ? Application.dataPath : Application.persistentDataPath;
            Directory.CreateDirectory(Path.Combine(path, "ProjectSerialization"));
            return path;
        }
    }
}
