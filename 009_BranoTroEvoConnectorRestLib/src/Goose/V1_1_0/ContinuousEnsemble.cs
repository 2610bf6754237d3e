/*
 * Models a continuous ensemble attribute with the same fields as ContinuousAttribute, except that
 * Values is a FloatArrayMd. All six required fields are serialized through System.Text.Json under
 * snake_case keys, and the constructor assigns them without checks.
 */
namespace BranoTro.Evo.ConnectorRestLib.Goose.V1_1_0
{
    using System.Diagnostics.CodeAnalysis;
    using System.Text.Json;
    using System.Text.Json.Serialization;
    using BranoTro.Evo.ConnectorRestLib.Interfaces;

    public class ContinuousEnsemble : ISchema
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
        /// Static and never serialized; the instance AttributeType carries the written tag and is
        /// not compared with this.
        /// </summary>
        public static readonly string AttributeTypeValue = "ensemble_continuous";

        [JsonInclude]
        [JsonPropertyName("attribute_description")]
        public required Goose.V1_0_1.AttributeDescription AttributeDescription;

        [JsonInclude]
        [JsonPropertyName("nan_description")]
        public required Goose.V1_0_1.NanContinuous NanDescription;

        /// <summary>
        /// Apart from the tag value, this field type is the only difference from
        /// ContinuousAttribute.
        /// </summary>
        [JsonInclude]
        [JsonPropertyName("values")]
        public required Goose.V1_0_1.FloatArrayMd Values;

        public static string SchemaID { get { return "/components/continuous-ensemble/1.1.0/continuous-ensemble.schema.json"; } }
        public static Version SchemaVersion { get { return new Version("1.1.0"); } }
        public static string SchemaName { get { return "continuous-ensemble"; } }

        /// <summary>
        /// The arguments run in field declaration order. The three leading strings can be swapped
        /// without a compile error.
        /// </summary>
        [SetsRequiredMembers]
        public ContinuousEnsemble(string name, string key, string attributeType, Goose.V1_0_1.AttributeDescription attributeDescription, Goose.V1_0_1.NanContinuous nanDescription, Goose.V1_0_1.FloatArrayMd values)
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
