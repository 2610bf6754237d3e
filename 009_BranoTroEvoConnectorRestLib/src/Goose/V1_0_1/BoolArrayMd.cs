/*
 * Describes a multi-dimensional boolean array for JSON exchange: a Data string, nullable length
 * and width, and a type tag, each under its snake_case key.
 */
using BranoTro.Evo.ConnectorRestLib.Interfaces;
using System;
using System.Numerics;
using System.Text.Json.Serialization;
#nullable enable
using System.Diagnostics.CodeAnalysis;

namespace BranoTro.Evo.ConnectorRestLib.Goose.V1_0_1;

/// <summary>
/// A multi-dimensional array of boolean values in a parquet file's column of binary data type.
/// </summary>
public class BoolArrayMd : ISchema
{
    /// <summary>
    /// "data" is always written, even when options would skip nulls or defaults.
    /// </summary>
    [JsonInclude][JsonPropertyName("data")][JsonIgnore(Condition = JsonIgnoreCondition.Never)]
    public required string Data;

    [JsonInclude][JsonPropertyName("length")]
    public required long? Length;

    [JsonInclude][JsonPropertyName("width")]
    public required long? Width;

    /// <summary>
    /// This static field is not serialized, and nothing here checks DataType against "bool".
    /// </summary>
    public static readonly string DataTypeValue = "bool";

    [JsonInclude][JsonPropertyName("data_type")]
    public required string DataType;

    /// <summary>
    /// Stores all four values as passed; a null length or width is written as JSON null under
    /// default options.
    /// </summary>
    [SetsRequiredMembers] public BoolArrayMd(string data, long? length, long? width, string dataType)
    {
        this.Data = data;
        this.Length = length;
        this.Width = width;
        this.DataType = dataType;
    }

    public static string SchemaID => "/elements/bool-array-md/1.0.1/bool-array-md.schema.json";
    public static Version SchemaVersion => new Version("1.0.1");
    public static string SchemaName => "bool-array-md";
}
