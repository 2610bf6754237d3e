/*
 * Maps a Goose geological model meshes object onto the service-side GeologicalModelMeshes message.
 * The public async Convert fills the base properties, then calls private overloads for the folder
 * tree, the volumes, the surfaces and the triangle geometry. Only the triangle geometry is
 * awaited: it is repackaged into the V2_1_0 embedded mesh shape and passed to
 * EmbeddedTriangulatedMeshConverter, which reads binary arrays from the BinaryBlobs given at
 * construction. Folder items are read from raw JSON and recurse for nested folders. Volume and
 * surface entries stay one-to-one with their source positions.
 */
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Text.Json;
using System.Threading.Tasks;
using BranoTro.Evo.ConnectorRestLib;
using Goose = BranoTro.Evo.ConnectorRestLib.Goose.V2_2_0;
using BranoTro.EvoService.V1;
using GooseReversibleIndex = BranoTro.Evo.ConnectorRestLib.Goose.V1_0_0.ReversibleIndex;
using static BranoTro.Evo.ConnectorRestLib.Utilities;

namespace BranoTro.Evo.Connector.Converters
{
    public class GeologicalModelMeshesConverter : AsyncConverter
    {

        /// <summary>
        /// Built once over the same blobs as this converter and reused for every triangle geometry
        /// it converts.
        /// </summary>
        private readonly EmbeddedTriangulatedMeshConverter _embeddedTriangulatedMeshConverter;

        public GeologicalModelMeshesConverter(BinaryBlobs blobs) : base(blobs)
        {
            _embeddedTriangulatedMeshConverter = new EmbeddedTriangulatedMeshConverter(blobs);
        }

        public async Task<GeologicalModelMeshes> Convert(Goose.GeologicalModelMeshes goose)
        {
            var proto = new GeologicalModelMeshes();

            // The base properties and their object properties are always created, so they exist on
            // the result even when name, uuid, description, bounding box and CRS are all missing.
            proto.BaseSpatialDataProperties = new BaseSpatialDataProperties();
            proto.BaseSpatialDataProperties.BaseObjectProperties = new BaseObjectProperties();

            if (goose.Name != null)
                proto.BaseSpatialDataProperties.BaseObjectProperties.Name = goose.Name;
            if (goose.Uuid != null)
                proto.BaseSpatialDataProperties.BaseObjectProperties.Uuid = goose.Uuid;
            if (goose.Description != null)
                proto.BaseSpatialDataProperties.BaseObjectProperties.Description = goose.Description;
            if (goose.BoundingBox != null)
                proto.BaseSpatialDataProperties.BoundingBox = BoundingBoxConverter.Convert(goose.BoundingBox);

            if (goose.CoordinateReferenceSystem != null)
                proto.BaseSpatialDataProperties.CoordinateReferenceSystem = CrsConverter.Convert(goose.CoordinateReferenceSystem);

            // Each call named Convert resolves by argument type to the folder-array,
            // triangle-geometry, volume or surface overload below.
            if (goose.Folders != null) proto.Folders = Convert(goose.Folders);
            if (goose.TriangleGeometry != null) proto.TriangleGeometry = await Convert(goose.TriangleGeometry);
            if (goose.Materials != null) proto.Materials = MaterialsConverter.Convert(goose.Materials);

            if (goose.Volumes != null)
            {
                proto.Volumes = new GmEmbeddedMeshList();
                foreach (var gooseVolume in goose.Volumes)
                {
                    // A null volume still adds an empty GmEmbeddedMesh, so the output keeps the
                    // input's length and order; for example, input [A, null, B] becomes [A',
                    // empty, B'].
                    if (gooseVolume != null)
                        proto.Volumes.List.Add(Convert(gooseVolume));
                    else proto.Volumes.List.Add(new GmEmbeddedMesh());
                }
            }

            if (goose.Surfaces != null)
            {
                proto.Surfaces = new GmEmbeddedMeshList();
                foreach (var gooseSurface in goose.Surfaces)
                {
                    // Same placeholder rule as for volumes: a null surface becomes an empty entry,
                    // so positions still match.
                    if (gooseSurface != null)
                        proto.Surfaces.List.Add(Convert(gooseSurface));
                    else proto.Surfaces.List.Add(new GmEmbeddedMesh());
                }
            }

            return proto;
        }

        /// <summary>
        /// Converts each folder in input order; the caller has already checked that the array is
        /// non-null.
        /// </summary>
        private MeshesFoldersList Convert(Goose.GeologicalModelMeshes.FolderClass[] goose)
        {
            var proto = new MeshesFoldersList();

            foreach (var folder in goose)
            {
                proto.List.Add(Convert(folder));
            }

            return proto;
        }

        private MeshesFolder Convert(Goose.GeologicalModelMeshes.FolderClass goose)
        {

            var proto = new MeshesFolder();

            proto.Name = goose.Name;

            // Items is untyped here, so it is wrapped as Extensions and inspected as JSON by key.
            Extensions extensions = new Extensions(goose.Items);



            // If items is missing or is not an array, Items stays unset and the folder carries
            // only its name.
            if (extensions.IsArray("items"))
            {
                proto.Items = new MeshesFolderItemList();
                foreach (JsonElement element in extensions.AsArray("items"))
                {
                    var item = new MeshesFolderItem();

                    JsonElement name;
                    // The kind of each element is told by which property it has, checked in this
                    // order: name marks a nested folder, otherwise volume_index, otherwise
                    // surface_index. An element with none of these is still added as an empty
                    // item.
                    if (element.TryGetProperty("name", out name))
                    {
                        // The nested folder is deserialized back to the Goose folder type and
                        // converted recursively, so folders can nest to any depth. If
                        // deserialization gives null, the item is added without a folder.
                        var folder = ConnectorRestLib.Utilities.Deserialize<Goose.GeologicalModelMeshes.FolderClass>(element);
                        if (folder != null)
                            item.Folder = Convert(folder);
                    }
                    else
                    {
                        JsonElement volumeIndex;

                        if (element.TryGetProperty("volume_index", out volumeIndex))
                        {
                            // GetUInt64 throws if the value is not a JSON number that fits an
                            // unsigned 64-bit integer, for example -1 or 2.5.
                            item.VolumeIndex = volumeIndex.GetUInt64();
                        }
                        else
                        {
                            JsonElement surfaceIndex;
                            if (element.TryGetProperty("surface_index", out surfaceIndex))
                            {
                                item.SurfaceIndex = surfaceIndex.GetUInt64();
                            }
                        }
                    }

                    proto.Items.List.Add(item);
                }
            }

            return proto;
        }

        /// <summary>
        /// Copies one volume into the GmEmbeddedMesh shape that volumes and surfaces share. Each
        /// optional field is copied only when present and is otherwise left at the new object's
        /// default.
        /// </summary>
        private GmEmbeddedMesh Convert(Goose.GeologicalModelMeshes.GmEmbeddedVolumeClass goose)
        {
            var proto = new GmEmbeddedMesh();
            if (goose.Name != null) proto.Name = goose.Name;
            if (goose.Description != null) proto.Description = goose.Description;

            // Because of the null-conditional, a missing Quality and a missing Characteristics
            // list both leave Quality unset.
            if (goose.Quality?.Characteristics != null)
            {
                proto.Quality = new MeshQualityList();
                proto.Quality.List.AddRange(goose.Quality.Characteristics);
            }
            if (goose.Parts != null)
            {
                proto.Parts = new ReversibleIndexList();

                // Each part becomes a ReversibleIndex in source order. A part without Index or
                // Reversed keeps the new item's default for that field.
                foreach (GooseReversibleIndex index in goose.Parts)
                {
                    var item = new ReversibleIndex();

                    if (index.Index.HasValue)
                        item.Index = index.Index.Value;

                    if (index.Reversed.HasValue)
                        item.IsReversed = index.Reversed.Value;

                    proto.Parts.List.Add(item);
                }
            }

            if (goose.MaterialKey != null) proto.MaterialKey = goose.MaterialKey;
            if (goose.Feature != null) proto.Feature = goose.Feature;

            return proto;
        }

        /// <summary>
        /// Same mapping as for volumes, applied to a surface.
        /// </summary>
        private GmEmbeddedMesh Convert(Goose.GeologicalModelMeshes.GmEmbeddedSurfaceClass goose)
        {
            var proto = new GmEmbeddedMesh();
            if (goose.Name != null) proto.Name = goose.Name;
            if (goose.Description != null) proto.Description = goose.Description;

            if (goose.Quality?.Characteristics != null)
            {
                proto.Quality = new MeshQualityList();
                proto.Quality.List.AddRange(goose.Quality.Characteristics);
            }

            if (goose.Parts != null)
            {
                proto.Parts = new ReversibleIndexList();

                // Entries here may be null; a null entry still adds a default ReversibleIndex, so
                // part positions are preserved.
                foreach (GooseReversibleIndex? index in goose.Parts)
                {
                    var item = new ReversibleIndex();
                    if (index != null && index.Index.HasValue)
                        item.Index = index.Index.Value;

                    if (index != null && index.Reversed.HasValue)
                        item.IsReversed = index.Reversed.Value;

                    proto.Parts.List.Add(item);
                }
            }

            if (goose.MaterialKey != null) proto.MaterialKey = goose.MaterialKey;
            if (goose.Feature != null) proto.Feature = goose.Feature;

            return proto;
        }



        /// <summary>
        /// Repackages the V2_2_0 triangle geometry as a V2_1_0 EmbeddedTriangulatedMesh so the
        /// shared mesh converter can decode it.
        /// </summary>
        private async Task<EmbeddedTriangulatedMesh> Convert(Goose.GeologicalModelMeshes.TriangleGeometryClass goose)
        {


            // Every wrapper object is built even when the source Triangles or Parts is absent, so
            // the mesh converter's null checks on those wrappers always pass. Only the Data,
            // Length, Width and DataType arguments carry the missing values. Index widths fall
            // back to 0 and data types to an empty string, while the vertex width is passed as is.
            BranoTro.Evo.ConnectorRestLib.Goose.V2_1_0.EmbeddedTriangulatedMesh embeddedTriangulatedMeshClass = new BranoTro.Evo.ConnectorRestLib.Goose.V2_1_0.EmbeddedTriangulatedMesh(
                new BranoTro.Evo.ConnectorRestLib.Goose.V1_2_0.Triangles(
                    new BranoTro.Evo.ConnectorRestLib.Goose.V1_2_0.Triangles.VerticesClass(
                        goose.Triangles?.Vertices?.Data,
                        goose.Triangles?.Vertices?.Length,
                        goose.Triangles?.Vertices?.Width,
                        goose.Triangles?.Vertices?.DataType ?? string.Empty
                        ),
                        new BranoTro.Evo.ConnectorRestLib.Goose.V1_2_0.Triangles.IndicesClass(
                            goose.Triangles?.Indices?.Data,
                            goose.Triangles?.Indices?.Length,
                            goose.Triangles?.Indices?.Width ?? 0,
                            goose.Triangles?.Indices?.DataType ?? string.Empty
                            )),
                new BranoTro.Evo.ConnectorRestLib.Goose.V2_1_0.EmbeddedTriangulatedMesh.PartsClass(
                    new BranoTro.Evo.ConnectorRestLib.Goose.V1_0_1.IndexArray2(
                        goose.Parts?.Chunks?.Data,
                        goose.Parts?.Chunks?.Length,
                        goose.Parts?.Chunks?.Width ?? 0,
                        goose.Parts?.Chunks?.DataType ?? string.Empty
                        ),
                        new BranoTro.Evo.ConnectorRestLib.Goose.V1_0_1.IndexArray1(
                            goose.Parts?.TriangleIndices?.Data,
                            goose.Parts?.TriangleIndices?.Length,
                            goose.Parts?.TriangleIndices?.Width ?? 0,
                            goose.Parts?.TriangleIndices?.DataType ?? string.Empty))
            );


            return await _embeddedTriangulatedMeshConverter.Convert(embeddedTriangulatedMeshClass);

        }
    }
}
