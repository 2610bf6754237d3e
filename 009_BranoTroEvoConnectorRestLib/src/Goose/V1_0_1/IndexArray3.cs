/*
 * Three-column unsigned index table with the same data, length, width and data_type layout as the
 * other index arrays, where data is always serialized. WidthValue 3 and DataTypeValue uint64 sit
 * beside the class, but no code here applies them, so callers pass the width and type themselves.
 */
using System.Diagnostics.CodeAnalysis;
using System.Text.Json.Serialization;
using BranoTro.Evo.ConnectorRestLib.Interfaces;

namespace BranoTro.Evo.ConnectorRestLib.Goose.V1_0_1;

/// <summary>
/// The surface mesh component uses this type for its triangles field.
/// </summary>
public class IndexArray3 : ISchema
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
    public IndexArray3(string data, long? length, int width, string dataType)
    {
        Data = data;
        Length = length;
        Width = width;
        DataType = dataType;
    }

	/// <summary>
	/// Three columns per row; for example, four triangles would be described as length 4 with width
	/// 3.
	/// </summary>
	public static readonly int WidthValue = 3;

	public static readonly string DataTypeValue = "uint64";

	public static    string SchemaID   => "/elements/index-array-3/1.0.1/index-array-3.schema.json";
	public static    Version SchemaVersion  => new Version("1.0.1");
	public static    string SchemaName => "index-array-3";
}
