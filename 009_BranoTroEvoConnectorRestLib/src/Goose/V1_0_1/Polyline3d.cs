using System.Diagnostics.CodeAnalysis;
using System.Text.Json.Serialization;
using BranoTro.Evo.ConnectorRestLib.Interfaces;

namespace BranoTro.Evo.ConnectorRestLib.Goose.V1_0_1;

/// <summary>
/// Record for polyline-3d. It is the same as the 2D form, but without a shape.
/// </summary>
public class Polyline3d : ISchema
{
	/// <summary>
	/// Starting index of the polyline into parent geometry.
	/// </summary>
	[JsonInclude]
	[JsonPropertyName("begin")]
	public required long? Begin;

	/// <summary>
	/// Point count of the polyline.
	/// </summary>
	[JsonInclude]
	[JsonPropertyName("count")]
	public required long? Count;

	/// <summary>
	/// Specifies if the polyline form a closed loop.
	/// </summary>
	[JsonInclude]
	[JsonPropertyName("closed")]
	public required string Closed;

	[SetsRequiredMembers]
    public Polyline3d(long? begin, long? count, string closed)
    {
        Begin = begin;
        Count = count;
        Closed = closed;
    }

	public static    string SchemaID   => "/components/polyline-3d/1.0.1/polyline-3d.schema.json";
	public static    Version SchemaVersion  => new Version("1.0.1");
	public static    string SchemaName => "polyline-3d";
}
