/*
 * NaN marker list for continuous data: a double array serialized under values, the floating
 * counterpart of the categorical list.
 */
using System.Diagnostics.CodeAnalysis;
using System.Text.Json.Serialization;
using BranoTro.Evo.ConnectorRestLib.Interfaces;

namespace BranoTro.Evo.ConnectorRestLib.Goose.V1_0_1;

public class NanContinuous : ISchema
{
	/// <summary>
	/// Identifies values that should be treated as NaN values.
	/// </summary>
	[JsonInclude]
	[JsonPropertyName("values")]
	public required double[] Values;

	[SetsRequiredMembers]
    public NanContinuous(double[] values)
    {
        Values = values;
    }

	public static    string SchemaID => "/components/nan-continuous/1.0.1/nan-continuous.schema.json";
	public static    Version SchemaVersion => new Version("1.0.1");
	public static    string SchemaName => "nan-continuous";
}
