/*
 * Maps a Goose geological sections object onto the service-side GeologicalSections message. The
 * async Convert copies the top-level fields, then passes folders, sections, polygon volumes and
 * polyline surfaces through Convert overloads chosen by argument type. Only the line geometry is
 * awaited, through an EmbeddedLineGeometryConverter that reads binary arrays from the BinaryBlobs
 * given at construction. Folder items arrive as raw JSON and are split into section-index leaves
 * and nested folders, which recurse. Optional source fields are copied only when present.
 */
using System.Collections.Generic;
using System.Text.Json;
using System.Threading.Tasks;
using BranoTro.Evo.ConnectorRestLib;
using GooseReversibleIndex = BranoTro.Evo.ConnectorRestLib.Goose.V1_0_0.ReversibleIndex;
using GooseEmbeddedPolylineObject = BranoTro.Evo.ConnectorRestLib.Goose.V1_0_0.EmbeddedPolylineObject;
using static BranoTro.Evo.ConnectorRestLib.Utilities;
using Goose = BranoTro.Evo.ConnectorRestLib.Goose.V1_2_0;
using BranoTro.EvoService.V1;


namespace BranoTro.Evo.Connector.Converters
{
    public class GeologicalSectionsConverter : AsyncConverter
    {
        /// <summary>
        /// Built once from the constructor's blobs and reused for the line geometry of each
        /// converted object.
        /// </summary>
        private readonly EmbeddedLineGeometryConverter _embeddedLineGeometryConverter;

        public GeologicalSectionsConverter(BinaryBlobs blobs) : base(blobs)
        {
            _embeddedLineGeometryConverter = new EmbeddedLineGeometryConverter(blobs);
        }

        /// <summary>
        /// Offset and Count are each copied only when present, cast to ulong; a missing one stays
        /// at the new message's default.
        /// </summary>
        public static IndicesRange Convert(Goose.GeologicalSections.IndicesRangeClass gooseIndicesRange)
        {
            var indicesRange = new IndicesRange();

            if (gooseIndicesRange.Offset.HasValue)
                indicesRange.Offset = (ulong)gooseIndicesRange.Offset.Value;

            if (gooseIndicesRange.Count.HasValue)
                indicesRange.Count = (ulong)gooseIndicesRange.Count.Value;

            return indicesRange;
        }

        private static Section Convert(Goose.GeologicalSections.SectionClass gooseSection)
        {
            var section = new Section();

            if (gooseSection.Name != null)
                section.Name = gooseSection.Name;

            if (gooseSection.Description != null)
                section.Description = gooseSection.Description;

            // Origin values are appended one at a time to the section's own Origin collection,
            // keeping their order.
            if (gooseSection.Origin != null)
            {
                foreach (var gooseOrigin in gooseSection.Origin)
                {
                    section.Origin.Add(gooseOrigin);
                }
            }

            // Rotation goes through the shared RotationConverter only when present.
            if (gooseSection.Rotation != null)
                section.Rotation = RotationConverter.Convert(gooseSection.Rotation);

            // A section's Volumes and Surfaces each go through whichever Convert overload matches
            // their type.
            if (gooseSection.Volumes != null)
                section.Volumes = Convert(gooseSection.Volumes);

            if (gooseSection.Surfaces != null)
                section.Surfaces = Convert(gooseSection.Surfaces);

            return section;
        }

        /// <summary>
        /// The volume's Name, Description and Parts are stored on its OuterContour, which is always
        /// created, while Layer, MaterialKey and Feature sit on the volume itself.
        /// </summary>
        private static GmEmbeddedPolygonVolume Convert(Goose.GeologicalSections.GmEmbeddedPolygonVolumeClass goosePoly)
        {
            var protoPoly = new GmEmbeddedPolygonVolume();

            protoPoly.OuterContour = new EmbeddedPolylineObject();
            if (goosePoly.Name != null)
                protoPoly.OuterContour.Name = goosePoly.Name;

            if (goosePoly.Description != null)
                protoPoly.OuterContour.Description = goosePoly.Description;

            if (goosePoly.Parts != null)
            {
                protoPoly.OuterContour.Parts = new ReversibleIndexList();
                // Parts keep their source order, and ReversibleIndexConverter converts each one.
                foreach (GooseReversibleIndex gooseReversibleIndex in goosePoly.Parts)
                {
                    protoPoly.OuterContour.Parts.List.Add(ReversibleIndexConverter.Convert(gooseReversibleIndex));
                }
            }

            if (goosePoly.Layer != null)
                protoPoly.Layer = goosePoly.Layer;

            if (goosePoly.MaterialKey != null)
                protoPoly.MaterialKey = goosePoly.MaterialKey;

            if (goosePoly.Feature != null)
                protoPoly.Feature = goosePoly.Feature;

            // Each internal ring is a separate polyline object; EmbeddedPolylineObjectConverter
            // converts each one, and the rings are appended in order.
            if (goosePoly.InternalRings != null)
            {
                foreach (GooseEmbeddedPolylineObject goosePolyline in goosePoly.InternalRings)
                {
                    protoPoly.InternalRings.Add(EmbeddedPolylineObjectConverter.Convert(goosePolyline));
                }
            }

            return protoPoly;
        }

        /// <summary>
        /// Same mapping as the polygon volume above, with the outer contour holding name,
        /// description and parts, but a polyline surface has no internal rings.
        /// </summary>
        private static GmEmbeddedPolylineSurface Convert(Goose.GeologicalSections.GmEmbeddedPolylineSurfaceClass goosePoly)
        {
            var protoPoly = new GmEmbeddedPolylineSurface();


            protoPoly.OuterContour = new EmbeddedPolylineObject();
            if (goosePoly.Name != null)
                protoPoly.OuterContour.Name = goosePoly.Name;

            if (goosePoly.Description != null)
                protoPoly.OuterContour.Description = goosePoly.Description;

            if (goosePoly.Parts != null)
            {
                protoPoly.OuterContour.Parts = new ReversibleIndexList();
                foreach (GooseReversibleIndex gooseReversibleIndex in goosePoly.Parts)
                {
                    protoPoly.OuterContour.Parts.List.Add(ReversibleIndexConverter.Convert(gooseReversibleIndex));
                }
            }

            if (goosePoly.Layer != null)
                protoPoly.Layer = goosePoly.Layer;

            if (goosePoly.MaterialKey != null)
                protoPoly.MaterialKey = goosePoly.MaterialKey;

            if (goosePoly.Feature != null)
                protoPoly.Feature = goosePoly.Feature;

            return protoPoly;
        }

        /// <summary>
        /// Builds a folder tree from the untyped items JSON. Only a named folder is filled; without
        /// a name the result is an empty folder with no Folders list, and its items are ignored.
        /// </summary>
        private GeologicalSectionsFolder Convert(Goose.GeologicalSections.FolderClass gooseFolder)
        {
            var folder = new GeologicalSectionsFolder();
            if (gooseFolder.Name != null)
            {
                folder.Name = gooseFolder.Name;
                folder.Folders = new GeologicalSectionsFolderList();

                Extensions extensions = new Extensions(gooseFolder.Items);

                if (extensions.IsArray("items"))
                {
                    foreach (JsonElement element in extensions.AsArray("items"))
                    {
                        JsonElement sectionIndex;

                        // An element with section_index becomes a leaf folder that holds only that
                        // index, so sections and subfolders share one list. GetInt64 throws if the
                        // value is not an integer JSON number in range.
                        if (element.TryGetProperty("section_index", out sectionIndex))
                        {
                            var sectionFolder = new GeologicalSectionsFolder();
                            sectionFolder.SectionIndex = sectionIndex.GetInt64();
                            folder.Folders.List.Add(sectionFolder);

                        } else
                        {

                            // Any other element is read back as a Goose folder and converted
                            // recursively. If deserialization yields null, the element is dropped,
                            // so the output can hold fewer entries than items had.
                            var gooseSubfolder = ConnectorRestLib.Utilities.Deserialize<Goose.GeologicalSections.FolderClass>(element);

                            if (gooseSubfolder != null)
                            {
                                folder.Folders.List.Add(Convert(gooseSubfolder));
                            }
                        }
                    }
                }
            }

            return folder;
        }

        public async Task<GeologicalSections> Convert(Goose.GeologicalSections gooseGeologicalSections)
        {
            var protoGeologicalSections = new GeologicalSections();
            protoGeologicalSections.Name = gooseGeologicalSections.Name;
            if (gooseGeologicalSections.Description != null)
                protoGeologicalSections.Description = gooseGeologicalSections.Description;

            // BoundingBox and CoordinateReferenceSystem are converted unconditionally, unlike the
            // optional fields that follow.
            protoGeologicalSections.BoundingBox = BoundingBoxConverter.Convert(gooseGeologicalSections.BoundingBox);
            protoGeologicalSections.CoordinateReferenceSystem = CrsConverter.Convert(gooseGeologicalSections.CoordinateReferenceSystem);

            if (gooseGeologicalSections.Folders != null)
            {
                protoGeologicalSections.Folders = new GeologicalSectionsFolderList();
                // Top-level folders are converted in order, each building its own subtree.
                foreach (Goose.GeologicalSections.FolderClass gooseFolder in gooseGeologicalSections.Folders)
                {

                    GeologicalSectionsFolder protoFolder = Convert(gooseFolder);
                    protoGeologicalSections.Folders.List.Add(protoFolder);
                }
            }

            // The only awaited step: the shared line geometry converter decodes the line geometry.
            if (gooseGeologicalSections.LineGeometry != null)
                protoGeologicalSections.LineGeometry = await _embeddedLineGeometryConverter.Convert(gooseGeologicalSections.LineGeometry);

            if (gooseGeologicalSections.Materials != null)
                protoGeologicalSections.Materials = MaterialsConverter.Convert(gooseGeologicalSections.Materials);

            // Sections, volumes and surfaces are each converted in source order into fresh lists,
            // so positions in each list match the input.
            if (gooseGeologicalSections.Sections != null)
            {
                protoGeologicalSections.Sections = new SectionList();
                foreach (Goose.GeologicalSections.SectionClass gooseSection in gooseGeologicalSections.Sections)
                {
                    Section protoSection = Convert(gooseSection);
                    protoGeologicalSections.Sections.List.Add(protoSection);
                }
            }

            if (gooseGeologicalSections.Volumes != null)
            {
                protoGeologicalSections.Volumes = new GmEmbeddedPolygonVolumeList();
                foreach (Goose.GeologicalSections.GmEmbeddedPolygonVolumeClass goosePoly in gooseGeologicalSections.Volumes)
                {
                    GmEmbeddedPolygonVolume protoPoly = Convert(goosePoly);
                    protoGeologicalSections.Volumes.List.Add(protoPoly);
                }
            }

            if (gooseGeologicalSections.Surfaces != null)
            {
                protoGeologicalSections.Surfaces = new GmEmbeddedPolylineSurfaceList();
                foreach (Goose.GeologicalSections.GmEmbeddedPolylineSurfaceClass goosePoly in gooseGeologicalSections.Surfaces)
                {
                    GmEmbeddedPolylineSurface protoPoly = Convert(goosePoly);
                    protoGeologicalSections.Surfaces.List.Add(protoPoly);
                }
            }

            return protoGeologicalSections;
        }
    }
}
