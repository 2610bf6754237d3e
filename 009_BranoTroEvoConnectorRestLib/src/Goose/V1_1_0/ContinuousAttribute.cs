/*
 * Models a scalar attribute whose values are a FloatArray1, paired with a NanContinuous and a
 * plain AttributeDescription. All six required fields map to snake_case JSON keys through
 * System.Text.Json. The constructor assigns them as passed.
 */
namespace BranoTro.Evo.ConnectorRestLib.Goose.V1_1_0
{
    using System.Diagnostics.CodeAnalysis;
    using System.Text.Json;
    using System.Text.Json.Serialization;
    using BranoTro.Evo.ConnectorRestLib.Interfaces;

    public class ContinuousAttribute : ISchema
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
        /// Static, so it is not serialized; the constructor does not check AttributeType against
        /// it.
        /// </summary>
        public static readonly string AttributeTypeValue = "scalar";

        [JsonInclude]
        [JsonPropertyName("attribute_description")]
        public required Goose.V1_0_1.AttributeDescription AttributeDescription;

        /// <summary>
        /// NanContinuous here, where the category attributes use NanCategorical.
        /// </summary>
        [JsonInclude]
        [JsonPropertyName("nan_description")]
        public required Goose.V1_0_1.NanContinuous NanDescription;

        [JsonInclude]
        [JsonPropertyName("values")]
        public required Goose.V1_0_1.FloatArray1 Values;

        public static string SchemaID { get { return "/components/continuous-attribute/1.1.0/continuous-attribute.schema.json"; } }
        public static Version SchemaVersion { get { return new Version("1.1.0"); } }
        public static string SchemaName { get { return "continuous-attribute"; } }

        /// <summary>
        /// SetsRequiredMembers lets callers use this constructor without an object initializer. The
        /// compiler trusts the attribute, so a required field added later but not assigned here
        /// would go unflagged.
        /// </summary>
        [SetsRequiredMembers]
        public ContinuousAttribute(string name, string key, string attributeType, Goose.V1_0_1.AttributeDescription attributeDescription, Goose.V1_0_1.NanContinuous nanDescription, Goose.V1_0_1.FloatArray1 values)
          {
            this.Name = name;
            this.Key = key;
            this.AttributeType = attributeType;
            this.AttributeDescription = attributeDescription;
            this.NanDescription = nanDescription;
            this.Values = values;
          }
        }
}
