#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace BranoTro.EvoService.V1 {

  #region Enums
  /// <summary>
  /// ActionStatus defines various statuses of an action.
  /// </summary>
  public enum ActionStatus {
    [pbr::OriginalName("Success")] Success = 0,
    [pbr::OriginalName("Failure")] Failure = 1,
    [pbr::OriginalName("Cancel")] Cancel = 2,
  }

  #endregion

}

#endregion Designer generated code
