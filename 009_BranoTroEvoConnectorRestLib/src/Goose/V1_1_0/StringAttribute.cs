/*
 * Models a string attribute with name, key, type tag, description and StringArray values,
 * serialized by System.Text.Json under snake_case names. It has no nan_description field, so it
 * carries no missing-value description.
 */
using System.Diagnostics.CodeAnalysis;
using System.Text.Json.Serialization;
using BranoTro.Evo.ConnectorRestLib.Goose.V1_0_0;
using BranoTro.Evo.ConnectorRestLib.Goose.V1_0_1;
using BranoTro.Evo.ConnectorRestLib.Interfaces;

namespace BranoTro.Evo.ConnectorRestLib.Goose.V1_1_0;
/// <summary>
/// Generated from goosefile: /components/string-attribute/1.1.0/string-attribute.schema.json
/// </summary>
public class StringAttribute : ISchema
{
    public static string SchemaID => "/components/string-attribute/1.1.0/string-attribute.schema.json";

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
    /// Expected AttributeType tag; the constructor copies attributeType without comparing it to
    /// this value.
    /// </summary>
    public static readonly string AttributeTypeValue = "string";

    [JsonInclude]
    [JsonPropertyName("attribute_description")]
    public required AttributeDescription AttributeDescription;

    [JsonInclude]
    [JsonPropertyName("values")]
    public required StringArray Values;

    public static Version SchemaVersion => new("1.1.0");

    public static string SchemaName => "string-attribute";



    /// <summary>
    /// [SetsRequiredMembers] tells the compiler that this constructor assigns every required field,
    /// so a call to it needs no initializer.
    /// </summary>
    [SetsRequiredMembers]
    public StringAttribute(string name, string key, string attributeType, AttributeDescription attributeDescription, StringArray values)
    {
        Name = name;
        Key = key;
        AttributeType = attributeType;
        AttributeDescription = attributeDescription;
        Values = values;
    }


}
