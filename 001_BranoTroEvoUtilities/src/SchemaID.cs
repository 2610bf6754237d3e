using System.Text.RegularExpressions;
using System;

namespace BranoTro.Evo.Utilities
{
    /// <summary>
    /// An evo schema id aka evo annotation schema id can be any string that follow a certain pattern:
    /// for example: "/points/pointset/1.0.1/pointset.schema.json"
    /// <br/>- schema type: "/points" 
    /// <br/>- schema name: "/pointset" 
    /// <br/>- schema version: "/1.2.300" 
    /// <br/>- schema file name: "/pointset.schema.json" 
    /// | It's sometimes composed in one of these way:
    /// <br/>- schema name + version
    /// <br/>- schema name + file name
    /// | more parts can be added; both at the beginning and end, but the order is important.
    /// </summary>
    public static partial class SchemaID {
        /// <summary>
        /// The pattern has no ^ or $ anchors, so IsValid also accepts ids with extra parts before
        /// or after.
        /// </summary>
        private const string _schemaIDRegexPattern = "/" +
          @"[A-Za-z0-9\-]+" + // schema type //points || /kovoelementssubset
          "/" + // separator
          @"([A-Za-z0-9\-]+)" + // schema name // pointset || categorical
          "/" + // separator
          @"(0|[1-9]\d*).(0|[1-9]\d*).(0|[1-9]\d*)" + // schema version x.x.x ex 1.0.1 or 0.0.0
          "/" + // separator
          @"[A-Za-z0-9\-]+.schema.json"; // schema file name pointset.schema.json
        /// <summary>
        /// The regex ignores case, but IsObject, IsComponent and IsElement compare the type
        /// case-sensitively.
        /// </summary>
        private static readonly Regex _schemaIDRegex = SchemaIDRegex();

       /// <summary>
       /// Makes a regex for validating an annotation id, 
       /// first capture is the schema name
       /// </summary>
       /// <returns></returns>
        [GeneratedRegex(_schemaIDRegexPattern, RegexOptions.IgnoreCase)]
        private static partial Regex SchemaIDRegex();
        
        /// <summary>
        /// RemoveEmptyEntries drops the empty piece before the leading slash, so
        /// "/points/pointset/1.0.1/pointset.schema.json" gives
        /// ["points","pointset","1.0.1","pointset.schema.json"]; the getters index this array and
        /// throw when it is too short.
        /// </summary>
        private static string[] SplitSchemaID( string schemaID ) => schemaID.Split( "/", StringSplitOptions.RemoveEmptyEntries );

        /// <summary> Determines whether the specified value can be converted to an Annotation ID. </summary>
        /// <param name="schemaID"></param>
        /// <returns><c>true</c> if the specified value is valid schema id; otherwise, <c>false</c>.</returns>
        public static bool IsValid(string schemaID) => _schemaIDRegex.IsMatch( schemaID );

        /// <summary>
        /// Makes a valid schema id
        /// </summary>
        /// <param name="type"></param>
        /// <param name="version"></param>
        /// <param name="name"></param>
        /// <returns></returns>
        public static string MakeString(string type, string version, string name) => $"/{type}/{name}/{version}/{name}.schema.json";
        /// <summary>
        /// returns the schema id file name
        /// </summary>
        /// <param name="schemaID"></param>
        /// <returns></returns>
        public static string GetFileName(string schemaID) => SplitSchemaID( schemaID )[3];
        /// <summary>
        /// returns the schema id version string
        /// </summary>
        /// <param name="schemaID"></param>
        /// <returns></returns>
        public static string GetVersionStr(string schemaID) => GetVersion(schemaID)?.ToString();
        /// <summary>
        /// returns the schema id version
        /// </summary>
        /// <param name="schemaID"></param>
        /// <returns></returns>
        public static Version? GetVersion(string schemaID) {
            var splitSchemaID = SplitSchemaID(schemaID);

            // Unlike the other getters, a short id returns null instead of throwing.
            if (splitSchemaID.Length <= 2)
                return null;
            // A version segment that does not parse also yields null; "1.0.1" parses to Major 1,
            // Minor 0, Build 1 and prints back as "1.0.1".
            if (!Version.TryParse(splitSchemaID[2], out var version))
                return null;
            return version;
        }
        /// <summary>
        /// returns the schema id name
        /// </summary>
        /// <param name="schemaID"></param>
        /// <returns></returns>
        public static string GetName(string schemaID) => SplitSchemaID(schemaID)[1];
        /// <summary>
        /// returns the schema id type
        /// </summary>
        /// <param name="schemaID"></param>
        /// <returns></returns>
        public static string GetType(string schemaID) => SplitSchemaID( schemaID )[0];

        /// <summary>
        /// Whether the schema is an object schema.
        /// </summary>
        /// <param name="schemaId"></param>
        /// <returns></returns>
        public static bool IsObject(string schemaId) => GetType(schemaId) == "objects";

        /// <summary>
        /// Whether the schema is a component schema.
        /// </summary>
        /// <param name="schemaId"></param>
        /// <returns></returns>
        public static bool IsComponent(string schemaId) => GetType(schemaId) == "components";

        /// <summary>
        /// Whether the schema is an element schema.
        /// </summary>
        /// <param name="schemaId"></param>
        /// <returns></returns>
        public static bool IsElement(string schemaId) => GetType(schemaId) == "elements";
    }
}
