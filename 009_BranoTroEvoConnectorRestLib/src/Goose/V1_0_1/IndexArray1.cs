/*
 * Single-column index table in JSON form, with data, length, width and data_type, where data is
 * always written even when null. WidthValue and DataTypeValue hold the width 1 and the uint64 type
 * that go with this schema. The constructor stores whatever the caller passes and does not compare
 * it with these constants.
 */
using System.Diagnostics.CodeAnalysis;
using System.Text.Json.Serialization;
using BranoTro.Evo.ConnectorRestLib.Interfaces;

namespace BranoTro.Evo.ConnectorRestLib.Goose.V1_0_1;

public class IndexArray1 : ISchema
{
	[JsonInclude]
	[JsonPropertyName("data")]
	[JsonIgnore(Condition = JsonIgnoreCondition.Never)]
	public required string Data;

	/// <summary>
	/// Nullable, so the row count can be left unset.
	/// </summary>
	[JsonInclude]
	[JsonPropertyName("length")]
	public required long? Length;

	[JsonInclude]
	[JsonPropertyName("width")]
	public required int Width;

	[JsonInclude]
	[JsonPropertyName("data_type")]
	public required string DataType;

	[SetsRequiredMembers]
    public IndexArray1(string data, long? length, int width, string dataType)
    {
        Data = data;
        Length = length;
        Width = width;
        DataType = dataType;
    }

	/// <summary>
	/// Width stays a plain int field, so it serializes as a number and not as null.
	/// </summary>
	public static readonly int WidthValue = 1;

	public static readonly string DataTypeValue = "uint64";

	public static    string SchemaID   => "/elements/index-array-1/1.0.1/index-array-1.schema.json";
	public static    Version SchemaVersion  => new Version("1.0.1");
	public static    string SchemaName => "index-array-1";
}
