using System.Text;

namespace Cyteza.Kim.OWL2Reasoner.Extensions
{
    internal static class StringExtensions
    {
        /// <summary>The text's UTF-8 bytes, as the JSON reader compares property names.</summary>
        public static byte[] ToUtf8(this string text) => Encoding.UTF8.GetBytes(text);
    }
}
