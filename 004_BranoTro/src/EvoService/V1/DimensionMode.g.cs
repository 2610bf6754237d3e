#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace BranoTro.EvoService.V1 {

  #region Enums
  /// <summary>
  /// Defines the dimensionality of objects.
  /// </summary>
  public enum DimensionMode {
    [pbr::OriginalName("Unspecified")] Unspecified = 0,
    [pbr::OriginalName("Dim2D")] Dim2D = 1,
    [pbr::OriginalName("Dim3D")] Dim3D = 2,
  }

  #endregion

}

#endregion Designer generated code
