/*
 * Builds a protobuf TriangleMesh from a Goose triangle mesh. Plain object fields are copied
 * directly. Vertex, index, chunk and edge arrays are held in the Goose object as data references,
 * and their Data values are passed to helper converters that all share this converter's
 * BinaryBlobs. Each array conversion is awaited in turn, and then the filled message is returned.
 */
using System.Threading.Tasks;
using BranoTro.Evo.ConnectorRestLib;
using BranoTro.Evo.ConnectorRestLib.Goose.V2_2_0;

namespace BranoTro.Evo.Connector.Converters;

public class TriangleMeshConverter : AsyncConverter
{
    /// <summary>
    /// The constructor builds every helper over the same blobs instance, so all array lookups go to
    /// one store.
    /// </summary>
    private readonly Vertices3DConverter _vertices3DConverter;
    private readonly Index3DConverter _indices3DConverter;
    private readonly Index2DConverter _indices2DConverter;
    private readonly Index1DConverter _indices1DConverter;

    public TriangleMeshConverter(BinaryBlobs blobs) : base(blobs)
    {
        _vertices3DConverter = new Vertices3DConverter(blobs);
        _indices3DConverter = new Index3DConverter(blobs);
        _indices2DConverter = new Index2DConverter(blobs);
        _indices1DConverter = new Index1DConverter(blobs);
    }

    /// <summary>
    /// Only non-null Goose fields are copied; everything else keeps the message defaults.
    /// </summary>
    public async Task<EvoService.V1.TriangleMesh> Convert(TriangleMesh goose)
    {
        var proto = new EvoService.V1.TriangleMesh();

        // base spatial fields
        proto.BaseSpatialDataProperties = new EvoService.V1.BaseSpatialDataProperties();

        // BaseObjectProperties is created unconditionally, so the result carries it even when
        // name, uuid and description are all null.
        proto.BaseSpatialDataProperties.BaseObjectProperties = new EvoService.V1.BaseObjectProperties();
        if (goose.Name != null)
        {
            proto.BaseSpatialDataProperties.BaseObjectProperties.Name = goose.Name;
        }

        if (goose.Uuid != null)
        {
            proto.BaseSpatialDataProperties.BaseObjectProperties.Uuid = goose.Uuid;
        }

        if (goose.Description != null)
        {
            proto.BaseSpatialDataProperties.BaseObjectProperties.Description = goose.Description;
        }

        if (goose.BoundingBox != null)
        {
            proto.BaseSpatialDataProperties.BoundingBox = BoundingBoxConverter.Convert(goose.BoundingBox);
        }

        if (goose.CoordinateReferenceSystem != null)
        {
            proto.BaseSpatialDataProperties.CoordinateReferenceSystem = CrsConverter.Convert(goose.CoordinateReferenceSystem);
        }

        // Triangles is created whenever the Goose object has Triangles, even if neither vertices
        // nor indices convert; Parts and Edges below follow the same pattern.
        if (goose.Triangles != null)
        {
            proto.Triangles = new EvoService.V1.Triangles();
            if (goose.Triangles.Vertices != null)
            {
                // A blank Data reference makes this null, so Vertices stays unset instead of
                // becoming an empty list.
                var vertices3D = await _vertices3DConverter.Convert(goose.Triangles.Vertices.Data);
                if (vertices3D != null)
                {
                    proto.Triangles.Vertices = new EvoService.V1.Vertices3D();
                    // The returned points are copied into a new Vertices3D rather than assigning
                    // the returned message itself.
                    proto.Triangles.Vertices.List.AddRange(vertices3D.List);
                }
            }

            if (goose.Triangles.Indices != null)
            {
                var indices3 = await _indices3DConverter.Convert(goose.Triangles.Indices.Data);
                if (indices3 != null)
                {
                    proto.Triangles.Indices = new EvoService.V1.Indices3List();
                    proto.Triangles.Indices.List.AddRange(indices3);
                }
            }
        }

        if (goose.Parts != null)
        {
            proto.Parts = new EvoService.V1.TriangleMeshParts();
            if (goose.Parts.Chunks != null)
            {
                var indicesRange = await _indices2DConverter.Convert(goose.Parts.Chunks.Data);
                if (indicesRange != null)
                {
                    proto.Parts.Chunks = indicesRange;
                }
            }

            if (goose.Parts.TriangleIndices != null)
            {
                // Unlike the other arrays, triangle indices are appended straight into
                // proto.Parts.Indices, so nothing is assigned here.
                await _indices1DConverter.Convert(goose.Parts.TriangleIndices.Data, proto.Parts.Indices);
            }
        }

        if (goose.Edges != null)
        {
            proto.Edges = new EvoService.V1.Edges();

            if (goose.Edges.Indices != null)
            {
                var indicesRange = await _indices2DConverter.Convert(goose.Edges.Indices.Data);
                if (indicesRange != null)
                {
                    proto.Edges.Indices = indicesRange;
                }
            }

            // Edge chunks sit under Edges.Parts in Goose but go directly to Edges.Chunks in the
            // message, so both levels are null-checked.
            if (goose.Edges.Parts != null && goose.Edges.Parts.Chunks != null)
            {
                var indicesRange = await _indices2DConverter.Convert(goose.Edges.Parts.Chunks.Data);
                if (indicesRange != null)
                {
                    proto.Edges.Chunks = indicesRange;
                }
            }
        }

        return proto;
    }
}
