/*
 * Converts 3D vertex lists in both directions between protobuf messages and Goose blob-backed
 * arrays. Toward Goose, each Coord3D is projected to a Vertex3D and the sequence is stored through
 * BinaryBlobs. The result is a FloatArray3 that pairs the returned reference with the point count.
 * Going back, the reference is read as (x, y, z) double triples and appended to a Coord3D list.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Serialization;
using System.Threading.Tasks;
using BranoTro.Evo.ConnectorRestLib;
using BranoTro.Evo.ConnectorRestLib.Goose.V1_0_1;

namespace BranoTro.Evo.Connector.Converters;

public class Vertex3D
{
    [JsonPropertyName("x")] public double X { get; set; }

    [JsonPropertyName("y")] public double Y { get; set; }

    /// <summary>
    /// With the JsonPropertyName attributes, System.Text.Json writes the lowercase x, y and z
    /// names.
    /// </summary>
    [JsonPropertyName("z")] public double Z { get; set; }
}

public class Vertices3DConverter : AsyncConverter
{
    public Vertices3DConverter(BinaryBlobs blobs) : base(blobs)
    {
    }
    
    public async Task<Vertices3d?> Convert(EvoService.V1.Vertices3D? protoVertices3D)
    {
        var coordinates = await Convert(protoVertices3D?.List);
        return coordinates;
    }

    /// <summary>
    /// Public, unlike its 2D counterpart, so callers holding a raw coordinate list can skip the
    /// message wrapper.
    /// </summary>
    public async Task<Vertices3d?> Convert(IList<EvoService.V1.Coord3D>? protoCoords3D)
    {
        // Null or empty lists return null and store nothing.
        if (Utilities.IsMissing(protoCoords3D) || protoCoords3D.Count == 0)
        {
            return null;
        }

        // Convert to the format expected by the Goose schema
        var vertices = protoCoords3D.Select(coord => new Vertex3D
        {
            X = coord.X, Y = coord.Y, Z = coord.Z
        });

        var dataReference = await BinaryBlobs.Add(vertices);
        
        // Length is the input point count, e.g. five points give length 5.
        return new Vertices3d(new FloatArray3(dataReference, protoCoords3D.Count, 
            FloatArray3.WidthValue, FloatArray3.DataTypeValue));
    }

    public async Task<EvoService.V1.Vertices3D?> Convert(Vertices3d? gooseVertices3D)
    {
        // Data is resolved through the string overload as a blob reference; a null Vertices or
        // Data gives null.
        var coordinates = await Convert(gooseVertices3D?.Vertices?.Data);
        return coordinates;
    }
    
    public async Task<EvoService.V1.Vertices3D?> Convert(string? fromGoose)
    {
        if (Utilities.IsMissing(fromGoose))
        {
            return null;
        }

        var toProto = new EvoService.V1.Vertices3D();
        var converted = await Convert(fromGoose, toProto.List);
        // Zero triples from the blob still yield an empty message rather than null.
        return converted ? toProto : null;
    }

    /// <summary>
    /// Adds points after any entries already in toProto and returns false only for a blank
    /// reference.
    /// </summary>
    public async Task<bool> Convert(string? fromGoose, IList<EvoService.V1.Coord3D> toProto)
    {
        if (Utilities.IsMissing(fromGoose))
        {
            return false;
        }

        var data = await BinaryBlobs.Get<double, double, double>(fromGoose);
        foreach ((double x, double y, double z) in data)
        {
            toProto.Add(new EvoService.V1.Coord3D
            {
                X = x,
                Y = y,
                Z = z,
            });
        }

        return true;
    }
}
