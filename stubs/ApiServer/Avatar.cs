// Stands in for the product's web API (pictures): a member's avatar or an outdoor ride's map, a 60x60 PNG in a colour
// taken from the member's username or the ride's id.
using System.Buffers.Binary;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;

namespace ApiServer
{
    public static class Avatar
    {
        public const int Size = 60;

        public static byte[] Png(Member m) => Png(m.Username);

        public static byte[] Png(string key)
        {
            uint hash = 2166136261;
            foreach (var ch in key) hash = (hash ^ ch) * 16777619;
            const int row = 1 + Size * 3;
            var pixels = new byte[Size * row];
            for (int i = 0; i < pixels.Length; i++)
                if (i % row != 0) pixels[i] = (byte)(hash >> 8 * ((i % row - 1) % 3));
            var idat = new MemoryStream();
            using (var z = new ZLibStream(idat, CompressionLevel.Optimal, true)) z.Write(pixels);
            var png = new MemoryStream();
            png.Write(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G', 13, 10, 26, 10 });
            Chunk(png, "IHDR", new byte[] { 0, 0, 0, Size, 0, 0, 0, Size, 8, 2, 0, 0, 0 });
            Chunk(png, "IDAT", idat.ToArray());
            Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        static void Chunk(Stream s, string type, byte[] data)
        {
            var body = Encoding.ASCII.GetBytes(type).Concat(data).ToArray();
            var number = new byte[4];
            BinaryPrimitives.WriteInt32BigEndian(number, data.Length);
            s.Write(number);
            s.Write(body);
            uint crc = ~0u;
            foreach (var b in body)
            {
                crc ^= b;
                for (int k = 0; k < 8; k++) crc = (crc >> 1) ^ (0xEDB88320 & (0 - (crc & 1)));
            }
            BinaryPrimitives.WriteUInt32BigEndian(number, ~crc);
            s.Write(number);
        }
    }
}
