/*
 * 3D vertex component holding one FloatArray3 object serialized under the vertices key.
 */
using System.Diagnostics.CodeAnalysis;
using System.Text.Json.Serialization;
using BranoTro.Evo.ConnectorRestLib.Interfaces;

namespace BranoTro.Evo.ConnectorRestLib.Goose.V1_0_1;

public class Vertices3d : ISchema
{
	[JsonInclude]
	[JsonPropertyName("vertices")]
	public required FloatArray3 Vertices;

	[SetsRequiredMembers]
    public Vertices3d(FloatArray3 vertices)
    {
        Vertices = vertices;
    }

	public static    string SchemaID   => "/components/vertices-3d/1.0.1/vertices-3d.schema.json";
	public static    Version SchemaVersion  => new Version("1.0.1");
	public static    string SchemaName => "vertices-3d";
}
