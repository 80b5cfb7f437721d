/*
 * Helpers of the updater: the directory the updater runs from, and the check of the enveloped XML
 * signature (XML-DSig) that every manifest and the application configuration carry. A document
 * passes only when it holds exactly one signature, that signature verifies against the key it
 * names in its KeyInfo, and it covers the whole document (enveloped reference to "").
 */
using System;
using System.IO;
using System.Security.Cryptography.Xml;
using System.Xml;

namespace Cyteza.Updater.Utilities
{
    public static class Utility
    {
        /// <summary>
        /// The directory of the running application (where its executables and AppConfiguration.xml are).
        /// </summary>
        public static string CurrentDirectory
        {
            get { return AppDomain.CurrentDomain.BaseDirectory; }
        }

        public static bool ValidateSignature(string xml)
        {
            try
            {
                var document = new XmlDocument { PreserveWhitespace = true, XmlResolver = null };
                document.LoadXml(xml);
                var signatures = document.GetElementsByTagName("Signature", SignedXml.XmlDsigNamespaceUrl);
                if (signatures.Count != 1)
                {
                    return false;
                }
                var signedXml = new SignedXml(document);
                signedXml.LoadXml((XmlElement)signatures[0]);
                if (signedXml.SignedInfo.References.Count != 1 || ((Reference)signedXml.SignedInfo.References[0]).Uri != "")
                {
                    return false;
                }
                return signedXml.CheckSignature();
            }
            catch (Exception ex)
            {
                Logger.LogException(ex, "Signature check failed.");
                return false;
            }
        }

        public static bool ValidateSignatureOfFile(string path)
        {
            if (!File.Exists(path))
            {
                Logger.LogError("File {0} not found.", path);
                return false;
            }
            return ValidateSignature(File.ReadAllText(path));
        }
    }

    public static class FileUtility
    {
        /// <summary>
        /// Ends a URL with "/" and a UNC or local directory with "\" (the separator it already uses),
        /// so file names can be appended; null and empty stay as they are.
        /// </summary>
        public static string AppendSlashUrlOrUnc(string path)
        {
            if (string.IsNullOrEmpty(path) || path.EndsWith("/") || path.EndsWith("\\"))
            {
                return path;
            }
            Uri uri;
            bool isUrl = Uri.TryCreate(path, UriKind.Absolute, out uri) && !uri.IsFile;
            return path + (isUrl || path.Contains("/") ? "/" : "\\");
        }
    }
}
