using System.IO;

namespace BranoTro.Evo.Utilities.Extensions {

    /// <summary>
    /// Util to read streams
    /// </summary>
    public static class StreamExtensions {
        /// <summary>
        /// Reads the stream from its current position to its end
        /// </summary>
        /// <param name="stream">The stream</param>
        /// <returns>The bytes read</returns>
        public static byte[] ToByteArray(this Stream stream) {
            using var memoryStream = new MemoryStream();
            stream.CopyTo(memoryStream);
            return memoryStream.ToArray();
        }
    }
}
