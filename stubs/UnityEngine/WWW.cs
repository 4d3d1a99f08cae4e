// Stand-in for the Unity engine: WWW and WWWForm, real HTTP GET and POST through HttpClient (file:// read from disk).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction, IDisposable
    {
        static readonly HttpClient sClient = new HttpClient();
        readonly Task<(byte[] bytes, string error)> mRequest;

        public WWW(string url) : this(url, null, null) { }

        public WWW(string url, WWWForm form) : this(url, form.data, form.headers) { }

        public WWW(string url, byte[] postData) : this(url, postData, null) { }

        /// <summary>Starts the request at once: a GET, or a POST of postData when there is some.</summary>
        WWW(string url, byte[] postData, Dictionary<string, string> headers)
        {
            this.url = url;
            mRequest = Task.Run(() => Fetch(url, postData, headers));
        }

        static async Task<(byte[], string)> Fetch(string url, byte[] postData, Dictionary<string, string> headers)
        {
            try
            {
                var uri = new Uri(url);
                if (uri.IsFile)
                {
                    string path = uri.LocalPath;
                    if (!File.Exists(path)) return (new byte[0], "Couldn't open file " + path);
                    return (File.ReadAllBytes(path), null);
                }
                using (var request = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, uri))
                {
                    if (postData != null)
                    {
                        request.Content = new ByteArrayContent(postData);
                        string type = "application/x-www-form-urlencoded";
                        if (headers != null) headers.TryGetValue("Content-Type", out type);
                        request.Content.Headers.TryAddWithoutValidation("Content-Type", type);
                    }
                    if (headers != null)
                        foreach (var h in headers) if (h.Key != "Content-Type") request.Headers.TryAddWithoutValidation(h.Key, h.Value);
                    using (HttpResponseMessage response = await sClient.SendAsync(request).ConfigureAwait(false))
                    {
                        byte[] body = await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
                        string error = response.IsSuccessStatusCode ? null : (int)response.StatusCode + " " + response.ReasonPhrase;
                        return (body, error);
                    }
                }
            }
            catch (Exception e)
            {
                return (new byte[0], (e.InnerException ?? e).Message);
            }
        }

        readonly string url;

        public bool isDone { get { return mRequest.IsCompleted; } }

        public override bool keepWaiting { get { return !isDone; } }

        /// <summary>The answer's bytes; empty until it is done.</summary>
        public byte[] bytes { get { return isDone ? mRequest.Result.bytes : new byte[0]; } }

        public string text { get { return new UTF8Encoding(false).GetString(bytes).TrimStart('\uFEFF'); } }

        /// <summary>Why the request failed (an HTTP status such as "404 Not Found", or the network's message); null when it did not, or is not done.</summary>
        public string error { get { return isDone ? mRequest.Result.error : null; } }

        /// <summary>The answer as a texture: its size read from a PNG's header; nothing is drawn.</summary>
        public Texture2D texture
        {
            get
            {
                byte[] b = bytes;
                bool png = b.Length >= 24 && b[1] == 'P' && b[2] == 'N' && b[3] == 'G';
                int w = png ? (b[16] << 24) | (b[17] << 16) | (b[18] << 8) | b[19] : 8;
                int h = png ? (b[20] << 24) | (b[21] << 16) | (b[22] << 8) | b[23] : 8;
                return new Texture2D(w, h) { name = url };
            }
        }

        public AssetBundle assetBundle { get { return AssetBundle.FromBytes(bytes); } }

        /// <summary>Downloads the bundle; there is no cache here, so it is fetched each time.</summary>
        public static WWW LoadFromCacheOrDownload(string url, int version, uint crc) { return new WWW(url); }

        public void Dispose() { }
    }

    public sealed class WWWForm
    {
        readonly StringBuilder mData = new StringBuilder();

        public WWWForm()
        {
            headers = new Dictionary<string, string> { { "Content-Type", "application/x-www-form-urlencoded" } };
        }

        internal Dictionary<string, string> headers { get; }

        /// <summary>The fields, url-encoded.</summary>
        internal byte[] data { get { return Encoding.UTF8.GetBytes(mData.ToString()); } }

        public void AddField(string fieldName, string value)
        {
            if (mData.Length > 0) mData.Append('&');
            mData.Append(Uri.EscapeDataString(fieldName)).Append('=').Append(Uri.EscapeDataString(value ?? string.Empty));
        }

        public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }
    }
}
