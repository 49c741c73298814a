// Stand-in for the Unity engine: textures, sprites, the web camera (frames from a PPM picture) and audio (blank placeholders).
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace UnityEngine
{
    public enum TextureFormat
    {
        RGBA32 = 4,
    }

    public class Texture : Object
    {
        [NonSerialized] internal int w;
        [NonSerialized] internal int h;

        internal Texture() { }

        public virtual int width { get { return w; } }

        public virtual int height { get { return h; } }
    }

    public sealed class Texture2D : Texture
    {
        public Texture2D(int width, int height)
        {
            w = width;
            h = height;
        }

        /// <summary>
        /// The format and mipChain arguments are dropped and the texture keeps only its size, while
        /// Unity creates it in the given format, with or without mipmaps.
        /// </summary>
        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain) : this(width, height) { }

        public void Apply() { }

        // Nothing is drawn on these machines: the texture stays blank.
        public void ReadPixels(Rect source, int destX, int destY) { }

        // A valid PNG of the texture's size (blank: transparent pixels).
        public byte[] EncodeToPNG() { return Png.Blank(Math.Max(1, w), Math.Max(1, h)); }
    }

    public sealed class RenderTexture : Texture
    {
        static RenderTexture current;

        RenderTexture(int width, int height)
        {
            w = width;
            h = height;
        }

        public static RenderTexture active
        {
            get { return current; }
            set { current = value; }
        }

        /// <summary>
        /// depthBuffer is ignored and every call makes a new texture, and ReleaseTemporary frees
        /// nothing, unlike Unity, which pools temporary render textures and hands released ones out
        /// again.
        /// </summary>
        public static RenderTexture GetTemporary(int width, int height, int depthBuffer) { return new RenderTexture(width, height); }

        public static void ReleaseTemporary(RenderTexture temp) { }
    }

    public static class Graphics
    {
        /// <summary>
        /// Copies nothing, whereas Unity draws the source into dest; with ReadPixels also empty, a
        /// capture made through this path stays blank.
        /// </summary>
        public static void Blit(Texture source, RenderTexture dest) { }
    }

    public sealed class Sprite : Object
    {
        internal Sprite() { }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            // rect and pivot are ignored and the sprite keeps only the texture's name, whereas a
            // Unity sprite records its texture, rect and pivot.
            return new Sprite { name = texture == null ? "" : texture.name };
        }
    }

    public sealed class AudioClip : Object
    {
        internal AudioClip() { }
    }

    public sealed class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }

        public float volume { get; set; } = 1f;

        public bool isPlaying { get; private set; }

        // The speaker: a played clip is printed as one line.
        public void Play()
        {
            // isPlaying stays true until Pause is called, whereas in Unity it turns false once the
            // clip has finished.
            isPlaying = true;
            System.Console.WriteLine("Audio: " + gameObject.name + " plays " + (clip == null ? "nothing" : clip.name));
        }

        public void Pause() { isPlaying = false; }
    }

    public struct WebCamDevice
    {
        internal string deviceName;

        public string name { get { return deviceName; } }
    }

    // The phone's camera: its frames are the PPM picture (P6 or P3) named by the setting WEBCAM_PPM; blank without it.
    public sealed class WebCamTexture : Texture
    {
        Color32[] frame;
        bool playing;

        public WebCamTexture(string deviceName, int requestedWidth, int requestedHeight)
        {
            // deviceName is ignored, whereas Unity opens the named device; the requested size
            // stands as the texture's size until Play reads a picture.
            w = requestedWidth;
            h = requestedHeight;
        }

        public static WebCamDevice[] devices
        {
            // Always one device named Camera, whatever hardware is present, unlike Unity, which
            // lists the machine's real cameras.
            get { return new[] { new WebCamDevice { deviceName = "Camera" } }; }
        }

        public void Play()
        {
            playing = true;
            string path = Environment.GetEnvironmentVariable("WEBCAM_PPM");
            if (string.IsNullOrEmpty(path)) return;
            try
            {
                int pw, ph;
                frame = Ppm.Read(File.ReadAllBytes(path), out pw, out ph);
                w = pw;
                h = ph;
            }
            catch (Exception e)
            {
                Debug.LogError("WebCamTexture: cannot read " + path + ": " + e.Message);
            }
        }

        public void Stop() { playing = false; }

        // Rows bottom to top, as Unity gives them.
        public Color32[] GetPixels32()
        {
            if (frame != null && playing) return (Color32[])frame.Clone();
            return new Color32[Math.Max(0, w * h)];
        }
    }

    internal static class Ppm
    {
        internal static Color32[] Read(byte[] data, out int width, out int height)
        {
            int pos = 0;
            string magic = Token(data, ref pos);
            if (magic != "P6" && magic != "P3") throw new FormatException("not a P6 or P3 picture");
            width = int.Parse(Token(data, ref pos));
            height = int.Parse(Token(data, ref pos));
            int max = int.Parse(Token(data, ref pos));
            var px = new Color32[width * height];
            if (magic == "P6") pos++; // the single white-space byte before the samples
            int bytesPer = max > 255 ? 2 : 1;
            for (int y = 0; y < height; y++)
            {
                for (int x = 0; x < width; x++)
                {
                    int r, g, b;
                    if (magic == "P3")
                    {
                        r = int.Parse(Token(data, ref pos));
                        g = int.Parse(Token(data, ref pos));
                        b = int.Parse(Token(data, ref pos));
                    }
                    else
                    {
                        r = Sample(data, ref pos, bytesPer);
                        g = Sample(data, ref pos, bytesPer);
                        b = Sample(data, ref pos, bytesPer);
                    }
                    // The picture's first row is the top; Unity's row 0 is the bottom.
                    px[(height - 1 - y) * width + x] = new Color32(Scale(r, max), Scale(g, max), Scale(b, max), 255);
                }
            }
            return px;
        }

        static byte Scale(int v, int max) { return (byte)(max == 255 ? v : v * 255 / Math.Max(1, max)); }

        static int Sample(byte[] d, ref int pos, int n)
        {
            int v = n == 2 ? (d[pos] << 8) | d[pos + 1] : d[pos];
            pos += n;
            return v;
        }

        static string Token(byte[] d, ref int pos)
        {
            while (pos < d.Length)
            {
                if (d[pos] == '#') { while (pos < d.Length && d[pos] != '\n') pos++; }
                else if (char.IsWhiteSpace((char)d[pos])) pos++;
                else break;
            }
            int start = pos;
            while (pos < d.Length && !char.IsWhiteSpace((char)d[pos])) pos++;
            return Encoding.ASCII.GetString(d, start, pos - start);
        }
    }

    internal static class Png
    {
        // Size of a PNG or JPEG picture from its header; false for anything else.
        internal static bool TrySize(byte[] b, out int width, out int height)
        {
            width = height = 0;
            if (b == null) return false;
            if (b.Length >= 24 && b[0] == 0x89 && b[1] == 'P' && b[2] == 'N' && b[3] == 'G')
            {
                width = (b[16] << 24) | (b[17] << 16) | (b[18] << 8) | b[19];
                height = (b[20] << 24) | (b[21] << 16) | (b[22] << 8) | b[23];
                return width > 0 && height > 0;
            }
            if (b.Length >= 4 && b[0] == 0xFF && b[1] == 0xD8)
            {
                int i = 2;
                while (i + 9 < b.Length)
                {
                    if (b[i] != 0xFF) { i++; continue; }
                    byte marker = b[i + 1];
                    if (marker == 0xD8 || marker == 0x01 || (marker >= 0xD0 && marker <= 0xD7)) { i += 2; continue; }
                    int len = (b[i + 2] << 8) | b[i + 3];
                    if (marker >= 0xC0 && marker <= 0xCF && marker != 0xC4 && marker != 0xC8 && marker != 0xCC)
                    {
                        height = (b[i + 5] << 8) | b[i + 6];
                        width = (b[i + 7] << 8) | b[i + 8];
                        return width > 0 && height > 0;
                    }
                    i += 2 + len;
                }
            }
            return false;
        }

        internal static byte[] Blank(int width, int height)
        {
            var raw = new byte[(width * 4 + 1) * height];
            var ms = new MemoryStream();
            ms.Write(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G', 0x0D, 0x0A, 0x1A, 0x0A });
            var ihdr = new byte[13];
            Put(ihdr, 0, width);
            Put(ihdr, 4, height);
            ihdr[8] = 8; // bit depth
            ihdr[9] = 6; // RGBA
            Chunk(ms, "IHDR", ihdr);
            var z = new MemoryStream();
            using (var zs = new ZLibStream(z, CompressionLevel.Optimal, true)) zs.Write(raw, 0, raw.Length);
            Chunk(ms, "IDAT", z.ToArray());
            Chunk(ms, "IEND", new byte[0]);
            return ms.ToArray();
        }

        static void Put(byte[] b, int at, int v)
        {
            b[at] = (byte)(v >> 24);
            b[at + 1] = (byte)(v >> 16);
            b[at + 2] = (byte)(v >> 8);
            b[at + 3] = (byte)v;
        }

        static void Chunk(Stream s, string type, byte[] data)
        {
            var len = new byte[4];
            Put(len, 0, data.Length);
            s.Write(len);
            var td = new byte[4 + data.Length];
            Encoding.ASCII.GetBytes(type, 0, 4, td, 0);
            Array.Copy(data, 0, td, 4, data.Length);
            s.Write(td);
            var crc = new byte[4];
            Put(crc, 0, (int)Crc(td));
            s.Write(crc);
        }

        static uint[] table;

        static uint Crc(byte[] d)
        {
            if (table == null)
            {
                var t = new uint[256];
                for (uint n = 0; n < 256; n++)
                {
                    uint c = n;
                    for (int k = 0; k < 8; k++) c = (c & 1) != 0 ? 0xEDB88320u ^ (c >> 1) : c >> 1;
                    t[n] = c;
                }
                table = t;
            }
            uint crc = 0xFFFFFFFFu;
            foreach (byte b in d) crc = table[(crc ^ b) & 0xFF] ^ (crc >> 8);
            return crc ^ 0xFFFFFFFFu;
        }
    }
}
