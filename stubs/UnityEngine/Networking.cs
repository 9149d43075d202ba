// Stand-in for the Unity engine's web requests (UnityEngine.Networking): real HTTP through
// System.Net.Http, sent when the request is sent; its result is read in the next frame.
using System;
using System.Collections.Generic;
using System.Net.Http;

namespace UnityEngine.Networking
{
    public class UnityWebRequestAsyncOperation
    {
    }

    public class UnityWebRequest : IDisposable
    {
        /// <summary>
        /// Requests give up after ten seconds, and the resulting TaskCanceledException counts as a
        /// network error, whereas Unity's timeout defaults to none.
        /// </summary>
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        readonly Dictionary<string, string> headers = new Dictionary<string, string>();

        public string url;
        public string method;
        public UploadHandler uploadHandler;
        public DownloadHandler downloadHandler;
        public bool chunkedTransfer;
        public long responseCode;
        public bool isNetworkError;
        public bool isHttpError;

        public UnityWebRequest(string url, string method)
        {
            this.url = url;
            this.method = method;
        }

        public void SetRequestHeader(string name, string value)
        {
            // Headers are only stored here. SendWebRequest passes on only Content-Type, and only
            // when there is an upload handler, while Unity sends every header that was set.
            headers[name] = value;
        }

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            var message = new HttpRequestMessage(new HttpMethod(method), url);
            if (uploadHandler != null)
            {
                message.Content = new ByteArrayContent(uploadHandler.data);
                if (headers.TryGetValue("Content-Type", out var type))
                {
                    message.Content.Headers.TryAddWithoutValidation("Content-Type", type);
                }
            }
            try
            {
                var response = client.Send(message);
                responseCode = (long)response.StatusCode;
                isHttpError = responseCode >= 400;
                if (downloadHandler != null)
                {
                    downloadHandler.data = response.Content.ReadAsByteArrayAsync().Result;
                }
            }
            catch (Exception e) when (e is HttpRequestException || e is System.Threading.Tasks.TaskCanceledException)
            {
                isNetworkError = true;
            }
            return new UnityWebRequestAsyncOperation();
        }

        public UnityWebRequestAsyncOperation Send()
        {
            return SendWebRequest();
        }

        /// <summary>
        /// Releases the request's handlers, as Unity does by default.
        /// </summary>
        public void Dispose()
        {
            uploadHandler = null;
            downloadHandler = null;
        }
    }

    public class UnityWebRequestAssetBundle
    {
        public static UnityWebRequest GetAssetBundle(string uri)
        {
            return new UnityWebRequest(uri, "GET") { downloadHandler = new DownloadHandlerAssetBundle() };
        }
    }

    public class UploadHandler
    {
        public byte[] data;
    }

    public class UploadHandlerRaw : UploadHandler
    {
        public UploadHandlerRaw(byte[] data)
        {
            this.data = data;
        }
    }

    public class DownloadHandler
    {
        public byte[] data;

        public string text => data == null ? null : System.Text.Encoding.UTF8.GetString(data);
    }

    public class DownloadHandlerBuffer : DownloadHandler
    {
    }

    public class DownloadHandlerAssetBundle : DownloadHandler
    {
        public static AssetBundle GetContent(UnityWebRequest www)
        {
            // Any downloaded bytes give an empty AssetBundle named after the URL, where Unity
            // would load the bundle from the data.
            return www.downloadHandler.data == null ? null : new AssetBundle { name = www.url };
        }
    }
}
