/*
 * Licensing of the recorder: components ("RECORDER" for the UI, "RECORDER-RUN" for recording) are
 * licensed by a signed licence file bound to this machine's id. A licence file holds lines
 * "Components=...", "MachineId=...", "Expires=yyyy-MM-dd" and "Signature=<base64>", the signature
 * being RSA/SHA-256 over the other lines. It is verified with the maker's public key, an embedded
 * resource "LicenseKey.xml" that is not in this code base: so every licence is refused and the
 * programs run in demo mode. The dongle (WibuKey) runtime is not here either.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Security.Cryptography;
using System.Text;

namespace Lorvinor.Recorder.Core.Utilities
{
    public class NotLicensedException : Exception
    {
        public NotLicensedException(string message) : base(message)
        {
        }
    }

    public static class Licensing
    {
        private static readonly object Sync = new();
        private static HashSet<string> _components = new(StringComparer.OrdinalIgnoreCase);
        private static readonly Lazy<string[]> _machineIds = new(ComputeMachineIds);

        public static event EventHandler LicenseChanged;

        /// <summary>Ids of this machine a licence can be bound to; the first is the one to quote.</summary>
        public static IReadOnlyList<string> MachineIds => _machineIds.Value;

        public static bool IsComponentLicensed(string component)
        {
            lock (Sync)
                return _components.Contains(component);
        }

        /// <summary>A licence on a WibuKey dongle: the dongle runtime is not in this code base, so none is found.</summary>
        public static bool InitFromWibuKey() => false;

        public static bool InitFromDirectory(string directory)
        {
            if (string.IsNullOrEmpty(directory) || !Directory.Exists(directory))
                return false;
            return Directory.GetFiles(directory, "*.lic").Any(InitFromFile);
        }

        public static bool InitFromFile(string path)
        {
            try
            {
                LoadLicenseData(File.ReadAllBytes(path));
                return true;
            }
            catch (Exception ex) when (ex is NotLicensedException or IOException or UnauthorizedAccessException)
            {
                return false;
            }
        }

        /// <summary>Checks a licence and, when it is valid, licenses its components; throws NotLicensedException otherwise.</summary>
        public static void LoadLicenseData(byte[] data)
        {
            var lines = Encoding.UTF8.GetString(data).Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(l => l.Trim()).Where(l => l.Length > 0 && !l.StartsWith("#")).ToList();
            var values = lines.Select(l => l.Split(new[] { '=' }, 2)).Where(p => p.Length == 2)
                .ToDictionary(p => p[0].Trim(), p => p[1].Trim(), StringComparer.OrdinalIgnoreCase);

            if (!values.TryGetValue("Components", out var components) || !values.TryGetValue("Signature", out var signature))
                throw new NotLicensedException("The file is no licence file.");
            if (!values.TryGetValue("MachineId", out var machineId) || !MachineIds.Contains(machineId, StringComparer.OrdinalIgnoreCase))
                throw new NotLicensedException("The licence is for another machine.");
            if (values.TryGetValue("Expires", out var expires) && DateTime.TryParse(expires, out var expiry) && expiry < DateTime.Today)
                throw new NotLicensedException("The licence has expired.");

            string signed = string.Join("\n", lines.Where(l => !l.StartsWith("Signature=", StringComparison.OrdinalIgnoreCase)));
            using (var rsa = LoadVerificationKey())
            {
                if (rsa == null)
                    throw new NotLicensedException("The licence cannot be verified: the verification key is missing.");
                byte[] sig;
                try
                {
                    sig = Convert.FromBase64String(signature);
                }
                catch (FormatException)
                {
                    throw new NotLicensedException("The licence signature is invalid.");
                }
                if (!rsa.VerifyData(Encoding.UTF8.GetBytes(signed), sig, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1))
                    throw new NotLicensedException("The licence signature is invalid.");
            }

            lock (Sync)
                _components = new HashSet<string>(components.Split(',').Select(c => c.Trim()), StringComparer.OrdinalIgnoreCase);
            LicenseChanged?.Invoke(null, EventArgs.Empty);
        }

        private static RSA LoadVerificationKey()
        {
            using var stream = typeof(Licensing).Assembly.GetManifestResourceStream(typeof(Licensing).Namespace + ".LicenseKey.xml");
            if (stream == null)
                return null;
            var rsa = RSA.Create();
            rsa.FromXmlString(new StreamReader(stream).ReadToEnd());
            return rsa;
        }

        /// <summary>One id from the machine name and one per network adapter address: 16 hex digits of a SHA-256 hash.</summary>
        private static string[] ComputeMachineIds()
        {
            var sources = new List<string> { Environment.MachineName };
            try
            {
                sources.AddRange(NetworkInterface.GetAllNetworkInterfaces()
                    .Where(n => n.NetworkInterfaceType != NetworkInterfaceType.Loopback)
                    .Select(n => n.GetPhysicalAddress().ToString())
                    .Where(a => a.Length > 0 && a.Any(c => c != '0'))
                    .OrderBy(a => a, StringComparer.Ordinal));
            }
            catch (NetworkInformationException)
            {
                // no adapters to list: the machine name is enough
            }
            using var sha = SHA256.Create();
            return sources.Distinct().Select(s =>
            {
                string hex = Convert.ToHexString(sha.ComputeHash(Encoding.UTF8.GetBytes(s)), 0, 8);
                return string.Join("-", Enumerable.Range(0, 4).Select(i => hex.Substring(i * 4, 4)));
            }).ToArray();
        }
    }
}
