// The native types that Module1.cs names. Their layout lives in the native half of the bridge,
// which can't be had here: Module1 uses them only through pointers, so they are declared empty.
// Enums carry the members Module1 uses.
namespace Geom { internal struct Point3D { } }
namespace d.__l2 { internal struct eb { } }
namespace datatable { internal struct IParamEvaluator { } }
namespace diag
{
  /// <summary>
  /// Two structs share this line, but each is a separate empty type. Like every struct in this
  /// file, its sizeof is 1, so a pointer to one carries only an address.
  /// </summary>
  internal struct DeclareCategoryMask { } internal struct DisableLeakCheck { }
  /// <summary>
  /// IEventSink is declared as a struct, not an interface, so no managed class can implement it.
  /// </summary>
  internal struct IEventSink { }
}
namespace g { internal struct __clr_placement_new_t { } }
namespace gtl
{
  /// <summary>
  /// Short names such as bv and dx are only labels. The same short name in another namespace, as
  /// with std.hh and sys.thread.hh, is a different type.
  /// </summary>
  internal struct bv { } internal struct dx { } internal struct dy { } internal struct ex { }
  internal struct gn { } internal struct gp { } internal struct gs { }
  internal struct handle_ref_counter { } internal struct hm { } internal struct ho { }
  internal struct hp { } internal struct ih { } internal struct ju { }
  /// <summary>
  /// detail is nested in status, so Module1 names it gtl.status.detail, the pointer type that bbt
  /// takes and returns. status itself has no members.
  /// </summary>
  internal struct status { internal struct detail { } } internal struct status_exception { }
}
namespace gtl.impl { internal struct ev { } internal struct he { } internal struct ik { } }
namespace gtl.thread.debug { internal struct scoped_declare_thread_safe { } }
namespace h.k.__l2 { internal struct iz { } }
namespace h.l.__l2 { internal struct ja { } }
namespace h.q.__l2 { internal struct jd { } }
namespace h.r.__l2 { internal struct jb { } }
namespace h.w.__l2 { internal struct jc { } }
namespace ixtador { internal struct ProjectContext { } internal struct ef { } }
namespace ixtador.addins { internal struct AddInsManager { } }
namespace ixtador.data { internal struct ISafeAccess { } internal struct ISafeDocumentAccessor { } }
namespace ixtador.external
{
  /// <summary>
  /// This FieldInfo is ixtador.external.FieldInfo, the struct whose pointer axe receives. It is not
  /// System.Reflection.FieldInfo, which Module1.Declarations also has in scope.
  /// </summary>
  internal struct Argument { } internal struct FieldInfo { } internal struct Method { }
  internal struct MethodArguments { } internal struct Object { }
  internal struct ScopedManagedFPUExceptionDisable { } internal struct Signature { }
  /// <summary>
  /// This struct Type is the one axx takes by pointer. The enum ixtador.external.Variable.Type
  /// below is a separate type.
  /// </summary>
  internal struct Type { }
}
namespace ixtador.external.Variable
{

  /// <summary>
  /// Members take default values in order, Unknown 0 through PlasticStateSet 9, so an integer 3
  /// reads as Double.
  /// </summary>
  internal enum Type { Unknown, Void, Bool, Double, Int32, UInt32, Enum, CString, Adt, PlasticStateSet }
}
namespace ixtador.external.impl
{
  /// <summary>
  /// This Assembly is distinct from System.Reflection.Assembly, which is the type apg returns in
  /// Module1.
  /// </summary>
  internal struct Assembly { } internal struct IMethodArgumentsImpl { }
  internal struct IMethodImpl { } internal struct IObjectImpl { }
  internal struct MethodArgumentsImpl { } internal struct MethodImpl { }
  internal struct ObjectImpl { }
}
namespace ixtador.gid { internal struct ContainerRef { } }
namespace ixtador.impl { internal struct hl { } }
namespace ixtador.label
{
  internal struct LabelInfo { } internal struct dv { } internal struct ee { }
}
namespace ixtador.mngsrv.impl { internal struct GCManager { } internal struct MatrixData { } }
namespace ixtador.mngsrv.impl.ad.__l2 { internal struct ke { } }
namespace ixtador.mngsrv.impl.ae.__l2 { internal struct it { } }
namespace ixtador.projectcontext.impl { internal struct ScopeLockedProjectContext { } }
namespace ixtador.version { internal struct ed { } }
namespace math
{
  internal struct UnitSet { } internal struct dj { }
  internal struct dk { internal struct RefCol { } } internal struct ig { }
}
namespace math.matrix.impl { internal struct ic { } internal struct ie { } }
namespace math.matrix.storage { internal struct eg { } }
namespace math.units.Kind
{

  /// <summary>
  /// Undefined is 0, so a default value reads as Undefined. Length is 1, and the rest follow in
  /// order up to ConcentrationMoleBased at 10.
  /// </summary>
  internal enum Type { Undefined, Length, Force, Mass, Temperature, Volume, Energy, Pressure, Density, ForcePerLength, ConcentrationMoleBased }
}
namespace math.unitset.angle { internal enum Type { } }
namespace math.unitset.energy { internal enum Type { } }
namespace math.unitset.force { internal enum Type { } }
namespace math.unitset.length { internal enum Type { } }
namespace math.unitset.mass { internal enum Type { } }
namespace math.unitset.temperature { internal enum Type { } }
namespace math.unitset.time { internal enum Type { } }
namespace math.unitsystem { internal enum Type { } }
namespace oc { internal struct IOC { internal enum TagType { } } internal struct OCSet { } }
namespace oc.Link { internal enum Type { } }
namespace oc.doc.transaction { internal struct TransactionInfo { } }
namespace oc.view.impl { internal struct OCFwrdViewIterator { } }
namespace std
{
  /// <summary>
  /// Module1 overloads on these pointer types alone, as with awi(std.ew*) and awi(std.dz*), or
  /// awk(std.fk*) and awk(std.dz*). Two of them merged into one type would make those overloads
  /// clash.
  /// </summary>
  internal struct bl { } internal struct bm { } internal struct bn { } internal struct bo { }
  internal struct bp { } internal struct bq { } internal struct bs { } internal struct bt { }
  /// <summary>
  /// dz is the type that Module1's globalVector points to.
  /// </summary>
  internal struct bu { } internal struct bx { } internal struct cy { } internal struct dz { }
  /// <summary>
  /// errc is an enum with no members: default(errc) is 0, and any int casts to it without a check.
  /// </summary>
  internal struct ec { } internal struct ei { } internal enum errc { } internal struct et { }
  internal struct ew { } internal struct fb { } internal struct ff { } internal struct fg { }
  internal struct fi { } internal struct fk { } internal struct fo { } internal struct fr { }
  internal struct fs { } internal struct gl { } internal struct gq { } internal struct gr { }
  internal struct gu { } internal struct gv { } internal struct gx { } internal struct gy { }
  internal struct hc { } internal struct hg { } internal struct hh { } internal struct hi { }
  internal struct hn { } internal struct hq { } internal struct hr { } internal struct hs { }
  internal struct hw { } internal struct hx { } internal struct ia { } internal struct il { }
  internal struct im { } internal struct iu { } internal struct je { } internal struct jf { }
  internal struct jg { } internal struct jh { } internal struct ji { } internal struct jv { }
  internal struct jw { } internal struct jx { } internal struct jz { } internal struct ka { }
  internal struct kb { } internal struct kd { } internal struct kf { } internal struct kh { }
  internal struct ki { }
}
namespace std.br { internal struct _Bxty { } }
namespace std.bz { internal struct _Bxty { } }
namespace sys.@file { internal struct TrustedPathResult { } }
namespace sys.thread { internal struct hh { } }
namespace sys.thread.exclusiveaccess { internal struct hz { } }
namespace tablecontext { internal struct ScopedAccess { } }


/// <summary>
/// This global enum over uint has no members and is a different type from the Ixtador.DataParamType
/// class. Any uint, including the IDs that class holds, casts to it.
/// </summary>
internal enum DataParamType : uint { }
/// <summary>
/// Uninitialized is 0, the value that the static __scrt_current_native_startup_state starts with.
/// Initializing is 1 and Initialized is 2.
/// </summary>
internal enum __scrt_native_startup_state { Uninitialized, Initializing, Initialized }
internal struct GID { } internal struct GGID { } internal struct GSDocument { } internal struct GSContainerManager { }
internal struct IApp { } internal struct IFn { } internal struct IDeepTableContext { } internal struct FnImpl { }
internal struct FnConst { } internal struct __std_exception_data { } internal struct _s__ThrowInfo { }
internal struct _EXCEPTION_POINTERS { }
// Slots holding a GCHandle to a managed object (a handler, type, method, array, object or message).
internal struct ObjectHandleSlot { } internal struct TypeHandleSlot { } internal struct MethodInfoHandleSlot { }
internal struct ArrayHandleSlot { } internal struct MessageHandleSlot { }
internal struct InitializeHandlerSlot { } internal struct CalculateHandlerSlot { } internal struct ForceHandlerSlot { }
internal struct ShearForceHandlerSlot { } internal struct LocalizedForceHandlerSlot { }
internal struct UpdateStressesHandlerSlot { } internal struct CalculateMatrixHandlerSlot { }
