/*
 * Describes a single-value float64 column for JSON exchange: a Data string, nullable length and
 * width, and a type tag. WidthValue and DataTypeValue are static, so they state the expected width
 * 1 and "float64" without being serialized.
 */
using BranoTro.Evo.ConnectorRestLib.Interfaces;
using System;
using System.Numerics;
using System.Text.Json.Serialization;
#nullable enable
using System.Diagnostics.CodeAnalysis;

namespace BranoTro.Evo.ConnectorRestLib.Goose.V1_0_1;

/// <summary>
/// A column of float64 (IEEE 754-2008) floating point values in a parquet file's column of binary data type.
/// </summary>
public class FloatArray1 : ISchema
{
    /// <summary>
    /// "data" is written even when options would skip nulls or defaults.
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
    /// Width is a nullable long and WidthValue an int, and the constructor never compares them, so
    /// a FloatArray1 built with width 3 serializes "width": 3.
    /// </summary>
    public static readonly int WidthValue = 1;

    [SetsRequiredMembers] public FloatArray1(string data, long? length, long? width, string dataType)
    {
        this.Data = data;
        this.Length = length;
        this.Width = width;
        this.DataType = dataType;
    }

    public static string SchemaID => "/elements/float-array-1/1.0.1/float-array-1.schema.json";
    public static Version SchemaVersion => new Version("1.0.1");
    public static string SchemaName => "float-array-1";
}
