/*
 * Serializable attribute description holding a name, a key and an attribute type string, written
 * to JSON as name, key and attribute_type. The constructor fills all three required fields, and
 * the static members report the schema path, version and name for this shape.
 */
using System.Diagnostics.CodeAnalysis;
using System.Text.Json.Serialization;
using BranoTro.Evo.ConnectorRestLib.Interfaces;

namespace BranoTro.Evo.ConnectorRestLib.Goose.V1_0_0;

public class BaseAttribute : ISchema
{
	[JsonInclude]
	[JsonPropertyName("name")]
	public required string Name;

	[JsonInclude]
	[JsonPropertyName("key")]
	public required string Key;

	[JsonInclude]
	[JsonPropertyName("attribute_type")]
	public required string AttributeType;

	[SetsRequiredMembers]
    public BaseAttribute(string name, string key, string attributeType)
    {
        Name = name;
        Key = key;
        AttributeType = attributeType;
    }

	public static    string SchemaID   => "/components/base-attribute/1.0.0/base-attribute.schema.json";
	public static    Version SchemaVersion  => new Version("1.0.0");
	public static    string SchemaName => "base-attribute";
}
