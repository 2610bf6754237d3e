/*
 * Holds a coordinate reference system for JSON exchange in three fields: a nullable EPSG code, an
 * OGC WKT string and a string under the key "const".
 */
using BranoTro.Evo.ConnectorRestLib.Interfaces;
using System;
using System.Numerics;
using System.Text.Json.Serialization;
#nullable enable
using System.Diagnostics.CodeAnalysis;

namespace BranoTro.Evo.ConnectorRestLib.Goose.V1_0_1;

/// <summary>
/// Detailed information of the coordinate reference system used in the Geoscience Object
/// </summary>
public class Crs : ISchema
{
    [JsonInclude][JsonPropertyName("epsg_code")]
    public required long? EpsgCode;

    [JsonInclude][JsonPropertyName("ogc_wkt")]
    public required string OgcWkt;

    /// <summary>
    /// JsonPropertyName links the JSON key "const" to the field named Constant.
    /// </summary>
    [JsonInclude][JsonPropertyName("const")]
    public required string Constant;

    /// <summary>
    /// Stores all three as given; a null EPSG code is written as JSON null under default options.
    /// </summary>
    [SetsRequiredMembers] public Crs(long? epsgCode, string ogcWkt, string constant)
    {
        this.EpsgCode = epsgCode;
        this.OgcWkt = ogcWkt;
        this.Constant = constant;
    }

    public static string SchemaID => "/components/crs/1.0.1/crs.schema.json";
    public static Version SchemaVersion => new Version("1.0.1");
    public static string SchemaName => "crs";
}
