/*
 * Watches a download folder for created and deleted files or folders from Start until the
 * component is disabled, and logs each deletion. Creations also reach the handler but produce no
 * output.
 */
using System.IO;
using UnityEngine;

public class ExpOnDownloading{
    public uint BuildIndex;
}
public class DownloadDirectoryFileWatcher : MonoBehaviour
{
    public static bool ExpOnDownload;

    [Header("Download State")]
    public bool DownloadPending;
    private string directoryPath;
    private FileSystemWatcher fileSystemWatcher;

    private void Start()
    {
        // In the editor the folder lies under the Assets folder. In a build the path is relative
        // to the working directory.
        if (Application.isEditor)
        {
            directoryPath = Application.dataPath + "/downloades/";
        }
        else
        {
            directoryPath = "Obledor Labs_Data/";
        }
        InitializeWatcher();
    }

    /// <summary>
    /// The watcher is not active until this method runs; Start calls it.
    /// </summary>
    private void InitializeWatcher()
    {
        // FileSystemWatcher throws if directoryPath does not exist, so the folder must be there
        // before Start runs.
        fileSystemWatcher = new FileSystemWatcher(directoryPath);

        fileSystemWatcher.NotifyFilter = NotifyFilters.LastWrite
                                     | NotifyFilters.FileName
                                     | NotifyFilters.DirectoryName;

        fileSystemWatcher.Created += OnFileOrDirectoryChanged;
        fileSystemWatcher.Deleted += OnFileOrDirectoryChanged;

        fileSystemWatcher.EnableRaisingEvents = true;
    }

    /// <summary>
    /// FileSystemWatcher raises this handler on a worker thread, not on Unity's main thread.
    /// </summary>
    private void OnFileOrDirectoryChanged(object sender, FileSystemEventArgs e)
    {
        if (e.ChangeType == WatcherChangeTypes.Deleted)
        {
            Debug.Log(string.Format("File or directory {0}: {1}", e.ChangeType, e.FullPath));
        }

    }

    private void OnDisable()
    {
        if (fileSystemWatcher != null)
        {
            fileSystemWatcher.EnableRaisingEvents = false;
            fileSystemWatcher.Dispose();
        }
    }
}
