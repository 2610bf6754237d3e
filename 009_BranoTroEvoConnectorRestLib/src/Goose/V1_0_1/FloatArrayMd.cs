/*
 * Describes a multi-dimensional float64 array for JSON exchange: a Data string, nullable length
 * and width, and a type tag under "data_type". Unlike FloatArray1 to FloatArray3 it has no
 * WidthValue, so its width has no fixed expected value.
 */
using BranoTro.Evo.ConnectorRestLib.Interfaces;
using System;
using System.Numerics;
using System.Text.Json.Serialization;
#nullable enable
using System.Diagnostics.CodeAnalysis;

namespace BranoTro.Evo.ConnectorRestLib.Goose.V1_0_1;

/// <summary>
/// A multi-dimensional array of float64 (IEEE 754-2008) floating point values in a parquet file's
/// column of binary data type.
/// </summary>
public class FloatArrayMd : ISchema
{
    /// <summary>
    /// JsonIgnore with Never keeps "data" in the output even when options would skip nulls or
    /// defaults.
    /// </summary>
    [JsonInclude][JsonPropertyName("data")][JsonIgnore(Condition = JsonIgnoreCondition.Never)]
    public required string Data;

    [JsonInclude][JsonPropertyName("length")]
    public required long? Length;

    [JsonInclude][JsonPropertyName("width")]
    public required long? Width;

    /// <summary>
    /// This static field is not serialized, and the constructor stores dataType without comparing
    /// it to "float64".
    /// </summary>
    public static readonly string DataTypeValue = "float64";

    [JsonInclude][JsonPropertyName("data_type")]
    public required string DataType;

    /// <summary>
    /// Stores the four arguments as passed; a null length or width is written as JSON null under
    /// default options.
    /// </summary>
    [SetsRequiredMembers] public FloatArrayMd(string data, long? length, long? width, string dataType)
    {
        this.Data = data;
        this.Length = length;
        this.Width = width;
        this.DataType = dataType;
    }

    public static string SchemaID => "/elements/float-array-md/1.0.1/float-array-md.schema.json";
    public static Version SchemaVersion => new Version("1.0.1");
    public static string SchemaName => "float-array-md";
}
