/*
 * Calls the part makes that .NET Framework 4.8 lacks (newer frameworks have them): MailAddress.TryCreate,
 * string.Contains with a comparison, string.Split by a string, ZipArchive.ExtractToDirectory with overwrite.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Net.Mail;

namespace DorroFen
{
    internal static class FrameworkExtensions
    {
        extension(MailAddress)
        {
            public static bool TryCreate(string address, out MailAddress result)
            {
                result = null;
                if (string.IsNullOrEmpty(address)) return false;
                try
                {
                    result = new MailAddress(address);
                    return true;
                }
                catch (FormatException)
                {
                    return false;
                }
            }
        }

        public static bool Contains(this string text, string value, StringComparison comparison) => text.IndexOf(value, comparison) >= 0;

        public static string[] Split(this string text, string separator) => text.Split(new[] { separator }, StringSplitOptions.None);

        public static void ExtractToDirectory(this ZipArchive archive, string destination, bool overwrite)
        {
            var root = Path.GetFullPath(destination);
            foreach (var entry in archive.Entries)
            {
                var path = Path.GetFullPath(Path.Combine(root, entry.FullName));
                if (!path.StartsWith(root, StringComparison.Ordinal)) throw new IOException("Entry outside the destination: " + entry.FullName);
                if (entry.Name.Length == 0)
                {
                    Directory.CreateDirectory(path);
                    continue;
                }
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                if (overwrite || !File.Exists(path)) entry.ExtractToFile(path, overwrite);
            }
        }
    }
}
