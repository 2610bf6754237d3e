/*
 * Models a categorical attribute over time. It combines the category fields
 * (CategoryAttributeDescription, NanCategorical, LookupTable and IntegerArrayMd values) with a
 * nullable time-step count and a TimeStepAttribute. All nine fields are required and mapped to
 * snake_case JSON keys. The constructor assigns them without validation, so NumTimeSteps is never
 * compared with the size of Values.
 */
namespace BranoTro.Evo.ConnectorRestLib.Goose.V1_1_0
{
    using System.Diagnostics.CodeAnalysis;
    using System.Text.Json;
    using System.Text.Json.Serialization;
    using BranoTro.Evo.ConnectorRestLib.Interfaces;

    public class CategoryTimeSeries : ISchema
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
        /// A static reference tag only; the caller sets AttributeType independently, and nothing
        /// here checks it against this value.
        /// </summary>
        public static readonly string AttributeTypeValue = "categoral_time_series";

        [JsonInclude]
        [JsonPropertyName("attribute_description")]
        public required Goose.V1_0_1.CategoryAttributeDescription AttributeDescription;

        [JsonInclude]
        [JsonPropertyName("nan_description")]
        public required Goose.V1_0_1.NanCategorical NanDescription;

        /// <summary>
        /// The caller must assign this field, but null is allowed, so a series without a stated
        /// step count can still be constructed and serialized.
        /// </summary>
        [JsonInclude]
        [JsonPropertyName("num_time_steps")]
        public required long? NumTimeSteps;

        [JsonInclude]
        [JsonPropertyName("time_step")]
        public required TimeStepAttribute TimeStep;

        [JsonInclude]
        [JsonPropertyName("values")]
        public required Goose.V1_0_1.IntegerArrayMd Values;

        [JsonInclude]
        [JsonPropertyName("table")]
        public required Goose.V1_0_1.LookupTable Table;

        public static string SchemaID { get { return "/components/category-time-series/1.1.0/category-time-series.schema.json"; } }
        public static Version SchemaVersion { get { return new Version("1.1.0"); } }
        public static string SchemaName { get { return "category-time-series"; } }

        /// <summary>
        /// The constructor's parameter order matches the field declaration order. Because name, key
        /// and attributeType are all strings, passing them out of order compiles and stores the
        /// wrong values.
        /// </summary>
        [SetsRequiredMembers]
        public CategoryTimeSeries(string name, string key, string attributeType, Goose.V1_0_1.CategoryAttributeDescription attributeDescription, Goose.V1_0_1.NanCategorical nanDescription, long? numTimeSteps, TimeStepAttribute timeStep, Goose.V1_0_1.IntegerArrayMd values, Goose.V1_0_1.LookupTable table)
          {
            this.Name = name;
            this.Key = key;
            this.AttributeType = attributeType;
            this.AttributeDescription = attributeDescription;
            this.NanDescription = nanDescription;
            this.NumTimeSteps = numTimeSteps;
            this.TimeStep = timeStep;
            this.Values = values;
            this.Table = table;
          }
        }
}
