/*
 * Turns a response body into the bytes of one HTTP-style frame, using one of three layouts. A 204
 * reply has headers only; an EVENT/1.0 message is sized by Content-Length; an HTTP/1.1 reply is
 * sent as a single chunk followed by the terminating zero-length chunk. The content type, status
 * line and protocol are each picked from their enum with a default. The finished frame is written
 * to the node's debug log before being returned.
 */
using BOSCommon.Log.Data;
using BOSCommon.Node.Common;
using ZalraNor.Driver.Enums;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace ZalraNor.Driver.Common
{
  public class HapHttpFrame
  {
    public static byte[] CreateFrame(List<byte> data, HapContentType contentType, HttpStatusCode httpStatusCode, HttpProtocolVersion httpProtocolVersion, NodeBase nodeBase)
    {
      //Unused header fields
      //Content - Location
      //ETag
      //Expires
      //Location
      //Server
      //<Paths>
      //X-Hap-Health-Path
      //X-Hap-Identify-Path
      //X-Hap-Pair-Setup-Path
      //X-Hap-Pair-Verify-Path
      //X-Hap-Pairing-Path
      //X-Hap-Pairings-Path// </ Paths >

      // Create chunked http response
      const string EOL = "\r\n";
      // Format "r" gives the RFC 1123 form that HTTP uses for the Date header.
      string dateString = DateTime.UtcNow.ToString("r");

      string hexLength = ToHexString(data.Count);
      string contentTypeString = "application/pairing+tlv8";
      if (contentType == HapContentType.HapJson)
      {
        contentTypeString = "application/hap+json";
      }
      string httpStatustring = "200 OK";
      // Any status code not matched below falls back to "200 OK", just as any content type other
      // than HapJson is sent as pairing TLV8.
      if (httpStatusCode == HttpStatusCode.MultiStatus207)
      {
        httpStatustring = "207 Multi-Status";
      }
      else if (httpStatusCode == HttpStatusCode.Forbidden403)
      {
        httpStatustring = "403 Forbidden";
      }
      else if (httpStatusCode == HttpStatusCode.NoContent204)
      {
        httpStatustring = "204 No Content";
      }

      string httpProtocolString = "HTTP/1.1";
      if (httpProtocolVersion == HttpProtocolVersion.Event10)
      {
        httpProtocolString = "EVENT/1.0";
      }

      //HTTP/1.1 200 OK\r\n
      //Content-Type: application/pairing+tlv8\r\n
      //Date: Mon, 17 May 2021 10:15:17 GMT\r\n
      //Connection: keep-alive\r\n
      //Transfer-Encoding: chunked\r\n
      //\r\n
      //E8\r\n

      List<byte> frameBytes;
      // The 204 case is checked before the protocol, so a 204 event frame is still sent with
      // headers only, without a body or Content-Type.
      if (httpStatusCode == HttpStatusCode.NoContent204)
      {
        string header = $"{httpProtocolString} {httpStatustring}{EOL}" +
                         $"Date: {dateString}{EOL}" +
                         $"Connection: keep-alive{EOL}" +
                         $"{EOL}";
        frameBytes = Encoding.ASCII.GetBytes(header).ToList();
      }
      else if (httpProtocolVersion == HttpProtocolVersion.Event10)
      {
        string header = $"{httpProtocolString} {httpStatustring}{EOL}" +
                         $"Content-Type: {contentTypeString}{EOL}" +
                         $"Content-Length: {data.Count}{EOL}" +
                         $"{EOL}";
        frameBytes = Encoding.ASCII.GetBytes(header).ToList();
        frameBytes.AddRange(data);
      }
      else
      {
        string header = $"{httpProtocolString} {httpStatustring}{EOL}" +
                         $"Content-Type: {contentTypeString}{EOL}" +
                         $"Date: {dateString}{EOL}" +
                         $"Connection: keep-alive{EOL}" +
                         $"Transfer-Encoding: chunked{EOL}" +
                         $"{EOL}" +
                         $"{hexLength}{EOL}";
        frameBytes = Encoding.ASCII.GetBytes(header).ToList();
        frameBytes.AddRange(data);

        //Add termination of chunked transfer frame

        // last-chunk     = 1 * ("0") [ chunk-ext ] CRLF
        // chunk - ext = * (BWS";" BWS chunk-ext-name[BWS "=" BWS chunk - ext - val])
        // chunk - ext - name = token
        // chunk - ext - val = token / quoted-string
        frameBytes.AddRange(Encoding.ASCII.GetBytes($"{EOL}"));
        frameBytes.AddRange(Encoding.ASCII.GetBytes($"0{EOL}{EOL}"));
      }

      byte[] finalData = frameBytes.ToArray();

      // The frame is logged with Encoding.Default, so body bytes that are not text show up as
      // unreadable characters in the log.
      nodeBase.WriteDebug(DebugLogSourceType.HapSocket, Encoding.Default.GetString(finalData));

      return finalData;
    }

    /// <summary>
    /// Produces the chunk size in hex for the chunked layout, using only the low 16 bits of length.
    /// Both bytes are printed high byte first, and only the first byte's leading zeros are trimmed.
    /// For example, 232 gives "" + "E8" = "E8", 300 (0x012C) gives "1" + "2C" = "12C", and 5 gives
    /// "05". The reversal assumes BitConverter returns bytes in little-endian order.
    /// </summary>
    private static string ToHexString(int length)
    {
      string lengthString = null;
      //Convert int to 2 bytes and reverse their order
      foreach (byte dataByte in Enumerable.Reverse(BitConverter.GetBytes((ushort)length)))
      {
        if (lengthString == null)
        { 
          lengthString = dataByte.ToString("X2").TrimStart('0'); 
        }
        else
        {
          lengthString += dataByte.ToString("X2"); 
        }
      }
      return lengthString;
    }
  }
}
