using System.Text;

namespace BOSCommon.Services.Http
{
    /// <summary>
    /// One HTTP request as a node's own server (BOSTcpServer) receives it: the request line (Type = method,
    /// Name = first part of the path, Url, Parameters = the further path parts or the query values), the
    /// headers (names in lower case) and the body of Content-Length bytes.
    /// </summary>
    public class HttpRequest
    {
        protected static readonly string[] EolSplit = { "\r\n" };
        protected static readonly string[] HeaderSplit = { ": " };

        public string Type { get; set; }
        public string Url { get; set; } = "";
        public string Name { get; set; } = "";
        public List<string> Parameters { get; } = new List<string>();
        public Dictionary<string, string> Headers { get; } = new Dictionary<string, string>();
        public int ContentLength { get; set; }

        /// <summary>The header as received (request line and header lines, up to the blank line).</summary>
        protected byte[] HeaderBuffer { get; } = new byte[8192];

        /// <summary>The body as received.</summary>
        protected byte[] Buffer { get; } = new byte[65536];

        private int mBodyLength;

        /// <summary>Reads one request from the stream: the header up to the blank line, then Content-Length bytes of body.</summary>
        public void FromStream(Stream stream)
        {
            int length = 0;
            while (length < HeaderBuffer.Length)
            {
                int next = stream.ReadByte();
                if (next < 0) break;
                HeaderBuffer[length++] = (byte)next;
                if (length >= 4 && HeaderBuffer[length - 1] == '\n' && HeaderBuffer[length - 2] == '\r' &&
                    HeaderBuffer[length - 3] == '\n' && HeaderBuffer[length - 4] == '\r')
                    break;
            }
            ParseHeader(length);

            mBodyLength = Math.Min(ContentLength, Buffer.Length);
            int read = 0;
            while (read < mBodyLength)
            {
                int count = stream.Read(Buffer, read, mBodyLength - read);
                if (count <= 0) break;
                read += count;
            }
            mBodyLength = read;
        }

        /// <summary>Parses one request held in a buffer.</summary>
        public void FromBytes(byte[] data)
        {
            int headerEnd = 0;
            for (int i = 3; i < data.Length && headerEnd == 0; i++)
                if (data[i] == '\n' && data[i - 1] == '\r' && data[i - 2] == '\n' && data[i - 3] == '\r') headerEnd = i + 1;
            if (headerEnd == 0) headerEnd = data.Length;
            int headerLength = Math.Min(headerEnd, HeaderBuffer.Length);
            Array.Copy(data, HeaderBuffer, headerLength);
            ParseHeader(headerLength);
            mBodyLength = Math.Min(Math.Min(ContentLength, data.Length - headerEnd), Buffer.Length);
            Array.Copy(data, headerEnd, Buffer, 0, mBodyLength);
        }

        /// <summary>The body of the request.</summary>
        public byte[] ReadContent()
        {
            var content = new byte[mBodyLength];
            Array.Copy(Buffer, content, mBodyLength);
            return content;
        }

        private void ParseHeader(int length)
        {
            var lines = Encoding.ASCII.GetString(HeaderBuffer, 0, length).TrimEnd('\r', '\n').Split(EolSplit, StringSplitOptions.None);
            var requestLine = lines[0].Split(' ');
            Type = requestLine[0];
            if (requestLine.Length > 1)
            {
                var target = requestLine[1].Split(new[] { '?' }, 2);
                var parts = target[0].TrimStart('/').Split('/');
                Name = parts[0];
                Url = target[0];
                Parameters.AddRange(parts.Skip(1));
                if (target.Length > 1)
                    foreach (var pair in target[1].Split('&'))
                        Parameters.Add(Uri.UnescapeDataString(pair.Substring(pair.IndexOf('=') + 1)));
            }
            for (int i = 1; i < lines.Length; i++)
            {
                var header = lines[i].Split(HeaderSplit, 2, StringSplitOptions.None);
                if (header.Length < 2) continue;
                Headers[header[0].ToLower()] = header[1];
                if (header[0].ToLower() == "content-length") ContentLength = int.Parse(header[1]);
            }
        }
    }
}
