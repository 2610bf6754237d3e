/*
 * Surface mesh component combining a kind string, a mesh quality object and a triangle table. The
 * quality and triangles fields are serialized as nested objects.
 */
using System.Diagnostics.CodeAnalysis;
using System.Text.Json.Serialization;
using BranoTro.Evo.ConnectorRestLib.Interfaces;

namespace BranoTro.Evo.ConnectorRestLib.Goose.V1_0_1;

public class SurfaceMesh : ISchema
{
	[JsonInclude]
	[JsonPropertyName("kind")]
	public required string Kind;

	[JsonInclude]
	[JsonPropertyName("quality")]
	public required MeshQuality Quality;

	/// <summary>
	/// Triangles use the three-column index array, with one row per triangle.
	/// </summary>
	[JsonInclude]
	[JsonPropertyName("triangles")]
	public required IndexArray3 Triangles;

	[SetsRequiredMembers]
    public SurfaceMesh(string kind, MeshQuality quality, IndexArray3 triangles)
    {
        Kind = kind;
        Quality = quality;
        Triangles = triangles;
    }

	public static    string SchemaID   => "/components/surface-mesh/1.0.1/surface-mesh.schema.json";
	public static    Version SchemaVersion  => new Version("1.0.1");
	public static    string SchemaName => "surface-mesh";
}
