/*
 * Converts a Goose embedded line geometry into its protobuf form by delegating vertices, chunk
 * ranges and indices to three helper converters that share this instance's BinaryBlobs. Each small
 * overload unwraps a Goose wrapper's Data, passing null when the wrapper itself is null, and the
 * last overload combines all three.
 */
using BranoTro.Evo.ConnectorRestLib;
using BranoTro.Evo.ConnectorRestLib.Goose.V1_0_0;

namespace BranoTro.Evo.Connector.Converters
{
    public class EmbeddedLineGeometryConverter : AsyncConverter
    {
        private Vertices2DConverter? _vertices2DConverter;
        private Index2DConverter? _indicesRangeConverter;
        private Index1DConverter? _indexArrayConverter;

        public EmbeddedLineGeometryConverter(BinaryBlobs blobs)
            : base(blobs)
        {
            // The fields are still null when the constructor body runs, so each ??= creates its
            // helper here, and the ! in the overloads relies on that.
            _vertices2DConverter ??= new Vertices2DConverter(blobs);
            _indicesRangeConverter ??= new Index2DConverter(blobs);
            _indexArrayConverter ??= new Index1DConverter(blobs);
        }

        public async Task<BranoTro.EvoService.V1.Vertices2D> Convert(
            EmbeddedLineGeometry.VerticesClass gooseVertices
        )
        {
            return await _vertices2DConverter!.Convert(gooseVertices?.Data);
        }

        public async Task<BranoTro.EvoService.V1.IndicesRangeList> Convert(
            EmbeddedLineGeometry.ChunksClass gooseChunks
        )
        {
            return await _indicesRangeConverter!.Convert(gooseChunks?.Data);
        }

        public async Task<BranoTro.EvoService.V1.IndexArray> Convert(
            ConnectorRestLib.Goose.V1_0_1.IndexArray1 gooseIndices
        )
        {
            return await _indexArrayConverter!.Convert(gooseIndices?.Data);
        }

        public async Task<BranoTro.EvoService.V1.EmbeddedLineGeometry> Convert(
            EmbeddedLineGeometry gooseLineGeometry
        )
        {
            // Assumes gooseLineGeometry is non-null. Its three parts are converted one after
            // another.
            var protoLineGeometry = new BranoTro.EvoService.V1.EmbeddedLineGeometry();
            protoLineGeometry.Vertices = await Convert(gooseLineGeometry.Vertices);

            protoLineGeometry.Chunks = await Convert(gooseLineGeometry.Chunks);
            protoLineGeometry.IndexArray = await Convert(gooseLineGeometry.Indices);
            return protoLineGeometry;
        }
    }
}
