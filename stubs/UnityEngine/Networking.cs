// Stand-in for Unity's UnityWebRequest (UnityEngine.Networking): reads http(s) and file URLs for
// real. A request runs to its end when it is sent, so the operation is done as it is returned.
using System;
using System.IO;
using System.Net.Http;
using System.Text;

namespace UnityEngine.Networking
{
    public class UnityWebRequest : IDisposable
    {
        /// <summary>
        /// Unity's own enum also has DataProcessingError; this stub has no such member and never
        /// reports that case.
        /// </summary>
        public enum Result
        {
            InProgress,
            Success,
            ConnectionError,
            ProtocolError
        }

        private static readonly HttpClient Client = new HttpClient(new HttpClientHandler {UseProxy = false});
        private readonly HttpRequestMessage _message;

        private UnityWebRequest(HttpMethod method, string uri)
        {
            url = uri;
            _message = new HttpRequestMessage(method, uri);
        }

        public string url { get; }
        public Result result { get; private set; }
        public string error { get; private set; }
        public DownloadHandler downloadHandler { get; } = new DownloadHandler();

        public static UnityWebRequest Get(string uri) => new UnityWebRequest(HttpMethod.Get, uri);

        public static UnityWebRequest Post(string uri, string postData, string contentType)
        {
            var request = new UnityWebRequest(HttpMethod.Post, uri);
            request._message.Content = new StringContent(postData, Encoding.UTF8, contentType);
            return request;
        }

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            try
            {
                var uri = new Uri(url);
                if (uri.IsFile)
                {
                    downloadHandler.data = File.ReadAllBytes(uri.LocalPath);
                    result = Result.Success;
                }
                else
                {
                    using (var response = Client.Send(_message))
                    {
                        downloadHandler.data = response.Content.ReadAsByteArrayAsync().Result;
                        result = response.IsSuccessStatusCode ? Result.Success : Result.ProtocolError;
                        error = response.IsSuccessStatusCode ? null : "HTTP/1.1 " + (int) response.StatusCode;
                    }
                }
            }
            catch (Exception exception) when (exception is IOException || exception is HttpRequestException || exception is UnauthorizedAccessException)
            {
                result = Result.ConnectionError;
                error = exception.Message;
            }
            return new UnityWebRequestAsyncOperation();
        }

        public void Dispose() => _message.Dispose();
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
    }

    public class DownloadHandler
    {
        public byte[] data { get; internal set; }
        public string text => data == null ? null : Encoding.UTF8.GetString(data);
    }
}
