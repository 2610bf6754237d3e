/*
 * Describes a column of colors for JSON exchange: a Data string, a nullable length and a type tag.
 * The colors themselves are not held in the object.
 */
using BranoTro.Evo.ConnectorRestLib.Interfaces;
using System;
using System.Numerics;
using System.Text.Json.Serialization;
#nullable enable
using System.Diagnostics.CodeAnalysis;

namespace BranoTro.Evo.ConnectorRestLib.Goose.V1_0_1;

/// <summary>
/// A column of uint32-types that represent colors in ARGB order
/// </summary>
public class ColorArray : ISchema
{
    /// <summary>
    /// "data" is written even when options would skip nulls or defaults.
    /// </summary>
    [JsonInclude][JsonPropertyName("data")][JsonIgnore(Condition = JsonIgnoreCondition.Never)]
    public required string Data;

    [JsonInclude][JsonPropertyName("length")]
    public required long? Length;

    /// <summary>
    /// This static field is not serialized; the constructor keeps dataType without checking it
    /// against "uint32".
    /// </summary>
    public static readonly string DataTypeValue = "uint32";

    [JsonInclude][JsonPropertyName("data_type")]
    public required string DataType;

    [SetsRequiredMembers] public ColorArray(string data, long? length, string dataType)
    {
        this.Data = data;
        this.Length = length;
        this.DataType = dataType;
    }

    public static string SchemaID => "/elements/color-array/1.0.1/color-array.schema.json";
    public static Version SchemaVersion => new Version("1.0.1");
    public static string SchemaName => "color-array";
}
