/*
 * Translates B-rep containers between the protobuf BRepContainer and the Goose BrepContainer.
 * Going to Goose, BRepHeaderUtilities encodes the file text, the bytes are stored in the inherited
 * BinaryBlobs, and the container refers to them by hash and length. The discretized mesh goes
 * through SurfaceMeshConverter using the same store. Going back, the hash is resolved through
 * BinaryBlobs and the bytes are decoded with the format recovered from its name, which
 * _formatToString maps in both directions.
 */
using BranoTro.Evo.ConnectorRestLib;
using BranoTro.Evo.ConnectorRestLib.Goose.V1_0_1;
using BranoTro.EvoService.V1;
using Microsoft.Extensions.Logging;
using BoundingBox = BranoTro.EvoService.V1.BoundingBox;
using SurfaceMesh = BranoTro.Evo.ConnectorRestLib.Goose.V1_0_1.SurfaceMesh;

namespace BranoTro.Evo.Connector.Converters
{
    public class BrepContainerConverter : AsyncConverter
    {
        private static readonly ILogger<BrepContainerConverter> _logger =
            ConnectorRestLib.Logging.Factory.CreateLogger<BrepContainerConverter>();
        /// <summary>
        /// One table serves both directions: writing looks names up by key, and reading searches
        /// the values case-insensitively.
        /// </summary>
        private static readonly Dictionary<BrepFormat, string> _formatToString =
            new()
            {
                { BrepFormat.Raw, "Raw" },
                { BrepFormat.Brep, "BRep" }
            };

        public BrepContainerConverter(BinaryBlobs blobs)
            : base(blobs) { }

        public static string FormatToString(BrepFormat format)
        {
            // Throws KeyNotFoundException for a format that has no entry.
            return _formatToString[format];
        }

        public async Task<BrepContainer?> Convert(BRepContainer bRepContainerProto)
        {
            if (bRepContainerProto == null || bRepContainerProto.IsEmpty)
            {
                return null;
            }

            // Encoding happens before anything is added to BinaryBlobs, so a format that
            // BRepHeaderUtilities rejects throws without leaving a stored blob.
            byte[] fileStreamContent = BRepHeaderUtilities.FileContentToBytes(bRepContainerProto);

            (string hash, long fileStreamLength) = BinaryBlobs.AddBytesData(fileStreamContent);
            SurfaceMesh surfaceMesh = await new SurfaceMeshConverter(BinaryBlobs).Convert(
                bRepContainerProto.DiscretizedBRep
            );
            return new BrepContainer(
                _formatToString[bRepContainerProto.Format],
                bRepContainerProto.Producer,
                surfaceMesh,
                new BrepContainer.BrepClass(
                    hash,
                    fileStreamLength,
                    BrepContainer.BrepClass.WidthValue,
                    BrepContainer.BrepClass.DataTypeValue
                )
            );
        }

        public BRepContainer? Convert(BrepContainer? brepContainerGoose)
        {
            // Without blob data there is nothing to decode, so the whole container maps to null.
            if (brepContainerGoose?.Brep?.Data == null)
            {
                return null;
            }

            BRepContainer brepContainerProto = new() { IsEmpty = false };

            if (!Utilities.IsMissing(brepContainerGoose.Format))
            {
                // Matching ignores case, so "brep" and "BREP" both map to BrepFormat.Brep. When
                // nothing matches, FirstOrDefault returns a default pair whose Value is null.
                var format = _formatToString
                    .FirstOrDefault(x => x.Value.ToLower().Equals(brepContainerGoose.Format.ToLower()));

                if (format.Value == null)
                {
                    _logger.LogWarning($"Recieved unexpected format type from evo {brepContainerGoose.Format}");
                    return null;
                }
                
                brepContainerProto.Format = format.Key;
            }

            if (!Utilities.IsMissing(brepContainerGoose.Producer))
            { 
                brepContainerProto.Producer = brepContainerGoose.Producer;
            }

            //we set this to null due to envshare not supporting preview on the server/dash side.
            //because storage currently generates these we need to explicitly omit it for the time being
            brepContainerProto.DiscretizedBRep = null;

            byte[] bytesData = BinaryBlobs.GetBytesData(brepContainerGoose.Brep.Data);
            // Content is decoded with the format set above. If the blob lookup yields missing
            // data, the container is still returned with its format and producer but without a
            // BRep.
            if (!Utilities.IsMissing<byte[]>(bytesData))
            { 
                var( versionInfo, fileContent) = BRepHeaderUtilities.BytesToFileContent(brepContainerProto.Format, bytesData);
                brepContainerProto.RawFormatBrepAdditionalInfo = versionInfo;
                brepContainerProto.BRep = new BRep { FileContent = fileContent };
            }

            return brepContainerProto;
        }

    }
}
