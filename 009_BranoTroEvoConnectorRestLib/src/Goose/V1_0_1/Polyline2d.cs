using System.Diagnostics.CodeAnalysis;
using System.Text.Json.Serialization;
using BranoTro.Evo.ConnectorRestLib.Interfaces;

namespace BranoTro.Evo.ConnectorRestLib.Goose.V1_0_1;

/// <summary>
/// Record for polyline-2d. Points begin..begin+count-1 belong to it; for example, begin 10 and
/// count 4 give points 10 to 13.
/// </summary>
public class Polyline2d : ISchema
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

	/// <summary>
	/// Specifies the polyline shape: (outline) or (filled).
	/// </summary>
	[JsonInclude]
	[JsonPropertyName("shape")]
	public required string Shape;

	/// <summary>
	/// Closed and Shape are stored as strings, exactly as given.
	/// </summary>
	[SetsRequiredMembers]
    public Polyline2d(long? begin, long? count, string closed, string shape)
    {
        Begin = begin;
        Count = count;
        Closed = closed;
        Shape = shape;
    }

	public static    string SchemaID   => "/components/polyline-2d/1.0.1/polyline-2d.schema.json";
	public static    Version SchemaVersion  => new Version("1.0.1");
	public static    string SchemaName => "polyline-2d";
}
