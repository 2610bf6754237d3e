/*
 * Line geometry stored inline as three nested JSON objects: a vertex table under vertices, a chunk
 * table under chunks and an index table under indices. The vertex and chunk tables are nested
 * classes that share one layout: a string data field plus length, width and data_type describing
 * its shape, and an optional attributes array. The indices reuse the 1.0.1 single-column index
 * array. Callers build both nested tables first and then pass them to the constructor with the
 * indices.
 */
using System.Diagnostics.CodeAnalysis;
using System.Text.Json.Nodes;
using System.Text.Json.Serialization;
using BranoTro.Evo.ConnectorRestLib.Interfaces;

namespace BranoTro.Evo.ConnectorRestLib.Goose.V1_0_0;

public class EmbeddedLineGeometry : ISchema
{
	/// <summary>
	/// Vertices of the geometry.
	/// </summary>
	[JsonInclude]
	[JsonPropertyName("vertices")]
	public required VerticesClass Vertices;

	/// <summary>
	/// Chunks of the geometry.
	/// </summary>
	[JsonInclude]
	[JsonPropertyName("chunks")]
	public required ChunksClass Chunks;

	/// <summary>
	/// A one-column index table from the 1.0.1 elements, serialized as its own nested object.
	/// </summary>
	[JsonInclude]
	[JsonPropertyName("indices")]
	public required V1_0_1.IndexArray1 Indices;

	[SetsRequiredMembers]
    public EmbeddedLineGeometry(VerticesClass vertices, ChunksClass chunks, V1_0_1.IndexArray1 indices)
    {
        Vertices = vertices;
        Chunks = chunks;
        Indices = indices;
    }

	public class VerticesClass
	{
		/// <summary>
		/// JsonIgnoreCondition.Never keeps data in the output even when it is null, overriding
		/// serializer options that drop null or default members.
		/// </summary>
		[JsonInclude]
		[JsonPropertyName("data")]
		[JsonIgnore(Condition = JsonIgnoreCondition.Never)]
		public required string Data;

		/// <summary>
		/// Nullable, so the row count may be left unset and serialized as null.
		/// </summary>
		[JsonInclude]
		[JsonPropertyName("length")]
		public required long? Length;

		/// <summary>
		/// Unlike the chunk table's int width, this width is a nullable long.
		/// </summary>
		[JsonInclude]
		[JsonPropertyName("width")]
		public required long? Width;

		[JsonInclude]
		[JsonPropertyName("data_type")]
		public required string DataType;

		/// <summary>
		/// Additional attributes on vertices.
		/// </summary>
		[JsonInclude]
		[JsonPropertyName("attributes")]
		public JsonArray Attributes;

		/// <summary>
		/// Only the four required fields are set here, so attributes stays null until it is
		/// assigned separately.
		/// </summary>
		[SetsRequiredMembers]
        public VerticesClass(string data, long? length, long? width, string dataType)
        {
            Data = data;
            Length = length;
            Width = width;
            DataType = dataType;
        }

		/// <summary>
		/// Element type string that goes with the vertex table; DataType is not filled from it, so
		/// callers supply it themselves.
		/// </summary>
		public static readonly string DataTypeValue = "float64";

		/// <summary>
		/// Two columns per vertex row; for example, ten vertices would be described as length 10
		/// with width 2.
		/// </summary>
		public static readonly int WidthValue = 2;
	}

	/// <summary>
	/// Chunk table with the same data, length and data_type layout as the vertex table, but its
	/// width is a non-nullable int and cannot be null.
	/// </summary>
	public class ChunksClass
	{
		/// <summary>
		/// As with vertices, the data field is written even when it is null.
		/// </summary>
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

		/// <summary>
		/// Additional attributes on chunks.
		/// </summary>
		[JsonInclude]
		[JsonPropertyName("attributes")]
		public JsonArray Attributes;

		/// <summary>
		/// The attributes field is not touched here and remains null.
		/// </summary>
		[SetsRequiredMembers]
        public ChunksClass(string data, long? length, int width, string dataType)
        {
            Data = data;
            Length = length;
            Width = width;
            DataType = dataType;
        }

		/// <summary>
		/// Two columns per chunk row, each of the uint64 type given by DataTypeValue below.
		/// </summary>
		public static readonly int WidthValue = 2;

		public static readonly string DataTypeValue = "uint64";
	}

	/// <summary>
	/// SchemaID and SchemaName return string literals, while each read of SchemaVersion builds a
	/// new Version object.
	/// </summary>
	public static    string SchemaID   => "/components/embedded-line-geometry/1.0.0/embedded-line-geometry.schema.json";
	public static    Version SchemaVersion  => new Version("1.0.0");
	public static    string SchemaName => "embedded-line-geometry";
}
