/*
 * Lookup table serialized as data, length and separate types for keys and values, with data
 * written even when null. Only the value type has a constant, string; the key type has none and
 * comes only from the caller. This table has no width field.
 */
using System.Diagnostics.CodeAnalysis;
using System.Text.Json.Serialization;
using BranoTro.Evo.ConnectorRestLib.Interfaces;

namespace BranoTro.Evo.ConnectorRestLib.Goose.V1_0_1;

public class LookupTable : ISchema
{
	[JsonInclude]
	[JsonPropertyName("data")]
	[JsonIgnore(Condition = JsonIgnoreCondition.Never)]
	public required string Data;

	[JsonInclude]
	[JsonPropertyName("length")]
	public required long? Length;

	/// <summary>
	/// Free key type string; no constant restricts it.
	/// </summary>
	[JsonInclude]
	[JsonPropertyName("keys_data_type")]
	public required string KeysDataType;

	[JsonInclude]
	[JsonPropertyName("values_data_type")]
	public required string ValuesDataType;

	[SetsRequiredMembers]
    public LookupTable(string data, long? length, string keysDataType, string valuesDataType)
    {
        Data = data;
        Length = length;
        KeysDataType = keysDataType;
        ValuesDataType = valuesDataType;
    }

	/// <summary>
	/// Value type string that goes with this schema; ValuesDataType is not set from it
	/// automatically.
	/// </summary>
	public static readonly string ValuesDataTypeValue = "string";

	public static    string SchemaID   => "/elements/lookup-table/1.0.1/lookup-table.schema.json";
	public static    Version SchemaVersion  => new Version("1.0.1");
	public static    string SchemaName => "lookup-table";
}
