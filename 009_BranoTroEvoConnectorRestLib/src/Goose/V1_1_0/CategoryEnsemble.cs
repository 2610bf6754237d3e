/*
 * Models a categorical ensemble attribute with the same fields as CategoryAttribute. The
 * difference is that Values is an IntegerArrayMd rather than an IntegerArray1. All seven fields
 * are required and serialized through System.Text.Json under snake_case keys, and the constructor
 * assigns them unchecked.
 */
namespace BranoTro.Evo.ConnectorRestLib.Goose.V1_1_0
{
    using System.Diagnostics.CodeAnalysis;
    using System.Text.Json;
    using System.Text.Json.Serialization;
    using BranoTro.Evo.ConnectorRestLib.Interfaces;

    public class CategoryEnsemble : ISchema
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
        /// Static and not JSON-included, so this tag itself never appears in output; the serialized
        /// attribute_type comes from the instance field.
        /// </summary>
        public static readonly string AttributeTypeValue = "ensemble_category";

        [JsonInclude]
        [JsonPropertyName("attribute_description")]
        public required Goose.V1_0_1.CategoryAttributeDescription AttributeDescription;

        [JsonInclude]
        [JsonPropertyName("nan_description")]
        public required Goose.V1_0_1.NanCategorical NanDescription;

        [JsonInclude]
        [JsonPropertyName("table")]
        public required Goose.V1_0_1.LookupTable Table;

        [JsonInclude]
        [JsonPropertyName("values")]
        public required Goose.V1_0_1.IntegerArrayMd Values;

        /// <summary>
        /// SchemaID, SchemaVersion and SchemaName are static, so they are read from the type
        /// without an instance and none of them is serialized.
        /// </summary>
        public static string SchemaID { get { return "/components/category-ensemble/1.1.0/category-ensemble.schema.json"; } }
        public static Version SchemaVersion { get { return new Version("1.1.0"); } }
        public static string SchemaName { get { return "category-ensemble"; } }

        /// <summary>
        /// Here nanDescription precedes table. Swapping those two fails to compile because their
        /// types differ. Swapping name, key or attributeType compiles silently, since all three are
        /// strings.
        /// </summary>
        [SetsRequiredMembers]
        public CategoryEnsemble(string name, string key, string attributeType, Goose.V1_0_1.CategoryAttributeDescription attributeDescription, Goose.V1_0_1.NanCategorical nanDescription, Goose.V1_0_1.LookupTable table, Goose.V1_0_1.IntegerArrayMd values)
          {
            this.Name = name;
            this.Key = key;
            this.AttributeType = attributeType;
            this.AttributeDescription = attributeDescription;
            this.NanDescription = nanDescription;
            this.Table = table;
            this.Values = values;
          }
        }
}
