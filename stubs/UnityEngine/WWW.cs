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
        /// <summary>An asset bundle: art is a blank placeholder; a bundle with a line in the prefab table (a chapter map) is built from it.</summary>
        public AssetBundle assetBundle
        {
            get
            {
                if (error != null || bytes == null) return null;
                string name = Path.GetFileNameWithoutExtension(url);
                return new AssetBundle { name = name, mainAsset = Prefabs.Load(name, typeof(GameObject)) };
            }
        }

        public WWW(string url) : this(url, (byte[])null) { }
        public WWW(string url, byte[] postData)
        {
            this.url = url;
            lock (pending) pending.Add(this);
            Task.Run(() => Fetch(url, postData));
        }

        static readonly List<WWW> pending = new List<WWW>();
        /// <summary>Waits (in real time, up to the given limit) for the requests in flight, so that the simulated
        /// clock does not run ahead of the network: a frame sees a request done as soon as its answer is in.</summary>
        internal static void AwaitPending(int millis)
        {
            var until = DateTime.UtcNow.AddMilliseconds(millis);
            while (DateTime.UtcNow < until) { lock (pending) { if (pending.Count == 0) return; } System.Threading.Thread.Sleep(2); }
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
                if (target.StartsWith("file://"))
                {
                    string file = target.Substring(7);
                    // an art bundle that the project does not ship is a blank placeholder
                    bytes = File.Exists(file) || !file.EndsWith(".unity3d") ? File.ReadAllBytes(file) : new byte[0];
                }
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
            lock (pending) pending.Remove(this);
        }

        public void Dispose() { }
    }
}
