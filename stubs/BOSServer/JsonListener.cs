/*
 * Part of the server stand-in: an HTTP listener on this machine that answers each request with JSON.
 * Respond gets the request's path (unescaped, without the outer slashes) and body and gives the status and answer.
 */
using System.Net;
using System.Text;

namespace BOSServer
{
    internal abstract class JsonListener
    {
        protected readonly BOSServerMain mServer;
        private readonly HttpListener mListener = new HttpListener();

        protected JsonListener(BOSServerMain server, string prefix)
        {
            mServer = server;
            mListener.Prefixes.Add(prefix);
            mListener.Start();
            _ = AcceptAsync();
        }

        public void Stop() => mListener.Close();

        protected abstract (int, string) Respond(string path, string body);

        private async Task AcceptAsync()
        {
            while (true)
            {
                HttpListenerContext context;
                try
                {
                    context = await mListener.GetContextAsync();
                }
                catch (Exception)
                {
                    return;
                }
                _ = Task.Run(() => Answer(context));
            }
        }

        private void Answer(HttpListenerContext context)
        {
            string body;
            using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8)) body = reader.ReadToEnd();
            var (status, answer) = Respond(Uri.UnescapeDataString(context.Request.Url.AbsolutePath).Trim('/'), body);
            var bytes = Encoding.UTF8.GetBytes(answer);
            context.Response.StatusCode = status;
            context.Response.ContentType = "application/json";
            context.Response.ContentLength64 = bytes.Length;
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }
    }
}
