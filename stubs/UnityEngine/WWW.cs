// Stand-in for the Unity engine: WWW and WWWForm, real HTTP through HttpClient (GAME_API_BASE redirects every request).
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
    public sealed class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

        public WWWForm() { }

        public void AddField(string fieldName, string value)
        {
            fields.Add(new KeyValuePair<string, string>(fieldName, value ?? ""));
        }

        public void AddField(string fieldName, int i)
        {
            AddField(fieldName, i.ToString(System.Globalization.CultureInfo.InvariantCulture));
        }
    }

    public sealed class WWW : IDisposable
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
        static int pending;

        readonly string requestUrl;
        volatile bool done;
        byte[] body = new byte[0];
        string failure;
        Texture2D tex;

        internal static int Pending { get { return Volatile.Read(ref pending); } }

        public WWW(string url) : this(url, (WWWForm)null) { }

        public WWW(string url, WWWForm form)
        {
            requestUrl = Redirect(url);
            Interlocked.Increment(ref pending);
            Task.Run(() => Send(form));
        }

        // With GAME_API_BASE set (e.g. http://127.0.0.1:8090), scheme and host[:port] are replaced; path and query kept.
        static string Redirect(string url)
        {
            string baseUrl = Environment.GetEnvironmentVariable("GAME_API_BASE");
            if (string.IsNullOrEmpty(baseUrl) || url == null) return url;
            Uri u;
            if (!Uri.TryCreate(url, UriKind.Absolute, out u) || (u.Scheme != "http" && u.Scheme != "https")) return url;
            return baseUrl.TrimEnd('/') + u.PathAndQuery;
        }

        async Task Send(WWWForm form)
        {
            try
            {
                HttpResponseMessage resp;
                if (form != null)
                    resp = await client.PostAsync(requestUrl, new FormUrlEncodedContent(form.fields)).ConfigureAwait(false);
                else
                    resp = await client.GetAsync(requestUrl).ConfigureAwait(false);
                using (resp)
                {
                    body = await resp.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
                    if (!resp.IsSuccessStatusCode)
                        failure = (int)resp.StatusCode + " " + resp.ReasonPhrase;
                }
            }
            catch (Exception e)
            {
                var inner = e is AggregateException ? e.InnerException ?? e : e;
                failure = inner is TaskCanceledException ? "Request timeout" : "Cannot connect to destination host: " + inner.Message;
            }
            finally
            {
                done = true;
                Interlocked.Decrement(ref pending);
            }
        }

        public bool isDone { get { return done; } }

        /// <summary>
        /// This stub jumps from 0 to 1, unlike Unity, which reports the fraction downloaded as the
        /// reply arrives.
        /// </summary>
        public float progress { get { return done ? 1f : 0f; } }

        /// <summary>Null on success; a message on failure or a non-2xx reply.</summary>
        public string error { get { return done ? failure : null; } }

        public byte[] bytes { get { return done ? body : new byte[0]; } }

        public string text { get { return done ? Encoding.UTF8.GetString(body) : ""; } }

        // The picture's size when the reply is a PNG or JPEG; an 8x8 blank texture otherwise, as Unity gives.
        public Texture2D texture
        {
            get
            {
                if (tex != null) return tex;
                int w, h;
                if (!done || !Png.TrySize(body, out w, out h)) { w = 8; h = 8; }
                var t = new Texture2D(w, h) { name = "" };
                if (done) tex = t;
                return t;
            }
        }

        // Lets go of the reply and its texture, as Unity releases the request's buffers.
        public void Dispose()
        {
            if (!done) return;
            body = new byte[0];
            tex = null;
        }

        /// <summary>
        /// This stub only copies the picture's size into the texture; Unity decodes the image data
        /// into its pixels.
        /// </summary>
        public void LoadImageIntoTexture(Texture2D t)
        {
            int w, h;
            if (t == null || !done) return;
            if (Png.TrySize(body, out w, out h))
            {
                t.w = w;
                t.h = h;
            }
        }
    }
}
