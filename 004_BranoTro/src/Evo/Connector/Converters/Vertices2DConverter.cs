/*
 * Converts 2D vertex lists in both directions between protobuf messages and Goose blob-backed
 * arrays. Toward Goose, coordinates are projected to Vertex2D objects and stored through
 * BinaryBlobs. The result is a FloatArray2 holding the returned reference and the row count. Going
 * back, the reference is read as (x, y) double pairs and appended to a Coord2D list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Serialization;
using System.Threading.Tasks;
using BranoTro.Evo.ConnectorRestLib;
using BranoTro.Evo.ConnectorRestLib.Goose.V1_0_1;

namespace BranoTro.Evo.Connector.Converters;

public class Vertex2D
{
    /// <summary>
    /// The JsonPropertyName attributes give lowercase x and y names when System.Text.Json
    /// serializes this type.
    /// </summary>
    [JsonPropertyName("x")] public double X { get; set; }

    [JsonPropertyName("y")] public double Y { get; set; }
}

public class Vertices2DConverter : AsyncConverter
{
    public Vertices2DConverter(BinaryBlobs blobs) : base(blobs)
    {
    }

    public async Task<Vertices2d?> Convert(EvoService.V1.Vertices2D? protoVertices2D)
    {
        var coordinates = await Convert(protoVertices2D?.List);
        return coordinates;
    }

    private async Task<Vertices2d?> Convert(IList<EvoService.V1.Coord2D>? protoCoords2D)
    {
        // Null or empty input returns null, so nothing is stored for an empty list.
        if (protoCoords2D == null || protoCoords2D.Count == 0)
        {
            return null;
        }

        // Convert to the format expected by the Goose schema
        var vertices = protoCoords2D.Select(coord => new Vertex2D
        {
            X = coord.X, Y = coord.Y
        });
        
        var dataReference = await BinaryBlobs.Add(vertices);
        
        // Length is the source coordinate count, e.g. three coordinates give length 3.
        return new Vertices2d(new FloatArray2(dataReference, protoCoords2D.Count, 
            FloatArray2.WidthValue, FloatArray2.DataTypeValue));
    }

    public async Task<EvoService.V1.Vertices2D?> Convert(Vertices2d? gooseVertices2D)
    {
        // Only the string overload returns this message type, so Data is resolved there as a blob
        // reference; a null Vertices or Data yields null.
        var coordinates = await Convert(gooseVertices2D?.Vertices?.Data);
        return coordinates;
    }

    public async Task<EvoService.V1.Vertices2D?> Convert(string? fromGoose)
    {
        if (Utilities.IsMissing(fromGoose))
        {
            return null;
        }

        var toProto = new EvoService.V1.Vertices2D();
        var converted = await Convert(fromGoose, toProto.List);
        // A blob with zero pairs still returns an empty message, not null.
        return converted ? toProto : null;
    }

    /// <summary>
    /// Appends to the caller's list instead of replacing it, and returns false only when the
    /// reference is blank.
    /// </summary>
    private async Task<bool> Convert(string? fromGoose, IList<EvoService.V1.Coord2D> toProto)
    {
        if (Utilities.IsMissing(fromGoose))
        {
            return false;
        }

        var data = await BinaryBlobs.Get<double, double>(fromGoose);
        foreach ((double x, double y) in data)
        {
            toProto.Add(new EvoService.V1.Coord2D
            {
                X = x,
                Y = y,
            });
        }

        return true;
    }
}
