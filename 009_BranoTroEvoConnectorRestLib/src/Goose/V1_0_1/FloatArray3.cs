/*
 * Describes a float64 column whose entries have three components, for JSON exchange: a Data
 * string, nullable length and width, and a type tag. The static WidthValue of 3 and DataTypeValue
 * "float64" are not serialized.
 */
using BranoTro.Evo.ConnectorRestLib.Interfaces;
using System;
using System.Numerics;
using System.Text.Json.Serialization;
#nullable enable
using System.Diagnostics.CodeAnalysis;

namespace BranoTro.Evo.ConnectorRestLib.Goose.V1_0_1;

/// <summary>
/// A column of multiple float64 (IEEE 754-2008) floating point values with each entry defined in 3 dimensions, e.g., u,v,w or x,y,z.
/// </summary>
public class FloatArray3 : ISchema
{
    /// <summary>
    /// "data" is written even under options that skip nulls or defaults.
    /// </summary>
    [JsonInclude][JsonPropertyName("data")][JsonIgnore(Condition = JsonIgnoreCondition.Never)]
    public required string Data;

    [JsonInclude][JsonPropertyName("length")]
    public required long? Length;

    [JsonInclude][JsonPropertyName("width")]
    public required long? Width;

    public static readonly string DataTypeValue = "float64";

    [JsonInclude][JsonPropertyName("data_type")]
    public required string DataType;

    /// <summary>
    /// Nothing ties Width to this value: building with width 2 serializes "width": 2 although the
    /// expected width is 3.
    /// </summary>
    public static readonly int WidthValue = 3;

    [SetsRequiredMembers] public FloatArray3(string data, long? length, long? width, string dataType)
    {
        this.Data = data;
        this.Length = length;
        this.Width = width;
        this.DataType = dataType;
    }

    public static string SchemaID => "/elements/float-array-3/1.0.1/float-array-3.schema.json";
    public static Version SchemaVersion => new Version("1.0.1");
    public static string SchemaName => "float-array-3";
}
