/*
 * Describes a boolean column for JSON exchange with three fields: a Data string, a nullable count
 * under "length" and a type tag under "data_type".
 */
using BranoTro.Evo.ConnectorRestLib.Interfaces;
using System;
using System.Numerics;
using System.Text.Json.Serialization;
#nullable enable
using System.Diagnostics.CodeAnalysis;

namespace BranoTro.Evo.ConnectorRestLib.Goose.V1_0_1;

/// <summary>
/// A column of boolean (i.e., true/false) values in a parquet file's column of binary data type.
/// </summary>
public class BoolArray1 : ISchema
{
    /// <summary>
    /// JsonIgnore with Never keeps "data" in the output even when serializer options would skip
    /// null or default values.
    /// </summary>
    [JsonInclude][JsonPropertyName("data")][JsonIgnore(Condition = JsonIgnoreCondition.Never)]
    public required string Data;

    [JsonInclude][JsonPropertyName("length")]
    public required long? Length;

    /// <summary>
    /// This static field is never serialized, and the constructor stores dataType without comparing
    /// it to "bool".
    /// </summary>
    public static readonly string DataTypeValue = "bool";

    [JsonInclude][JsonPropertyName("data_type")]
    public required string DataType;

    [SetsRequiredMembers] public BoolArray1(string data, long? length, string dataType)
    {
        this.Data = data;
        this.Length = length;
        this.DataType = dataType;
    }

    public static string SchemaID => "/elements/bool-array-1/1.0.1/bool-array-1.schema.json";
    public static Version SchemaVersion => new Version("1.0.1");
    public static string SchemaName => "bool-array-1";
}
