// Stands in for the Unity engine: WWW, a download over real HTTP (.NET HttpClient, GET or POST of bytes) or from a file:// URL.
using System;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW : IDisposable
    {
        static readonly HttpClient client = new HttpClient();
        readonly CancellationTokenSource cancel = new CancellationTokenSource();
        volatile bool done;
        byte[] data;
        string err;
        AssetBundle bundle;

        public WWW(string url) : this(url, null) { }

        public WWW(string url, byte[] postData)
        {
            this.url = url;
            Task.Run(() => Fetch(postData));
        }

        public string url { get; }

        public bool isDone => done;

        public string error => done ? err : null;

        public byte[] bytes => done ? data ?? new byte[0] : new byte[0];

        public string text => done && data != null ? Encoding.UTF8.GetString(data).TrimStart('\uFEFF') : "";

        // A bundle cannot be read without the engine, and a missing one is missing art: either way it is a blank one. Bytes
        // that are not a bundle (a scrambled one) give none, and so does a failed download, as in the engine.
        public AssetBundle assetBundle => done && err == null && AssetBundle.IsBundle(data) ? bundle ?? (bundle = AssetBundle.FromUrl(url)) : null;

        // The picture is not decoded: a blank texture of the picture's size (read from a PNG or JPEG header).
        public Texture2D texture
        {
            get
            {
                Texture2D tex = new Texture2D { name = Path.GetFileNameWithoutExtension(url) };
                byte[] b = bytes;
                if (b.Length > 24 && b[0] == 0x89 && b[1] == 'P')
                {
                    tex.width = b[16] << 24 | b[17] << 16 | b[18] << 8 | b[19];
                    tex.height = b[20] << 24 | b[21] << 16 | b[22] << 8 | b[23];
                }
                for (int i = 2; b.Length > 4 && b[0] == 0xFF && b[1] == 0xD8 && i + 8 < b.Length; i += 2 + (b[i + 2] << 8 | b[i + 3]))
                    if (b[i] == 0xFF && b[i + 1] >= 0xC0 && b[i + 1] <= 0xC3)
                    {
                        tex.height = b[i + 5] << 8 | b[i + 6];
                        tex.width = b[i + 7] << 8 | b[i + 8];
                        break;
                    }
                return tex;
            }
        }

        public AudioClip GetAudioClip() => new AudioClip { name = Path.GetFileNameWithoutExtension(url) };

        public void Dispose() => cancel.Cancel();

        async Task Fetch(byte[] postData)
        {
            try
            {
                if (url.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
                {
                    string path = new Uri(url).LocalPath;
                    if (File.Exists(path)) data = await File.ReadAllBytesAsync(path, cancel.Token);
                    // A bundle that is not there is missing art: it arrives empty (its assetBundle is a blank one).
                    else if (path.EndsWith(".assetbundle")) data = new byte[0];
                    else err = "Couldn't open file " + path;
                }
                else
                {
                    HttpResponseMessage response;
                    if (postData == null) response = await client.GetAsync(url, cancel.Token);
                    else
                    {
                        ByteArrayContent content = new ByteArrayContent(postData);
                        content.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("application/x-www-form-urlencoded");
                        response = await client.PostAsync(url, content, cancel.Token);
                    }
                    data = await response.Content.ReadAsByteArrayAsync(cancel.Token);
                    if (!response.IsSuccessStatusCode) err = (int)response.StatusCode + " " + response.ReasonPhrase;
                }
            }
            catch (OperationCanceledException) when (cancel.IsCancellationRequested) { err = "Aborted"; }
            catch (Exception e) { err = e.Message; }
            done = true;
        }
    }
}
