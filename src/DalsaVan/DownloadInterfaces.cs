/*
 * Declares a runner that is polled through OnUpdate and a callback that receives a finished file
 * download.
 */
namespace DalsaVan
{
    public interface IDownloadRunner
    {
        void OnUpdate();
    }

    public interface IFileDownload
    {
        void OnFileDownloadFinished(string fName, string text, byte[] bts, object args);
    }
}
