/*
 * Builds help source Uris, optionally from a given assembly, and extracts help from a stream; the
 * extension defaults to html.
 */
using System;
using System.Reflection;
using System.IO;

namespace lanleLor.Base.Interfaces
{
	public interface IHelpUtils
	{
		Uri GetHelpSource(string fileName);
		Uri GetHelpSource(string fileName, Assembly assembly);
		string ExtractHelp(Stream stream, string fileName, string extension = "html");
	}
}
