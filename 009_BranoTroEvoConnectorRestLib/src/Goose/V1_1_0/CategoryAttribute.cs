/*
 * Models a categorical attribute with a name, a key and a type tag. It holds a
 * CategoryAttributeDescription, a LookupTable, an IntegerArray1 of values and a NanCategorical,
 * each mapped to a snake_case JSON key. The constructor assigns all seven required fields without
 * checking them against one another, so Values and Table are not reconciled here.
 */
namespace BranoTro.Evo.ConnectorRestLib.Goose.V1_1_0
{
    using System.Diagnostics.CodeAnalysis;
    using System.Text.Json;
    using System.Text.Json.Serialization;
    using BranoTro.Evo.ConnectorRestLib.Interfaces;

    public class CategoryAttribute : ISchema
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
        /// Being static, this value is skipped by System.Text.Json; only the instance AttributeType
        /// field reaches the JSON.
        /// </summary>
        public static readonly string AttributeTypeValue = "category";

        [JsonInclude]
        [JsonPropertyName("attribute_description")]
        public required Goose.V1_0_1.CategoryAttributeDescription AttributeDescription;

        [JsonInclude]
        [JsonPropertyName("table")]
        public required Goose.V1_0_1.LookupTable Table;

        [JsonInclude]
        [JsonPropertyName("values")]
        public required Goose.V1_0_1.IntegerArray1 Values;

        [JsonInclude]
        [JsonPropertyName("nan_description")]
        public required Goose.V1_0_1.NanCategorical NanDescription;

        public static string SchemaID { get { return "/components/category-attribute/1.1.0/category-attribute.schema.json"; } }
        public static Version SchemaVersion { get { return new Version("1.1.0"); } }
        public static string SchemaName { get { return "category-attribute"; } }

        /// <summary>
        /// Arguments run table, values, nanDescription, unlike CategoryEnsemble's order. Positional
        /// callers must follow this exact signature.
        /// </summary>
        [SetsRequiredMembers]
        public CategoryAttribute(string name, string key, string attributeType, Goose.V1_0_1.CategoryAttributeDescription attributeDescription, Goose.V1_0_1.LookupTable table, Goose.V1_0_1.IntegerArray1 values, Goose.V1_0_1.NanCategorical nanDescription)
          {
            this.Name = name;
            this.Key = key;
            this.AttributeType = attributeType;
            this.AttributeDescription = attributeDescription;
            this.Table = table;
            this.Values = values;
            this.NanDescription = nanDescription;
          }
        }
}
