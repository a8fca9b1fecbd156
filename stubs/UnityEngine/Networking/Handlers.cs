// Stand-in for Unity's upload and download handlers: raw upload, buffer, file and texture downloads.
using System.IO;
using System.Text;

namespace UnityEngine.Networking
{
    public class UploadHandler
    {
        public byte[] data { get; protected set; }
        public string contentType;
    }

    public class UploadHandlerRaw : UploadHandler
    {
        public UploadHandlerRaw(byte[] data) { this.data = data; }
    }

    public class DownloadHandler
    {
        byte[] body;

        public byte[] data { get { return body; } }
        public string text { get { return body == null ? "" : Encoding.UTF8.GetString(body); } }

        // Called on the request's background task with the whole body.
        internal protected virtual void Receive(byte[] bytes) { body = bytes; }
    }

    public class DownloadHandlerBuffer : DownloadHandler
    {
    }

    public class DownloadHandlerFile : DownloadHandler
    {
        readonly string path;

        public DownloadHandlerFile(string path) { this.path = path; }

        internal protected override void Receive(byte[] bytes)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(path)));
            File.WriteAllBytes(path, bytes);
        }
    }

    public class DownloadHandlerTexture : DownloadHandler
    {
        Texture2D tex;

        // Made on first use on the main thread; the size comes from a PNG header.
        public Texture2D texture
        {
            get
            {
                if (tex == null && data != null)
                {
                    tex = new Texture2D(2, 2);
                    tex.LoadImage(data);
                }
                return tex;
            }
        }

        public static Texture2D GetContent(UnityWebRequest www)
        {
            return ((DownloadHandlerTexture)www.downloadHandler).texture;
        }
    }
}
