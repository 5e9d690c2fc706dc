/*
 * Download progress states with implicit values 0 to 3; NotStart is the default.
 */
namespace Ixritra.Client.Global.Enumerations
{
    public enum DownloadStatus
    {
        NotStart,

        Downloading,

        Done,

        Error,
    }
}
