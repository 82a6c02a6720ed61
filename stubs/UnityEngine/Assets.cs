// Stand-in for Unity's engine (UnityEngine): assets (TextAsset, Font, Texture2D), WWW and WWWForm
// over HttpClient, the renderer and collider components, and the inert attributes.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        readonly string _text;

        public TextAsset(string text) { _text = text; }

        public string text { get { return _text; } }
    }

    public class Font : Object
    {
    }

    public class Texture : Object
    {
    }

    public enum TextureFormat
    {
        RGB24,
        RGBA32
    }

    public class Texture2D : Texture
    {
        internal byte[] data;

        /// <summary>
        /// Width and height are not kept, so this texture has no size, unlike Unity's Texture2D,
        /// which reports both.
        /// </summary>
        public Texture2D(int width, int height, TextureFormat format, bool mipmap)
        {
            this.format = format;
        }

        public TextureFormat format { get; private set; }
    }

    public sealed class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

        public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value)); }

        public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }
    }

    // A real HTTP GET (POST with a form); isDone turns true when the answer is in.
    public class WWW : IDisposable
    {
        static readonly HttpClient client = new HttpClient();
        readonly Task task;
        byte[] _bytes;
        string _error;

        public WWW(string url) : this(url, null) { }

        public WWW(string url, WWWForm form)
        {
            this.url = url;
            task = Fetch(url, form);
        }

        async Task Fetch(string url, WWWForm form)
        {
            try
            {
                // This machine has no network beyond loopback, so any other address fails as offline.
                if (!new Uri(url).IsLoopback) throw new HttpRequestException("offline: " + url);
                var response = form == null ? await client.GetAsync(url) : await client.PostAsync(url, new FormUrlEncodedContent(form.fields));
                _bytes = await response.Content.ReadAsByteArrayAsync();
                if (!response.IsSuccessStatusCode) _error = (int)response.StatusCode + " " + response.ReasonPhrase;
            }
            catch (Exception e)
            {
                _error = e.Message;
            }
        }

        public string url { get; private set; }

        public bool isDone { get { return task.IsCompleted; } }

        internal void Wait() { task.Wait(TimeSpan.FromSeconds(10)); }

        public string error { get { return isDone ? _error : null; } }

        public byte[] bytes { get { return isDone && _bytes != null ? _bytes : new byte[0]; } }

        public string text { get { return Encoding.UTF8.GetString(bytes); } }

        public Texture2D texture
        {
            get
            {
                var tex = new Texture2D(2, 2, TextureFormat.RGBA32, false);
                LoadImageIntoTexture(tex);
                return tex;
            }
        }

        /// <summary>
        /// The downloaded bytes are stored as they are, with none of the PNG or JPG decoding and
        /// resizing that Unity performs here.
        /// </summary>
        public void LoadImageIntoTexture(Texture2D tex) { tex.data = bytes; }

        /// <summary>
        /// Dispose does nothing, so the transfer keeps running, while Unity's Dispose aborts a
        /// download still in progress.
        /// </summary>
        public void Dispose() { }

        // Form encoding as Unity does it: a space becomes '+', other reserved bytes %xx.
        public static string EscapeURL(string s)
        {
            if (s == null) return null;
            var sb = new StringBuilder();
            foreach (var b in Encoding.UTF8.GetBytes(s))
            {
                char c = (char)b;
                if (c == ' ') sb.Append('+');
                else if (c < 128 && (char.IsLetterOrDigit(c) || c == '-' || c == '_' || c == '.')) sb.Append(c);
                else sb.Append('%').Append(b.ToString("x2"));
            }
            return sb.ToString();
        }
    }

    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class MeshRenderer : Renderer
    {
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class BoxCollider : Collider
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName) { }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public RequireComponent(Type requiredComponent) { }
    }
}
