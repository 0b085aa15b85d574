/*
 * Declares two download methods, each taking a URL string.
 */
namespace ixnovo.Utilities.DependencyServices
{
    public interface IDownloadAppService
    {
        void DownloadApk(string url);
        void DownloadApk2(string url);
    }
}
