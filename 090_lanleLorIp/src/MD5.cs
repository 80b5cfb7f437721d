using System.IO;
using System.Linq;

namespace lanleLor.Ip
{
    public static class MD5
    {
        /// <summary>The file's MD5 hash as lower-case hexadecimal text.</summary>
        public static string CalculateMD5(string fileName)
        {
            using (var md5 = System.Security.Cryptography.MD5.Create())
            using (var stream = File.OpenRead(fileName))
                return string.Concat(md5.ComputeHash(stream).Select(b => b.ToString("x2")));
        }
    }
}
