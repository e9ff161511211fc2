using System;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;

using System.Net;

public class FileDownloader
{
    private CancellationTokenSource cancellationTokenSource;
    private int ongoingDownloads = 0;

    // Event to notify progress changes
    public event ProgressUpdateDelegate OnFileDownloadProgressChanged;

    // Event to notify completion of all downloads
    public event AllDownloadsCompleteDelegate OnAllDownloadsComplete;

    // Event to notify download errors
    public event DownloadErrorDelegate OnDownloadError;

    // Async method to download a file asynchronously with cancellation support
    public async Task DownloadFilesAsync(string fileUrl, string destinationPath, CancellationToken cancellationToken)
    {
        // Each call replaces the shared source, so CancelDownload only reaches the most recent
        // download.
        cancellationTokenSource = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken);

        // Check if the cancellation has been requested
        if (cancellationTokenSource.Token.IsCancellationRequested)
        {
            Debug.LogError("Download canceled.");
            return;
        }

        // The counter is shared by concurrent calls. The completion event fires only when the last
        // active download finishes, whether it succeeded or failed.
        ongoingDownloads++;

        try
        {
            await DownloadFileAsync(fileUrl, destinationPath);
        }
        finally
        {
            ongoingDownloads--;
            if (ongoingDownloads == 0)
            {
                // Invoke the event for all downloads complete
                OnAllDownloadsComplete?.Invoke();
            }
        }
    }

    // Method to cancel the download
    public void CancelDownload()
    {
        cancellationTokenSource?.Cancel();
    }

    // Private method to handle the actual file download
    private async Task DownloadFileAsync(string fileUrl, string destinationPath)
    {
        // Each file gets its own WebClient, which is disposed after the download.
        using (WebClient client = new WebClient())
        using (cancellationTokenSource.Token.Register(client.CancelAsync))
        {
            try
            {
                // Subscribe to the DownloadProgressChanged event
                client.DownloadProgressChanged += (sender, e) =>
                {
                    // A size the server does not give is reported as -1; no progress can be told then.
                    if (e.TotalBytesToReceive <= 0) return;

                    // Calculate progress as a percentage
                    float progress = (float)e.BytesReceived / e.TotalBytesToReceive;

                    // Invoke the progress changed event with the current progress
                    OnFileDownloadProgressChanged?.Invoke(progress);
                };

                // Asynchronously download the file
                await client.DownloadFileTaskAsync(new Uri(fileUrl), destinationPath);
            }
            catch (Exception ex)
            {
                Console.WriteLine("Error: " + ex.Message);
                Debug.LogException(ex);

                // Invoke the download error event
                OnDownloadError?.Invoke(ex.Message);

                // Cancel the download
                cancellationTokenSource.Cancel();
            }
        }
    }

    // Delegate for the progress update event
    public delegate void ProgressUpdateDelegate(float downloadPercentage);

    // Delegate for the all downloads complete event
    public delegate void AllDownloadsCompleteDelegate();

    // Delegate for the download error event
    public delegate void DownloadErrorDelegate(string errorMessage);
}
