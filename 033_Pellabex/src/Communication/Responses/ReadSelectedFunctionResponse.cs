/*
 * Decodes a list of selected function ids from the bytes after the four-byte header, two bytes per
 * id. Six bytes, the minimum size, give one id.
 */
using System.Collections.Generic;

using Pellabex.Utils;

namespace Pellabex.Communication.Responses
{
    public class ReadSelectedFunctionResponse : ResponseBase
    {
        public const int ExpectedMinRawResponseSize = 6;
        public IReadOnlyList<SelectedFunction> SelectedFunctions => _selectedFunctions;

        private List<SelectedFunction> _selectedFunctions = new List<SelectedFunction>();

        public ReadSelectedFunctionResponse(byte[] rawData) 
            : base(rawData)
        {
            const int firstFunctionByteIndex = 4;

            // Steps two bytes at a time from index 4; a 10-byte response yields three ids from
            // bytes 4-5, 6-7 and 8-9.
            for(int i = firstFunctionByteIndex; i < rawData.Length; i += 2)
            {
                _selectedFunctions.Add(new SelectedFunction(rawData[i], rawData[i + 1]));
            }
        }
    }

    public class SelectedFunction
    {
        public ushort Id;

        public SelectedFunction(byte highByte, byte lowByte)
        {
            Id = BigEndian.Create(highByte, lowByte);
        }
    }
}
