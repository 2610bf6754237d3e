/*
 * Reads the four parts of a schema id of the form /type/name/version/file and builds one back. A
 * version part that does not parse makes the id invalid and its version null.
 */
using BranoTro.Evo.Utilities;

namespace ConnectorRestLib.Tests;

public class SchemaIDTests
{
    [Fact]
    public void Parts_of_a_schema_id_are_read()
    {
        const string id = "/objects/geological-model-meshes/2.2.0/geological-model-meshes.schema.json";

        Assert.True(SchemaID.IsValid(id));
        Assert.Equal("objects", SchemaID.GetType(id));
        Assert.Equal("geological-model-meshes", SchemaID.GetName(id));
        Assert.Equal(new Version(2, 2, 0), SchemaID.GetVersion(id));
        Assert.Equal("2.2.0", SchemaID.GetVersionStr(id));
        Assert.Equal("geological-model-meshes.schema.json", SchemaID.GetFileName(id));
        Assert.True(SchemaID.IsObject(id));
        Assert.False(SchemaID.IsComponent(id));
        // MakeString takes type, version and name in that order, unlike their order in the path.
        Assert.Equal("/elements/pointset/1.0.1/pointset.schema.json", SchemaID.MakeString("elements", "1.0.1", "pointset"));
    }

    [Fact]
    public void Malformed_ids_are_invalid_and_have_no_version()
    {
        Assert.False(SchemaID.IsValid("/objects/pointset/one/pointset.schema.json"));
        Assert.Null(SchemaID.GetVersion("/objects/pointset/one/pointset.schema.json"));
        // An id with only its type part has no version either.
        Assert.Null(SchemaID.GetVersion("/objects"));
    }
}
