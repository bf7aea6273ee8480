// Stand-in for UnityEngine.Texture, Texture2D, RenderTexture, Sprite and their enums (Unity engine): textures hold
// real pixels (row 0 is the bottom row, as in Unity); PNG/JPG encoding and decoding go through System.Drawing.
using System;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;

namespace UnityEngine
{
    public enum TextureFormat { Alpha8 = 1, RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }

    public enum FilterMode { Point, Bilinear, Trilinear }

    public enum RenderTextureFormat { ARGB32 = 0, Depth = 1, ARGBHalf = 2, Default = 7 }

    public enum RenderTextureReadWrite { Default, Linear, sRGB }

    public class Texture : Object
    {
        protected int m_Width, m_Height;
        // The pixel buffer, bottom row first; null while nothing was drawn or read into the texture.
        internal Color32[] pixels;

        public virtual int width { get { return m_Width; } set { m_Width = value; } }
        public virtual int height { get { return m_Height; } set { m_Height = value; } }
        public FilterMode filterMode { get; set; } = FilterMode.Bilinear;

        internal Color32[] EnsurePixels(Color32 fill)
        {
            if (pixels == null || pixels.Length != m_Width * m_Height)
            {
                pixels = new Color32[m_Width * m_Height];
                for (int i = 0; i < pixels.Length; i++) pixels[i] = fill;
            }
            return pixels;
        }

        // Nearest-neighbour copy of src's pixels scaled to this texture's size (Graphics.Blit's work, without a shader).
        internal void CopyScaledFrom(Texture src)
        {
            Color32[] dst = EnsurePixels(new Color32(0, 0, 0, 255));
            for (int y = 0; y < m_Height; y++)
                for (int x = 0; x < m_Width; x++)
                    dst[y * m_Width + x] = src.pixels[(y * src.m_Height / m_Height) * src.m_Width + x * src.m_Width / m_Width];
        }
    }

    public class Texture2D : Texture
    {
        public TextureFormat format { get; private set; }

        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }
        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain) : this(width, height, textureFormat, mipChain, false) { }
        /// <summary>
        /// Both mipChain and linear are ignored: there is a single level of pixels and no
        /// colour-space handling, unlike Unity.
        /// </summary>
        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain, bool linear)
        {
            m_Width = width;
            m_Height = height;
            format = textureFormat;
            EnsurePixels(new Color32(0, 0, 0, HasAlpha ? (byte)0 : (byte)255));
        }

        bool HasAlpha { get { return format != TextureFormat.RGB24; } }

        Color32 Store(Color32 c)
        {
            if (!HasAlpha) c.a = 255;
            return c;
        }

        public Color[] GetPixels() { return GetPixels(0); }
        /// <summary>
        /// The mip level is ignored and the full-size array always comes back, whereas Unity
        /// returns the smaller array of that mip level.
        /// </summary>
        public Color[] GetPixels(int miplevel) { return pixels.Select(p => (Color)p).ToArray(); }

        public void SetPixel(int x, int y, Color color)
        {
            if (x >= 0 && y >= 0 && x < m_Width && y < m_Height) pixels[y * m_Width + x] = Store(color);
        }

        public void SetPixels(Color[] colors) { SetPixels(colors, 0); }
        public void SetPixels(Color[] colors, int miplevel)
        {
            if (colors.Length < pixels.Length) throw new ArgumentException("Array size must be at least width*height");
            for (int i = 0; i < pixels.Length; i++) pixels[i] = Store(colors[i]);
        }

        public void Apply() { }
        /// <summary>
        /// The format and pixels stay as they are, whereas Unity converts the texture to a
        /// compressed format.
        /// </summary>
        public void Compress(bool highQuality) { }

        // Reads the rectangle from RenderTexture.active (or the screen, which renders nothing and so reads black).
        public void ReadPixels(Rect source, int destX, int destY) { ReadPixels(source, destX, destY, true); }
        public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps)
        {
            RenderTexture rt = RenderTexture.active;
            Color32 black = new Color32(0, 0, 0, 255);
            int sx = (int)source.x, sy = (int)source.y, w = (int)source.width, h = (int)source.height;
            for (int j = 0; j < h; j++)
                for (int i = 0; i < w; i++)
                {
                    int dx = destX + i, dy = destY + j, x = sx + i, y = sy + j;
                    if (dx < 0 || dy < 0 || dx >= m_Width || dy >= m_Height) continue;
                    // Source pixels outside the active render texture, or any pixel when none is
                    // active, read as opaque black; Unity instead reports reading out of bounds.
                    bool inside = rt != null && rt.pixels != null && x >= 0 && y >= 0 && x < rt.width && y < rt.height;
                    pixels[dy * m_Width + dx] = Store(inside ? rt.pixels[y * rt.width + x] : black);
                }
        }

        public byte[] EncodeToPNG() { return Encode(ImageFormat.Png, 0); }
        public byte[] EncodeToJPG() { return EncodeToJPG(75); }
        public byte[] EncodeToJPG(int quality) { return Encode(ImageFormat.Jpeg, quality); }

        byte[] Encode(ImageFormat imageFormat, int quality)
        {
            bool jpg = imageFormat.Equals(ImageFormat.Jpeg);
            using (var bmp = new System.Drawing.Bitmap(m_Width, m_Height, jpg ? PixelFormat.Format24bppRgb : PixelFormat.Format32bppArgb))
            using (var ms = new MemoryStream())
            {
                int bpp = jpg ? 3 : 4;
                BitmapData bd = bmp.LockBits(new System.Drawing.Rectangle(0, 0, m_Width, m_Height), ImageLockMode.WriteOnly, bmp.PixelFormat);
                byte[] row = new byte[bd.Stride];
                for (int y = 0; y < m_Height; y++)
                {
                    for (int x = 0; x < m_Width; x++)
                    {
                        Color32 c = pixels[(m_Height - 1 - y) * m_Width + x];
                        row[x * bpp] = c.b;
                        row[x * bpp + 1] = c.g;
                        row[x * bpp + 2] = c.r;
                        if (!jpg) row[x * bpp + 3] = c.a;
                    }
                    Marshal.Copy(row, 0, bd.Scan0 + y * bd.Stride, bd.Stride);
                }
                bmp.UnlockBits(bd);
                if (jpg)
                {
                    var codec = ImageCodecInfo.GetImageEncoders().First(e => e.FormatID == ImageFormat.Jpeg.Guid);
                    var args = new EncoderParameters(1);
                    args.Param[0] = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, (long)Mathf.Clamp(quality, 1, 100));
                    bmp.Save(ms, codec, args);
                }
                else
                {
                    bmp.Save(ms, ImageFormat.Png);
                }
                return ms.ToArray();
            }
        }

        public bool LoadImage(byte[] data) { return LoadImage(data, false); }
        /// <summary>
        /// markNonReadable is ignored, so the pixels stay readable; Unity drops its CPU copy when
        /// it is true.
        /// </summary>
        public bool LoadImage(byte[] data, bool markNonReadable)
        {
            try
            {
                using (var src = new System.Drawing.Bitmap(new MemoryStream(data)))
                using (var bmp = src.Clone(new System.Drawing.Rectangle(0, 0, src.Width, src.Height), PixelFormat.Format32bppArgb))
                {
                    int w = bmp.Width, h = bmp.Height;
                    var read = new Color32[w * h];
                    BitmapData bd = bmp.LockBits(new System.Drawing.Rectangle(0, 0, w, h), ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
                    byte[] row = new byte[bd.Stride];
                    for (int y = 0; y < h; y++)
                    {
                        Marshal.Copy(bd.Scan0 + y * bd.Stride, row, 0, bd.Stride);
                        for (int x = 0; x < w; x++)
                            read[(h - 1 - y) * w + x] = new Color32(row[x * 4 + 2], row[x * 4 + 1], row[x * 4], row[x * 4 + 3]);
                    }
                    bmp.UnlockBits(bd);
                    // A PNG gives RGBA32 here, while Unity loads PNG data as ARGB32; JPG gives
                    // RGB24 in both.
                    format = src.RawFormat.Equals(ImageFormat.Jpeg) ? TextureFormat.RGB24 : TextureFormat.RGBA32;
                    m_Width = w;
                    m_Height = h;
                    pixels = read;
                }
                return true;
            }
            catch (Exception)
            {
                // Not an image that System.Drawing can decode.
                return false;
            }
        }
    }

    public class RenderTexture : Texture
    {
        public static RenderTexture active { get; set; }

        public int depth { get; set; }
        public RenderTextureFormat format { get; set; }
        public int antiAliasing { get; set; } = 1;

        public RenderTexture(int width, int height, int depth) : this(width, height, depth, RenderTextureFormat.Default) { }
        public RenderTexture(int width, int height, int depth, RenderTextureFormat format)
        {
            m_Width = width;
            m_Height = height;
            this.depth = depth;
            this.format = format;
        }

        public override int width { set { m_Width = value; pixels = null; } }
        public override int height { set { m_Height = value; pixels = null; } }

        public void Release() { pixels = null; }
        public void DiscardContents() { pixels = null; }

        public static RenderTexture GetTemporary(int width, int height, int depthBuffer = 0,
            RenderTextureFormat format = RenderTextureFormat.Default, RenderTextureReadWrite readWrite = RenderTextureReadWrite.Default)
        {
            // This always returns a new texture, and readWrite is ignored; Unity reuses a pooled
            // texture with matching settings, whose old contents may still be present.
            return new RenderTexture(width, height, depthBuffer, format);
        }

        public static void ReleaseTemporary(RenderTexture temp)
        {
            temp.Release();
        }
    }

    public sealed class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        // In pixels from the rect's bottom-left corner, as Unity reports it.
        public Vector2 pivot { get; private set; }
        public float pixelsPerUnit { get; private set; }

        public Bounds bounds
        {
            get
            {
                Vector3 size = new Vector3(rect.width / pixelsPerUnit, rect.height / pixelsPerUnit, 0f);
                Vector3 center = new Vector3((rect.width * 0.5f - pivot.x) / pixelsPerUnit, (rect.height * 0.5f - pivot.y) / pixelsPerUnit, 0f);
                return new Bounds(center, size);
            }
        }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return Create(texture, rect, pivot, 100f); }
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
        {
            return new Sprite
            {
                texture = texture,
                rect = rect,
                pivot = new Vector2(pivot.x * rect.width, pivot.y * rect.height),
                pixelsPerUnit = pixelsPerUnit,
                name = texture != null ? texture.name : ""
            };
        }
    }
}
