using System.Reflection;
using BranoTro.Evo.Utilities;
using BranoTro.Evo.Utilities.Extensions;

namespace BranoTro.Evo.ConnectorRestLib;

/// <summary>
/// Central management of schema upgrades supported by the connector-rest
/// </summary>
/// <remarks>
/// To add supported schema to be upgradable to the latest version:
/// - Add a new class that extends IUpgradeConverter to convert the schema
///   - Implement properties "SchemaID" and "TargetID" to have the source and target version ids, i.e. "/objects/geological-model-meshes/1.1.0/geological-model-meshes.schema.json"
///   - Implement function "Convert" to take schema json and return converted json
/// - Class must be in the same assembly as IUpgradeConverter
/// </remarks>
public static class UpgradeManager
{
    /// <summary>
    /// Function definition helper that is required for loaded schemas to conform to...
    /// </summary>
    private delegate string UpgradeFunction(string json, BinaryBlobs bin);
    /// <summary>
    /// Receives a converter's SchemaID and decides whether that converter can accept the schema
    /// being upgraded.
    /// </summary>
    private delegate bool IsCompatiblePredicate(string schemaId);

    /// <summary>
    /// Upgrade the JSON document from its schema to a target schema documented
    /// </summary>
    /// <param name="json">The JSON document from the original schema id</param>
    /// <param name="targetId">The schema id of the targetId JSON string to produce</param>
    /// <param name="bin">A collection of binary blobs referenced by the JSON document</param>
    /// <returns>The JSON document conformed to the target schema</returns>
    /// <exception cref="ArgumentException">If the source schema and target schema are not compatible or if the target schema is not supported</exception>
    public static string Upgrade(string json, string targetId, BinaryBlobs bin)
    {
        // The schema is read from the document itself, so each recursive call after a conversion
        // sees the new version.
        string schemaId = Utilities.GetSchemaString(json);
        // Only the schema name has to match; versions are left to the compatibility checks below.
        if (SchemaID.GetName(schemaId) != SchemaID.GetName(targetId))
        {
            throw new ArgumentException($"Source schema '{schemaId}' and target schema '{targetId}' are not compatible.");
        }
        
        // Recursion stops once the document reaches a major version that an object class in this
        // assembly accepts; a document that is already compatible comes back unchanged.
        if (Utilities.IsCompatibleObjectSchema(schemaId).Item1)
        {
            return json;
        }
        
        var upgrade = FindUpgradeFunction(schemaId);
        if (upgrade == null)
        {
            throw new ArgumentException($"No upgrade function registered for source schema '{schemaId}'.");
        }
        // A conversion may produce an intermediate version, so the result is fed back in until it
        // is compatible. A converter whose target maps back to a source version again would never
        // end.
        return Upgrade(upgrade(json, bin), targetId, bin);
    }
    
    /// <summary>
    /// Find a converter that has a compatible source schema
    /// </summary>
    private static Type? FindUpgradeConverter(IsCompatiblePredicate isCompatible)
    {
        // The first matching converter wins, so two converters with the same source major version
        // make the choice depend on type enumeration order.
        foreach (var converter in GetAllConverters())
        {
            var sourceId = GetSchemaID(converter);
            if (sourceId != null && isCompatible(sourceId))
            {
                return converter;
            }
        }
        return null;
    }

    /// <summary>
    /// Find an upgrade function that accepts a compatible source schema
    /// </summary>
    private static UpgradeFunction? FindUpgradeFunction(IsCompatiblePredicate isCompatible)
    {
        return GetUpgradeFunction(FindUpgradeConverter(isCompatible));
    }

    /// <summary>
    /// Find an upgrade function that converts from a schema compatible with the supplied schema
    /// </summary>
    private static UpgradeFunction? FindUpgradeFunction(string schemaId)
    {
        return FindUpgradeFunction(id => Utilities.IsCompatibleSchema(schemaId, id));
    }

    /// <summary>
    /// Get all upgrades supported
    /// </summary>
    private static IEnumerable<Type> GetAllConverters()
    {
        // Only concrete classes count; the interface itself is assignable to itself and is
        // filtered out by IsClass.
        return Assembly.GetAssembly(typeof(IUpgradeConverter))!.GetLoadableTypes().Where(p => typeof(IUpgradeConverter).IsAssignableFrom(p) && p.IsClass).ToList();
    }
    
    /// <summary>
    /// Extract SchemaId from the given converter
    /// </summary>
    private static string? GetSchemaID(Type? schema)
    {
        // SchemaID is read as a static property, so a converter exposing it as an instance
        // property returns null here and is skipped.
        return schema?.GetProperty(nameof(IUpgradeConverter.SchemaID))?.GetValue(null)?.ToString();
    }

    /// <summary>
    /// Extract TargetId from the given converter
    /// </summary>
    private static string? GetTargetID(Type? schema)
    {
        return schema?.GetProperty(nameof(IUpgradeConverter.TargetID))?.GetValue(null)?.ToString();
    }

    /// <summary>
    /// Extract Convert from the given converter
    /// </summary>
    private static UpgradeFunction? GetUpgradeFunction(Type? schema)
    {
        // Convert must be public static with exactly the UpgradeFunction signature, otherwise
        // CreateDelegate throws instead of returning null.
        return schema?.GetMethod(nameof(IUpgradeConverter.Convert), BindingFlags.Static | BindingFlags.Public)?.CreateDelegate<UpgradeFunction>();
    }

    /// <summary>
    /// Check if the supplied schema id is supported by an upgrader
    /// </summary>
    public static bool IsUpgradeSupported(string schemaId)
    {
        return FindUpgradeFunction(schemaId) != null;
    }

    /// <summary>
    /// Check that all migration paths complete successfully
    /// </summary>
    public static bool AllUpgradePathsComplete()
    {
        foreach (var converter in GetAllConverters())
        {
            var schemaId = GetSchemaID(converter);
            if (schemaId != null && !IsUpgradeComplete(schemaId))
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// See that the upstream of converters leads to a compatible schema
    /// </summary>
    private static bool IsUpgradeComplete(string schemaId)
    {
        // Walks the chain of target ids until one is importable; returns false as soon as a link
        // has no converter or no target id.
        var converter = FindUpgradeConverter(target => Utilities.IsCompatibleSchema(schemaId, target));
        if (converter == null)
        {
            return false;
        }
        
        var targetId = GetTargetID(converter);
        if (targetId == null)
        {
            return false;
        }
        
        // have we reached schemas of type that we can import?
        if (Utilities.IsCompatibleObjectSchema(targetId).Item1)
        {
            return true;
        }

        return IsUpgradeComplete(targetId);
    }
}
