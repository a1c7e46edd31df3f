// Stand-in for Unity's WWW: a real HTTP GET on a background task; a coroutine yielding it waits until it is done.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };

        /// <summary>Host name (e.g. "maps.googleapis.com") to a base address (e.g. "http://127.0.0.1:8080"):
        /// a request to that host goes to the base address instead, with the same path and query.</summary>
        public static Dictionary<string, string> HostOverrides = new Dictionary<string, string>();

        volatile bool done;
        string failure;
        byte[] body;

        public WWW(string url)
        {
            this.url = url;
            Task.Run(() => Fetch(url));
        }

        public string url { get; private set; }
        public bool isDone { get { return done; } }
        /// <summary>Null on success, else the reason (e.g. "404 Not Found").</summary>
        public string error { get { return done ? failure : null; } }
        public byte[] bytes { get { return done && body != null ? body : new byte[0]; } }
        public string text { get { return Encoding.UTF8.GetString(bytes); } }

        async Task Fetch(string address)
        {
            try
            {
                var uri = new Uri(address);
                string target;
                if (HostOverrides.TryGetValue(uri.Host, out target))
                    uri = new Uri(target.TrimEnd('/') + uri.PathAndQuery);
                using (HttpResponseMessage response = await client.GetAsync(uri))
                {
                    body = await response.Content.ReadAsByteArrayAsync();
                    if (!response.IsSuccessStatusCode)
                        failure = (int)response.StatusCode + " " + response.ReasonPhrase;
                }
            }
            catch (Exception e)
            {
                failure = e.Message;
            }
            done = true;
        }
    }
}
