/*
 * Converts B-rep file text to and from the bytes stored as a blob, using one of two layouts chosen
 * by BrepFormat. In the Brep layout the bytes are the text as plain UTF-8. In the Raw layout the
 * same UTF-8 text follows a binary header that GetRawFormatHeader builds and that is checked field
 * by field when read back. Reading passes one lazy byte sequence through ParseHeaderVersion,
 * ParseDataType, ParseOccVersion and ParseAndPerformUnwrappingOperations. Each call consumes its
 * field through TakeAndSkip, so the parse order must mirror the order in which the header was
 * written.
 */
using BranoTro.EvoService.V1;
using System.Text;

namespace BranoTro.Evo.Connector.Converters
{
    public static class BRepHeaderUtilities
    {
        /// <summary>
        /// The marker GUIDs are serialized big-endian once, when the type loads. The writer emits
        /// these exact 16-byte arrays and the reader compares against them byte for byte.
        /// </summary>
        private static readonly byte[] HEADER_VERSION_1_BYTES = Guid.Parse(HEADER_VERSION_1_GUID).ToByteArray(bigEndian: true);
        private static readonly byte[] ENHANCED_BREP_BYTES = Guid.Parse(ENHANCED_BREP_GUID).ToByteArray(bigEndian: true);
        private static readonly byte[] UTF8_BYTES = Guid.Parse(UTF8_GUID).ToByteArray(bigEndian: true);

        private const string HEADER_VERSION_1_GUID = "{7CF39B8F-6518-4641-B7B6-33A3050EE14C}";
        private const string ENHANCED_BREP_GUID = "{B8ED8481-ED6F-454F-8D20-73D2FB7F118E}";
        private const string UTF8_GUID = "{542E6F96-F867-4D87-A2FB-30A3EECC933A}";
        private const string PARSING_ERROR_PREFIX = "Raw header parsing failed with: ";
        /// <summary>
        /// Dispatches on the container's format. Raw also needs RawFormatBrepAdditionalInfo for the
        /// header's version fields, and any other format value throws ArgumentOutOfRangeException.
        /// </summary>
        public static byte[] FileContentToBytes(BRepContainer brepContainer)
        {
            return brepContainer.Format switch
            {
                BrepFormat.Raw => FileContentToBytes_Raw(brepContainer.BRep.FileContent, brepContainer.RawFormatBrepAdditionalInfo),
                BrepFormat.Brep => FileContentToBytes_Brep(brepContainer.BRep.FileContent),
                _ => throw new ArgumentOutOfRangeException(nameof(brepContainer)),
            };
        }

        public static (VersionType?, string) BytesToFileContent(BrepFormat format, byte[] fileContentBytes)
        {
            return format switch
            {
                BrepFormat.Raw => BytesToFileContent_Raw(fileContentBytes),
#pragma warning disable CS8620 // Argument cannot be used for parameter due to differences in the nullability of reference types.
                BrepFormat.Brep => (null, BytesToFileContent_Brep(fileContentBytes)),
#pragma warning restore CS8620 // Argument cannot be used for parameter due to differences in the nullability of reference types.
                _ => throw new ArgumentOutOfRangeException(nameof(format)),
            };
        }

        private static byte[] FileContentToBytes_Brep(string fileContent)
        {
            return Encoding.UTF8.GetBytes(fileContent);
        }

        /// <summary>
        /// The output is the header followed by the content in one array. With 32-bit version
        /// fields the header is 68 bytes, so the text "abc" gives a 71-byte array with the text
        /// starting at offset 68.
        /// </summary>
        private static byte[] FileContentToBytes_Raw(string fileContent, VersionType occVersion)
        {
            var rawFormatHeader = GetRawFormatHeader(occVersion);
            var rawFormatContent = FileContentToBytes_Brep(fileContent);

            var mergedData = new byte[rawFormatHeader.Length + rawFormatContent.Length];
            var position = 0;

            ReadOnlySpan<byte> source1 = new(rawFormatHeader);
            var targetSlice = new Span<byte>(mergedData).Slice(position, source1.Length);
            source1.CopyTo(targetSlice);
            // The second copy must start where the first ended, so position has to advance by the
            // header length before the content slice is taken.
            position += source1.Length;

            ReadOnlySpan<byte> source2 = new(rawFormatContent);
            targetSlice = new Span<byte>(mergedData).Slice(position, source2.Length);
            source2.CopyTo(targetSlice);
            position += source2.Length;

            return mergedData;
        }

        /// <summary>
        /// Write order: header-version GUID (16 bytes), data-type GUID (16), then major, minor,
        /// patch and build, then the unwrap count, then the encoding GUID (16). With 32-bit numbers
        /// that is 16+16+4×4+4+16 = 68 bytes.
        /// </summary>
        private static byte[] GetRawFormatHeader(VersionType occVersion)
        {
            // Convert the OCCT version and the header information to bytes
            var majorVersion = BitConverter.GetBytes(occVersion.Major);
            // BitConverter writes these numbers in the host's byte order, while the GUIDs have a
            // fixed big-endian order. The reader also uses BitConverter, so a round trip matches
            // on hosts with the same byte order.
            var minorVersion = BitConverter.GetBytes(occVersion.Minor);
            var patchVersion = BitConverter.GetBytes(occVersion.Patch);
            var buildVersion = BitConverter.GetBytes(occVersion.Build);

            var unwrapCount = 1u; // We have unwrapped only once i.e. we have performed one wrapping operation that we have undone
            var unwrapCountBytes = BitConverter.GetBytes(unwrapCount);

            // Concatenate all information into one byte array
            List<byte> headerBytes = new();
            headerBytes.AddRange(HEADER_VERSION_1_BYTES);
            headerBytes.AddRange(ENHANCED_BREP_BYTES);
            headerBytes.AddRange(majorVersion);
            headerBytes.AddRange(minorVersion);
            headerBytes.AddRange(patchVersion);
            headerBytes.AddRange(buildVersion);
            headerBytes.AddRange(unwrapCountBytes);
            headerBytes.AddRange(UTF8_BYTES);

            return headerBytes.ToArray();
        }

        private static string BytesToFileContent_Brep(byte[] fileContentBytes)
        {
            return Encoding.UTF8.GetString(fileContentBytes);
        }

        /// <summary>
        /// Each Parse call validates its field and also advances bytes through the ref parameter,
        /// so the four calls must stay in this order. Whatever remains after the encoding GUID is
        /// the file text.
        /// </summary>
        private static (VersionType, string) BytesToFileContent_Raw(byte[] headerAndFileContentBytes)
        {
            IEnumerable<byte> bytes = headerAndFileContentBytes;

            ParseHeaderVersion(ref bytes);
            ParseDataType(ref bytes);
            VersionType occVersion = ParseOccVersion(ref bytes);
            string fileContent = ParseAndPerformUnwrappingOperations(ref bytes);

            return (occVersion, fileContent);
        }

        private static void ParseHeaderVersion(ref IEnumerable<byte> bytes)
        {
            var headerVersionBytes = ParseGuid(ref bytes);
            // The comparison is exact over 16 bytes. A different marker, or fewer than 16 bytes
            // left, fails the match and throws with the parsing prefix.
            if (!headerVersionBytes.SequenceEqual(HEADER_VERSION_1_BYTES))
            {
                throw new Exception($"{PARSING_ERROR_PREFIX}Header type is not supported.");
            }
        }

        private static void ParseDataType(ref IEnumerable<byte> bytes)
        {
            var dataTypeBytes = ParseGuid(ref bytes);
            if (!dataTypeBytes.SequenceEqual(ENHANCED_BREP_BYTES))
            {
                throw new Exception($"{PARSING_ERROR_PREFIX}Data type is not supported.");
            }
        }

        /// <summary>
        /// Reads four consecutive 4-byte fields as major, minor, patch and build, in the order
        /// GetRawFormatHeader appended them.
        /// </summary>
        private static VersionType ParseOccVersion(ref IEnumerable<byte> bytes)
        {
            uint[] versionNumbers = new uint[4];

            for (var i = 0; i < versionNumbers.Length; ++i)
            {
                // ToArray materializes the lazy slice. If the input is truncated, the array has
                // fewer than four bytes and ToUInt32 throws.
                var versionBytes = ParseUInt32(ref bytes).ToArray();
                versionNumbers[i] = BitConverter.ToUInt32(versionBytes);
            }

            return new VersionType
            {
                Major = versionNumbers[0],
                Minor = versionNumbers[1],
                Patch = versionNumbers[2],
                Build = versionNumbers[3]
            };
        }

        private static string ParseAndPerformUnwrappingOperations(ref IEnumerable<byte> bytes)
        {
            var unwrapCountBytes = ParseUInt32(ref bytes).ToArray();
            var unwrapCount = BitConverter.ToUInt32(unwrapCountBytes);
            // Only a count of 1 is accepted, matching the single wrapping the writer records. A
            // count of 0 or 2 throws.
            if (unwrapCount != 1)
            {
                throw new Exception($"{PARSING_ERROR_PREFIX}Expected exactly one wrapping operation");
            }

            var encodingBytes = ParseGuid(ref bytes);
            if (!encodingBytes.SequenceEqual(UTF8_BYTES))
            {
                throw new Exception($"{PARSING_ERROR_PREFIX}Expected utf-8 encoding");
            }

            // All remaining bytes are the content. An empty remainder decodes to an empty string.
            var fileContent = bytes.ToArray();
            return Encoding.UTF8.GetString(fileContent);
        }

        // This may throw in case the iterator has less than 16 bytes left
        private static IEnumerable<byte> ParseGuid(ref IEnumerable<byte> bytes)
        {
            const int GUID_SIZE_IN_BYTES = 16;
            return TakeAndSkip(ref bytes, GUID_SIZE_IN_BYTES);
        }

        // This may throw in case the iterator has less than 4 bytes left
        private static IEnumerable<byte> ParseUInt32(ref IEnumerable<byte> bytes)
        {
            const int UINT32_SIZE_IN_BYTES = 4;
            return TakeAndSkip(ref bytes, UINT32_SIZE_IN_BYTES);
        }

        /// <summary>
        /// Returns the first size bytes and replaces the caller's sequence with one that skips
        /// them. Both are lazy LINQ views over the original array, so nothing is copied until a
        /// caller enumerates them, as SequenceEqual and ToArray do.
        /// </summary>
        private static IEnumerable<byte> TakeAndSkip(ref IEnumerable<byte> bytes, int size)
        {
            var popped = bytes.Take(size);
            bytes = bytes.Skip(size);
            return popped;
        }
    }
}
