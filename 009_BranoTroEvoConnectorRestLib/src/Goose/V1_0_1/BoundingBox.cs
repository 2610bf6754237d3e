/*
 * Carries an axis-aligned box as six nullable doubles, one minimum and one maximum for each of x,
 * y and z, serialized as min_x through max_z.
 */
using BranoTro.Evo.ConnectorRestLib.Interfaces;
using System;
using System.Numerics;
using System.Text.Json.Serialization;
#nullable enable
using System.Diagnostics.CodeAnalysis;

namespace BranoTro.Evo.ConnectorRestLib.Goose.V1_0_1;

public class BoundingBox : ISchema
{
    [JsonInclude][JsonPropertyName("min_x")]
    public required double? MinX;

    [JsonInclude][JsonPropertyName("max_x")]
    public required double? MaxX;

    [JsonInclude][JsonPropertyName("min_y")]
    public required double? MinY;

    [JsonInclude][JsonPropertyName("max_y")]
    public required double? MaxY;

    [JsonInclude][JsonPropertyName("min_z")]
    public required double? MinZ;

    [JsonInclude][JsonPropertyName("max_z")]
    public required double? MaxZ;

    /// <summary>
    /// Stores the values as given: no minimum is compared with its maximum, and a null bound is
    /// written as JSON null under default options.
    /// </summary>
    [SetsRequiredMembers] public BoundingBox(double? minX, double? maxX, double? minY, double? maxY, double? minZ, double? maxZ)
    {
        this.MinX = minX;
        this.MaxX = maxX;
        this.MinY = minY;
        this.MaxY = maxY;
        this.MinZ = minZ;
        this.MaxZ = maxZ;
    }

    public static string SchemaID => "/components/bounding-box/1.0.1/bounding-box.schema.json";
    /// <summary>
    /// Each read builds a new Version; "1.0.1" parses to Major 1, Minor 0 and Build 1, with
    /// Revision left at -1.
    /// </summary>
    public static Version SchemaVersion => new Version("1.0.1");
    public static string SchemaName => "bounding-box";
}
