using System.IO;

namespace ElneTia.Extensions
{
    public static class StreamExtensions
    {
        /// <summary>
        /// Reads the rest of the stream as UTF-8 text and closes it.
        /// </summary>
        public static string ReadToEnd(this Stream stream)
        {
            using (var reader = new StreamReader(stream))
            {
                return reader.ReadToEnd();
            }
        }
    }
}
