/*
 * Line indices for 2D geometry, nesting one three-column table under indices. That nested class
 * has the index-array layout of data, length, int width and data_type, with data always
 * serialized. Its type constant lists one element type per column.
 */
using System.Diagnostics.CodeAnalysis;
using System.Text.Json.Serialization;
using BranoTro.Evo.ConnectorRestLib.Interfaces;

namespace BranoTro.Evo.ConnectorRestLib.Goose.V1_0_1;

public class Lines2dIndices : ISchema
{
	[JsonInclude]
	[JsonPropertyName("indices")]
	public required IndicesClass Indices;

	[SetsRequiredMembers]
    public Lines2dIndices(IndicesClass indices)
    {
        Indices = indices;
    }

	/// <summary>
	/// Nested here rather than reusing an elements type, because its columns mix integer and
	/// floating types.
	/// </summary>
	public class IndicesClass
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
        public IndicesClass(string data, long? length, int width, string dataType)
        {
            Data = data;
            Length = length;
            Width = width;
            DataType = dataType;
        }

		/// <summary>
		/// Three columns per row, matching the three slash-separated types below.
		/// </summary>
		public static readonly int WidthValue = 3;

		/// <summary>
		/// Per-column types separated by slashes: two uint64 columns followed by one float64
		/// column.
		/// </summary>
		public static readonly string DataTypeValue = "uint64/uint64/float64";
	}

	public static    string SchemaID   => "/components/lines-2d-indices/1.0.1/lines-2d-indices.schema.json";
	public static    Version SchemaVersion  => new Version("1.0.1");
	public static    string SchemaName => "lines-2d-indices";
}
