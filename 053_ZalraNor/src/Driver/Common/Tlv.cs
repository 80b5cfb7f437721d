/*
 * Encodes and decodes TLV8 items, each a type byte, a length byte and up to 255 value bytes.
 * Longer values are carried as consecutive items of the same type.
 */
using ZalraNor.Driver.Enums;
using System.Collections.Generic;
using System.Linq; //Required for .Take() on List<>

namespace ZalraNor.Driver.Common
{
  public static class Tlv
  {
    public static List<byte> Encode(TlvType type, List<byte> value)
    {
      List<byte> encodedList = new List<byte>();
      List<byte> remainingList = value;

      //If length of item is >255, split into chunks.
      do
      {
        // The do-while always emits at least one item, so an empty value becomes a type byte plus
        // length 0. A 300-byte value becomes a 255-byte item followed by a 45-byte item.
        encodedList.Add((byte)type);
        byte remainingLength;
        if (remainingList.Count > 255)
        {
          remainingLength = 255;
        }
        else
        {
          remainingLength = (byte)remainingList.Count;
        }

        encodedList.Add(remainingLength);
        encodedList.AddRange(remainingList.Take(remainingLength));
        remainingList = remainingList.Skip(remainingLength).ToList();
      } while (remainingList.Count > 0);


      return encodedList;
    }

    public static Dictionary<TlvType, List<byte>> Decode(List<byte> data)
    {
      Dictionary<TlvType, List<byte>> decodedDictionary = new Dictionary<TlvType, List<byte>>();

      for (int i = 0; i < data.Count;)
      {
        if (i + 2 > data.Count)
          break;

        TlvType type = (TlvType)data[i];
        byte len = data[i + 1];

        // A truncated final item is dropped silently instead of raising an error.
        if (i + 2 + len > data.Count)
          break;

        List<byte> dataChunk = data.GetRange(i + 2, len);

        //If the entry is repeated, append
        if (decodedDictionary.Count > 0)
        {
          // A fragment is appended only if its type matches the last entry's type. A type that
          // reappears after a different type reaches Add and throws.
          if (decodedDictionary.Last().Key == type)
          {
            decodedDictionary.Last().Value.AddRange(dataChunk);
          }
          else
          {
            decodedDictionary.Add(type, dataChunk);
          }
        }
        else
        {
          decodedDictionary.Add(type, dataChunk);
        }

        //Advance to next chunk
        i += len + 2;
      }

      return decodedDictionary;
    }
  }
}
