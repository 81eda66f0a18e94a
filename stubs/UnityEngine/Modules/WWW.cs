// Stand-in for Unity's WWW: a real HTTP GET that runs in the background; `yield return www` in a
// coroutine waits until it is done.
using System;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction, IDisposable
    {
        static readonly HttpClient client = new HttpClient();

        readonly Task request;
        byte[] data = new byte[0];
        string failure;

        public WWW(string url)
        {
            this.url = url;
            request = Fetch(url);
        }

        async Task Fetch(string address)
        {
            try
            {
                using (HttpResponseMessage response = await client.GetAsync(address).ConfigureAwait(false))
                {
                    data = await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
                    if (!response.IsSuccessStatusCode)
                        failure = (int)response.StatusCode + " " + response.ReasonPhrase;
                }
            }
            catch (Exception e)
            {
                failure = e.Message;
            }
        }

        public string url { get; private set; }

        public bool isDone
        {
            get { return request.IsCompleted; }
        }

        public override bool keepWaiting
        {
            get { return !isDone; }
        }

        // Empty, and no error, until the request is done.
        public byte[] bytes
        {
            get { return isDone ? data : new byte[0]; }
        }

        public string text
        {
            get { return Encoding.UTF8.GetString(bytes); }
        }

        public string error
        {
            get { return isDone ? failure : null; }
        }

        public Texture2D texture
        {
            get
            {
                // If the data is not a readable PNG, the result stays a blank 2x2 texture rather
                // than Unity's red question-mark image.
                Texture2D result = new Texture2D(2, 2);
                result.LoadImage(bytes);
                return result;
            }
        }

        public void LoadImageIntoTexture(Texture2D tex)
        {
            tex.LoadImage(bytes);
        }

        // No native request is held here.
        public void Dispose()
        {
        }
    }
}
