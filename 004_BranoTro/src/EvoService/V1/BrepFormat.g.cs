#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace BranoTro.EvoService.V1 {

  #region Enums
  /// <summary>
  /// BrepFormat defines the BRep serialization formats.
  /// </summary>
  public enum BrepFormat {
    [pbr::OriginalName("Raw")] Raw = 0,
    [pbr::OriginalName("Brep")] Brep = 1,
  }

  #endregion

}

#endregion Designer generated code
