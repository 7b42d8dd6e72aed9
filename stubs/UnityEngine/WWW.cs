// Stand-in for the Unity engine (headless): WWW, a real HTTP GET on a background task. The URL's host
// is first looked up in UnityHost.WwwHostMap and, if found, replaced by the mapped "address:port".
using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW
    {
        static readonly HttpClient client = new HttpClient();

        volatile bool done;
        string body = "";
        string failure;

        public WWW(string url)
        {
            Task.Run(() => Get(url));
        }

        public bool isDone { get { return done; } }
        public string text { get { return done ? body : ""; } }
        public string error { get { return done ? failure : null; } }

        async Task Get(string url)
        {
            try
            {
                UriBuilder uri = new UriBuilder(url);
                string mapped;
                if (UnityHost.WwwHostMap.TryGetValue(uri.Host, out mapped))
                {
                    int colon = mapped.LastIndexOf(':');
                    uri.Host = colon < 0 ? mapped : mapped.Substring(0, colon);
                    if (colon >= 0) uri.Port = int.Parse(mapped.Substring(colon + 1));
                }
                using (HttpResponseMessage response = await client.GetAsync(uri.Uri))
                {
                    if (response.IsSuccessStatusCode)
                        body = await response.Content.ReadAsStringAsync();
                    else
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
