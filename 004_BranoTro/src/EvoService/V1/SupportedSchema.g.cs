#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace BranoTro.EvoService.V1 {

  #region Enums
  /// <summary>
  /// supported schemas
  /// </summary>
  public enum SupportedSchema {
    [pbr::OriginalName("UnspecifiedSchema")] UnspecifiedSchema = 0,
    [pbr::OriginalName("DesignGeometrySchema")] DesignGeometrySchema = 1,
    [pbr::OriginalName("GeologicalSectionsSchema")] GeologicalSectionsSchema = 2,
    [pbr::OriginalName("GeologicalModelMeshesSchema")] GeologicalModelMeshesSchema = 3,
    [pbr::OriginalName("TriangleMeshSchema")] TriangleMeshSchema = 4,
  }

  #endregion

}

#endregion Designer generated code
