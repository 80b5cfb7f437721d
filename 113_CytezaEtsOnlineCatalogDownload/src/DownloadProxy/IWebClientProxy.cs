/*
 * Declares the download operations a caller uses: files are written to a local path given as a
 * string, while strings, bytes and a bool come back as return values.
 */
using System;
using System.Threading;

namespace Cyteza.Ets.OnlineCatalog.Download.DownloadProxy
{
    public interface IWebClientProxy
    {
        /// <summary>
        /// Downloads the specified uri.
        /// </summary>
        /// <param name="uri">The uri.</param>
        /// <param name="file">The file.</param>
        void DownloadFile(string uri, string file);

        /// <summary>
        /// Downloads the file with post.
        /// </summary>
        /// <param name="uri">The URI.</param>
        /// <param name="file">The file.</param>
        /// <param name="postData">The post data.</param>
        void DownloadFileWithPost(string uri, string file, string postData, Predicate<long> predicateContinueBasedOnContentLength, Action<long> progress);

        /// <summary>
        /// Downloads the string.
        /// </summary>
        /// <param name="uri">The URI.</param>
        string DownloadString(Uri uri);

        /// <summary>
        /// Downloads the data.
        /// </summary>
        /// <param name="uri">The uri.</param>
        byte[] DownloadData(Uri uri);

        bool DownloadBool(Uri uri);

        /// <summary>
        /// This overload and the one after it return nothing and report through callbacks: a
        /// function that takes a ProgressInfo and returns bool, an action for exceptions, and a
        /// ManualResetEvent supplied by the caller.
        /// </summary>
        void DownloadFile(String uri, String file, Func<ProgressInfo, bool> progress, Action<Exception> onError, ManualResetEvent waitForCompletion);

        void DownloadFileWithPostAsync(String uri, String file, String postData, Func<ProgressInfo, bool> progress,
                                       Action<Exception> onError, ManualResetEvent waitForCompletEvent);
    }
}
