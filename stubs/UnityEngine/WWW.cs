// Unity engine stand-in: WWW does real HTTP (GET, and POST with a body) through HttpClient, and reads file:// paths.
// Setting UNITY_SERVER=host:port sends every request for another host to that address (the server stand-in),
// so that no run reaches an address that the game's code names.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW : YieldInstruction, IDisposable
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
        public string url { get; private set; }
        public byte[] bytes { get; private set; }
        public string error { get; private set; }
        public bool isDone { get; private set; }
        public float progress { get { return isDone ? 1f : 0f; } }
        public string text { get { return bytes == null ? "" : System.Text.Encoding.UTF8.GetString(bytes); } }
        public Texture2D texture { get { return new Texture2D(2, 2); } }
        public AssetBundle assetBundle { get { return error == null && bytes != null ? new AssetBundle { name = url, mainAsset = new GameObject(Path.GetFileName(url), true) } : null; } }
        public Dictionary<string, string> responseHeaders { get; } = new Dictionary<string, string>();

        public WWW(string url) : this(url, (byte[])null) { }
        public WWW(string url, WWWForm form) : this(url, form.data) { }
        public WWW(string url, byte[] postData)
        {
            this.url = url;
            Task.Run(() => Fetch(url, postData));
        }

        /// <summary>Where a request goes: another host is mapped to the UNITY_SERVER setting.</summary>
        public static string Map(string url)
        {
            string server = Environment.GetEnvironmentVariable("UNITY_SERVER");
            if (string.IsNullOrEmpty(server) || !url.StartsWith("http")) return url;
            var u = new UriBuilder(url);
            string[] hp = server.Split(':');
            u.Host = hp[0];
            if (hp.Length > 1) u.Port = int.Parse(hp[1]);
            return u.Uri.ToString();
        }

        async Task Fetch(string target, byte[] postData)
        {
            try
            {
                if (target.StartsWith("file://")) bytes = File.ReadAllBytes(target.Substring(7));
                else if (!target.StartsWith("http")) throw new IOException("unsupported url " + target);
                else
                {
                    HttpResponseMessage resp = postData == null
                        ? await client.GetAsync(Map(target))
                        : await client.PostAsync(Map(target), new ByteArrayContent(postData));
                    bytes = await resp.Content.ReadAsByteArrayAsync();
                    if (!resp.IsSuccessStatusCode) error = (int)resp.StatusCode + " " + resp.ReasonPhrase;
                }
            }
            catch (Exception ex) { error = ex.Message; }
            isDone = true;
        }

        public void Dispose() { }
    }

    public class WWWForm
    {
        readonly List<string> fields = new List<string>();
        public void AddField(string name, string value) { fields.Add(Uri.EscapeDataString(name) + "=" + Uri.EscapeDataString(value)); }
        public void AddField(string name, int value) { AddField(name, value.ToString()); }
        public byte[] data { get { return System.Text.Encoding.UTF8.GetBytes(string.Join("&", fields)); } }
    }
}
