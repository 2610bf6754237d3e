/*
 * Models a boolean attribute sampled over time. Alongside the name, key, type tag and description,
 * it carries a time-step count, a TimeStepAttribute and a BoolArrayMd of values. The constructor
 * copies its seven arguments into the required fields and does not cross-check NumTimeSteps
 * against Values.
 */
namespace BranoTro.Evo.ConnectorRestLib.Goose.V1_1_0
{
    using System.Diagnostics.CodeAnalysis;
    using System.Text.Json;
    using System.Text.Json.Serialization;
    using BranoTro.Evo.ConnectorRestLib.Interfaces;

    public class BoolTimeSeries : ISchema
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
        public static readonly string AttributeTypeValue = "bool_time_series";

        [JsonInclude]
        [JsonPropertyName("attribute_description")]
        public required Goose.V1_0_1.AttributeDescription AttributeDescription;

        /// <summary>
        /// Required only means the field must be assigned; null remains a legal value for this
        /// long?, and under default serializer options it is written as JSON null.
        /// </summary>
        [JsonInclude]
        [JsonPropertyName("num_time_steps")]
        public required long? NumTimeSteps;

        /// <summary>
        /// TimeStepAttribute has no version qualifier, so it resolves from V1_1_0 or an enclosing
        /// namespace, unlike the V1_0_1 types beside it.
        /// </summary>
        [JsonInclude]
        [JsonPropertyName("time_step")]
        public required TimeStepAttribute TimeStep;

        [JsonInclude]
        [JsonPropertyName("values")]
        public required Goose.V1_0_1.BoolArrayMd Values;

        public static string SchemaID { get { return "/components/bool-time-series/1.1.0/bool-time-series.schema.json"; } }
        public static Version SchemaVersion { get { return new Version("1.1.0"); } }
        public static string SchemaName { get { return "bool-time-series"; } }

        [SetsRequiredMembers]
        public BoolTimeSeries(string name, string key, string attributeType, Goose.V1_0_1.AttributeDescription attributeDescription, long? numTimeSteps, TimeStepAttribute timeStep, Goose.V1_0_1.BoolArrayMd values)
          {
            this.Name = name;
            this.Key = key;
            this.AttributeType = attributeType;
            this.AttributeDescription = attributeDescription;
            this.NumTimeSteps = numTimeSteps;
            this.TimeStep = timeStep;
            this.Values = values;
          }
        }
}
