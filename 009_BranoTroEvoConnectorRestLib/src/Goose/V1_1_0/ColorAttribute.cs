/*
 * Models a color-valued attribute as a name, a key, a type tag, a plain AttributeDescription and a
 * ColorArray of values, mapped to JSON through System.Text.Json attributes. Unlike the category
 * attributes, it has no lookup table or NaN description.
 */
namespace BranoTro.Evo.ConnectorRestLib.Goose.V1_1_0
{
    using System.Diagnostics.CodeAnalysis;
    using System.Text.Json;
    using System.Text.Json.Serialization;
    using BranoTro.Evo.ConnectorRestLib.Interfaces;

    public class ColorAttribute : ISchema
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
        /// A static reference tag; attribute_type is serialized from the instance field, which the
        /// constructor stores as given.
        /// </summary>
        public static readonly string AttributeTypeValue = "color";

        [JsonInclude]
        [JsonPropertyName("attribute_description")]
        public required Goose.V1_0_1.AttributeDescription AttributeDescription;

        [JsonInclude]
        [JsonPropertyName("values")]
        public required Goose.V1_0_1.ColorArray Values;

        public static string SchemaID { get { return "/components/color-attribute/1.1.0/color-attribute.schema.json"; } }
        /// <summary>
        /// Parsed on each access. Since "1.1.0" has Build 0 while new Version(1, 1) has Build -1,
        /// comparing the two ranks this value as greater.
        /// </summary>
        public static Version SchemaVersion { get { return new Version("1.1.0"); } }
        public static string SchemaName { get { return "color-attribute"; } }

        [SetsRequiredMembers]
        public ColorAttribute(string name, string key, string attributeType, Goose.V1_0_1.AttributeDescription attributeDescription, Goose.V1_0_1.ColorArray values)
          {
            this.Name = name;
            this.Key = key;
            this.AttributeType = attributeType;
            this.AttributeDescription = attributeDescription;
            this.Values = values;
          }
        }
}
