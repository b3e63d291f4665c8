/*
 * Declares the callback signatures for a download flow: progress as bytes read out of the total,
 * completion with the downloaded bytes, and integer-state or argument-object status messages.
 */
namespace FenroTor.SysForm
{
    public delegate void handleMessage(DownLoadProgressChangedArgs message);

    public delegate void DownloadProgressHandler(int bytesRead, int totalBytes);

    public delegate void DownloadCompleteHandler(byte[] dataDownloaded);

    public delegate void UpdateProcessEvenHandler(int state, string message);

    public delegate void DownLoadProgressChangedHandler(object sender, DownLoadProgressChangedArgs e);
}
