/*
 * 2D vertex component holding one FloatArray2 object serialized under the vertices key.
 */
using System.Diagnostics.CodeAnalysis;
using System.Text.Json.Serialization;
using BranoTro.Evo.ConnectorRestLib.Interfaces;

namespace BranoTro.Evo.ConnectorRestLib.Goose.V1_0_1;

public class Vertices2d : ISchema
{
	[JsonInclude]
	[JsonPropertyName("vertices")]
	public required FloatArray2 Vertices;

	[SetsRequiredMembers]
    public Vertices2d(FloatArray2 vertices)
    {
        Vertices = vertices;
    }

	public static    string SchemaID   => "/components/vertices-2d/1.0.1/vertices-2d.schema.json";
	public static    Version SchemaVersion  => new Version("1.0.1");
	public static    string SchemaName => "vertices-2d";
}
