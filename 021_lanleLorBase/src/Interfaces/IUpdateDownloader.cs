/*
 * Fetches an update description, zip file and checksum asynchronously, each through an optional
 * web proxy, and reports download progress as an int.
 */
using System;
using System.Net;
using System.Threading.Tasks;
using Ionic.Zip;

namespace lanleLor.Base.Interfaces
{
	public interface IUpdateDownloader
	{
		event EventHandler<int> DownloadProgressChanged;
		Task<IUpdateDescription> GetUpdateDescriptionAsync(IWebProxy webProxy = null);
		/// <summary>
		/// This overload takes an explicit uri.
		/// </summary>
		Task<IUpdateDescription> GetUpdateDescriptionAsync(string uri, IWebProxy webProxy = null);
		Task<ZipFile> DownloadZipUpdateFileAsync(IWebProxy webProxy = null);
		Task<string> GetZipChecksumAsync(IWebProxy webProxy = null);
	}
}
