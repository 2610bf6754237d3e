/*
 * A JSON schema component for one vector attribute that holds its name, key, attribute type,
 * attribute description, NaN description and FloatArrayMd values. It exposes static schema id,
 * version and name members, and its constructor assigns every required field.
 */
using System.Diagnostics.CodeAnalysis;
using System.Text.Json.Serialization;
using BranoTro.Evo.ConnectorRestLib.Goose.V1_0_1;
using BranoTro.Evo.ConnectorRestLib.Interfaces;

namespace BranoTro.Evo.ConnectorRestLib.Goose.V1_0_0;

public class VectorAttribute : ISchema
{
    public static string SchemaID => "/components/vector-attribute/1.0.0/vector-attribute.schema.json";
    public static Version SchemaVersion => new Version("1.0.0");
    public static string SchemaName => "vector-attribute";

    /// <summary>
    /// Constant attribute_type value. </summary>
    public static readonly string AttributeTypeValue = "vector";

    /// <summary>
    /// Empty schema object. </summary>
    [SetsRequiredMembers]
    public VectorAttribute(
        string name,
        string key,
        string attributeType,
        AttributeDescription attributeDescription,
        NanContinuous nanDescription,
        FloatArrayMd values
        )
    {
        Name = name;
        Key = key;
        // attributeType is stored as given; nothing here checks that it equals AttributeTypeValue,
        // so callers must pass that value themselves.
        AttributeType = attributeType;
        AttributeDescription = attributeDescription;
        NanDescription = nanDescription;
        Values = values;
    }

    [JsonInclude]
    [JsonPropertyName("name")]
    public required string Name;

    [JsonInclude]
    [JsonPropertyName("key")]
    public required string Key;

    [JsonInclude]
    [JsonPropertyName("attribute_type")]
    public required string AttributeType;

    [JsonInclude]
    [JsonPropertyName("attribute_description")]
    public required AttributeDescription AttributeDescription;

    [JsonInclude]
    [JsonPropertyName("nan_description")]
    public required NanContinuous NanDescription;

    /// <summary>
    /// The constructor keeps the passed FloatArrayMd reference, and it is serialized under
    /// "values".
    /// </summary>
    [JsonInclude]
    [JsonPropertyName("values")]
    public required FloatArrayMd Values;


}
