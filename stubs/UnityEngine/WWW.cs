// Stand-in for Unity 3's WWW and WWWForm: a real HTTP client (GET, or POST of the form's fields) that
// goes through the machine's proxy setting (HttpClient.DefaultProxy, from http_proxy), and reads file://
// URLs. It finishes its request when it is made, so `yield return www` resumes on the next frame.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Text;

namespace UnityEngine
{
    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
        public void AddField(string fieldName, string value) => fields.Add(new KeyValuePair<string, string>(fieldName, value ?? ""));
    }

    public class WWW : YieldInstruction
    {
        public static TimeSpan Timeout = TimeSpan.FromSeconds(3);
        public string url { get; }
        public string error { get; private set; }
        public byte[] bytes { get; private set; } = new byte[0];
        public bool isDone => true;
        public float progress => 1f;
        public string text => Encoding.UTF8.GetString(bytes);
        public Texture2D texture => new Texture2D { name = url, bytes = bytes };
        public AudioClip audioClip => new AudioClip { name = url, bytes = bytes, length = float.MaxValue };

        public WWW(string url) : this(url, null) { }

        public WWW(string url, WWWForm form)
        {
            this.url = url;
            try
            {
                if (url.StartsWith("file://"))
                    bytes = File.ReadAllBytes(url.Substring("file://".Length));
                else
                    Fetch(form);
            }
            catch (Exception e)
            {
                error = e is System.Threading.Tasks.TaskCanceledException ? "Request timeout" : e.GetBaseException().Message;
                bytes = new byte[0];
            }
        }

        void Fetch(WWWForm form)
        {
            using var client = new HttpClient { Timeout = Timeout };
            using var response = form == null
                ? client.GetAsync(url).GetAwaiter().GetResult()
                : client.PostAsync(url, new FormUrlEncodedContent(form.fields)).GetAwaiter().GetResult();
            if (!response.IsSuccessStatusCode)
                error = (int)response.StatusCode + " " + response.ReasonPhrase;
            else
                bytes = response.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult();
        }

        public static string EscapeURL(string s) => WebUtility.UrlEncode(s);
        public static string UnEscapeURL(string s) => WebUtility.UrlDecode(s);
    }
}
