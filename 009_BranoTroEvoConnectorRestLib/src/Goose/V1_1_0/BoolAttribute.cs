/*
 * Models a boolean-valued attribute as a name, a key, a type tag, a CategoryAttributeDescription
 * and a BoolArray1 of values, all serialized through System.Text.Json. The static schema members
 * identify the type and do not appear in the JSON.
 */
namespace BranoTro.Evo.ConnectorRestLib.Goose.V1_1_0
{
    using System.Diagnostics.CodeAnalysis;
    using System.Text.Json;
    using System.Text.Json.Serialization;
    using BranoTro.Evo.ConnectorRestLib.Interfaces;

    public class BoolAttribute : ISchema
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
        /// The constructor does not compare attributeType with this value, so whatever tag the
        /// caller passes is what gets serialized.
        /// </summary>
        public static readonly string AttributeTypeValue = "bool";

        [JsonInclude]
        [JsonPropertyName("attribute_description")]
        public required Goose.V1_0_1.CategoryAttributeDescription AttributeDescription;

        [JsonInclude]
        [JsonPropertyName("values")]
        public required Goose.V1_0_1.BoolArray1 Values;

        public static string SchemaID { get { return "/components/bool-attribute/1.1.0/bool-attribute.schema.json"; } }
        /// <summary>
        /// Parsing "1.1.0" gives Major 1, Minor 1, Build 0 and Revision -1.
        /// </summary>
        public static Version SchemaVersion { get { return new Version("1.1.0"); } }
        public static string SchemaName { get { return "bool-attribute"; } }

        [SetsRequiredMembers]
        public BoolAttribute(string name, string key, string attributeType, Goose.V1_0_1.CategoryAttributeDescription attributeDescription, Goose.V1_0_1.BoolArray1 values)
          {
            this.Name = name;
            this.Key = key;
            this.AttributeType = attributeType;
            this.AttributeDescription = attributeDescription;
            this.Values = values;
          }
        }
}
