/*
 * Parses a raw HAP request from one byte array. Header bytes up to the first blank line go into
 * HeaderBuffer and the rest into Buffer. The request line then sets Type, Url, Name and
 * Parameters, each header line fills Headers, and Content-Length decides how much of the body ends
 * up in Data2.
 */
using BOSCommon.Services.Http;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Collections.Specialized;
using System.Web;
using HttpRequest = BOSCommon.Services.Http.HttpRequest;

namespace ZalraNor.Driver.Common
{
  public class HttpRequestHAP : HttpRequest
  {
    public byte[] Data2 { get; set; }
    public Dictionary<string, string> ParametersWithNames = new Dictionary<string, string>();
    private byte[] mRawData;

    /// <summary>
    /// The method is declared with new, so it runs only when called through an HttpRequestHAP
    /// reference, not through the base type.
    /// </summary>
    public new void FromBytes(byte[] data)
    {
      bool headerEnd = false;
      int headerP = 0;
      int dataP = 0;

      mRawData = data;
      int len = mRawData.Length;
      if (len == 0) return;
      for (int i = 0; i < len; i++)
      {
        if (!headerEnd)
        {
          if (headerP < HeaderBuffer.Length)
          {
            HeaderBuffer[headerP] = mRawData[i];

            // The header ends at the first CR LF CR LF. If HeaderBuffer fills before that, the
            // method returns with nothing parsed.
            if (headerP > 3 && HeaderBuffer[headerP] == '\n' && HeaderBuffer[headerP - 1] == '\r')
            {
              if (HeaderBuffer[headerP - 2] == '\n' && HeaderBuffer[headerP - 3] == '\r')
                headerEnd = true;
            }

            headerP++;
          }
          else
            return;
        }
        else
        {
          if (dataP >= Buffer.Length)
            break;
          Buffer[dataP] = mRawData[i];
          dataP++;
        }
      }

      // parse headers
      string[] lines = Encoding.ASCII.GetString(HeaderBuffer, 0, headerP).TrimEnd('\r', '\n').Split(EolSplit,
                                                                                                     StringSplitOptions.
                                                                                                       None);

      // request line
      if (lines.Length > 0)
      {
        string[] hp = lines[0].Split(' ');
        Type = hp[0];

        Uri uri = new Uri("http://localhost" + hp[1]);
        string[] parts = uri.AbsolutePath.Substring(1).Split('/').Select(Uri.UnescapeDataString).ToArray();

        int partsStart = 1;
        Url = "";
        Name = parts[0];

        // For example, "/API/a/b/c" gives Url "API/a", Name "b" and Parameters ["c"].
        // "/characteristics?id=1.9" has no extra segments, so the query is used instead: "1.9"
        // goes into Parameters and id into ParametersWithNames.
        if (parts[0] == "API" && parts.Length > 2)
        {
          Url = Url + parts[0] + "/" + parts[1];
          Name = parts[2];
          partsStart = 3;
        }

        if (parts.Length > partsStart)
        {
          for (int i = partsStart; i < parts.Length; i++)
            Parameters.Add(parts[i]);
        }
        else
        {
          NameValueCollection coll = HttpUtility.ParseQueryString(uri.Query);

          foreach (string key in coll.AllKeys)
          {
            if (key != "_")
            {
              Parameters.Add(coll[key]);
              // A query item without "=" has a null key, so its value goes into Parameters but not
              // into ParametersWithNames.
              if (key != null)
                ParametersWithNames.Add(key, coll[key]);
            }
          }
        }
      }

      // header lines
      for (int i = 1; i < lines.Length; i++)
      {
        string[] hp = lines[i].Split(HeaderSplit, StringSplitOptions.None);
        if (hp.Length < 2)
          continue;
        Headers.Add(hp[0].ToLower(), hp[1]);

        if (hp[0].ToLower() == "content-length")
          ContentLength = int.Parse(hp[1]);
      }

      // data
      if (ContentLength == 0) return;
      // Min caps the body at the bytes actually received when Content-Length claims more.
      Data2 = Buffer.Take(Math.Min(ContentLength, dataP)).ToArray();
    }
  }
}
