/*
 * Category attribute holding the same name, key and attribute_type fields as the plain base
 * attribute, plus a nested description object, all under snake_case JSON keys. Because the
 * constructor carries SetsRequiredMembers, callers can create it with new and four arguments
 * instead of an object initializer.
 */
using System.Diagnostics.CodeAnalysis;
using System.Text.Json.Serialization;
using BranoTro.Evo.ConnectorRestLib.Interfaces;

namespace BranoTro.Evo.ConnectorRestLib.Goose.V1_0_0;

public class BaseCategoryAttribute : ISchema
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

	/// <summary>
	/// The description type comes from the V1_0_1 namespace, so this 1.0.0 component nests a 1.0.1
	/// object under attribute_description.
	/// </summary>
	[JsonInclude]
	[JsonPropertyName("attribute_description")]
	public required V1_0_1.CategoryAttributeDescription AttributeDescription;

	[SetsRequiredMembers]
    public BaseCategoryAttribute(string name, string key, string attributeType, V1_0_1.CategoryAttributeDescription attributeDescription)
    {
        Name = name;
        Key = key;
        AttributeType = attributeType;
        AttributeDescription = attributeDescription;
    }

	public static    string SchemaID   => "/components/base-category-attribute/1.0.0/base-category-attribute.schema.json";
	public static    Version SchemaVersion  => new Version("1.0.0");
	public static    string SchemaName => "base-category-attribute";
}
