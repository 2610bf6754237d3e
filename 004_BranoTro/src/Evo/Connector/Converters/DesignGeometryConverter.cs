/*
 * Converts design geometry between the protobuf message and the Goose V1_1_0 object, in both
 * directions. Scalar metadata is copied field by field, and the bounding box, CRS and materials go
 * through their static converters. Vertex, line and part arrays go through five helper converters
 * built in the constructor over the same BinaryBlobs as this instance, so any blobs they record
 * land in the one shared store that UploadBlobsAsync later sends. The helper conversions are
 * awaited one after another.
 */
using BranoTro.Evo.ConnectorRestLib;
using BranoTro.Evo.ConnectorRestLib.EvoIdentity;
using BranoTro.Evo.ConnectorRestLib.Goose.V1;
using BranoTro.Evo.ConnectorRestLib.Goose.V1_1_0;
using BranoTro.Evo.ConnectorRestLib.Goose.V1_0_0;
using DesignGeometry = BranoTro.Evo.ConnectorRestLib.Goose.V1_1_0.DesignGeometry;
using ProtoDesignGeometry = BranoTro.EvoService.V1.DesignGeometry;

namespace BranoTro.Evo.Connector.Converters
{
    public class DesignGeometryConverter : AsyncConverter
    {
        private readonly Vertices2DConverter _vertices2DConverter;
        private readonly Vertices3DConverter _vertices3DConverter;
        private readonly Lines2DConverter _lines2DConverter;
        private readonly Lines3DConverter _lines3DConverter;
        private readonly GeometryPartsConverter _geometryPartsConverter;
        /// <summary>
        /// Every helper receives the same BinaryBlobs instance that is passed to the base, which
        /// keeps a single store for this converter and its helpers.
        /// </summary>
        public DesignGeometryConverter(BinaryBlobs binaryBlobs)
            : base(binaryBlobs)
        {
            _vertices2DConverter = new Vertices2DConverter(binaryBlobs);
            _vertices3DConverter = new Vertices3DConverter(binaryBlobs);
            _lines2DConverter = new Lines2DConverter(binaryBlobs);
            _lines3DConverter = new Lines3DConverter(binaryBlobs);
            _geometryPartsConverter = new GeometryPartsConverter(binaryBlobs);
        }

        public async Task<DesignGeometry> Convert(ProtoDesignGeometry protoDesignGeometry)
        {
            // Assumes BaseSpatialDataProperties, its BaseObjectProperties and Materials are set,
            // since each is dereferenced without a null check.
            var spatialDataProperties = protoDesignGeometry.BaseSpatialDataProperties.BaseObjectProperties;

            // The Has flags tell an unset optional field apart from an empty string, so an unset
            // field becomes null in Goose rather than empty text.
            var name = spatialDataProperties.HasName
                ? spatialDataProperties.Name
                : null;

            // The uuid is also passed through NullIfMissing, so a uuid that is set but carries a
            // missing value ends up null too.
            var uuid = spatialDataProperties.HasUuid
                ? Utilities.NullIfMissing(spatialDataProperties.Uuid)
                : null;

            var description = spatialDataProperties.HasDescription
                ? spatialDataProperties.Description
                : null;

            // Extensions and tags have no protobuf source here, so empty instances are sent.
            var extension = new DesignGeometry.ExtensionsClass();
            var tag = new DesignGeometry.TagsClass();
            var boundingBox = BoundingBoxConverter.Convert(
                protoDesignGeometry.BaseSpatialDataProperties.BoundingBox);

            var crs = CrsConverter.Convert(
                protoDesignGeometry.BaseSpatialDataProperties.CoordinateReferenceSystem);

            var schema = DesignGeometry.SchemaValue;

            var kind = protoDesignGeometry.Kind;

            var distanceUnit = protoDesignGeometry.DistanceUnit;

            var materials = MaterialsConverter.Convert(
                protoDesignGeometry.Materials.List);
            var vertices2D = await _vertices2DConverter.Convert(protoDesignGeometry.Vertices2D);
            var vertices3D = await _vertices3DConverter.Convert(protoDesignGeometry.Vertices3D);
            var lines2D = await _lines2DConverter.Convert(protoDesignGeometry.Lines2DIndices);
            var lines3D = await _lines3DConverter.Convert(protoDesignGeometry.Lines3DIndices);
            var parts = await _geometryPartsConverter.Convert(protoDesignGeometry.Parts);


            // Arguments are positional and must follow the constructor's order; the sixth is
            // passed as null.
            return new DesignGeometry(name,
                uuid,
                description,
                extension,
                tag,
                null,
                boundingBox,
                crs,
                schema,
                kind,
                distanceUnit,
                materials,
                vertices2D,
                vertices3D,
                lines2D,
                lines3D,
                parts);
        }

        /// <summary>
        /// Nested messages are created first because the assignments below write into them.
        /// Optional fields are assigned only when Utilities.IsMissing reports a value, since Goose
        /// may leave them null and the protobuf defaults are kept otherwise.
        /// </summary>
        public async Task<ProtoDesignGeometry> Convert(DesignGeometry gooseDesignGeometry)
        {
            var protoDesignGeometry = new ProtoDesignGeometry();
            protoDesignGeometry.BaseSpatialDataProperties = new();
            protoDesignGeometry.BaseSpatialDataProperties.BaseObjectProperties = new();
            // Name is assigned only when present, so a null goose name leaves it unset.
            if (!Utilities.IsMissing(gooseDesignGeometry.Name))
                protoDesignGeometry.BaseSpatialDataProperties.BaseObjectProperties.Name = gooseDesignGeometry.Name;

            if (!Utilities.IsMissing(gooseDesignGeometry.Description))
                protoDesignGeometry.BaseSpatialDataProperties.BaseObjectProperties.Description = gooseDesignGeometry.Description;
            if (!Utilities.IsMissing(gooseDesignGeometry.Uuid))
                protoDesignGeometry.BaseSpatialDataProperties.BaseObjectProperties.Uuid = gooseDesignGeometry.Uuid;

            // The bounding box and CRS are always converted, because their converters turn a null
            // Goose value into a default box or an Unspecified CRS.
            protoDesignGeometry.BaseSpatialDataProperties.BoundingBox = BoundingBoxConverter.Convert(gooseDesignGeometry.BoundingBox);

            protoDesignGeometry.BaseSpatialDataProperties.CoordinateReferenceSystem = CrsConverter.Convert(gooseDesignGeometry.CoordinateReferenceSystem);

            if (!Utilities.IsMissing(gooseDesignGeometry.Kind))
                protoDesignGeometry.Kind = gooseDesignGeometry.Kind;

            protoDesignGeometry.DistanceUnit = gooseDesignGeometry.DistanceUnit;

            if (!Utilities.IsMissing(gooseDesignGeometry.Materials))
                protoDesignGeometry.Materials = MaterialsConverter.Convert(gooseDesignGeometry.Materials);

            // Vertex and line arrays are always passed to their helpers, whatever null handling
            // those apply. Parts, by contrast, are converted synchronously and only when present.
            protoDesignGeometry.Vertices2D = await _vertices2DConverter.Convert(gooseDesignGeometry.Vertices2d);
            protoDesignGeometry.Vertices3D = await _vertices3DConverter.Convert(gooseDesignGeometry.Vertices3d);
            protoDesignGeometry.Lines2DIndices = await _lines2DConverter.Convert(gooseDesignGeometry.Lines2d);
            protoDesignGeometry.Lines3DIndices = await _lines3DConverter.Convert(gooseDesignGeometry.Lines3d);
            

            if (!Utilities.IsMissing(gooseDesignGeometry.Parts))
                protoDesignGeometry.Parts = _geometryPartsConverter.Convert(gooseDesignGeometry.Parts);
            return protoDesignGeometry;
        }
    }
}
