/*
 * Upgrades a 1.1.0 geological-model-meshes JSON document to 2.2.0 by moving every mesh out of the
 * folder tree into the root "surfaces" or "volumes" array and packing all of their triangles into
 * one shared triangle_geometry. Upgrade first rewrites the schema id, then walks the folders.
 * During the walk, each surface or volume leaf is copied to a root array and replaced in place by
 * an index object, and its vertex and index blob hashes are recorded in Surfaces or Volumes.
 * CreateTriangleGeometry runs only after the walk, because it reads those two tables, fetches each
 * mesh's blobs from bin, concatenates them and stores the combined blobs back into bin.
 */
using System.Text.Json;
using System.Text.Json.Nodes;
using BranoTro.Evo.Utilities;
using BranoTro.Evo.Utilities.Extensions;

namespace BranoTro.Evo.ConnectorRestLib;

/// <summary>
/// Software written to convert 1.1.0/geological-model-meshes to use 2.2.0/geological-model-meshes instead
/// </summary>
internal class UpgradeGeologicalModelMeshes_V1 : IUpgradeConverter
{
    /// <summary>
    /// UpgradeManager reads this static property and TargetID by reflection to match a document to
    /// this converter and to check that the upgrade chain ends in an importable schema.
    /// </summary>
    public static string SchemaID => "/objects/geological-model-meshes/1.1.0/geological-model-meshes.schema.json";
    public static string TargetID => "/objects/geological-model-meshes/2.2.0/geological-model-meshes.schema.json";
    
    /// <summary>
    /// UpgradeManager finds this public static method by name and binds it to its UpgradeFunction
    /// delegate, so its signature must stay as it is; Task.Wait blocks until the async upgrade
    /// finishes and wraps any exception in an AggregateException.
    /// </summary>
    public static string Convert(string json, BinaryBlobs bin)
    {
        // A fresh instance per call keeps the Surfaces and Volumes tables from carrying entries
        // between documents.
        var upgrade = new UpgradeGeologicalModelMeshes_V1();
        var task = upgrade.Upgrade(json, bin);
        task.Wait();
        return task.Result;
    }
    
    private async Task<string> Upgrade(string json, BinaryBlobs bin)
    {
        JsonNode? root = JsonNode.Parse(json);
        if (root == null)
        {
            throw new ArgumentException("Invalid JSON input.");
        }
        
        // upgrade schema from 1.1.0 to 2.2.0
        var schemaNode = root["schema"];
        if (schemaNode == null || schemaNode.GetValueKind() != JsonValueKind.String)
        {
            throw new ArgumentException("Schema must be a string.");
        }
        // Only the schema value is swapped here; the rest of the root is reshaped by the folder
        // walk and CreateTriangleGeometry.
        schemaNode.ReplaceWith(TargetID);
        
        // recurse into folders
        var foldersNode = root["folders"];
        if (foldersNode != null)
        {
            if (foldersNode.GetValueKind() != JsonValueKind.Array)
            {
                throw new ArgumentException("Folders must be an array.");
            }
            
            foreach (var folder in foldersNode.AsArray())
            {
                if (folder == null)
                {
                    throw new ArgumentException("Folder cannot be null.");
                }
                RecurseFolders(folder);
            }
        }
        
        // create triangle geometry
        await CreateTriangleGeometry(root, bin);
        return Utilities.Serialize(root);
    }

    /// <summary>
    /// A node that has "items" is treated as a folder and each child is walked recursively; a node
    /// without "items" is treated as a geometry leaf and may be replaced in its parent array.
    /// </summary>
    private void RecurseFolders(JsonNode folder)
    {
        var items = folder["items"];
        if (items != null)
        {
            if (items.GetValueKind() != JsonValueKind.Array)
            {
                throw new ArgumentException("Folder items must be an array.");
            }
            
            var itemArray = items.AsArray();
            for (int i = 0; i < itemArray.Count; ++i) // do not use foreach as elements are potentially replaced
            {
                var item = itemArray[i];
                if (item == null)
                {
                    throw new ArgumentException("Folder item cannot be null.");
                }
                RecurseFolders(item);
            }
        }
        else
        {
            ProcessGeometry(folder);
        }
    }
    
    private static bool IsSurfaceType(string type)
    {
        string[] surfaceTypes = ["Fault", "ContactSurface", "Topography", "BoundarySurface", "StratigraphicSurface"];
        return surfaceTypes.Contains(type);
    }
    
    private static bool IsVolumeType(string type)
    {
        string[] volumeTypes = ["Void", "OutputVolume", "Vein", "VeinSystem"];
        return volumeTypes.Contains(type);
    }
        
    private void ProcessGeometry(JsonNode item)
    {
        var feature = item["feature"];
        if (feature == null)
        {
            throw new ArgumentException("Geometry item must have a 'feature' field.");
        }
        
        // Leaves whose feature is neither a surface nor a volume type are left untouched and raise
        // no error.
        var type = feature.ToString();
        if (IsSurfaceType(type))
        {
            ProcessGeometry(item, "surfaces", "surface_index", Surfaces);
        }
        else if (IsVolumeType(type))
        {
            ProcessGeometry(item, "volumes", "volume_index", Volumes);
        }
    }

    /// <summary>
    /// For example, if the root "surfaces" array already holds two meshes, this leaf becomes
    /// {"surface_index": 2} and Surfaces[2] keeps its blob hashes.
    /// </summary>
    private void ProcessGeometry(JsonNode item, string typeName, string indexName, Dictionary<int, HashCodes> table)
    {
        // merge embedded mesh into root mesh list
        int meshIndex = MergeGeometryWithRoot(item, typeName);
        
        // extract hashes to repack extracted geometries into one big triangle 
        table[meshIndex] = ExtractTriangles(item);
        
        // update embedded mesh
        item.ReplaceWith(new JsonObject
        {
            [indexName] = meshIndex
        });
    }

    /// <summary>
    /// Copy the embedded mesh into the root mesh list and return its index
    /// </summary>
    private int MergeGeometryWithRoot(JsonNode item, string typeName)
    {
        // Extract embedded mesh
        var embeddedMesh = CopyEmbeddedMesh(item);

        // Copy embedded structures to the root document.
        var rootMeshes = item.Root[typeName];
        // The root array is created on first use, so a document with no surfaces gets no
        // "surfaces" key.
        if (rootMeshes == null)
        {
            rootMeshes = item.Root[typeName] = new JsonArray();
        }
        
        if (rootMeshes.GetValueKind() != JsonValueKind.Array)
        {
            throw new ArgumentException($"The '{typeName}' field must be an array.");
        }
        
        // The count is read before adding, so the returned index is the position of the mesh just
        // appended.
        int meshIndex = rootMeshes.AsArray().Count;
        rootMeshes.AsArray().Add(embeddedMesh);

        return meshIndex;
    }

    /// <summary>
    /// Copy keys: name, material_key, feature, quality
    /// </summary>
    private JsonObject CopyEmbeddedMesh(JsonNode item)
    {
        var embeddedMesh = new JsonObject();
        string[] keys = ["name", "material_key", "feature", "quality"];
        foreach (var key in keys)
        {
            var node = item[key];
            if (node != null)
            {
                // DeepClone is needed because a JsonNode can belong to only one parent, and the
                // original leaf is discarded afterwards.
                embeddedMesh[key] = node.DeepClone();
            }
        }

        return embeddedMesh;
    }
    
    /// <summary>
    /// Extract the data from vertices and indices and return the hash codes
    /// </summary>
    private HashCodes ExtractTriangles(JsonNode item)
    {
        var hashes = new HashCodes();
        
        // Extract the data from vertices
        var vertices = item["vertices"];
        if (vertices == null)
        {
            throw new ArgumentException("Geometry must have 'vertices' field.");
        }

        var verticesData = vertices["data"];
        if (verticesData == null || verticesData.GetValueKind() != JsonValueKind.String)
        {
            throw new ArgumentException("Geometry 'vertices' must have 'data' field of type string.");
        }
        // Only the blob references are kept here; the numbers are fetched from bin later in
        // CreateParts.
        hashes.vertices = verticesData.ToString();
        
        // Extract the data from indices
        var indices = item["indices"];
        if (indices == null)
        {
            throw new ArgumentException("Geometry must have 'indices' field.");
        }
        
        var indicesData = indices["data"];
        if (indicesData == null || indicesData.GetValueKind() != JsonValueKind.String)
        {
            throw new ArgumentException("Geometry 'indices' must have 'data' field of type string.");
        }
        hashes.indices = indicesData.ToString();

        return hashes;
    }
    
    private async Task CreateTriangleGeometry(JsonNode root, BinaryBlobs bin)
    {
        // Create geometry
        var geom = new TriangleGeometry();

        // Volumes are packed before surfaces, so all volume parts take lower part indices and
        // triangle offsets than any surface part.
        await CreateParts(root, "volumes", Volumes, geom, bin);
        await CreateParts(root, "surfaces", Surfaces, geom, bin);

        var vertices = await bin.Add(geom.vertices);
        var indices = await bin.Add(geom.indices);
        var parts = await bin.Add(geom.parts);
        
        // Each length counts rows: vertices, triangles and parts, not scalar values.
        root["triangle_geometry"] = new JsonObject
        {
            ["triangles"] = new JsonObject
            {
                ["vertices"] = new JsonObject
                {
                    ["data"] = vertices,
                    ["length"] = geom.vertices.Count,
                    ["width"] = Goose.V1_2_0.Triangles.VerticesClass.WidthValue,
                    ["data_type"] = "float64"
                },
                ["indices"] = new JsonObject
                {
                    ["data"] = indices,
                    ["length"] = geom.indices.Count,
                    ["width"] = Goose.V1_2_0.Triangles.IndicesClass.WidthValue,
                    ["data_type"] = "uint64"
                }
            },
            ["parts"] = new JsonObject
            {
                ["chunks"] = new JsonObject
                {
                    ["data"] = parts,
                    ["length"] = geom.parts.Count,
                    ["width"] = Goose.V1_0_1.IndexArray2.WidthValue,
                    ["data_type"] = "uint64"
                }
            }
        };
    }

    /// <summary>
    /// Appends the meshes of one table to geom, building one part per mesh and linking it to its
    /// root mesh entry through a "parts" array.
    /// </summary>
    private async Task CreateParts(JsonNode root, string typeName, Dictionary<int, HashCodes> table, TriangleGeometry geom, BinaryBlobs bin)
    {
        var rootMeshes = root[typeName];
        if (rootMeshes == null)
        {
            // Without the root array, no mesh of this kind was found during the walk, so the table
            // is empty too.
            return;
        }
        
        foreach (var entry in table)
        {
            // extract one part
            var partIndex = geom.parts.Count; // this is also the index of an embedded structure
            // entry.Key is the index returned by MergeGeometryWithRoot, so it points at the mesh
            // appended for this table.
            var target = (JsonObject)rootMeshes.AsArray()[entry.Key]!;
            target["parts"] = new JsonArray { new JsonObject { ["index"] = partIndex } };
            
            // extract verts
            int vertexOffset = geom.vertices.Count;
            var verts = await bin.Get<double, double, double>(entry.Value.vertices);
            foreach (var (v_x, v_y, v_z) in verts)
            {
                geom.vertices.Add(new Vertex { x = v_x, y = v_y, z = v_z });
            }
            
            // extract indices
            int indexOffset = geom.indices.Count;
            var inds = await bin.Get<ulong, ulong, ulong>(entry.Value.indices);
            foreach (var (i_a, i_b, i_c) in inds)
            {
                // Local vertex indices are shifted by the number of vertices already packed; for
                // example, if earlier meshes hold 4 vertices, a triangle (0,1,2) becomes (4,5,6).
                geom.indices.Add(new Triangle { a = i_a + (ulong)vertexOffset, b = i_b + (ulong)vertexOffset, c = i_c + (ulong)vertexOffset });
            }
            int indexCount = geom.indices.Count - indexOffset;
            
            // pack into single slice
            geom.parts.Add(new Part { offset = (ulong) indexOffset, count = (ulong) indexCount });
        }
    }

    /// <summary>
    /// Holds the blob reference strings of one mesh between the folder walk and CreateParts.
    /// </summary>
    private class HashCodes
    {
        public string vertices = string.Empty; // full byte hash for the vertices extracted
        public string indices = string.Empty;  // full byte hash for the indices extracted
    }

    /// <summary>
    /// Accumulates the vertices, triangles and parts of all meshes in the order CreateParts appends
    /// them.
    /// </summary>
    private class TriangleGeometry
    {
        public List<Vertex> vertices = [];
        public List<Triangle> indices = [];
        public List<Part> parts = [];
    }

    private class Vertex
    {
        public double x { get; set; }
        public double y { get; set; }
        public double z { get; set; }
    }

    private class Triangle
    {
        public ulong a { get; set; }
        public ulong b { get; set; }
        public ulong c { get; set; }
    }

    /// <summary>
    /// Describes one mesh as a slice of the shared triangle list.
    /// </summary>
    private class Part
    {
        public ulong offset { get; set; }
        public ulong count { get; set; }
    }
        
    /// <summary>
    /// Keyed by index into the root "volumes" or "surfaces" array; these tables are filled during
    /// the folder walk and must be complete before CreateTriangleGeometry reads them.
    /// </summary>
    private Dictionary<int, HashCodes> Volumes = [];
    private Dictionary<int, HashCodes> Surfaces = [];
}
