// Stand-ins for the servers that the game talks to, on loopback only: the ad network's content
// host (ContentServer: the files of one folder) and the game's receipt-validation server
// (ValidationServer). Tests and the example start them at the addresses that the settings name.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;

namespace Servers
{
    public class LoopbackServer : IDisposable
    {
        private readonly HttpListener _listener = new HttpListener();

        /// <summary>Answers each request with the bytes that answer gives, or 404 for null.</summary>
        public LoopbackServer(string prefix, Func<HttpListenerRequest, byte[]> answer)
        {
            _listener.Prefixes.Add(prefix);
            _listener.Start();
            Task.Run(() =>
            {
                while (_listener.IsListening)
                {
                    var context = _listener.GetContext();
                    var body = answer(context.Request);
                    context.Response.StatusCode = body == null ? 404 : 200;
                    context.Response.OutputStream.Write(body ?? new byte[0]);
                    context.Response.Close();
                }
            });
        }

        public void Dispose() => _listener.Close();
    }

    public static class ContentServer
    {
        /// <summary>The address that the ads' data names for its images.</summary>
        public const string Address = "http://127.0.0.1:47811/";

        public static LoopbackServer Start(string folder) => new LoopbackServer(Address, request =>
        {
            var path = Path.Combine(folder, Path.GetFileName(request.Url.AbsolutePath));
            return File.Exists(path) ? File.ReadAllBytes(path) : null;
        });
    }

    public static class ValidationServer
    {
        /// <summary>A receipt is valid when it names its store, its transaction and its payload.</summary>
        public static LoopbackServer Start(string url) => new LoopbackServer(url, request =>
        {
            bool valid;
            try
            {
                var receipt = JsonDocument.Parse(new StreamReader(request.InputStream).ReadToEnd()).RootElement;
                valid = new[] {"Store", "TransactionID", "Payload"}.All(name => receipt.TryGetProperty(name, out var value) && !string.IsNullOrEmpty(value.GetString()));
            }
            catch (Exception)
            {
                valid = false;
            }
            return Encoding.UTF8.GetBytes("{\"Valid\":" + (valid ? "true" : "false") + "}");
        });
    }
}
