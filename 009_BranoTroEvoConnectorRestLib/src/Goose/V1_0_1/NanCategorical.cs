/*
 * NaN marker list for categorical data: a long array written under values.
 */
using System.Diagnostics.CodeAnalysis;
using System.Text.Json.Serialization;
using BranoTro.Evo.ConnectorRestLib.Interfaces;

namespace BranoTro.Evo.ConnectorRestLib.Goose.V1_0_1;

public class NanCategorical : ISchema
{
	/// <summary>
	/// Identifies values that should be treated as NaN values.
	/// </summary>
	[JsonInclude]
	[JsonPropertyName("values")]
	public required long[] Values;

	/// <summary>
	/// The array is stored by reference, so later changes made by the caller are visible in the
	/// output.
	/// </summary>
	[SetsRequiredMembers]
    public NanCategorical(long[] values)
    {
        Values = values;
    }

	public static    string SchemaID   => "/components/nan-categorical/1.0.1/nan-categorical.schema.json";
	public static    Version SchemaVersion  => new Version("1.0.1");
	public static    string SchemaName => "nan-categorical";
}
