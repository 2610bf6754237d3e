/*
 * Material entry with a key, a display name, a nullable integer color and a data_source string,
 * written under those snake_case JSON names. The constructor sets all four required fields in one
 * call.
 */
using System.Diagnostics.CodeAnalysis;
using System.Text.Json.Serialization;
using BranoTro.Evo.ConnectorRestLib.Interfaces;

namespace BranoTro.Evo.ConnectorRestLib.Goose.V1_0_1;

public class Material : ISchema
{
	[JsonInclude]
	[JsonPropertyName("key")]
	public required string Key;

	[JsonInclude]
	[JsonPropertyName("name")]
	public required string Name;

	/// <summary>
	/// Nullable long, so a material can be serialized without a color value, as null.
	/// </summary>
	[JsonInclude]
	[JsonPropertyName("color")]
	public required long? Color;

	[JsonInclude]
	[JsonPropertyName("data_source")]
	public required string DataSource;

	[SetsRequiredMembers]
    public Material(string key, string name, long? color, string dataSource)
    {
        Key = key;
        Name = name;
        Color = color;
        DataSource = dataSource;
    }

	public static string SchemaID => "/components/material/1.0.1/material.schema.json";
	public static Version SchemaVersion => new Version("1.0.1");
	public static string SchemaName => "material";
}
