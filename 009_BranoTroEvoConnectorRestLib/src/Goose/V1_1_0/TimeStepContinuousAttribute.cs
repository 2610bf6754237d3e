/*
 * Describes a time-step attribute with FloatArray1 values, a unit and a start time, serialized by
 * System.Text.Json under snake_case names. Its fields match TimeStepAttribute one for one. It
 * declares only the scalar tag, however, and reports its own SchemaID and SchemaName, so the two
 * classes map to distinct schema paths.
 */
using System.Diagnostics.CodeAnalysis;
using System.Text.Json.Serialization;
using BranoTro.Evo.ConnectorRestLib.Goose.V1_0_0;
using BranoTro.Evo.ConnectorRestLib.Goose.V1_0_1;
using BranoTro.Evo.ConnectorRestLib.Interfaces;

namespace BranoTro.Evo.ConnectorRestLib.Goose.V1_1_0;
/// <summary>
/// Generated from goosefile: /components/time-step-continuous-attribute/1.1.0/time-step-continuous-attribute.schema.json
/// </summary>
public class TimeStepContinuousAttribute : ISchema
{
    public static string SchemaID => "/components/time-step-continuous-attribute/1.1.0/time-step-continuous-attribute.schema.json";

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
    /// Only tag declared here; TimeStepAttribute also declares a date_time tag.
    /// </summary>
    public static readonly string AttributeTypeValue = "scalar";

    [JsonInclude]
    [JsonPropertyName("attribute_description")]
    public required AttributeDescription AttributeDescription;

    [JsonInclude]
    [JsonPropertyName("values")]
    public required FloatArray1 Values;

    /// <summary>
    /// Free-text unit string; nothing in this class checks it against the values.
    /// </summary>
    [JsonInclude]
    [JsonPropertyName("unit")]
    public required string Unit;

    [JsonInclude]
    [JsonPropertyName("start_time")]
    public required string StartTime;

    public static Version SchemaVersion => new("1.1.0");

    public static string SchemaName => "time-step-continuous-attribute";



    /// <summary>
    /// Parameters follow the field order, and every argument is stored as given, with no null or
    /// format checks.
    /// </summary>
    [SetsRequiredMembers]
    public TimeStepContinuousAttribute(string name, string key, string attributeType, AttributeDescription attributeDescription, FloatArray1 values, string unit, string startTime)
    {
        Name = name;
        Key = key;
        AttributeType = attributeType;
        AttributeDescription = attributeDescription;
        Values = values;
        Unit = unit;
        StartTime = startTime;
    }


}
