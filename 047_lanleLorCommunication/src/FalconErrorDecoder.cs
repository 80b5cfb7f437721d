/*
 * Loads an embedded XML table of Falcon SDK result codes once, when the decoder is constructed,
 * and then answers lookups from it. Each lookup turns a numeric code into its message and appends
 * the code in hexadecimal.
 */
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using System.Collections.Generic;

namespace lanleLor.Communication
{
    /// <summary>
    /// Декодирует числовые ошибки Falcon SDK в читаемые сообщения
    /// </summary>
    internal class FalconErrorDecoder
    {
        private readonly Dictionary<int, string> _errorCodes = new Dictionary<int, string>();

        public FalconErrorDecoder()
        {
            using (var stream = Assembly.GetExecutingAssembly().GetManifestResourceStream("lanleLor.Communication.FalconErrors.xml"))
            {
                ParseFalconErrorsDocument(stream);
            }
        }

        private void ParseFalconErrorsDocument(Stream inputStream)
        {
            var descOrder =
                from fr in XDocument.Load(inputStream).Descendants("FalconResult")
                select new
                {
                    Message = fr.Attribute("Message").Value,
                    Name = fr.Attribute("Name").Value,
                    Value = fr.Attribute("Value").Value
                };

            foreach (var falconResult in descOrder)
            {
                // The first two characters of Value are skipped and the rest is parsed as base 16.
                // If a later entry has the same number, its message overwrites the earlier one.
                var numeric = System.Convert.ToInt32(falconResult.Value.Substring(2), 16);
                _errorCodes[numeric] = falconResult.Message;
            }
        }

        public string GetErrorMessage(int code)
        {
            string message;

            // Example: a known code 255 gives "message (HRESULT: 0xFF)". An unknown code gets a
            // fixed text that does not include the code.
            return _errorCodes.TryGetValue(code, out message)
                ? (message + " (HRESULT: 0x" + code.ToString("X") + ")")
                : "Unknow error code";
        }
    }
}
