// Stand-in for Unity's textures and low-level drawing: Texture, Texture2D (real pixels), RenderTexture, Sprite, GL, Graphics.
namespace UnityEngine
{
    public enum TextureFormat { ARGB32 = 5, RGB24 = 3, RGBA32 = 4 }
    public enum RenderTextureFormat { ARGB32 = 0, Default = 7 }

    public class Texture : Object
    {
        protected internal Texture() { }

        public int width { get; protected set; }
        public int height { get; protected set; }
    }

    public class Texture2D : Texture
    {
        Color[] pixels = new Color[0];

        public Texture2D(int width, int height) { Resize(width, height); }

        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain) : this(width, height) { }

        void Resize(int w, int h)
        {
            width = w;
            height = h;
            pixels = new Color[w * h];
        }

        // Rows run bottom-up, as Unity.
        public Color GetPixel(int x, int y)
        {
            if (pixels.Length == 0) return default(Color);
            // Out-of-range coordinates always clamp to the edge here; Unity clamps or repeats them
            // according to the texture's wrap mode.
            return pixels[Mathf.Clamp(y, 0, height - 1) * width + Mathf.Clamp(x, 0, width - 1)];
        }

        public void SetPixel(int x, int y, Color color)
        {
            if (x >= 0 && y >= 0 && x < width && y < height) pixels[y * width + x] = color;
        }

        /// <summary>
        /// Does nothing here because the pixels live in managed memory; Unity's Apply uploads
        /// SetPixel changes to the GPU.
        /// </summary>
        public void Apply() { }

        // Copies from RenderTexture.active; only a cleared target holds pixels (its clear colour).
        public void ReadPixels(Rect source, int destX, int destY)
        {
            RenderTexture rt = RenderTexture.active;
            if (rt == null || rt.clearColor == null) return;
            for (int y = 0; y < (int)source.height; y++)
            {
                for (int x = 0; x < (int)source.width; x++) SetPixel(destX + x, destY + y, rt.clearColor.Value);
            }
        }

        // Takes the size from a PNG header; the pixels are not decoded. Other data keeps the size.
        public bool LoadImage(byte[] data)
        {
            if (data == null || data.Length < 4) return false;
            if (data.Length >= 24 && data[0] == 0x89 && data[1] == 'P' && data[2] == 'N' && data[3] == 'G')
            {
                Resize(BigEndian(data, 16), BigEndian(data, 20));
                return true;
            }
            return data[0] == 0xFF && data[1] == 0xD8; // JPEG
        }

        static int BigEndian(byte[] b, int i)
        {
            return (b[i] << 24) | (b[i + 1] << 16) | (b[i + 2] << 8) | b[i + 3];
        }
    }

    public class RenderTexture : Texture
    {
        public static RenderTexture active { get; set; }

        internal Color? clearColor; // set by GL.Clear while this is the target

        public RenderTexture(int width, int height, int depth, RenderTextureFormat format)
        {
            this.width = width;
            this.height = height;
        }
    }

    public class Sprite : Object
    {
        internal Sprite() { }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            // The texture, rect and pivot are ignored, so the sprite holds none of them, unlike
            // Unity's, which keeps them.
            return new Sprite();
        }
    }

    // Draws nothing; Clear records the colour on the current target.
    public static class GL
    {
        public const int QUADS = 7;

        public static void PushMatrix() { }
        public static void PopMatrix() { }
        public static void LoadOrtho() { }
        public static void Begin(int mode) { }
        public static void End() { }
        public static void TexCoord2(float x, float y) { }
        public static void Vertex3(float x, float y, float z) { }

        public static void Clear(bool clearDepth, bool clearColor, Color backgroundColor, float depth = 1f)
        {
            if (clearColor && RenderTexture.active != null) RenderTexture.active.clearColor = backgroundColor;
        }
    }

    public static class Graphics
    {
        public static void SetRenderTarget(RenderTexture rt) { RenderTexture.active = rt; }
    }
}
