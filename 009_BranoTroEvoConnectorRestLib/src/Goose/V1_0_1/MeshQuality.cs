/*
 * Mesh quality component holding one string array, serialized under characteristics. An empty
 * array is written as [], and a null array is written as null unless the serializer options skip
 * nulls.
 */
using System.Diagnostics.CodeAnalysis;
using System.Text.Json.Serialization;
using BranoTro.Evo.ConnectorRestLib.Interfaces;

namespace BranoTro.Evo.ConnectorRestLib.Goose.V1_0_1;

public class MeshQuality : ISchema
{
	[JsonInclude]
	[JsonPropertyName("characteristics")]
	public required string[] Characteristics;

	[SetsRequiredMembers]
    public MeshQuality(string[] characteristics)
    {
        Characteristics = characteristics;
    }

	public static    string SchemaID   => "/components/mesh-quality/1.0.1/mesh-quality.schema.json";
	public static    Version SchemaVersion  => new Version("1.0.1");
	public static    string SchemaName => "mesh-quality";
}
