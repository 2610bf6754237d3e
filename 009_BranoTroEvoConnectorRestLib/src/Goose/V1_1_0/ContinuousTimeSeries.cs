/*
 * Holds one continuous time-series attribute as a plain data record that System.Text.Json reads
 * and writes under snake_case names. Its schema identity is exposed through the static SchemaID,
 * SchemaName and SchemaVersion members of ISchema. The values are a FloatArrayMd, and the time
 * axis is a nested TimeStepAttribute, with the step count held in NumTimeSteps. Instances come
 * either from the all-argument constructor or from an object initializer that must set every
 * required field.
 */
using System.Diagnostics.CodeAnalysis;
using System.Text.Json.Serialization;
using BranoTro.Evo.ConnectorRestLib.Goose.V1_0_0;
using BranoTro.Evo.ConnectorRestLib.Goose.V1_0_1;
using BranoTro.Evo.ConnectorRestLib.Interfaces;

namespace BranoTro.Evo.ConnectorRestLib.Goose.V1_1_0;
/// <summary>
/// Generated from goosefile: /components/continuous-time-series/1.1.0/continuous-time-series.schema.json
/// </summary>
public class ContinuousTimeSeries : ISchema
{
    public static string SchemaID => "/components/continuous-time-series/1.1.0/continuous-time-series.schema.json";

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
    /// Expected value of AttributeType for this attribute kind; the constructor stores
    /// attributeType unchanged and never compares it with this constant.
    /// </summary>
    public static readonly string AttributeTypeValue = "continuous_time_series";

    [JsonInclude]
    [JsonPropertyName("attribute_description")]
    public required AttributeDescription AttributeDescription;

    [JsonInclude]
    [JsonPropertyName("nan_description")]
    public required NanContinuous NanDescription;

    /// <summary>
    /// Nullable yet required: a caller must assign it, but assigning null is allowed.
    /// </summary>
    [JsonInclude]
    [JsonPropertyName("num_time_steps")]
    public required long? NumTimeSteps;

    [JsonInclude]
    [JsonPropertyName("time_step")]
    public required TimeStepAttribute TimeStep;

    [JsonInclude]
    [JsonPropertyName("values")]
    public required FloatArrayMd Values;

    public static Version SchemaVersion => new("1.1.0");

    public static string SchemaName => "continuous-time-series";



    [SetsRequiredMembers]
    public ContinuousTimeSeries(string name, string key, string attributeType, AttributeDescription attributeDescription, NanContinuous nanDescription, long? numTimeSteps, TimeStepAttribute timeStep, FloatArrayMd values)
    {
        Name = name;
        Key = key;
        AttributeType = attributeType;
        AttributeDescription = attributeDescription;
        NanDescription = nanDescription;
        NumTimeSteps = numTimeSteps;
        TimeStep = timeStep;
        Values = values;
    }


}
