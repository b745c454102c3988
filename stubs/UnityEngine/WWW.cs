// Stand-in of the Unity engine: WWW over HttpClient (proxy from http_proxy) and the yield instructions.
using System;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using StbImageSharp;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public sealed class WWW
    {
        readonly Task task;
        byte[] data = new byte[0];
        string failure;

        // Starts an HTTP GET at once; a coroutine that yields it resumes once it is done.
        public WWW(string url)
        {
            this.url = url;
            task = Task.Run(() => Get(url));
        }

        public string url { get; private set; }

        public string error
        {
            get { WaitDone(); return failure; }
        }

        public byte[] bytes
        {
            get { WaitDone(); return data; }
        }

        public string text
        {
            get { return Encoding.UTF8.GetString(bytes); }
        }

        internal void WaitDone()
        {
            // Blocks the calling thread until the request ends; a coroutine that yielded this WWW
            // resumes only after this wait, so that frame stalls, whereas Unity keeps running
            // frames while a download is in progress.
            task.Wait();
        }

        async Task Get(string address)
        {
            string proxy = Environment.GetEnvironmentVariable("http_proxy") ?? Environment.GetEnvironmentVariable("HTTP_PROXY");
            HttpClientHandler handler = new HttpClientHandler { UseProxy = !string.IsNullOrEmpty(proxy) };
            if (handler.UseProxy)
            {
                handler.Proxy = new WebProxy(proxy);
            }
            try
            {
                using (HttpClient client = new HttpClient(handler) { Timeout = TimeSpan.FromSeconds(15) })
                using (HttpResponseMessage response = await client.GetAsync(address))
                {
                    data = await response.Content.ReadAsByteArrayAsync();
                    if (!response.IsSuccessStatusCode)
                    {
                        failure = (int)response.StatusCode + " " + response.ReasonPhrase;
                    }
                }
            }
            catch (Exception e)
            {
                failure = e.InnerException?.Message ?? e.Message;
            }
        }

        // PNG and JPEG set the texture's size; any other data gives Unity's 8x8 texture.
        public void LoadImageIntoTexture(Texture2D texture)
        {
            ImageInfo? info = Texture2D.ReadInfo(bytes);
            texture.width = info?.Width ?? 8;
            texture.height = info?.Height ?? 8;
            texture.name = url;
        }

        // Form encoding, a space as '+'.
        public static string EscapeURL(string s)
        {
            return WebUtility.UrlEncode(s);
        }
    }
}
