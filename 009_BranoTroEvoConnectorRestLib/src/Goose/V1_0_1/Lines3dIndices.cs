/*
 * Line indices for 3D geometry, wrapping a two-column IndexArray2 table that serializes as a
 * nested object under indices.
 */
using System.Diagnostics.CodeAnalysis;
using System.Text.Json.Serialization;
using BranoTro.Evo.ConnectorRestLib.Interfaces;

namespace BranoTro.Evo.ConnectorRestLib.Goose.V1_0_1;

public class Lines3dIndices : ISchema
{
	[JsonInclude]
	[JsonPropertyName("indices")]
	public required IndexArray2 Indices;

	[SetsRequiredMembers]
    public Lines3dIndices(IndexArray2 indices)
    {
        Indices = indices;
    }

	public static    string SchemaID   => "/components/lines-3d-indices/1.0.1/lines-3d-indices.schema.json";
	public static    Version SchemaVersion  => new Version("1.0.1");
	public static    string SchemaName => "lines-3d-indices";
}
