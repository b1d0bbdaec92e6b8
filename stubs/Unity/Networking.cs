// Stand-in for Unity's WWW, WWWForm and UnityWebRequest: they hand on to HttpClient and finish
// the request inside the WWW constructor or Send(). WWW also reads file:// URLs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;

namespace UnityEngine
{
    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

        public void AddField(string fieldName, string value)
        {
            fields.Add(new KeyValuePair<string, string>(fieldName, value));
        }
    }

    public class WWW : CustomYieldInstruction
    {
        /// <summary>
        /// Requests give up after ten seconds and then throw, while Unity's UnityWebRequest has no
        /// timeout unless one is set.
        /// </summary>
        internal static readonly HttpClient Http = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };

        /// <summary>Reads the whole answer; a missing file or an unreachable host throws.</summary>
        public WWW(string url)
        {
            // The bytes read here are discarded, so this WWW has no text or bytes to give back,
            // unlike Unity's WWW, which keeps them.
            if (url.StartsWith("file://"))
                File.ReadAllBytes(new Uri(url).LocalPath);
            else
                Http.GetByteArrayAsync(url).GetAwaiter().GetResult();
        }

        public override bool keepWaiting => false;

        /// <summary>No image decoder: a blank texture.</summary>
        public Texture2D texture => new Texture2D();
    }
}

namespace UnityEngine.Networking
{
    public class DownloadHandler
    {
        public string text { get; internal set; } = string.Empty;
    }

    public class UnityWebRequest
    {
        readonly string url;
        readonly HttpMethod method;
        readonly WWWForm form;
        readonly Dictionary<string, string> headers = new Dictionary<string, string>();
        HttpResponseMessage response;

        UnityWebRequest(string url, HttpMethod method, WWWForm form)
        {
            this.url = url;
            this.method = method;
            this.form = form;
        }

        public static UnityWebRequest Get(string uri) => new UnityWebRequest(uri, HttpMethod.Get, null);

        public static UnityWebRequest Post(string uri, WWWForm formData) => new UnityWebRequest(uri, HttpMethod.Post, formData);

        public DownloadHandler downloadHandler { get; } = new DownloadHandler();

        public bool isNetworkError { get; private set; }

        public string error { get; private set; }

        public void SetRequestHeader(string name, string value)
        {
            headers[name] = value;
        }

        /// <summary>Sends the request and waits for the answer: the operation is done on return.</summary>
        public AsyncOperation Send()
        {
            var request = new HttpRequestMessage(method, url);
            if (form != null)
                request.Content = new FormUrlEncodedContent(form.fields);
            // A Content-Type header set by the caller is dropped, so a form always goes out
            // URL-encoded, whereas Unity sends the header as set.
            foreach (KeyValuePair<string, string> header in headers)
                if (!header.Key.Equals("content-type", StringComparison.OrdinalIgnoreCase))
                    request.Headers.TryAddWithoutValidation(header.Key, header.Value);
            try
            {
                response = WWW.Http.Send(request);
                downloadHandler.text = new StreamReader(response.Content.ReadAsStream()).ReadToEnd();
                if (!response.IsSuccessStatusCode)
                    error = "HTTP/1.1 " + (int)response.StatusCode;
            }
            catch (Exception e)
            {
                isNetworkError = true;
                error = e.Message;
            }
            return new AsyncOperation { isDone = true };
        }

        /// <summary>Releases the answer that Send() kept.</summary>
        public void Dispose()
        {
            response?.Dispose();
        }
    }
}
