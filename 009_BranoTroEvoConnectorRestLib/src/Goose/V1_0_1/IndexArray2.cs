/*
 * Two-column unsigned index table serialized as data, length, width and data_type, where data is
 * kept in the output even when null. The constants give width 2 and element type uint64, but the
 * constructor copies in the caller's width and type unchanged. This is the table that the 3D line
 * component nests under indices.
 */
using System.Diagnostics.CodeAnalysis;
using System.Text.Json.Serialization;
using BranoTro.Evo.ConnectorRestLib.Interfaces;

namespace BranoTro.Evo.ConnectorRestLib.Goose.V1_0_1;

public class IndexArray2 : ISchema
{
	[JsonInclude]
	[JsonPropertyName("data")]
	[JsonIgnore(Condition = JsonIgnoreCondition.Never)]
	public required string Data;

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
    public IndexArray2(string data, long? length, int width, string dataType)
    {
        Data = data;
        Length = length;
        Width = width;
        DataType = dataType;
    }

	/// <summary>
	/// Two columns per row; for example, five segments would be described as length 5 with width 2.
	/// </summary>
	public static readonly int WidthValue = 2;

	public static readonly string DataTypeValue = "uint64";

	public static    string SchemaID   => "/elements/index-array-2/1.0.1/index-array-2.schema.json";
	public static    Version SchemaVersion  => new Version("1.0.1");
	public static    string SchemaName => "index-array-2";
}
