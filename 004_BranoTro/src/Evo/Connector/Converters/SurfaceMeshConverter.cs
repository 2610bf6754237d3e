/*
 * Turns a protobuf surface mesh into a Goose SurfaceMesh, storing its triangle indices through the
 * shared BinaryBlobs and keeping only the returned reference with a row count.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using BranoTro.Evo.ConnectorRestLib;
using BranoTro.Evo.ConnectorRestLib.Goose.V1_0_1;

namespace BranoTro.Evo.Connector.Converters;

public class SurfaceMeshConverter(BinaryBlobs blobs) : AsyncConverter(blobs)
{
    public async Task<SurfaceMesh?> Convert(EvoService.V1.SurfaceMesh? surfaceMeshProto)
    {
        if (surfaceMeshProto == null)
        {
            return null;
        }

        // Select is deferred, so no Index3D is built until the sequence is enumerated.
        var indices = surfaceMeshProto.Triangles.List.Select(triangle => new Index3D
        {
            N0 = triangle.N0, N1 = triangle.N1, N2 = triangle.N2
        });
        
        var dataReference = await BinaryBlobs.Add(indices);

        // IsClosed becomes the string "Closed" or "Open", and the index array length is the
        // triangle count, e.g. four triangles give length 4 with the fixed width and data type.
        return new SurfaceMesh(
            surfaceMeshProto.IsClosed ?
                "Closed"
                : "Open",
            new MeshQuality(surfaceMeshProto.MeshQualities.List.ToArray()),
            new IndexArray3(dataReference, surfaceMeshProto.Triangles.List.Count,
                IndexArray3.WidthValue, IndexArray3.DataTypeValue));
    }
}
