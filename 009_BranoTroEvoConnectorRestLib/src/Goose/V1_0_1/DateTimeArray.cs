/*
 * Describes a column of date-time values for JSON exchange with a Data string, a nullable length
 * and a type tag, each under its snake_case key.
 */
using BranoTro.Evo.ConnectorRestLib.Interfaces;
using System;
using System.Numerics;
using System.Text.Json.Serialization;
#nullable enable
using System.Diagnostics.CodeAnalysis;

namespace BranoTro.Evo.ConnectorRestLib.Goose.V1_0_1;

/// <summary>
/// A column of date and time values in timestamps of nanosecond precision without offset to GMT.
/// </summary>
public class DateTimeArray : ISchema
{
    /// <summary>
    /// "data" appears in the output even when options would skip nulls or defaults.
    /// </summary>
    [JsonInclude][JsonPropertyName("data")][JsonIgnore(Condition = JsonIgnoreCondition.Never)]
    public required string Data;

    [JsonInclude][JsonPropertyName("length")]
    public required long? Length;

    /// <summary>
    /// This static field is not serialized, and nothing here compares DataType with "timestamp".
    /// </summary>
    public static readonly string DataTypeValue = "timestamp";

    [JsonInclude][JsonPropertyName("data_type")]
    public required string DataType;

    /// <summary>
    /// Stores its arguments as passed, so any string given as dataType is what gets written.
    /// </summary>
    [SetsRequiredMembers] public DateTimeArray(string data, long? length, string dataType)
    {
        this.Data = data;
        this.Length = length;
        this.DataType = dataType;
    }

    public static string SchemaID => "/elements/date-time-array/1.0.1/date-time-array.schema.json";
    public static Version SchemaVersion => new Version("1.0.1");
    public static string SchemaName => "date-time-array";
}
