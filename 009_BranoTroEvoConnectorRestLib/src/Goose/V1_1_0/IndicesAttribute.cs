/*
 * Models an indices attribute whose IndexArray1 values point into another object, named by the
 * nested RelatedObjectClass through that object's uuid, version and component. Both classes are
 * System.Text.Json data records with snake_case names and constructors that set all their required
 * fields. Objects can also be built with initializers, which must then assign every required
 * member.
 */
using System.Diagnostics.CodeAnalysis;
using System.Text.Json.Serialization;
using BranoTro.Evo.ConnectorRestLib.Goose.V1_0_0;
using BranoTro.Evo.ConnectorRestLib.Goose.V1_0_1;
using BranoTro.Evo.ConnectorRestLib.Interfaces;

namespace BranoTro.Evo.ConnectorRestLib.Goose.V1_1_0;
/// <summary>
/// Generated from goosefile: /components/indices-attribute/1.1.0/indices-attribute.schema.json
/// </summary>
public class IndicesAttribute : ISchema
{
    public static string SchemaID => "/components/indices-attribute/1.1.0/indices-attribute.schema.json";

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
    /// Expected AttributeType tag; the constructor stores attributeType as passed and does not
    /// compare it with this value.
    /// </summary>
    public static readonly string AttributeTypeValue = "indices";

    [JsonInclude]
    [JsonPropertyName("attribute_description")]
    public required AttributeDescription AttributeDescription;

    [JsonInclude]
    [JsonPropertyName("values")]
    public required IndexArray1 Values;

    [JsonInclude]
    [JsonPropertyName("related_object")]
    public required RelatedObjectClass RelatedObject;
    /// <summary>
    /// Reference to the object the indices point into; all three members are plain strings, so the
    /// version is kept as text rather than parsed into a Version the way SchemaVersion is.
    /// </summary>
    public class RelatedObjectClass
    {
        [JsonInclude]
        [JsonPropertyName("uuid")]
        public required string Uuid;

        [JsonInclude]
        [JsonPropertyName("version")]
        public required string Version;

        [JsonInclude]
        [JsonPropertyName("component")]
        public required string Component;

        /// <summary>
        /// Lets callers build the reference in one call; initializer-based creation must still
        /// assign all three required members.
        /// </summary>
        [SetsRequiredMembers]
        public RelatedObjectClass(string uuid, string version, string component)
        {
            Uuid = uuid;
            Version = version;
            Component = component;
        }
    }

    public static Version SchemaVersion => new("1.1.0");

    public static string SchemaName => "indices-attribute";



    [SetsRequiredMembers]
    public IndicesAttribute(string name, string key, string attributeType, AttributeDescription attributeDescription, IndexArray1 values, RelatedObjectClass relatedObject)
    {
        Name = name;
        Key = key;
        AttributeType = attributeType;
        AttributeDescription = attributeDescription;
        Values = values;
        RelatedObject = relatedObject;
    }


}
