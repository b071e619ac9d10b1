// Stand-in for Unity's WWW and WWWForm: real HTTP through HttpClient (GET, or a form POST); the game polls isDone, then reads text/error.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using System.Web;

namespace UnityEngine
{
    public sealed class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> _fields = new List<KeyValuePair<string, string>>();
        public void AddField(string fieldName, string value) { _fields.Add(new KeyValuePair<string, string>(fieldName, value)); }
    }

    public sealed class WWW
    {
        static readonly HttpClient s_client = new HttpClient();
        readonly Task _task;
        byte[] _bytes = new byte[0];
        string _error;

        public WWW(string url) : this(url, (WWWForm)null) { }
        public WWW(string url, WWWForm form) { _task = Run(url, form); }

        async Task Run(string url, WWWForm form)
        {
            try
            {
                HttpResponseMessage response = form == null
                    ? await s_client.GetAsync(url)
                    : await s_client.PostAsync(url, new FormUrlEncodedContent(form._fields));
                _bytes = await response.Content.ReadAsByteArrayAsync();
                if (!response.IsSuccessStatusCode) _error = (int)response.StatusCode + " " + response.ReasonPhrase;
            }
            catch (Exception e) { _error = e.Message; }
        }

        public bool isDone { get { return _task.IsCompleted; } }
        public string error { get { return isDone ? _error : null; } }
        public string text { get { return isDone ? Encoding.UTF8.GetString(_bytes) : ""; } }
        /// <summary>
        /// Always a new empty texture here; Unity decodes the downloaded image.
        /// </summary>
        public Texture2D texture { get { return new Texture2D(); } }

        public static string EscapeURL(string s) { return EscapeURL(s, Encoding.UTF8); }
        public static string EscapeURL(string s, Encoding e) { return HttpUtility.UrlEncode(s, e); }
        public static string UnEscapeURL(string s, Encoding e) { return HttpUtility.UrlDecode(s, e); }
    }
}
