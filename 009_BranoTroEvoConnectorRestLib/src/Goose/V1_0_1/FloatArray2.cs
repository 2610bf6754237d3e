/*
 * Describes a float64 column whose entries have two components, for JSON exchange: a Data string,
 * nullable length and width, and a type tag. The static WidthValue of 2 and DataTypeValue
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
/// A column of multiple float64 (IEEE 754-2008) floating point values when each entry is defined in 2 dimensions, e.g., u,v or x,y.
/// </summary>
public class FloatArray2 : ISchema
{
    /// <summary>
    /// "data" stays in the output even under options that skip nulls or defaults.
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
    /// The constructor does not check Width against this value: passing width null serializes
    /// "width": null, not 2.
    /// </summary>
    public static readonly int WidthValue = 2;

    [SetsRequiredMembers] public FloatArray2(string data, long? length, long? width, string dataType)
    {
        this.Data = data;
        this.Length = length;
        this.Width = width;
        this.DataType = dataType;
    }

    public static string SchemaID => "/elements/float-array-2/1.0.1/float-array-2.schema.json";
    public static Version SchemaVersion => new Version("1.0.1");
    public static string SchemaName => "float-array-2";
}
