// Stand-in for the Unity engine (UnityEngine): WWW and WWWForm, done as real HTTP requests to this machine (file:// reads the file).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWWForm
    {
        readonly List<KeyValuePair<string, string>> _fields = new List<KeyValuePair<string, string>>();

        public void AddField(string fieldName, string value) { _fields.Add(new KeyValuePair<string, string>(fieldName, value ?? "")); }
        public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }

        public Dictionary<string, string> headers
        {
            get { return new Dictionary<string, string> { { "Content-Type", "application/x-www-form-urlencoded" } }; }
        }

        // The fields, url-encoded.
        public byte[] data
        {
            get
            {
                var sb = new StringBuilder();
                foreach (var f in _fields)
                    sb.Append(sb.Length > 0 ? "&" : "").Append(Uri.EscapeDataString(f.Key)).Append('=').Append(Uri.EscapeDataString(f.Value));
                return Encoding.UTF8.GetBytes(sb.ToString());
            }
        }
    }

    // The request starts at construction (POST when a form is given); a coroutine that yields it resumes once isDone.
    public class WWW : IDisposable, IYieldWait
    {
        static readonly HttpClient client = new HttpClient();
        readonly Task _task;
        byte[] _bytes = new byte[0];
        string _error;

        public string url { get; private set; }

        public WWW(string url) : this(url, null, null) { }
        public WWW(string url, WWWForm form) : this(url, form != null ? form.data : null, form != null ? form.headers : null) { }

        WWW(string url, byte[] postData, Dictionary<string, string> headers)
        {
            this.url = url;
            // A local file, or a host that is not this machine, is answered at once (as a frame would
            // see it done), so what waits on it does not depend on how busy the machine is; a request
            // to this machine goes out on its own.
            Uri uri;
            bool atOnce = !Uri.TryCreate(url, UriKind.Absolute, out uri) || uri.IsFile || !uri.IsLoopback;
            _task = atOnce ? Fetch(postData, headers) : Task.Run(() => Fetch(postData, headers));
        }

        async Task Fetch(byte[] postData, Dictionary<string, string> headers)
        {
            try
            {
                if (url.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
                {
                    _bytes = File.ReadAllBytes(new Uri(url).LocalPath);
                    return;
                }
                // This machine has no network beyond itself: a server that the game names by a fixed
                // address is reached only through a setting that points it at this machine.
                if (!new Uri(url).IsLoopback)
                {
                    _error = "no network: " + new Uri(url).Host + " is not this machine";
                    return;
                }
                var req = new HttpRequestMessage(postData != null ? HttpMethod.Post : HttpMethod.Get, url);
                if (postData != null)
                {
                    req.Content = new ByteArrayContent(postData);
                    string ct;
                    if (headers != null && headers.TryGetValue("Content-Type", out ct))
                        req.Content.Headers.TryAddWithoutValidation("Content-Type", ct);
                }
                using (var resp = await client.SendAsync(req).ConfigureAwait(false))
                {
                    _bytes = await resp.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
                    if ((int)resp.StatusCode >= 400) _error = (int)resp.StatusCode + " " + resp.ReasonPhrase;
                }
            }
            catch (Exception e)
            {
                _error = e.InnerException != null ? e.InnerException.Message : e.Message;
            }
        }

        public bool isDone { get { return _task.IsCompleted; } }
        public string error { get { return isDone ? _error : null; } }
        public byte[] bytes { get { return isDone ? _bytes : new byte[0]; } }
        public string text { get { return isDone ? Encoding.UTF8.GetString(_bytes) : ""; } }

        bool IYieldWait.KeepWaiting { get { return !isDone; } }
        public void Dispose() { }
    }
}
