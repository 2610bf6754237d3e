/*
 * Single-column integer table with data, length, width and data_type JSON fields, where data is
 * written even when null. Both length and width are nullable longs, unlike the int width on the
 * index arrays.
 */
using System.Diagnostics.CodeAnalysis;
using System.Text.Json.Serialization;
using BranoTro.Evo.ConnectorRestLib.Interfaces;

namespace BranoTro.Evo.ConnectorRestLib.Goose.V1_0_1;

public class IntegerArray1 : ISchema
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
	public required long? Width;

	[JsonInclude]
	[JsonPropertyName("data_type")]
	public required string DataType;

	/// <summary>
	/// Stores the arguments as given; width is not checked against WidthValue.
	/// </summary>
	[SetsRequiredMembers]
    public IntegerArray1(string data, long? length, long? width, string dataType)
    {
        Data = data;
        Length = length;
        Width = width;
        DataType = dataType;
    }

	/// <summary>
	/// No element type constant goes with this one, so data_type depends only on what the caller
	/// passes.
	/// </summary>
	public static readonly int WidthValue = 1;

	public static    string SchemaID   => "/elements/integer-array-1/1.0.1/integer-array-1.schema.json";
	public static    Version SchemaVersion  => new Version("1.0.1");
	public static    string SchemaName => "integer-array-1";
}
