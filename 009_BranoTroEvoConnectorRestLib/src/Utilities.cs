using System.Diagnostics;
using System.IO.Compression;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.Json.Serialization;
using System.Text.Json.Serialization.Metadata;
using BranoTro.Evo.ConnectorRestLib.Goose.V1_0_1;
using BranoTro.Evo.ConnectorRestLib.Interfaces;
using BranoTro.Evo.Utilities;
using BranoTro.Evo.Utilities.Extensions;

namespace BranoTro.Evo.ConnectorRestLib;

/// <summary>
/// Methods that are common for the rest connector overall.
/// Another way of doing this would be to make an extension method for string objects.
/// </summary>
public static class Utilities
{
    private delegate bool IsSchemaPredicate(string id);
        
    /// <summary>
    /// Check to see if the object schema id is supported by this software, including both direct support and through implicit conversion
    /// </summary>
    /// <param name="schemaID">Schema id to check</param>
    /// <returns>Supported being true or false and a toast message to interpret at the client that should be more or less transparent for the user if necessary</returns>
    public static (bool valid, string? message) IsSupportedObjectSchema(string schemaID)
    {
        // The toast from the direct check is kept only when the schema is compatible; an
        // upgradable schema returns without a message, since the upgrade removes the version
        // difference.
        var (supported, toastMessage) = IsCompatibleObjectSchema(schemaID);
        if (!supported)
        {
            supported = UpgradeManager.IsUpgradeSupported(schemaID);
            if (supported) toastMessage = null;
        }

        return (supported, toastMessage);
    }
    
    /// <summary>
    /// Check to see if the object schema id is supported by this software, but not if it needs to be upgraded
    /// </summary>
    /// <param name="schemaID">Schema id to check</param>
    /// <returns>Supported being true or false and a toast message to interpret at the client that should be more or less transparent for the user if necessary</returns>
    public static (bool, string?) IsCompatibleObjectSchema(string schemaID)
    {
        var schemaVersion = SchemaID.GetVersion(schemaID);
        // The version is read before validity is checked; both must succeed, as a null version
        // cannot be compared below.
        if (!SchemaID.IsValid(schemaID) || schemaVersion == null)
        {
            return (false, $"Failed to validate the object. Error: The object's schema is invalid: {schemaID}");
        }
        
        string schemaName = SchemaID.GetName(schemaID);
        var compatibles = CompatibleObjectSchemas();
        
        // The first object schema with the same name decides the result, even when a later entry
        // with that name would accept the version.
        foreach (var compatible in compatibles)
        {
            var compatName = SchemaID.GetName(compatible);
            var compatVersion = SchemaID.GetVersion(compatible);

            if (schemaName == compatName)
            {
                // A schema whose major version differs from the supported one is rejected here,
                // even though UpgradeManager may still upgrade it.
                if (!IsCompatibleSchemaVersion(schemaVersion, compatVersion))
                {
                    return (false, $"Failed to import the object. Error: The selected object is of a version that is not supported by this software. " +
                           $"The current supported version is {compatVersion}.");
                }

                string? toastMessage = null;
                // Only a newer minor gives a warning; a newer patch alone or an older minor is
                // imported silently. Example: 1.3.0 against 1.1.0 warns, 1.1.9 does not.
                if (IsForwardCompatibleVersion(schemaVersion, compatVersion))
                {
                    toastMessage = $"Warning: The selected object uses schema version {schemaVersion}, " +
                                   $"which is higher than the latest supported version ({compatVersion}). Some data may not be correctly imported.";
                }

                return (true, toastMessage);
            }
        }

        return (false, $"Failed to validate the object. Error: The selected object is using an invalid schema: {schemaID}");
    }

    /// <summary>
    /// Test if the schema is compatible with the compat schema
    /// </summary>
    public static bool IsCompatibleSchema(string schema, string compat)
    {
        string schemaName = SchemaID.GetName(schema);
        string compatName = SchemaID.GetName(compat);
        if (schemaName != compatName)
        {
            return false;
        }
        
        var schemaVersion = SchemaID.GetVersion(schema);
        var compatVersion = SchemaID.GetVersion(compat);
        // A name match is not enough; an unparseable version on either side counts as
        // incompatible.
        if (schemaVersion == null || compatVersion == null)
        {
            return false;
        }
        
        return IsCompatibleSchemaVersion(schemaVersion, compatVersion);
    }

    /// <summary>
    /// Test if the schema version is schema-compatible with the compat version, i.e. 1.2.3 is compatible with 1.0.4 but not with 2.0.4
    /// </summary>
    private static bool IsCompatibleSchemaVersion(Version schema, Version compat)
    {
        // since the same schema can be used across different versions, for example; 
        // py-evo may not add or remove required properties in their schema version updates going forward.
        // This makes it so we can guarantee with high certainty that even if the minor and patch is different that
        // the schema will work (assuming older software still refrences all properties in its deserializer for example)
        return schema.Major == compat.Major;
    }
    
    /// <summary>
    /// Test if the compat schema is forward compatible with the schema, i.e. 1.2.3 is forward compatible with 1.0.4 but not with 1.3.4
    /// </summary>
    private static bool IsForwardCompatibleVersion(Version schema, Version compat)
    {
        // The result is true only when the majors match and the schema's minor is greater, so
        // equal minors with different patches return false.
        return IsCompatibleSchemaVersion(schema, compat) && schema.Minor > compat.Minor;
    }

    /// <summary>
    /// Get all schemas defined in this assembly and evaluate the given predicate
    /// For now this assumes that schemas are contained/serialized from the objects in this assembly
    /// </summary>
    private static List<string> CompatibleSchemas(IsSchemaPredicate isSchema)
    {
        var schemas = new List<string>();
        foreach (var schema in GetAllSchemas())
        {
            var schemaID = GetSchemaID(schema);
            if (schemaID != null && isSchema(schemaID))
            {
                schemas.Add(schemaID);
            }
        }
        return schemas;
    }
    
    /// <summary>
    /// Get all objects that are defined in this assembly in terms of schemas
    /// For now this assumes that all objects are contained/serialized from the objects in this assembly
    /// </summary>
    private static List<string> CompatibleObjectSchemas()
    {
        return CompatibleSchemas(x => SchemaID.IsObject(x));
    }

    /// <summary>
    /// Get all supported schema types
    /// </summary>
    private static IEnumerable<Type> GetAllSchemas()
    {
        // These are the object classes known to the assembly; their static SchemaID values make up
        // the set of importable schemas.
        return Assembly.GetAssembly(typeof(ISchema))!.GetLoadableTypes().Where(p => typeof(ISchema).IsAssignableFrom(p) && p.IsClass).ToList();
    }
    
    /// <summary>
    /// Extract Schema id from the given class
    /// </summary>
    private static string? GetSchemaID(Type? schema)
    {
        return schema?.GetProperty("SchemaID")?.GetValue(null)?.ToString();
    }

    public static string GetIdHost(EvoEnvironment env)
    {
        // The ! assumes the host for the selected environment is set; a null there is passed on to
        // callers as is.
        return env.ClientId.IsUat ? env.IdHost.Uat! : env.IdHost.NonUat!;
    }

    public static string GetIdApiHost(EvoEnvironment env)
    {
        return env.ClientId.IsUat ? env.IdApiHost.Uat! : env.IdApiHost.NonUat!;
    }
    
    public static void DumpEvoObjectJson(EvoEnvironment env, string name, string jsonString)
    {
        if (string.IsNullOrWhiteSpace(env.PathToDumpEvoObjectJson))
        {
            return;
        }

        // Normalize and validate the root directory
        string rootDir = Path.GetFullPath(env.PathToDumpEvoObjectJson);
        // GetFullPath returns an absolute path, so this check is a second guard before any file is
        // written.
        if (!Path.IsPathFullyQualified(rootDir))
        {
            return;
        }

        // Sanitize the filename
        string safeName = string.IsNullOrWhiteSpace(name) ? "dump" : string.Concat(name.Split(Path.GetInvalidFileNameChars()));
        // Invalid filename characters are dropped rather than replaced; the eight GUID characters
        // keep repeated dumps of one name from overwriting each other.
        string fileName = $"{safeName}_random_dump_id_{Guid.NewGuid().ToString().Substring(0, 8)}.json";

        // Combine and normalize full file path
        string combinedPath = Path.GetFullPath(Path.Combine(rootDir, fileName));

        // Ensure the combined path is inside the root directory
        if (!combinedPath.StartsWith(rootDir, StringComparison.OrdinalIgnoreCase))
        {
            return;
        }

        // Ensure parent directory exists
        string? parentDir = Path.GetDirectoryName(combinedPath);
        if (parentDir != null)
        {
            Directory.CreateDirectory(parentDir);
        }

        // Write the file safely
        File.WriteAllText(combinedPath, jsonString);
    }

    /// <summary>
    /// Helper class for exctracting the schema token of a json file
    /// </summary>
    private class SchemaHeader
    {
        [JsonInclude] [JsonPropertyName("schema")]
        public string Schema;
        
        /// <summary>
        /// A document without a "schema" field passes null to this constructor rather than
        /// throwing.
        /// </summary>
        public SchemaHeader(string schema) => Schema = schema;
    }
    
    /// <summary>
    /// Default serializer options: ignore nulls when writing, skip unmapped members, indent when debugging or testing
    /// </summary>
    private static JsonSerializerOptions DefaultOptions()
    {
        return new JsonSerializerOptions
        {
            DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingNull,
            UnmappedMemberHandling = JsonUnmappedMemberHandling.Skip,
            WriteIndented = Debugger.IsAttached || XUnitDetector.IsUnitTest,
        };
    }

    private static JsonSerializerOptions commonOptions = DefaultOptions();

    /// <summary>
    /// The converter is added before any serialization, since options cannot be changed once used.
    /// </summary>
    static Utilities()
    {
        // Goose CRS objects use a custom serializer and deserializer
        commonOptions.Converters.Add(new CrsConverter());
    }

    private class CrsConverter : JsonConverter<Crs>
    {
        public override Crs Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
        {
            using var jsonDoc = JsonDocument.ParseValue(ref reader);
            var rootElement = jsonDoc.RootElement;

            if (rootElement.ValueKind == JsonValueKind.String)
            {
                var constantValue = rootElement.GetString();
                return new Crs(null, null, constantValue);
            }

            // Null options are used here because commonOptions includes this converter and would
            // call Read again without end.
            var obj = JsonSerializer.Deserialize<Crs>(rootElement, (JsonSerializerOptions?)null);
            if (obj == null)
            {
                obj = new Crs(null, null, null);
            }

            return obj;
        }

        public override void Write(Utf8JsonWriter writer, Crs value, JsonSerializerOptions options)
        {
            if (value.Constant == null)
            {
                // These fresh options do not include CrsConverter, so the object form is written
                // without recursing into Write.
                var objOptions = DefaultOptions(); // this is important, this is happening inside the custom serializer, if we recurse, we will get stuck in a loop!
                JsonSerializer.Serialize(writer, value, typeof(Crs), objOptions);
                return;
            }

            writer.WriteStringValue(value.Constant);
        }
    }

    /// <summary>
    /// Return a serializer options object with modified WriteIndented property
    /// </summary>
    /// <param name="useWhiteSpace">Use indented output or one-line; null keeps the common options</param>
    private static JsonSerializerOptions GetOptions(bool? useWhiteSpace)
    {
        if (useWhiteSpace != null)
        {
            // A copy is made so that changing WriteIndented never alters the shared options.
            return new JsonSerializerOptions(commonOptions)
            {
                WriteIndented = (bool) useWhiteSpace,
            };
        }
        return commonOptions;
    }
    
    /// <summary>
    /// Helper methods for reading values from a dictionary of JSON elements
    /// Make it easy to extract certain types of arrays or element values since this has to be done alot 
    /// </summary>
    public class Extensions(Dictionary<string, object> data)
    {
        /// <summary>
        /// Convert value to JsonElement if possible
        /// </summary>
        private JsonElement? AsElement(string key) => data.ContainsKey(key) ? (JsonElement)data[key] : null;

        /// <summary>
        /// Test if element is of type JsonValueKind.String
        /// </summary>
        public bool IsString(string key)
        {
            return AsElement(key)?.ValueKind == JsonValueKind.String;
        }

        /// <summary>
        /// Convert element to a String if its type is JsonValueKind.String
        /// </summary>
        public string? AsString(string key)
        {
            // The As* accessors throw on a missing key or the wrong kind, so each should only
            // follow its matching Is* check.
            return AsElement(key)!.Value.GetString();
        }

        /// <summary>
        /// Test if element is of type JsonValueKind.Number
        /// </summary>
        public bool IsNumber(string key)
        {
            return AsElement(key)?.ValueKind == JsonValueKind.Number;
        }

        /// <summary>
        /// Convert element to double if its type is JsonValueKind.Number
        /// </summary>
        public double AsDouble(string key)
        {
            return AsElement(key)!.Value.GetDouble();
        }

        /// <summary>
        /// Convert element to decimal if its type is JsonValueKind.Number
        /// </summary>
        public decimal AsDecimal(string key)
        {
            return AsElement(key)!.Value.GetDecimal();
        }

        /// <summary>
        /// Test if element is of type JsonValueKind.Array
        /// </summary>
        public bool IsArray(string key)
        {
            return AsElement(key)?.ValueKind == JsonValueKind.Array;
        }

        /// <summary>
        /// Get length if element is of type JsonValueKind.Array
        /// </summary>
        public int ArrayLength(string key)
        {
            return AsElement(key)!.Value.GetArrayLength();
        }

        /// <summary>
        /// Get element as array if element is of type JsonValueKind.Array
        /// </summary>
        public JsonElement.ArrayEnumerator AsArray(string key)
        {
            return AsElement(key)!.Value.EnumerateArray();
        }

        /// <summary>
        /// Test if element is of type JsonValueKind.Object
        /// </summary>
        public bool IsObject(string key)
        {
            return AsElement(key)?.ValueKind == JsonValueKind.Object;
        }

        /// <summary>
        /// Get element as object if element is of type JsonValueKind.Object
        /// </summary>
        public JsonElement.ObjectEnumerator AsObject(string key)
        {
            return AsElement(key)!.Value.EnumerateObject();
        }
    }

    /// <summary>
    /// Get schema string from json, return empty string if not found
    /// </summary>
    public static string GetSchemaString(string json)
    {
        // JsonDocument.Parse throws on malformed JSON; an empty string is returned when
        // deserialization yields null or no schema.
        return Deserialize<SchemaHeader>(json)?.Schema ?? string.Empty;
    }
    
    /// <summary>
    /// Serialize from JsonObject
    /// </summary>
    /// <param name="node">The object to serialize</param>
    /// <param name="useWhiteSpace">Use indented output or one-line (default indented when attached or testing)</param>
    public static string Serialize(JsonNode node, bool? useWhiteSpace)
    {
        return node.ToJsonString(GetOptions(useWhiteSpace));
    }

    /// <summary>
    /// Extension method to serialize any object using the specified options.
    /// </summary>
    /// <typeparam name="T">The type of object to serialize.</typeparam>
    /// <param name="objectToSerialize">The object to serialize.</param>
    /// <param name="useWhiteSpace">Use indented output or one-line (default indented when attached or testing)</param>
    /// <returns>A JSON string representing the serialized object.</returns>
    public static string Serialize<T>(this T objectToSerialize, bool? useWhiteSpace = null) where T : class
    {
        return JsonSerializer.Serialize(objectToSerialize, GetOptions(useWhiteSpace));
    }

    /// <summary>
    /// Deserialize from a JSON element, using the type info if given and the common options otherwise
    /// </summary>
    public static T? Deserialize<T>(JsonElement element, JsonTypeInfo<T>? info = null)
    {
        return info == null ? JsonSerializer.Deserialize<T>(element, commonOptions) : JsonSerializer.Deserialize<T>(element, info);
    }
    
    /// <summary>
    /// Deserialize from a JSON string using the given type info
    /// </summary>
    public static T? Deserialize<T>(string json, JsonTypeInfo<T> info)
    {
        // Use context parameter instead of options.
        using var jsonDoc = JsonDocument.Parse(json);
        return Deserialize(jsonDoc.RootElement, info);
    }

    /// <summary>
    /// Deserialize from a JSON string using the common options
    /// </summary>
    public static T? Deserialize<T>(string json)
    {
        using var jsonDoc = JsonDocument.Parse(json);
        return Deserialize<T>(jsonDoc.RootElement);
    }
    
    /// <summary>
    /// Compress a utf-8 string into a gzip compressed byte array
    /// </summary>
    public static byte[] CompressUtf8GZip(string str)
    {
        // default utf8 encoding
        var bytes = System.Text.Encoding.UTF8.GetBytes(str);

        using var compressedStream = new MemoryStream();
        // The gzip stream must be disposed before ToArray, because disposing it writes the final
        // block and footer; reading earlier gives a truncated archive.
        using (var gzipStream = new GZipStream(compressedStream, CompressionLevel.SmallestSize))
        {
            gzipStream.Write(bytes, 0, bytes.Length);
        }
        
        // Note: gzipStream is disposed before reading the compressed data
        return compressedStream.ToArray();
    }

    /// <summary>
    /// Decompress a gzip compressed byte array into a UTF-8 string
    /// </summary>
    public static string DecompressUtf8GZip(byte[] compressed)
    {
        using var stream = new MemoryStream(compressed);
        using GZipStream gzipStream = new GZipStream(stream, CompressionMode.Decompress);
        return System.Text.Encoding.UTF8.GetString(gzipStream.ToByteArray());
    }
}
