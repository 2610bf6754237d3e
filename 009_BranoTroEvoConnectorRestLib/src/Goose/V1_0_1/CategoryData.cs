/*
 * Pairs a LookupTable under "table" with an IntegerArray1 under "values" for JSON exchange.
 */
using BranoTro.Evo.ConnectorRestLib.Interfaces;
using System;
using System.Numerics;
using System.Text.Json.Serialization;
#nullable enable
using System.Diagnostics.CodeAnalysis;

namespace BranoTro.Evo.ConnectorRestLib.Goose.V1_0_1;

/// <summary>
/// A column of category-type integer values
/// </summary>
public class CategoryData : ISchema
{
    [JsonInclude][JsonPropertyName("table")]
    public required LookupTable Table;

    [JsonInclude][JsonPropertyName("values")]
    public required IntegerArray1 Values;

    /// <summary>
    /// Both references are stored as passed, with no copy and no check that the values match
    /// entries in the table.
    /// </summary>
    [SetsRequiredMembers] public CategoryData(LookupTable table, IntegerArray1 values)
    {
        this.Table = table;
        this.Values = values;
    }

    public static string SchemaID => "/components/category-data/1.0.1/category-data.schema.json";
    public static Version SchemaVersion => new Version("1.0.1");
    public static string SchemaName => "category-data";
}
