/*
 * Integer table with any number of columns, keeping the usual data, length, width and data_type
 * fields with data always serialized. No width or type constant is defined, so both come only from
 * the caller.
 */
using System.Diagnostics.CodeAnalysis;
using System.Text.Json.Serialization;
using BranoTro.Evo.ConnectorRestLib.Interfaces;

namespace BranoTro.Evo.ConnectorRestLib.Goose.V1_0_1;

public class IntegerArrayMd : ISchema
{
	[JsonInclude]
	[JsonPropertyName("data")]
	[JsonIgnore(Condition = JsonIgnoreCondition.Never)]
	public required string Data;

	[JsonInclude]
	[JsonPropertyName("length")]
	public required long? Length;

	/// <summary>
	/// Nullable long width, so the column count can also be left unset.
	/// </summary>
	[JsonInclude]
	[JsonPropertyName("width")]
	public required long? Width;

	[JsonInclude]
	[JsonPropertyName("data_type")]
	public required string DataType;

	[SetsRequiredMembers]
    public IntegerArrayMd(string data, long? length, long? width, string dataType)
    {
        Data = data;
        Length = length;
        Width = width;
        DataType = dataType;
    }

	public static    string SchemaID   => "/elements/integer-array-md/1.0.1/integer-array-md.schema.json";
	public static    Version SchemaVersion  => new Version("1.0.1");
	public static    string SchemaName => "integer-array-md";
}
