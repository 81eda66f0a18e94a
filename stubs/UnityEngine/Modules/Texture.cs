// Stand-in for Unity's textures and sprites: a Texture2D keeps its pixels in memory and writes and reads
// PNG files; the screen and render textures have nothing drawn on them, so they read back black.
using System;
using System.Buffers.Binary;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace UnityEngine
{
    public enum TextureFormat
    {
        RGB24 = 3,
        RGBA32 = 4
    }

    public class Texture : Object
    {
        public int width { get; internal set; }
        public int height { get; internal set; }
    }

    public class RenderTexture : Texture
    {
        /// <summary>
        /// The depth argument is ignored; no depth buffer is kept.
        /// </summary>
        public RenderTexture(int width, int height, int depth)
        {
            this.width = width;
            this.height = height;
        }

        public static RenderTexture active { get; set; }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            // The pivot is dropped; Unity's sprite keeps it as its pivot.
            return new Sprite { texture = texture, rect = rect };
        }
    }

    // Pixels run row by row from the bottom left, as in Unity; reads outside the texture wrap around.
    public class Texture2D : Texture
    {
        Color32[] pixels;

        // The blank placeholder Resources gives for a texture that is not there.
        Texture2D() : this(1, 1)
        {
        }

        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true)
        {
        }

        /// <summary>
        /// The mipChain argument is ignored, and no mip levels are made.
        /// </summary>
        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
        {
            Reset(width, height, textureFormat, new Color32[width * height]);
        }

        public TextureFormat format { get; private set; }

        void Reset(int newWidth, int newHeight, TextureFormat newFormat, Color32[] newPixels)
        {
            width = newWidth;
            height = newHeight;
            format = newFormat;
            pixels = newPixels;
            for (int i = 0; i < pixels.Length; i++)
                pixels[i] = Store(pixels[i]);
        }

        // RGB24 keeps no alpha, so its pixels read back opaque.
        Color32 Store(Color32 c)
        {
            if (format == TextureFormat.RGB24)
                c.a = 255;
            return c;
        }

        public Color GetPixel(int x, int y)
        {
            x = ((x % width) + width) % width;
            y = ((y % height) + height) % height;
            return pixels[y * width + x];
        }

        public void SetPixel(int x, int y, Color color)
        {
            if (x >= 0 && y >= 0 && x < width && y < height)
                pixels[y * width + x] = Store(color);
        }

        public Color GetPixelBilinear(float u, float v)
        {
            float x = u * width - 0.5f, y = v * height - 0.5f;
            int x0 = (int)Math.Floor(x), y0 = (int)Math.Floor(y);
            float fx = x - x0, fy = y - y0;
            Color bottom = Color.Lerp(GetPixel(x0, y0), GetPixel(x0 + 1, y0), fx);
            Color top = Color.Lerp(GetPixel(x0, y0 + 1), GetPixel(x0 + 1, y0 + 1), fx);
            return Color.Lerp(bottom, top, fy);
        }

        public Color[] GetPixels()
        {
            Color[] result = new Color[pixels.Length];
            for (int i = 0; i < pixels.Length; i++)
                result[i] = pixels[i];
            return result;
        }

        public void SetPixels(Color[] colors)
        {
            // Any length other than width*height throws here, including a longer array, even
            // though the message asks only for at least width*height.
            if (colors.Length != pixels.Length)
                throw new ArgumentException("Array size must be at least width*height");
            for (int i = 0; i < pixels.Length; i++)
                pixels[i] = Store(colors[i]);
        }

        public Color32[] GetPixels32()
        {
            return (Color32[])pixels.Clone();
        }

        // The pixels live in memory already; there is no GPU copy to update or compress.
        public void Apply()
        {
        }

        /// <summary>
        /// Unity converts the texture to a compressed format; here the format and pixels stay as
        /// they are.
        /// </summary>
        public void Compress(bool highQuality)
        {
        }

        // Copies the rectangle of the active render texture, or of the screen, to (destX, destY).
        public void ReadPixels(Rect source, int destX, int destY)
        {
            RenderTexture active = RenderTexture.active;
            int sourceWidth = active != null ? active.width : Screen.width;
            int sourceHeight = active != null ? active.height : Screen.height;
            for (int y = 0; y < (int)source.height; y++)
            {
                for (int x = 0; x < (int)source.width; x++)
                {
                    int sx = (int)source.x + x, sy = (int)source.y + y;
                    if (sx >= 0 && sy >= 0 && sx < sourceWidth && sy < sourceHeight)
                        SetPixel(destX + x, destY + y, Color.black);
                }
            }
        }

        public byte[] EncodeToPNG()
        {
            return Png.Encode(width, height, format != TextureFormat.RGB24, pixels);
        }

        // There is no JPEG codec here: the pixels are kept losslessly in PNG form, which LoadImage reads
        // back like any image file.
        public byte[] EncodeToJPG(int quality)
        {
            return EncodeToPNG();
        }

        // Takes the size and pixels of a PNG image (8-bit RGB or RGBA, not interlaced); false otherwise.
        public bool LoadImage(byte[] data)
        {
            int w, h;
            bool alpha;
            Color32[] decoded = Png.Decode(data, out w, out h, out alpha);
            // On failure the texture keeps its size, format and pixels; Unity instead replaces it
            // with its small red question-mark image.
            if (decoded == null)
                return false;
            Reset(w, h, alpha ? TextureFormat.RGBA32 : TextureFormat.RGB24, decoded);
            return true;
        }
    }

    static class Png
    {
        static readonly byte[] Signature = { 137, 80, 78, 71, 13, 10, 26, 10 };
        static readonly uint[] CrcTable = MakeCrcTable();

        public static byte[] Encode(int width, int height, bool alpha, Color32[] pixels)
        {
            int channels = alpha ? 4 : 3;
            MemoryStream compressed = new MemoryStream();
            using (ZLibStream z = new ZLibStream(compressed, CompressionLevel.Optimal, true))
            {
                byte[] row = new byte[1 + width * channels];
                for (int y = height - 1; y >= 0; y--)
                {
                    for (int x = 0; x < width; x++)
                    {
                        Color32 c = pixels[y * width + x];
                        int i = 1 + x * channels;
                        row[i] = c.r;
                        row[i + 1] = c.g;
                        row[i + 2] = c.b;
                        if (alpha)
                            row[i + 3] = c.a;
                    }
                    z.Write(row, 0, row.Length);
                }
            }
            byte[] header = new byte[13];
            BinaryPrimitives.WriteInt32BigEndian(header.AsSpan(0), width);
            BinaryPrimitives.WriteInt32BigEndian(header.AsSpan(4), height);
            header[8] = 8;
            header[9] = (byte)(alpha ? 6 : 2);
            MemoryStream png = new MemoryStream();
            png.Write(Signature, 0, Signature.Length);
            WriteChunk(png, "IHDR", header);
            WriteChunk(png, "IDAT", compressed.ToArray());
            WriteChunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        static void WriteChunk(Stream stream, string type, byte[] data)
        {
            byte[] typeAndData = new byte[4 + data.Length];
            Encoding.ASCII.GetBytes(type, 0, 4, typeAndData, 0);
            data.CopyTo(typeAndData, 4);
            byte[] number = new byte[4];
            BinaryPrimitives.WriteInt32BigEndian(number, data.Length);
            stream.Write(number, 0, 4);
            stream.Write(typeAndData, 0, typeAndData.Length);
            BinaryPrimitives.WriteUInt32BigEndian(number, Crc(typeAndData));
            stream.Write(number, 0, 4);
        }

        public static Color32[] Decode(byte[] data, out int width, out int height, out bool alpha)
        {
            width = height = 0;
            alpha = false;
            if (data == null || data.Length < 8 || !data.AsSpan(0, 8).SequenceEqual(Signature))
                return null;
            MemoryStream idat = new MemoryStream();
            int pos = 8;
            while (pos + 12 <= data.Length)
            {
                int length = BinaryPrimitives.ReadInt32BigEndian(data.AsSpan(pos));
                if (length < 0 || pos + 12 + length > data.Length)
                    return null;
                string type = Encoding.ASCII.GetString(data, pos + 4, 4);
                if (type == "IHDR")
                {
                    if (length < 13)
                        return null;
                    width = BinaryPrimitives.ReadInt32BigEndian(data.AsSpan(pos + 8));
                    height = BinaryPrimitives.ReadInt32BigEndian(data.AsSpan(pos + 12));
                    byte colourType = data[pos + 17];
                    if (data[pos + 16] != 8 || (colourType != 2 && colourType != 6) || data[pos + 20] != 0)
                        return null;
                    alpha = colourType == 6;
                }
                else if (type == "IDAT")
                    idat.Write(data, pos + 8, length);
                else if (type == "IEND")
                    break;
                pos += 12 + length;
            }
            if (width <= 0 || height <= 0)
                return null;

            int channels = alpha ? 4 : 3, stride = width * channels;
            byte[] raw = new byte[height * (stride + 1)];
            try
            {
                idat.Position = 0;
                using (ZLibStream z = new ZLibStream(idat, CompressionMode.Decompress))
                    z.ReadExactly(raw, 0, raw.Length);
            }
            catch (Exception)
            {
                return null;
            }

            Color32[] pixels = new Color32[width * height];
            byte[] previous = new byte[stride], current = new byte[stride];
            for (int r = 0; r < height; r++)
            {
                int filter = raw[r * (stride + 1)];
                Array.Copy(raw, r * (stride + 1) + 1, current, 0, stride);
                for (int i = 0; i < stride; i++)
                {
                    int left = i >= channels ? current[i - channels] : 0;
                    int up = previous[i];
                    int upLeft = i >= channels ? previous[i - channels] : 0;
                    int add;
                    switch (filter)
                    {
                        case 0: add = 0; break;
                        case 1: add = left; break;
                        case 2: add = up; break;
                        case 3: add = (left + up) / 2; break;
                        case 4: add = Paeth(left, up, upLeft); break;
                        default: return null;
                    }
                    current[i] = (byte)(current[i] + add);
                }
                // The first PNG row is the top one; texture rows start at the bottom.
                int y = height - 1 - r;
                for (int x = 0; x < width; x++)
                {
                    int i = x * channels;
                    pixels[y * width + x] = new Color32(current[i], current[i + 1], current[i + 2], alpha ? current[i + 3] : (byte)255);
                }
                byte[] swap = previous;
                previous = current;
                current = swap;
            }
            return pixels;
        }

        static int Paeth(int a, int b, int c)
        {
            int p = a + b - c, pa = Math.Abs(p - a), pb = Math.Abs(p - b), pc = Math.Abs(p - c);
            if (pa <= pb && pa <= pc)
                return a;
            return pb <= pc ? b : c;
        }

        static uint[] MakeCrcTable()
        {
            uint[] table = new uint[256];
            for (uint n = 0; n < 256; n++)
            {
                uint c = n;
                for (int k = 0; k < 8; k++)
                    c = (c & 1) != 0 ? 0xEDB88320u ^ (c >> 1) : c >> 1;
                table[n] = c;
            }
            return table;
        }

        static uint Crc(byte[] bytes)
        {
            uint crc = 0xFFFFFFFFu;
            foreach (byte b in bytes)
                crc = CrcTable[(crc ^ b) & 0xFF] ^ (crc >> 8);
            return crc ^ 0xFFFFFFFFu;
        }
    }
}
