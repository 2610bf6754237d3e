/*
 * Turns a Goose embedded triangulated mesh into the service-side EmbeddedTriangulatedMesh by
 * handing each binary array to its own sub-converter. Vertex and triangle index arrays go under
 * Triangles. Chunk arrays from Parts become the result's Parts, and triangle-index arrays from
 * Parts become its TriangleIndices. All four sub-converters are built over the same BinaryBlobs,
 * so every array is read from one blob source. A missing section leaves its field unset on the
 * result.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using BranoTro.Evo.ConnectorRestLib;
using BranoTro.EvoService.V1;
using GooseTriangles = BranoTro.Evo.ConnectorRestLib.Goose.V1_2_0.Triangles;
using GooseEmbeddedTriangulatedMesh = BranoTro.Evo.ConnectorRestLib.Goose.V2_1_0.EmbeddedTriangulatedMesh;
using GooseIndexArray1 = BranoTro.Evo.ConnectorRestLib.Goose.V1_0_1.IndexArray1;
using GooseIndexArray2 = BranoTro.Evo.ConnectorRestLib.Goose.V1_0_1.IndexArray2;


namespace BranoTro.Evo.Connector.Converters
{
    public class EmbeddedTriangulatedMeshConverter : AsyncConverter
    {
        /// <summary>
        /// One sub-converter per array shape: 3D vertices, index triples for triangles, two-column
        /// chunk indices and flat triangle indices.
        /// </summary>
        private readonly Vertices3DConverter _vertices3DConverter;
        private readonly Index3DConverter _indices3DConverter;
        private readonly Index2DConverter _indices2DConverter;
        private readonly Index1DConverter _indices1DConverter;

        public EmbeddedTriangulatedMeshConverter(BinaryBlobs blobs) : base(blobs)
        {
            _vertices3DConverter = new Vertices3DConverter(blobs);
            _indices3DConverter = new Index3DConverter(blobs);
            _indices2DConverter = new Index2DConverter(blobs);
            _indices1DConverter = new Index1DConverter(blobs);

        }
        public async Task<EmbeddedTriangulatedMesh> Convert(GooseEmbeddedTriangulatedMesh gooseEmbeddedTriangulatedMesh)
        {

            EmbeddedTriangulatedMesh protoEmbeddedTriangulatedMesh = new EmbeddedTriangulatedMesh();

            if (gooseEmbeddedTriangulatedMesh.Triangles != null)
            {
                GooseTriangles gooseTriangles = gooseEmbeddedTriangulatedMesh.Triangles;

                // Triangles is created whenever the source has it, even if Vertices and Indices
                // both turn out absent, so the result can carry an empty Triangles rather than
                // none.
                protoEmbeddedTriangulatedMesh.Triangles = new Triangles();

                if (gooseTriangles.Vertices != null)
                {

#pragma warning disable CS8604,CS8602 // Possible null reference argument.,Dereference of a possibly null reference.
                    var vertices3DList = await _vertices3DConverter.Convert(gooseTriangles.Vertices.Data);

                    // A null result from the vertex converter leaves Vertices unset rather than
                    // empty.
                    if (vertices3DList != null)
                    {
                        protoEmbeddedTriangulatedMesh.Triangles.Vertices = new Vertices3D();
                        protoEmbeddedTriangulatedMesh.Triangles.Vertices.List.AddRange(vertices3DList.List);
                    }
                }


                if (gooseTriangles.Indices != null)
                {
                    List<Indices3>? Indices3DList = await _indices3DConverter.Convert(gooseTriangles.Indices.Data);
#pragma warning restore CS8604,CS8602 // Dereference of a possibly null reference.

                    if (Indices3DList != null)
                    {
                        protoEmbeddedTriangulatedMesh.Triangles.Indices = new Indices3List();
                        protoEmbeddedTriangulatedMesh.Triangles.Indices.List.AddRange(Indices3DList);
                    }
                }


            }

            if (gooseEmbeddedTriangulatedMesh.Parts != null)
            {

                GooseEmbeddedTriangulatedMesh.PartsClass gooseParts = gooseEmbeddedTriangulatedMesh.Parts;

                if (gooseParts.Chunks != null)
                {
                    // The 2D converter's result replaces Parts as a whole, while TriangleIndices
                    // below is set on the mesh itself, not under Parts.
                    protoEmbeddedTriangulatedMesh.Parts = await _indices2DConverter.Convert(gooseParts.Chunks.Data);
                }

                if (gooseParts.TriangleIndices != null)
                {
                    protoEmbeddedTriangulatedMesh.TriangleIndices = await _indices1DConverter.Convert(gooseParts.TriangleIndices.Data);
                }
            }

            return protoEmbeddedTriangulatedMesh;
        }
    }
}
