// Part of the stand-in for the Unity engine: the PNG file that Texture2D.EncodeToPNG gives (8-bit RGBA,
// unfiltered rows, top row first), so a texture saved and read back keeps its size.
using System.IO;
using System.IO.Compression;
using System.Text;

namespace UnityEngine
{
    public partial class Texture2D
    {
        byte[] Png()
        {
            var raw = new MemoryStream();
            for (int y = h - 1; y >= 0; y--)
            {
                raw.WriteByte(0);
                for (int x = 0; x < w; x++)
                {
                    Color c = pixels[y * w + x];
                    foreach (float v in new[] { c.r, c.g, c.b, c.a }) raw.WriteByte((byte)(Mathf.Clamp01(v) * 255));
                }
            }
            var packed = new MemoryStream();
            using (var z = new ZLibStream(packed, CompressionLevel.Fastest, true)) raw.WriteTo(z);
            var png = new MemoryStream();
            png.Write(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G', 13, 10, 26, 10 }, 0, 8);
            var head = new MemoryStream();
            Int(head, (uint)w);
            Int(head, (uint)h);
            head.Write(new byte[] { 8, 6, 0, 0, 0 }, 0, 5);     // 8 bits, RGBA, no interlace
            Chunk(png, "IHDR", head.ToArray());
            Chunk(png, "IDAT", packed.ToArray());
            Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        static void Chunk(Stream s, string type, byte[] data)
        {
            byte[] body = new byte[4 + data.Length];
            Encoding.ASCII.GetBytes(type).CopyTo(body, 0);
            data.CopyTo(body, 4);
            uint crc = 0xFFFFFFFF;
            foreach (byte b in body)
            {
                crc ^= b;
                for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
            }
            Int(s, (uint)data.Length);
            s.Write(body, 0, body.Length);
            Int(s, ~crc);
        }

        static void Int(Stream s, uint v)
        {
            s.Write(new[] { (byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v }, 0, 4);
        }
    }
}
