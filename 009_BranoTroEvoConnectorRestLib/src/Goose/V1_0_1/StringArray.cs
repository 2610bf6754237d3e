/*
 * String table serialized as data, length and data_type, with no width field. The data field is
 * always written. DataTypeValue holds the type string, string, for this schema.
 */
using System.Diagnostics.CodeAnalysis;
using System.Text.Json.Serialization;
using BranoTro.Evo.ConnectorRestLib.Interfaces;

namespace BranoTro.Evo.ConnectorRestLib.Goose.V1_0_1;

public class StringArray : ISchema
{
	[JsonInclude]
	[JsonPropertyName("data")]
	[JsonIgnore(Condition = JsonIgnoreCondition.Never)]
	public required string Data;

	[JsonInclude]
	[JsonPropertyName("length")]
	public required long? Length;

	[JsonInclude]
	[JsonPropertyName("data_type")]
	public required string DataType;

	/// <summary>
	/// Copies the given type as is, without substituting DataTypeValue.
	/// </summary>
	[SetsRequiredMembers]
    public StringArray(string data, long? length, string dataType)
    {
        Data = data;
        Length = length;
        DataType = dataType;
    }

	public static readonly string DataTypeValue = "string";

	public static    string SchemaID   => "/elements/string-array/1.0.1/string-array.schema.json";
	public static    Version SchemaVersion  => new Version("1.0.1");
	public static    string SchemaName => "string-array";
}
