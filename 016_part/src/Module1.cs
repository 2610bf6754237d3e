/*
 * Collects the interop layer of a mixed managed and native C++ module. It declares native routines
 * as externs and adds small helpers for allocation, strings, vectors, reference-counted handles
 * and GCHandle slots, which let native memory hold managed delegates, types and objects.
 * Reference-counted handles keep a 32-bit count at the start of the object they point to: copies
 * raise it, and ReleaseHandle and its siblings lower it and destroy the object when the count was
 * below 2. Module load runs through InitializeLanguageSupport, which keeps a failure message in a
 * GCHandle slot, counts loads in loadCount and undoes the count when loading fails. OnDomainUnload
 * and DomainUnloadCleanup run exit callbacks and reset state, _initatexit_m and
 * _initatexit_app_domain set up exit lists, and AddLockReference and RemoveLockReference
 * reference-count a shared lock object.
 */
using System;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.ConstrainedExecution;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
using System.Threading;

#pragma warning disable CS0109

internal unsafe partial class Module1
{
    /// <summary>
    /// FixedAddressValueType keeps each of these statics at one fixed address, so native code can
    /// hold pointers to them. OnDomainUnload swaps this one to 1 with Interlocked.Exchange, so only
    /// the first unload notification goes on; ResetUninitializeGuard sets it back to 0.
    /// </summary>
    [FixedAddressValueType]
    internal static int uninitializeGuard;
    /// <summary>
    /// ResetVtablesProgress sets this back to its default value.
    /// </summary>
    [FixedAddressValueType]
    internal static b.Progress vtablesProgress;
    /// <summary>
    /// ResetNativeProgress sets this back to its default value.
    /// </summary>
    [FixedAddressValueType]
    internal static b.Progress nativeProgress;
    /// <summary>
    /// While this is 0, OnDomainUnload returns at once and runs no exit work;
    /// ResetDomainRegistration sets it back to 0.
    /// </summary>
    [FixedAddressValueType]
    internal static int domainRegistered;
    /// <summary>
    /// ResetInitializedFlag sets this back to false.
    /// </summary>
    [FixedAddressValueType]
    internal static bool initializedFlag;
    [FixedAddressValueType]
    internal static b.Progress perProcessProgress;
    [FixedAddressValueType]
    internal static b.Progress perAppDomainProgress;
    /// <summary>
    /// Marks the end of the used part of the per-domain exit list. _initatexit_app_domain sets it
    /// equal to the begin pointer, and equal begin and end mean the list holds no entries yet.
    /// </summary>
    [FixedAddressValueType]
    internal static delegate*<void>* __onexitend_app_domain;
    /// <summary>
    /// Holds the lock object's GCHandle in pointer form. GetLockHandle treats null as no handle,
    /// and SetLockObject zeroes it before it calls btn with the new object.
    /// </summary>
    [FixedAddressValueType]
    internal static void* lockHandle;
    /// <summary>
    /// Counts outstanding AddLockReference calls. RemoveLockReference calls btp when the count
    /// falls back to 0, and AddLockReference resets it to 0 when it creates a new lock object.
    /// </summary>
    [FixedAddressValueType]
    internal static int lockRefCount;
    /// <summary>
    /// Slot capacity of the per-domain exit list. _initatexit_app_domain sets it to 32 when it
    /// allocates the 256-byte list.
    /// </summary>
    [FixedAddressValueType]
    internal static ulong __exit_list_size_app_domain;
    /// <summary>
    /// Start of the per-domain exit list. It is stored in the form EncodePointer returns, so it
    /// must go through DecodePointer before anything dereferences it.
    /// </summary>
    [FixedAddressValueType]
    internal static delegate*<void>* __onexitbegin_app_domain;

    /// <summary>
    /// Windows DecodePointer turns a value made by EncodePointer in the same process back into the
    /// raw pointer; the exit-list begin pointers in this class are stored encoded.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    [System.Runtime.InteropServices.DllImport("KERNEL32.dll", EntryPoint = "DecodePointer")]
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    [System.Security.SecurityCritical]
    public static extern void* DecodePointer(
      void* _Ptr);

    /// <summary>
    /// Windows EncodePointer returns an encoded form of the pointer that only DecodePointer in the
    /// same process turns back; _initatexit_m and _initatexit_app_domain store their list pointers
    /// this way.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    [System.Runtime.InteropServices.DllImport("KERNEL32.dll", EntryPoint = "EncodePointer")]
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    [System.Security.SecurityCritical]
    public static extern void* EncodePointer(
      void* _Ptr);

    /// <summary>
    /// Externs marked MethodImplOptions.Unmanaged without DllImport are implemented in unmanaged
    /// code, and PreserveSig keeps their signatures exactly as declared, with no HRESULT
    /// translation. ReleaseHandle calls this one with 1 as the second argument once the last
    /// reference to a status detail is released.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void* DestroyStatusDetail(gtl.status.detail* p0,
      uint p1);

    /// <summary>
    /// The DllImport externs in this class use the cdecl calling convention and set SetLastError,
    /// so the marshaller saves the thread's last Win32 error after each call for
    /// Marshal.GetLastWin32Error.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern void ThrowStatusException(gtl.status_exception* p0);

    /// <summary>
    /// Raises a native C++ exception from an exception object and its throw descriptor; control
    /// does not come back through a normal return.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern void _CxxThrowException(
      void* p0,
      _s__ThrowInfo* p1);

    /// <summary>
    /// Native sized deallocation. The Delete* helpers in this class pass the exact byte size of the
    /// object they free, such as 16, 24, 40 or 80 bytes.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void delete(void* p0,
      ulong p1);

    [SuppressUnmanagedCodeSecurity]
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern void __std_exception_copy(
      __std_exception_data* p0,
      __std_exception_data* p1);

    [SuppressUnmanagedCodeSecurity]
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern void RaiseLengthError(sbyte* p0);

    /// <summary>
    /// Native allocation. Allocate uses it for requests below 4096 bytes, and ConstructStatus uses
    /// it for its 240-byte detail block, where a null result becomes a null status.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void* @new(ulong p0);

    [SuppressUnmanagedCodeSecurity]
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern void _invoke_watson(
      char* p0,
      char* p1,
      char* p2,
      uint p3,
      ulong p4);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void DeallocateBytes(void* p0,
      ulong p1);

    [SuppressUnmanagedCodeSecurity]
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern void __std_exception_destroy(
      __std_exception_data* p0);

    /// <summary>
    /// The Construct* externs take the storage to initialize as their first parameter and return a
    /// pointer of that same type.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern ixtador.label.LabelInfo* ConstructLabelInfo(ixtador.label.LabelInfo* p0,
      std.bn* p1,
      std.bn* p2);

    /// <summary>
    /// The bool p4 is marshalled as one byte (UnmanagedType.U1), the size of a native bool, instead
    /// of the default four-byte Win32 BOOL.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern ixtador.external.FieldInfo* ConstructFieldInfo(
      ixtador.external.FieldInfo* p0,
      std.bn* p1,
      std.bn* p2,
      ixtador.external.Variable.Type p3,
      [MarshalAs(UnmanagedType.U1)] bool p4);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern ixtador.label.dv* ConstructLabelList(ixtador.label.dv* p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void DestroyLabelList(ixtador.label.dv* p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern ixtador.external.Argument* ConstructArgument(
      ixtador.external.Argument* p0,
      ixtador.external.Variable.Type p1);

    /// <summary>
    /// Takes six Argument values by value, not by pointer, so each one is copied into the call.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern ixtador.external.Signature* ConstructSignature(
      ixtador.external.Signature* p0,
      ixtador.external.Argument p1,
      ixtador.external.Argument p2,
      ixtador.external.Argument p3,
      ixtador.external.Argument p4,
      ixtador.external.Argument p5,
      ixtador.external.Argument p6);

    /// <summary>
    /// Takes the destination Argument as p1 and returns a pointer of the same type, the same shape
    /// GetArgument uses with its index p2.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern ixtador.external.Argument* GetReturnArgument(
      ixtador.external.Signature* p0,
      ixtador.external.Argument* p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int GetArgumentCount(
      ixtador.external.Signature* p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern ixtador.external.Argument* GetArgument(
      ixtador.external.Signature* p0,
      ixtador.external.Argument* p1,
      int p2);

    /// <summary>
    /// The As* and Get*Impl externs below move between interface and implementation pointers of the
    /// same external object.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern ixtador.external.impl.IMethodArgumentsImpl* GetMethodArgumentsImpl(
      ixtador.external.MethodArguments* p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern ixtador.external.Method* ConstructMethod(
      ixtador.external.Method* p0,
      ixtador.external.impl.IMethodImpl* p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern ixtador.external.impl.IMethodImpl* GetMethodImpl(
      ixtador.external.Method* p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void DestroyMethod(ixtador.external.Method* p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern ixtador.external.Object* ConstructObject(
      ixtador.external.Object* p0,
      ixtador.external.impl.IObjectImpl* p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern ixtador.external.impl.IObjectImpl* GetObjectImpl(
      ixtador.external.Object* p0);

    /// <summary>
    /// Takes two int dimensions and a pointer to doubles; MatrixData pointers made here are checked
    /// and resized by EnsureMatrixSize and read by GetMatrixElement.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern ixtador.mngsrv.impl.MatrixData* ConstructMatrixData(
      ixtador.mngsrv.impl.MatrixData* p0,
      int p1,
      int p2,
      double* p3);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void DestroyMatrixData(ixtador.mngsrv.impl.MatrixData* p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern ixtador.mngsrv.impl.MatrixData* CopyMatrixData(
      ixtador.mngsrv.impl.MatrixData* p0,
      ixtador.mngsrv.impl.MatrixData* p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern math.dk* CopyMatrix(math.dk* p0,
      math.dk* p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern std.bn* ConstructString(std.bn* p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void ResetDouble(double* p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void ResetInt32(int* p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void ResetUInt32(uint* p0);

    /// <summary>
    /// Parse and Read/Write externs take a gtl.status destination as p0 and return a gtl.status
    /// pointer. That status holds a reference-counted detail, so DestroyStatus, CopyConstructStatus
    /// and CopyStatusTo govern its lifetime.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern gtl.status* ParseBool(
      gtl.status* p0,
      std.bn* p1,
      bool* p2);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern gtl.status* ParseDouble(
      gtl.status* p0,
      std.bn* p1,
      double* p2);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern gtl.status* ParseInt32(gtl.status* p0,
      std.bn* p1,
      int* p2);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern gtl.status* ParseUInt32(gtl.status* p0,
      std.bn* p1,
      uint* p2);

    /// <summary>
    /// The [return: MarshalAs(UnmanagedType.U1)] on this and similar externs reads a one-byte
    /// native bool result.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static extern bool IsVectorEmpty(std.dz* p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern ixtador.external.impl.MethodArgumentsImpl* AsMethodArgumentsImpl(
      ixtador.external.impl.IMethodArgumentsImpl** p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern ixtador.external.impl.ObjectImpl* AsObjectImpl(
      ixtador.external.impl.IObjectImpl** p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern ixtador.external.impl.MethodImpl* AsMethodImpl(
      ixtador.external.impl.IMethodImpl** p0);

    /// <summary>
    /// The four SetVersion* externs each write one 16-bit part; ConstructVersionFrom calls them in
    /// the order major, minor, build, revision after ConstructVersion.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void SetVersionBuild(ixtador.version.ed* p0,
      ushort p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void SetVersionRevision(ixtador.version.ed* p0,
      ushort p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void SetVersionMinor(ixtador.version.ed* p0,
      ushort p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void SetVersionMajor(ixtador.version.ed* p0,
      ushort p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern ushort GetVersionPart(ixtador.version.ed* p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern ixtador.version.ed* ConstructVersion(
      ixtador.version.ed* p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern double* GetColumnElement(
      math.dk.RefCol* p0,
      int p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void InitFieldList(ixtador.label.ee* p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void AddField(ixtador.label.ee* p0,
      ixtador.external.FieldInfo* p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static extern bool IsTypeSupported(
      ixtador.ef* p0,
      ixtador.external.Variable.Type p1);

    /// <summary>
    /// Fills the gtl.ex view passed as p1 from the matrix p0; GetViewRows and GetViewColumns read
    /// the view's dimensions.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern gtl.ex* GetMatrixView(
      math.dj* p0,
      gtl.ex* p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern uint GetViewRows(math.dj* p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern uint GetViewColumns(math.dj* p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern math.matrix.storage.eg* GetMatrixStorage(
      math.dk* p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern uint GetMatrixRows(math.dk* p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern uint GetMatrixColumns(math.dk* p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern math.dk.RefCol* GetMatrixColumn(
      math.dk* p0,
      math.dk.RefCol* p1,
      int p2);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void ClearLabelList(ixtador.label.dv* p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void AddLabel(ixtador.label.dv* p0,
      ixtador.label.LabelInfo* p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern double* GetStorageData(
      math.matrix.storage.eg* p0);

    [SuppressUnmanagedCodeSecurity]
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern void FormatInt64(std.bn* p0,
      long* p1,
      int p2);

    [SuppressUnmanagedCodeSecurity]
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern void FormatUInt64(std.bn* p0,
      ulong* p1,
      int p2);

    /// <summary>
    /// These std.bo-source parsers report through a std.errc result instead of a gtl.status;
    /// matching overloads for a std.bu source appear further down.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern std.errc ParseDoubleValue(
      double* p0,
      std.bo* p1);

    [SuppressUnmanagedCodeSecurity]
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern std.errc ParseUInt64Value(
      ulong* p0,
      std.bo* p1);

    [SuppressUnmanagedCodeSecurity]
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern std.errc ParseInt64Value(
      long* p0,
      std.bo* p1);

    /// <summary>
    /// PopCount calls this when __isa_available is at least 5 and calls CountBitsFallback
    /// otherwise.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int CountBitsPopcnt(uint p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int CountBitsFallback(uint p0);

    [SuppressUnmanagedCodeSecurity]
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern std.bn* FormatUInt32(std.bn* p0,
      uint p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern std.bn* ConstructStringFromView(std.bs* p0,
      ulong p1);

    /// <summary>
    /// InitializeFpuExceptionControl reads this through QueryFpuExceptionControl and caches the
    /// answer in fpuExceptionControlEnabled, which gates both FPU scope helpers.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static extern bool IsFpuExceptionControlEnabled();

    [SuppressUnmanagedCodeSecurity]
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern sys.@file.TrustedPathResult ResolveTrustedPath(std.bn* p0,
      std.dz* p1,
      std.bn* p2);

    [SuppressUnmanagedCodeSecurity]
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern std.bn* GetAddInPath(ixtador.addins.AddInsManager* p0,
      std.bn* p1);

    [SuppressUnmanagedCodeSecurity]
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern ixtador.addins.AddInsManager* GetAddInsManager();

    [SuppressUnmanagedCodeSecurity]
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern std.bn* GetAddInFolder(ixtador.addins.AddInsManager* p0,
      std.bn* p1);

    /// <summary>
    /// Receives the 32-bit value that ConstructFpuExceptionDisable saved from DisableFpuExceptions.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern uint RestoreFpuControl(uint p0);

    [SuppressUnmanagedCodeSecurity]
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern uint DisableFpuExceptions();

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern gtl.status* CopyStatus(gtl.status* p0,
      gtl.status* p1);

    /// <summary>
    /// Standard C memmove copies p2 bytes and allows the source and destination to overlap;
    /// MoveWideChars and MoveNarrowChars build on it.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern void* memmove(void* p0,
      void* p1,
      ulong p2);

    [SuppressUnmanagedCodeSecurity]
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern IApp* GetApp();

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern gtl.status* ParseDataParamType(gtl.status* p0,
      std.bm* p1,
      DataParamType* p2);

    [SuppressUnmanagedCodeSecurity]
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern void IxtadorVars_InitializeGlobals();

    [SuppressUnmanagedCodeSecurity]
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern std.bm* ConvertToWideString(std.bm* p0,
      std.bn* p1);

    /// <summary>
    /// CreateParamTypes uses this to turn each raw uint of its input array into a DataParamType.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern DataParamType as_DataParamType(uint p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern GID* MissingGID(GID* p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern ixtador.external.impl.Assembly* GetExternalAssembly();

    /// <summary>
    /// CreateParamTypes sizes the list with its input array's length and then fills each entry with
    /// SetParamType.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern std.gr* CreateParamTypeList(uint p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void SetParamType(std.gr* p0,
      uint p1,
      DataParamType p2);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void DestroyParamTypeList(std.gr* p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static extern bool IsMissingDouble(double* p0);

    [SuppressUnmanagedCodeSecurity]
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern void ThrowOutOfRange(sbyte* p0);

    [SuppressUnmanagedCodeSecurity]
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern std.bn* UInt32ToString(std.bn* p0,
      uint p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void InitializeDataTables();

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void RegisterDataTable(uint p0,
      int p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void* GetDataTable(uint p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void SetDataTable(uint p0,
      void* p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void ReleaseDataTables();

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern double EvaluateTable3D(void* p0,
      double p1,
      double p2,
      double p3,
      DataParamType p4);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern double EvaluateTable2D(void* p0,
      double p1,
      double p2,
      DataParamType p3);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern double EvaluateTableAt(void* p0,
      uint p1,
      DataParamType p2);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void* OpenDataTable(std.bn* p0,
      uint p1,
      uint p2);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void SetTableValue(void* p0,
      uint p1,
      DataParamType p2,
      double p3);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void* CreateDataTable(DataParamType p0,
      std.gr* p1,
      uint p2);

    /// <summary>
    /// CleanupTrackedTables calls this for each nonzero pointer it takes out of the tracking set.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void DestroyDataTable(void* p0);

    /// <summary>
    /// CreateParamTypes evaluates this on every loop test to bound its uint index.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern uint ToUInt32(int p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern GID* ConstructGid(GID* p0,
      ulong p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void ReleaseFunction(IFn* p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern std.gu* CopyFunctionPtr(std.gu* p0,
      std.gu* p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void DestroyFunctionPtr(std.gu* p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern gtl.gn* ConstructOptionalDouble(gtl.gn* p0,
      double* p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern gtl.gn* AssignOptionalDouble(gtl.gn* p0,
      double* p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern gtl.gp* ConstructBoundedDouble(gtl.gp* p0,
      double* p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern gtl.gp* AssignBoundedDouble(gtl.gp* p0,
      double* p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern GID* GetGidFromIterator(std.gl p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern gtl.impl.he* ConstructThreadHolder(gtl.impl.he* p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern sys.thread.hh* GetCurrentThreadToken();

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern std.gl* FindInMap(std.gq* p0,
      std.gl* p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void* GetHeldPointer(gtl.impl.he* p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void ReleaseThread(sys.thread.hh* p0);

    /// <summary>
    /// ReleaseExclusiveAccess asks this before ReleaseExclusive, so the answer reflects ownership
    /// while the access is still held.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static extern bool IsExclusiveOwner(sys.thread.exclusiveaccess.hz* p0,
      sys.thread.hh* p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void ReleaseExclusive(
      sys.thread.exclusiveaccess.hz* p0,
      sys.thread.hh* p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void TransferExclusive(
      sys.thread.exclusiveaccess.hz* p0,
      sys.thread.exclusiveaccess.hz* p1);

    /// <summary>
    /// ConstructExclusiveAccess calls this before it stores the thread token in the guard's first
    /// word.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern sys.thread.exclusiveaccess.hz* AcquireExclusive(
      sys.thread.exclusiveaccess.hz* p0,
      sys.thread.hh* p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void DestroyTree(std.ia* p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void DestroyThreadHolder(gtl.impl.he p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern std.hw* CopyHandle(std.hw* p0,
      std.hw* p1);

    /// <summary>
    /// ConstructThreadSafeScope saves this call's result in its one-byte scope object, and
    /// DestroyThreadSafeScope passes the saved value back in when the scope ends.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static extern bool SetThreadSafeDeclared([MarshalAs(UnmanagedType.U1)] bool p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern ixtador.data.ISafeDocumentAccessor* GetDocumentAccessor(
      ixtador.data.ISafeAccess* p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern GID* GetTableGid(tablecontext.ScopedAccess* p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern GID* GetContextGid(tablecontext.ScopedAccess* p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static extern bool HasTableContext(IDeepTableContext** p0);

    [SuppressUnmanagedCodeSecurity]
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern gtl.status* InitializeFunction(FnImpl* p0,
      gtl.status* p1);

    [SuppressUnmanagedCodeSecurity]
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern tablecontext.ScopedAccess* GetScopedAccess();

    /// <summary>
    /// The native runtime dynamic-cast entry point: it takes an object pointer, an offset and two
    /// type descriptors, and returns the adjusted pointer.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern void* __RTDynamicCast(void* p0,
      int p1,
      void* p2,
      void* p3,
      int p4);

    [SuppressUnmanagedCodeSecurity]
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern ixtador.data.ISafeAccess* GetSafeAccess();

    [SuppressUnmanagedCodeSecurity]
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern std.bn* GetStatusMessage(gtl.status.detail* p0,
      std.bn* p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static extern bool IsValidParamType(DataParamType p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern std.bn* ParamTypeToString(std.bn* p0,
      DataParamType p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern std.bn* ParamTypePtrToString(std.bn* p0,
      DataParamType* p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static extern bool IsMissingGid(GID* p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void* FindTable(uint p0,
      DataParamType p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void* FindOrCreateTable(uint p0,
      DataParamType p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static extern bool TableHasParam(void* p0,
      DataParamType p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void* GetTableForParam(uint p0,
      DataParamType p1);

    [SuppressUnmanagedCodeSecurity]
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern std.bn* StringFromView(std.bn* p0,
      std.bu* p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int GetDefaultFlags();

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int GetReallocFlags();

    /// <summary>
    /// EnsureMatrixSize asks this whether the caller's flags allow replacing a matrix whose shape
    /// differs from the requested one.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static extern bool CanReallocate(int p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static extern bool MatrixDataEquals(
      ixtador.mngsrv.impl.MatrixData* p0,
      ixtador.mngsrv.impl.MatrixData* p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static extern bool IsMatrixDataEmpty(
      ixtador.mngsrv.impl.MatrixData* p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern ulong GetMatrixDataSize(
      ixtador.mngsrv.impl.MatrixData* p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int GetMatrixDataRows(
      ixtador.mngsrv.impl.MatrixData* p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int GetMatrixDataColumns(
      ixtador.mngsrv.impl.MatrixData* p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern double* GetMatrixDataElement(
      ixtador.mngsrv.impl.MatrixData* p0,
      int p1,
      int p2);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern double* GetMatrixDataBegin(
      ixtador.mngsrv.impl.MatrixData* p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern double* GetMatrixDataEnd(
      ixtador.mngsrv.impl.MatrixData* p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void ClearMatrixData(
      ixtador.mngsrv.impl.MatrixData* p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern math.dk* ToMatrix(
      ixtador.mngsrv.impl.MatrixData* p0,
      math.dk* p1);

    /// <summary>
    /// EnsureMatrixSize stores the pointer this returns back into the caller's IntPtr.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern ixtador.mngsrv.impl.MatrixData* ResizeMatrixData(
      ixtador.mngsrv.impl.MatrixData* p0,
      int p1,
      int p2);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void ReleaseMatrixData(
      ixtador.mngsrv.impl.MatrixData** p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern math.ig* ConstructTranspose(math.ig* p0,
      math.dk* p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void AssignTranspose(math.dk* p0,
      math.ig* p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void MultiplyMatrices(math.dk* p0,
      math.dk* p1,
      math.dk* p2);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void ScaleMatrix(math.dk* p0,
      double* p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void AddMatrices(math.dk* p0,
      math.dk* p1,
      math.dk* p2);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void AddToMatrix(math.dk* p0,
      math.dk* p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void SubtractMatrices(math.dk* p0,
      math.dk* p1,
      math.dk* p2);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void SubtractFromMatrix(math.dk* p0,
      math.dk* p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void DestroyMatrix(math.dk* p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern math.dk* ConstructMatrix(math.dk* p0,
      double** p1,
      ulong* p2,
      int* p3);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern double DotProduct(math.dk* p0,
      math.dk* p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern long IteratorDistance(math.matrix.impl.ie* p0,
      math.matrix.impl.ie* p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static extern bool IteratorEquals(
      math.matrix.impl.ie* p0,
      math.matrix.impl.ie* p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern double* IteratorValue(
      math.matrix.impl.ie* p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern math.matrix.impl.ie* IteratorIncrement(
      math.matrix.impl.ie* p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern double* ConstIteratorValue(math.matrix.impl.ic* p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern math.matrix.impl.ic* ConstIteratorIncrement(
      math.matrix.impl.ic* p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern GGID* ConstructGgid(GGID* p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern GGID* ConstructGgid(GGID* p0, GID* p1,
      GID* p2);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern oc.OCSet* GetOCSet(oc.IOC* p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern gtl.status* ReadGid(gtl.status* p0,
      oc.IOC* p1,
      GID* p2);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern gtl.status* WriteGid(gtl.status* p0,
      oc.IOC* p1,
      GID* p2);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern gtl.status* ReadGgid(gtl.status* p0,
      oc.IOC* p1,
      GGID* p2);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern gtl.status* WriteGgid(gtl.status* p0,
      oc.IOC* p1,
      GGID* p2);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern ixtador.gid.ContainerRef* ConstructContainerRef(
      ixtador.gid.ContainerRef* p0,
      GID* p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void DestroyScopeLockedProjectContext(
      ixtador.projectcontext.impl.ScopeLockedProjectContext* p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void DestroyTransactionInfo(
      oc.doc.transaction.TransactionInfo* p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void DestroyCategoryMask(diag.DeclareCategoryMask* p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void SetTag(oc.IOC* p0,
      sbyte* p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern std.bn* GetObjectPath(std.bn* p0,
      oc.IOC* p1,
      ixtador.data.ISafeDocumentAccessor* p2);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void DestroyScopeGuard(
      ixtador.mngsrv.impl.ae.__l2.it* p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int GetCurrentContextId();

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern ixtador.impl.hl* ConstructProjectScope(ixtador.impl.hl* p0,
      ixtador.ProjectContext* p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void DestroyProjectScope(std.hi* p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern gtl.status* ReadInt64(gtl.status* p0,
      oc.IOC* p1,
      long* p2);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern gtl.status* ReadInt32(gtl.status* p0,
      oc.IOC* p1,
      int* p2);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern gtl.status* WriteInt32(gtl.status* p0,
      oc.IOC* p1,
      int* p2);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern gtl.status* ReadBool(gtl.status* p0,
      oc.IOC* p1,
      bool* p2);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern gtl.status* WriteBool(gtl.status* p0,
      oc.IOC* p1,
      bool* p2);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern gtl.status* ReadDouble(gtl.status* p0,
      oc.IOC* p1,
      double* p2);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern gtl.status* WriteDouble(gtl.status* p0,
      oc.IOC* p1,
      double* p2);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern gtl.status* ReadString(gtl.status* p0,
      oc.IOC* p1,
      std.bn* p2);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern gtl.status* WriteString(gtl.status* p0,
      oc.IOC* p1,
      std.bn* p2);

    /// <summary>
    /// These overloads read from a std.bu source. ParsePointer forwards to ParsePointerValue with
    /// its arguments swapped into this output-first order.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern std.errc ParseDoubleValue(
      double* p0,
      std.bu* p1);

    [SuppressUnmanagedCodeSecurity]
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern std.errc ParseInt64Value(
      long* p0,
      std.bu* p1);

    [SuppressUnmanagedCodeSecurity]
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern std.errc ParseUInt64Value(
      ulong* p0,
      std.bu* p1);

    [SuppressUnmanagedCodeSecurity]
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern std.errc ParsePointerValue(void** p0,
      std.bu* p1);

    [SuppressUnmanagedCodeSecurity]
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern void CommitTransaction(
      oc.doc.transaction.TransactionInfo* p0);

    [SuppressUnmanagedCodeSecurity]
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern oc.doc.transaction.TransactionInfo*
      BeginTransaction(oc.doc.transaction.TransactionInfo* p0,
      gtl.gs* p1);

    [SuppressUnmanagedCodeSecurity]
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern diag.IEventSink* GetEventSink();

    [SuppressUnmanagedCodeSecurity]
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern gtl.gs* FindChild(oc.OCSet* p0,
      gtl.gs* p1,
      gtl.gs* p2,
      std.bn* p3);

    [SuppressUnmanagedCodeSecurity]
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern void FormatInt32(std.bn* p0,
      int* p1,
      int p2);

    [SuppressUnmanagedCodeSecurity]
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern gtl.status* GetObjectCount(oc.IOC* p0,
      gtl.status* p1,
      ulong* p2);

    [SuppressUnmanagedCodeSecurity]
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern GSContainerManager* GetContainerManager(
      ixtador.gid.ContainerRef* p0);

    [SuppressUnmanagedCodeSecurity]
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern gtl.hp* LockContainerManager(GSContainerManager* p0,
      gtl.hp* p1);

    [SuppressUnmanagedCodeSecurity]
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern GGID* GetLinkedGgid(GGID* p0,
      gtl.gs* p1,
      oc.Link.Type p2);

    [SuppressUnmanagedCodeSecurity]
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern diag.DeclareCategoryMask* ConstructCategoryMask(
      diag.DeclareCategoryMask* p0,
      sbyte* p1);

    [SuppressUnmanagedCodeSecurity]
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern std.bm* ConstructWideString(std.bm* p0,
      sbyte* p1,
      ulong p2);

    [SuppressUnmanagedCodeSecurity]
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern ulong GetStringLength(sbyte* p0,
      ulong p1);

    [SuppressUnmanagedCodeSecurity]
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern std.bn* NarrowString(std.bn* p0,
      std.bm* p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern oc.IOC* GetIteratorObject(
      oc.view.impl.OCFwrdViewIterator* p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern oc.view.impl.OCFwrdViewIterator* ConstructViewIterator(
      oc.view.impl.OCFwrdViewIterator* p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void DestroyViewIterator(
      oc.view.impl.OCFwrdViewIterator* p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern oc.view.impl.OCFwrdViewIterator* CopyViewIterator(
      oc.view.impl.OCFwrdViewIterator* p0,
      oc.view.impl.OCFwrdViewIterator* p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern oc.view.impl.OCFwrdViewIterator* AdvanceViewIterator(
      oc.view.impl.OCFwrdViewIterator* p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern oc.IOC* DereferenceViewIterator(
      oc.view.impl.OCFwrdViewIterator* p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static extern bool ViewIteratorEquals(
      oc.view.impl.OCFwrdViewIterator* p0,
      oc.view.impl.OCFwrdViewIterator* p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern
      oc.view.impl.OCFwrdViewIterator* ConstructViewIteratorFor(
      oc.view.impl.OCFwrdViewIterator* p0,
      gtl.gs* p1,
      int p2);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern
      oc.view.impl.OCFwrdViewIterator* EndViewIterator(
      oc.view.impl.OCFwrdViewIterator* p0);

    [SuppressUnmanagedCodeSecurity]
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern std.bn* GetTagName(oc.IOC* p0,
      std.bn* p1,
      oc.IOC.TagType p2);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern Geom.Point3D* ConstructPoint(Geom.Point3D* p0,
      double p1,
      double p2,
      double p3);

    /// <summary>
    /// The three bools are marshalled as single bytes; the 2D variant takes two fewer doubles.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void* CreateCurve3D(
      [MarshalAs(UnmanagedType.U1)] bool p0,
      [MarshalAs(UnmanagedType.U1)] bool p1,
      [MarshalAs(UnmanagedType.U1)] bool p2,
      double p3,
      double p4,
      double p5,
      double p6,
      double p7,
      double p8,
      double p9);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void* CreateCurve2D(
      [MarshalAs(UnmanagedType.U1)] bool p0,
      [MarshalAs(UnmanagedType.U1)] bool p1,
      [MarshalAs(UnmanagedType.U1)] bool p2,
      double p3,
      double p4,
      double p5,
      double p6,
      double p7);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern Geom.Point3D* ProjectPoint(Geom.Point3D* p0,
      void* p1,
      Geom.Point3D* p2,
      Geom.Point3D* p3,
      double p4,
      double p5,
      Geom.Point3D* p6);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern Geom.Point3D* ProjectPointOnCurve(Geom.Point3D* p0,
      void* p1,
      Geom.Point3D* p2,
      Geom.Point3D* p3,
      double p4,
      double p5,
      Geom.Point3D* p6);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void DestroyCurve(void* p0);

    [SuppressUnmanagedCodeSecurity]
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern FnConst* ConstructConstFunction(FnConst* p0,
      double* p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern double MissingDouble();

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern tablecontext.ScopedAccess* GetCurrentScopedAccess();

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern uint* GetTableIdAt(std.kd* p0,
      ulong p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void
      ResetLengthUnit(math.unitset.length.Type* p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void ResetTimeUnit(math.unitset.time.Type* p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void ResetForceUnit(
      math.unitset.force.Type* p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void
      ResetTemperatureUnit(math.unitset.temperature.Type* p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void ResetMassUnit(
      math.unitset.mass.Type* p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void ResetEnergyUnit(
      math.unitset.energy.Type* p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void ResetAngleUnit(
      math.unitset.angle.Type* p0);

    [SuppressUnmanagedCodeSecurity]
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern double ConvertUnits(
      math.units.Kind.Type p0,
      double p1,
      math.UnitSet* p2,
      math.UnitSet* p3);

    [SuppressUnmanagedCodeSecurity]
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern math.UnitSet* GetUnitSet(
      math.unitsystem.Type p0);

    [SuppressUnmanagedCodeSecurity]
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern void InitializeDiagnostics();

    [SuppressUnmanagedCodeSecurity]
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern void DestroyDisableLeakCheck(diag.DisableLeakCheck* p0);

    [SuppressUnmanagedCodeSecurity]
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern diag.DisableLeakCheck* ConstructDisableLeakCheck(diag.DisableLeakCheck* p0);

    [SuppressUnmanagedCodeSecurity]
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern gtl.status* AppendStatus(gtl.status* p0,
      gtl.status* p1,
      std.cy* p2);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void* _getFiberPtrId();

    /// <summary>
    /// DomainUnloadCleanup calls this only while amk is set; it then marks native startup
    /// Uninitialized and clears amk.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern void _cexit();

    [SuppressUnmanagedCodeSecurity]
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern void Sleep(uint p0);

    [SuppressUnmanagedCodeSecurity]
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern void abort();

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void __security_init_cookie();

    [SuppressUnmanagedCodeSecurity]
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern int __FrameUnwindFilter(
      _EXCEPTION_POINTERS* p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void _Init_thread_wait_v2();

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void _Init_thread_notify();

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void _Init_thread_unlock();

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void _Init_thread_lock();

    /// <summary>
    /// Nothing is copied from other; the method only returns self, so assignments can be chained.
    /// </summary>
    [SpecialName]
    internal static std.bl* CopyAllocator(std.bl* self,
      std.bl* other)
    {
        return self;
    }

    /// <summary>
    /// Allocates one byte more than the requested capacity, then lowers *_Capacity again, so the
    /// caller's capacity excludes the extra byte. Example: capacity 15 allocates 16 bytes through
    /// Allocate, and *_Capacity reads 15 on return.
    /// </summary>
    internal static sbyte* AllocateNarrowBuffer(std.bq* _Al,
      ulong* _Capacity)
    {
        *_Capacity = *_Capacity + 1UL;
        void* buffer = Allocate(*_Capacity);
        *_Capacity = *_Capacity - 1UL;
        return (sbyte*)buffer;
    }

    /// <summary>
    /// Fixed size ceiling for wide strings, equal to long.MaxValue.
    /// </summary>
    internal static ulong WideStringMaxSize(std.bm* self)
    {
        return 9223372036854775807UL;
    }

    internal static void DestroyAllocator(std.bp* self)
    {
    }

    internal static void DestroyStringBuffer(std.br._Bxty* self)
    {
    }

    /// <summary>
    /// Adds aoa to the list that _atexit_m maintains; RegisterCleanup02 through RegisterCleanup16
    /// do the same, each for a different routine.
    /// </summary>
    internal static void RegisterCleanup01()
    {
        _atexit_m((delegate*<void>)&aoa);
    }

    /// <summary>
    /// Drops this status's reference through ReleaseHandle, which destroys the detail block only
    /// when this status held the last reference.
    /// </summary>
    internal static void DestroyStatus(gtl.status* self)
    {
        ReleaseHandle((gtl.bv*)self);
    }

    /// <summary>
    /// Shares the source's detail rather than copying it. The first 8 bytes of source are both the
    /// detail pointer and the address of its 32-bit count, which is raised before self takes the
    /// pointer. A null source leaves self null. Example: count 1 becomes 2, and both statuses point
    /// at the same detail.
    /// </summary>
    [SpecialName]
    internal static gtl.status* CopyConstructStatus(gtl.status* self,
      gtl.status* source)
    {
        gtl.handle_ref_counter* counter = (gtl.handle_ref_counter*)(*(long*)source);
        if (counter != null)
            ++(*(int*)counter);
        *(long*)self = (long)counter;
        return self;
    }

    /// <summary>
    /// Copies only the pointer value; the characters it points to are not duplicated.
    /// </summary>
    internal static void CopyNarrowPointer(sbyte** _Obj,
      sbyte** source)
    {
        *(long*)_Obj = (long)(*source);
    }

    /// <summary>
    /// Releases the handle through ReleaseHandle, the same path status objects use.
    /// </summary>
    internal static void DestroyHandle(gtl.bv* self)
    {
        ReleaseHandle(self);
    }

    internal static void DestroyWideAllocator(std.bx* self)
    {
    }

    /// <summary>
    /// Allocates one char more than the requested capacity, at two bytes per char, then lowers
    /// *_Capacity again, so the caller's capacity excludes the extra slot.
    /// </summary>
    internal static char* AllocateWideBuffer(std.bt* _Al,
      ulong* _Capacity)
    {
        *_Capacity = *_Capacity + 1UL;
        // Counts above long.MaxValue go to ano before any doubling, because doubling them into a
        // byte size would wrap the ulong.
        if (*_Capacity > 9223372036854775807UL)
            ano();
        // Example: capacity 10 becomes 11 slots, so 22 bytes are requested, and *_Capacity reads
        // 10 again on return.
        ulong byteCount = *_Capacity * 2UL;
        void* buffer = Allocate(byteCount);
        *_Capacity = *_Capacity - 1UL;
        return (char*)buffer;
    }

    /// <summary>
    /// Lowers the 32-bit count stored at the start of the referenced detail and clears the slot;
    /// only a caller that held the final reference destroys the detail.
    /// </summary>
    internal static void ReleaseHandle(gtl.bv* self)
    {
        gtl.handle_ref_counter* counter = (gtl.handle_ref_counter*)(*(long*)self);
        bool isLast;
        // The count is read before it is lowered, so a value of 1 or less means this handle held
        // the final reference; a null slot is never last.
        if (counter != null)
            isLast = *(int*)counter < 2;
        else
            isLast = false;
        // The decision is fixed here, before the decrement, so the check does not depend on the
        // new count.
        bool destroy = (byte)(isLast ? 1 : 0) != 0;
        long raw;
        // The slot is read again, and the same raw value serves both as the counter and as the
        // detail to destroy, which requires the count to be the detail's first field.
        gtl.handle_ref_counter* current = (gtl.handle_ref_counter*)(raw = *(long*)self);
        if (current != null)
            --(*(int*)current);
        // Example: count 3 drops to 2 and the detail stays alive; count 1 drops to 0 and
        // DestroyStatusDetail runs with 1 as its second argument.
        if (destroy)
        {
            gtl.status.detail* detail;
            if ((nint)(detail = (gtl.status.detail*)raw) != 0)
                DestroyStatusDetail(detail, 1U);
        }
        *(long*)self = 0L;
    }

    internal static void DestroyWideBuffer(std.bz._Bxty* self)
    {
    }

    /// <summary>
    /// Copies only the pointer value; the wide characters it points to are not duplicated.
    /// </summary>
    internal static void CopyWidePointer(char** _Obj,
      char** source)
    {
        *(long*)_Obj = (long)(*source);
    }

    internal static void* Allocate(ulong _Bytes)
    {
        if (_Bytes == 0UL)
            return null;
        if (_Bytes >= 4096UL)
            return apa(_Bytes);
        return @new(_Bytes);
    }

    /// <summary>
    /// Fixed size ceiling for narrow strings, one below long.MaxValue and one below
    /// WideStringMaxSize.
    /// </summary>
    internal static ulong StringMaxSize(std.bn* self)
    {
        return 9223372036854775806UL;
    }

    /// <summary>
    /// Passes bps's result to PerformCollection, which does not read it and runs a full GC.Collect
    /// followed by WaitForPendingFinalizers.
    /// </summary>
    internal static void PerformBlockingGC_() => PerformCollection(bps());

    /// <summary>
    /// Destroys the contents of the vector in globalVector with awk, frees its 24-byte block and
    /// nulls the field. When the field is already null, only the null store happens.
    /// </summary>
    internal static void ReleaseGlobalVector(d.__l2.eb* self)
    {
        std.dz* vector = globalVector;
        if ((nint)vector != 0)
        {
            awk((std.fk*)vector);
            delete((void*)vector, 24UL);
        }
        globalVector = null;
    }

    /// <summary>
    /// Destroys the list through awd, treating it as a std.et.
    /// </summary>
    internal static void DestroyMethodList(std.ec* self)
    {
        awd((std.et*)self);
    }

    /// <summary>
    /// Calls bps first, then hooks apg into AppDomain.CurrentDomain.AssemblyResolve, so apg is
    /// consulted whenever the runtime fails to resolve an assembly in this domain. Calling this
    /// twice adds the handler twice.
    /// </summary>
    internal static void CreateAssembly_()
    {
        bps();
        AppDomain.CurrentDomain.AssemblyResolve +=
          new ResolveEventHandler(apg);
    }

    /// <summary>
    /// Maps a reflected managed type to the native variable kind by checking exact types in a fixed
    /// order; the first match wins.
    /// </summary>
    internal static ixtador.external.Variable.Type GetVariableType(Type pType)
    {
        if (pType.Equals(typeof(double)))
            return ixtador.external.Variable.Type.Double;
        if (pType.Equals(typeof(bool)))
            return ixtador.external.Variable.Type.Bool;
        // IsEnum is checked before the integer types, and an enum's Type never equals typeof(int)
        // or typeof(uint), so every enum maps to Enum whatever its underlying type.
        if (pType.IsEnum)
            return ixtador.external.Variable.Type.Enum;
        if (pType.Equals(typeof(void)))
            return ixtador.external.Variable.Type.Void;
        if (pType.Equals(typeof(uint)))
            return ixtador.external.Variable.Type.UInt32;
        if (pType.Equals(typeof(int)))
            return ixtador.external.Variable.Type.Int32;
        if (pType.Equals(typeof(string)))
            return ixtador.external.Variable.Type.CString;
        if (pType.Equals(typeof(Ixtador.Matrix)))
            return ixtador.external.Variable.Type.Adt;
        // Any type not listed, such as float, long or an array, maps to Unknown.
        return pType.Equals(typeof(Ixtador.PlasticStateSet)) ?
          ixtador.external.Variable.Type.PlasticStateSet :
          ixtador.external.Variable.Type.Unknown;
    }

    /// <summary>
    /// Binding flags for public instance members only; static and non-public members are left out.
    /// </summary>
    internal static BindingFlags GetPublicInstanceFlags() => BindingFlags.Public |
      BindingFlags.Instance;

    /// <summary>
    /// The scope object holds one 32-bit word: 0 by default, or the value DisableFpuExceptions
    /// returns when FPU exception control is enabled. DestroyFpuExceptionDisable later hands that
    /// word to RestoreFpuControl. Both check fpuExceptionControlEnabled, which
    /// InitializeFpuExceptionControl sets, so the pair acts together only while the flag keeps the
    /// same value between construction and destruction.
    /// </summary>
    internal static ixtador.external.ScopedManagedFPUExceptionDisable*
      ConstructFpuExceptionDisable(ixtador.external.ScopedManagedFPUExceptionDisable* self)
    {
        *(int*)self = 0;
        if (fpuExceptionControlEnabled)
            *(int*)self = (int)DisableFpuExceptions();
        return self;
    }

    /// <summary>
    /// Restores the saved control word, but only when fpuExceptionControlEnabled is set; otherwise
    /// nothing happens.
    /// </summary>
    internal static void
      DestroyFpuExceptionDisable(ixtador.external.ScopedManagedFPUExceptionDisable* self)
    {
        if (fpuExceptionControlEnabled)
            RestoreFpuControl(*(uint*)self);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool QueryFpuExceptionControl() => IsFpuExceptionControlEnabled();

    /// <summary>
    /// Stores the native answer in fpuExceptionControlEnabled so later FPU scopes read the field
    /// instead of calling native code.
    /// </summary>
    internal static void InitializeFpuExceptionControl() => fpuExceptionControlEnabled = Module1.QueryFpuExceptionControl();

    /// <summary>
    /// Copies each part of a .NET Version into the native version after resetting it with
    /// ConstructVersion. Each int part is narrowed to ushort. A Version built from two parts
    /// reports Build and Revision as -1, which become 65535; a part above 65535 wraps, so 70000
    /// becomes 4464.
    /// </summary>
    internal static ixtador.version.ed* ConstructVersionFrom(ixtador.version.ed* self,
      Version asmVersion)
    {
        ConstructVersion(self);
        SetVersionMajor(self, (ushort)asmVersion.Major);
        SetVersionMinor(self, (ushort)asmVersion.Minor);
        SetVersionBuild(self, (ushort)asmVersion.Build);
        SetVersionRevision(self, (ushort)asmVersion.Revision);
        return self;
    }

    /// <summary>
    /// Scans the assembly references in the metadata in their stored order and returns the Version
    /// of the first one whose simple name equals sFind.
    /// </summary>
    internal static Version FindReferenceVersion(System.Reflection.Metadata.MetadataReader reader,
      string sFind)
    {
        System.Reflection.Metadata.AssemblyReferenceHandleCollection
          referenceHandleCollection = reader.AssemblyReferences;
        System.Reflection.Metadata.AssemblyReferenceHandleCollection.Enumerator
          enumerator = referenceHandleCollection.GetEnumerator();
        while (enumerator.MoveNext())
        {
            System.Reflection.Metadata.AssemblyReferenceHandle assemblyRef = enumerator.Current;
            System.Reflection.Metadata.AssemblyReference assemblyReference =
              reader.GetAssemblyReference(assemblyRef);
            System.Reflection.Metadata.StringHandle stringHandle = assemblyReference.Name;
            string str = reader.GetString(stringHandle);
            // Only a trailing ".dll" is stripped, and the comparison is ordinal and
            // case-sensitive: "Foo.dll" and "Foo" both match "Foo", while "foo" does not.
            if (str.EndsWith(".dll"))
                str = System.IO.Path.GetFileNameWithoutExtension(str);
            if (str == sFind)
                return assemblyReference.Version;
        }
        // Returns null when no reference matches, including when the assembly has no references at
        // all.
        return null;
    }

    /// <summary>
    /// Reflection-based counterpart of FindReferenceVersion. It strips a trailing ".dll" the same
    /// way, compares with the same exact equality, and returns the first matching AssemblyName or
    /// null.
    /// </summary>
    internal static AssemblyName FindReferencedAssembly(string sFind, Assembly asmHandle)
    {
        foreach (AssemblyName referencedAssembly in asmHandle
          .GetReferencedAssemblies())
        {
            string name = referencedAssembly.Name;
            if (name.EndsWith(".dll"))
                name = System.IO.Path.GetFileNameWithoutExtension(name);
            if (name == sFind)
                return referencedAssembly;
        }
        return null;
    }

    /// <summary>
    /// Fills a native version from a reference of the executing assembly found by
    /// FindReferencedAssembly. When no reference matches, FindReferencedAssembly returns null and
    /// the Version access throws NullReferenceException.
    /// </summary>
    internal static ixtador.version.ed* ConstructReferencedVersion(ixtador.version.ed* self)
    {
        AssemblyName assemblyName = Module1.FindReferencedAssembly("", Assembly
          .GetExecutingAssembly());
        Module1.ConstructVersionFrom(self, assemblyName.Version);
        return self;
    }

    /// <summary>
    /// Reads the count from the StateParametersAttribute on obj and, when bTrace is set, writes it
    /// to the console.
    /// </summary>
    internal static int GetStateParameterCount(System.Reflection.MemberInfo obj,
      [MarshalAs(UnmanagedType.U1)] bool bTrace)
    {
        object[] customAttributes = obj
          .GetCustomAttributes(typeof(Ixtador.StateParametersAttribute), false);
        // A missing attribute is reported as NullReferenceException with the message "Missing
        // attribute", so callers that catch by type have to expect that type.
        if (customAttributes.Length == 0)
            throw new NullReferenceException("Missing attribute");
        // With inherit set to false, only attributes declared directly on obj are found, and the
        // first one in the returned array supplies the count.
        int count = ((Ixtador.StateParametersAttribute)customAttributes[0]).Count;
        if (bTrace)
            Console.Write(" State Parameters '{0}' ", count);
        return count;
    }

    /// <summary>
    /// Copies the range from _First up to _Last to _Dest through awv and returns awv's result.
    /// </summary>
    internal static char* CopyWideChars(char* _First, char* _Last, char* _Dest)
    {
        char* destination = _Dest;
        return awv(_First, _Last, destination);
    }

    /// <summary>
    /// Copies the range from _First up to _Last to _Dest through aww and returns aww's result.
    /// </summary>
    internal static double* CopyDoubles(double* _First, double* _Last,
      double* _Dest)
    {
        double* destination = _Dest;
        return aww(_First, _Last, destination);
    }

    internal static double* UnwrapIterator(double** _It)
    {
        return *_It;
    }

    /// <summary>
    /// Subtracts the two addresses in bytes and shifts right by 3, because each double takes 8
    /// bytes. Example: pointers 40 bytes apart give a distance of 5; _Last before _First gives a
    /// negative count.
    /// </summary>
    internal static long IteratorDistanceOf(double** _First, double** _Last) =>
      ((long)(*_Last) - (long)(*_First)) >> 3;

    /// <summary>
    /// Unboxes the slot's target, so it must be a boxed double: a boxed int throws
    /// InvalidCastException, and a null target throws NullReferenceException.
    /// </summary>
    internal static double GetHandleDouble(ObjectHandleSlot* gcr)
    {
        return (double)GetObjectHandleTargetConst(gcr);
    }

    /// <summary>
    /// Unboxes the target as int, so a boxed double or long throws InvalidCastException, and a null
    /// target throws NullReferenceException.
    /// </summary>
    internal static int GetHandleInt32(ObjectHandleSlot* gcr)
    {
        return (int)GetObjectHandleTargetConst(gcr);
    }

    /// <summary>
    /// Each handler slot keeps a GCHandle value in its first 8 bytes. Get casts the handle's target
    /// to the delegate type: a target of another type throws InvalidCastException, and a null
    /// target returns null. A freed slot holds 0, and converting IntPtr.Zero to a GCHandle throws
    /// InvalidOperationException.
    /// </summary>
    [SecuritySafeCritical]
    internal static ixtador.external.impl.FnCalculateLocalizedForce
      GetLocalizedForceHandler(LocalizedForceHandlerSlot* self)
    {
        GCHandle gcHandle = (GCHandle)new IntPtr(*(long*)self);
        return (ixtador.external.impl.FnCalculateLocalizedForce)gcHandle
          .Target;
    }

    /// <summary>
    /// Replaces the target of the slot's existing handle without allocating a new one, so
    /// AllocLocalizedForceHandle must already have run on this slot.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static LocalizedForceHandlerSlot* SetLocalizedForceHandler(LocalizedForceHandlerSlot* self,
      ixtador.external.impl.FnCalculateLocalizedForce t)
    {
        GCHandle gcHandle = (GCHandle)new IntPtr(*(long*)self);
        gcHandle.Target = t;
        return self;
    }

    /// <summary>
    /// Frees the GCHandle, so the delegate can be collected once nothing else references it, and
    /// zeroes the slot so a later Get fails with InvalidOperationException instead of using a stale
    /// handle.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static void FreeLocalizedForceHandle(LocalizedForceHandlerSlot* self)
    {
        GCHandle gcHandle = (GCHandle)new IntPtr(*(long*)self);
        gcHandle.Free();
        *(long*)self = 0L;
    }

    /// <summary>
    /// Creates a normal, strong GCHandle with a null target and stores its value in the slot. Each
    /// Alloc needs exactly one matching Free: the handle is not released otherwise, and freeing it
    /// twice is invalid.
    /// </summary>
    [DebuggerStepThrough]
    [SecuritySafeCritical]
    internal static LocalizedForceHandlerSlot* AllocLocalizedForceHandle(LocalizedForceHandlerSlot* self)
    {
        IntPtr handle = (IntPtr)GCHandle.Alloc(null);
        *(long*)self = (long)handle.ToPointer();
        return self;
    }

    /// <summary>
    /// Same slot layout as the localized-force handler; the target is cast to FnInitialize.
    /// </summary>
    [SecuritySafeCritical]
    internal static ixtador.external.impl.FnInitialize GetInitializeHandler(InitializeHandlerSlot* self)
    {
        GCHandle gcHandle = (GCHandle)new IntPtr(*(long*)self);
        return (ixtador.external.impl.FnInitialize)gcHandle.Target;
    }

    /// <summary>
    /// Changes only the target; the slot needs a live handle from AllocInitializeHandle.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static InitializeHandlerSlot* SetInitializeHandler(InitializeHandlerSlot* self, ixtador.external.impl.FnInitialize t)
    {
        GCHandle gcHandle = (GCHandle)new IntPtr(*(long*)self);
        gcHandle.Target = t;
        return self;
    }

    /// <summary>
    /// Frees the handle and zeroes the slot, in the same order as the other Free helpers.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static void FreeInitializeHandle(InitializeHandlerSlot* self)
    {
        GCHandle gcHandle = (GCHandle)new IntPtr(*(long*)self);
        gcHandle.Free();
        *(long*)self = 0L;
    }

    /// <summary>
    /// Allocates a strong handle with a null target for the initialize slot; it must be paired with
    /// FreeInitializeHandle.
    /// </summary>
    [SecuritySafeCritical]
    [DebuggerStepThrough]
    internal static InitializeHandlerSlot* AllocInitializeHandle(InitializeHandlerSlot* self)
    {
        IntPtr handle = (IntPtr)GCHandle.Alloc(null);
        *(long*)self = (long)handle.ToPointer();
        return self;
    }

    /// <summary>
    /// Casts the slot's target to FnCalculateShearForce; a null target returns null.
    /// </summary>
    [SecuritySafeCritical]
    internal static ixtador.external.impl.FnCalculateShearForce GetShearForceHandler(ShearForceHandlerSlot* self)
    {
        GCHandle gcHandle = (GCHandle)new IntPtr(*(long*)self);
        return (ixtador.external.impl.FnCalculateShearForce)gcHandle.Target;
    }

    /// <summary>
    /// Replaces the target of the shear-force slot's existing handle.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static ShearForceHandlerSlot* SetShearForceHandler(ShearForceHandlerSlot* self,
      ixtador.external.impl.FnCalculateShearForce t)
    {
        GCHandle gcHandle = (GCHandle)new IntPtr(*(long*)self);
        gcHandle.Target = t;
        return self;
    }

    /// <summary>
    /// Frees the shear-force slot's handle and zeroes the slot.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static void FreeShearForceHandle(ShearForceHandlerSlot* self)
    {
        GCHandle gcHandle = (GCHandle)new IntPtr(*(long*)self);
        gcHandle.Free();
        *(long*)self = 0L;
    }

    /// <summary>
    /// Allocates a strong, null-target handle for the shear-force slot.
    /// </summary>
    [DebuggerStepThrough]
    [SecuritySafeCritical]
    internal static ShearForceHandlerSlot* AllocShearForceHandle(ShearForceHandlerSlot* self)
    {
        IntPtr handle = (IntPtr)GCHandle.Alloc(null);
        *(long*)self = (long)handle.ToPointer();
        return self;
    }

    /// <summary>
    /// Casts the slot's target to FnCalculateForce; a null target returns null.
    /// </summary>
    [SecuritySafeCritical]
    internal static ixtador.external.impl.FnCalculateForce GetForceHandler(ForceHandlerSlot* self)
    {
        GCHandle gcHandle = (GCHandle)new IntPtr(*(long*)self);
        return (ixtador.external.impl.FnCalculateForce)gcHandle.Target;
    }

    /// <summary>
    /// Replaces the target of the force slot's existing handle; it requires a prior
    /// AllocForceHandle.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static ForceHandlerSlot* SetForceHandler(ForceHandlerSlot* self,
      ixtador.external.impl.FnCalculateForce t)
    {
        GCHandle gcHandle = (GCHandle)new IntPtr(*(long*)self);
        gcHandle.Target = t;
        return self;
    }

    /// <summary>
    /// Frees the force slot's handle and zeroes the slot.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static void FreeForceHandle(ForceHandlerSlot* self)
    {
        GCHandle gcHandle = (GCHandle)new IntPtr(*(long*)self);
        gcHandle.Free();
        *(long*)self = 0L;
    }

    /// <summary>
    /// Allocates a strong, null-target handle for the force slot.
    /// </summary>
    [DebuggerStepThrough]
    [SecuritySafeCritical]
    internal static ForceHandlerSlot* AllocForceHandle(ForceHandlerSlot* self)
    {
        IntPtr handle = (IntPtr)GCHandle.Alloc(null);
        *(long*)self = (long)handle.ToPointer();
        return self;
    }

    /// <summary>
    /// Casts the slot's target to FnCalculate; a null target returns null.
    /// </summary>
    [SecuritySafeCritical]
    internal static ixtador.external.impl.FnCalculate GetCalculateHandler(CalculateHandlerSlot* self)
    {
        GCHandle gcHandle = (GCHandle)new IntPtr(*(long*)self);
        return (ixtador.external.impl.FnCalculate)gcHandle.Target;
    }

    /// <summary>
    /// Replaces the target of the calculate slot's existing handle.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static CalculateHandlerSlot* SetCalculateHandler(CalculateHandlerSlot* self, ixtador.external.impl.FnCalculate t)
    {
        GCHandle gcHandle = (GCHandle)new IntPtr(*(long*)self);
        gcHandle.Target = t;
        return self;
    }

    /// <summary>
    /// Frees the calculate slot's handle and zeroes the slot.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static void FreeCalculateHandle(CalculateHandlerSlot* self)
    {
        GCHandle gcHandle = (GCHandle)new IntPtr(*(long*)self);
        gcHandle.Free();
        *(long*)self = 0L;
    }

    /// <summary>
    /// Allocates a strong, null-target handle for the calculate slot.
    /// </summary>
    [SecuritySafeCritical]
    [DebuggerStepThrough]
    internal static CalculateHandlerSlot* AllocCalculateHandle(CalculateHandlerSlot* self)
    {
        IntPtr handle = (IntPtr)GCHandle.Alloc(null);
        *(long*)self = (long)handle.ToPointer();
        return self;
    }

    /// <summary>
    /// Casts the slot's target to FnUpdateStresses; a null target returns null.
    /// </summary>
    [SecuritySafeCritical]
    internal static ixtador.external.impl.FnUpdateStresses GetUpdateStressesHandler(UpdateStressesHandlerSlot* self)
    {
        GCHandle gcHandle = (GCHandle)new IntPtr(*(long*)self);
        return (ixtador.external.impl.FnUpdateStresses)gcHandle.Target;
    }

    /// <summary>
    /// Replaces the target of the update-stresses slot's existing handle.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static UpdateStressesHandlerSlot* SetUpdateStressesHandler(UpdateStressesHandlerSlot* self,
      ixtador.external.impl.FnUpdateStresses t)
    {
        GCHandle gcHandle = (GCHandle)new IntPtr(*(long*)self);
        gcHandle.Target = t;
        return self;
    }

    /// <summary>
    /// Frees the update-stresses slot's handle and zeroes the slot.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static void FreeUpdateStressesHandle(UpdateStressesHandlerSlot* self)
    {
        GCHandle gcHandle = (GCHandle)new IntPtr(*(long*)self);
        gcHandle.Free();
        *(long*)self = 0L;
    }

    /// <summary>
    /// Allocates a strong, null-target handle for the update-stresses slot.
    /// </summary>
    [SecuritySafeCritical]
    [DebuggerStepThrough]
    internal static UpdateStressesHandlerSlot* AllocUpdateStressesHandle(UpdateStressesHandlerSlot* self)
    {
        IntPtr handle = (IntPtr)GCHandle.Alloc(null);
        *(long*)self = (long)handle.ToPointer();
        return self;
    }

    /// <summary>
    /// Casts the slot's target to FnCalculateMatrix; a null target returns null.
    /// </summary>
    [SecuritySafeCritical]
    internal static ixtador.external.impl.FnCalculateMatrix GetCalculateMatrixHandler(CalculateMatrixHandlerSlot* self)
    {
        GCHandle gcHandle = (GCHandle)new IntPtr(*(long*)self);
        return (ixtador.external.impl.FnCalculateMatrix)gcHandle.Target;
    }

    /// <summary>
    /// Replaces the target of the calculate-matrix slot's existing handle.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static CalculateMatrixHandlerSlot* SetCalculateMatrixHandler(CalculateMatrixHandlerSlot* self,
      ixtador.external.impl.FnCalculateMatrix t)
    {
        GCHandle gcHandle = (GCHandle)new IntPtr(*(long*)self);
        gcHandle.Target = t;
        return self;
    }

    /// <summary>
    /// Frees the calculate-matrix slot's handle and zeroes the slot.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static void FreeCalculateMatrixHandle(CalculateMatrixHandlerSlot* self)
    {
        GCHandle gcHandle = (GCHandle)new IntPtr(*(long*)self);
        gcHandle.Free();
        *(long*)self = 0L;
    }

    /// <summary>
    /// Allocates a strong, null-target handle for the calculate-matrix slot.
    /// </summary>
    [SecuritySafeCritical]
    [DebuggerStepThrough]
    internal static CalculateMatrixHandlerSlot* AllocCalculateMatrixHandle(CalculateMatrixHandlerSlot* self)
    {
        IntPtr handle = (IntPtr)GCHandle.Alloc(null);
        *(long*)self = (long)handle.ToPointer();
        return self;
    }

    /// <summary>
    /// Returns the slot's target as a System.Type; a target that is not a Type throws
    /// InvalidCastException.
    /// </summary>
    [SecuritySafeCritical]
    internal static Type GetTypeHandleTarget(TypeHandleSlot* self)
    {
        GCHandle gcHandle = (GCHandle)new IntPtr(*(long*)self);
        return (Type)gcHandle.Target;
    }

    /// <summary>
    /// Same body as GetTypeHandleTarget, offered under the const-accessor name.
    /// </summary>
    [SecuritySafeCritical]
    internal static Type GetTypeHandleTargetConst(TypeHandleSlot* self)
    {
        GCHandle gcHandle = (GCHandle)new IntPtr(*(long*)self);
        return (Type)gcHandle.Target;
    }

    /// <summary>
    /// Stores a Type in the slot's existing handle; the slot must have been set up by
    /// AllocTypeHandle.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static TypeHandleSlot* SetTypeHandleTarget(TypeHandleSlot* self, Type t)
    {
        GCHandle gcHandle = (GCHandle)new IntPtr(*(long*)self);
        gcHandle.Target = t;
        return self;
    }

    /// <summary>
    /// Frees the Type slot's handle and zeroes the slot.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static void FreeTypeHandle(TypeHandleSlot* self)
    {
        GCHandle gcHandle = (GCHandle)new IntPtr(*(long*)self);
        gcHandle.Free();
        *(long*)self = 0L;
    }

    /// <summary>
    /// Allocates a strong, null-target handle for a Type slot.
    /// </summary>
    [DebuggerStepThrough]
    [SecuritySafeCritical]
    internal static TypeHandleSlot* AllocTypeHandle(TypeHandleSlot* self)
    {
        IntPtr handle = (IntPtr)GCHandle.Alloc(null);
        *(long*)self = (long)handle.ToPointer();
        return self;
    }

    /// <summary>
    /// Returns the slot's target cast to MethodInfo; a null target returns null.
    /// </summary>
    [SecuritySafeCritical]
    internal static MethodInfo GetMethodHandleTarget(MethodInfoHandleSlot* self)
    {
        GCHandle gcHandle = (GCHandle)new IntPtr(*(long*)self);
        return (MethodInfo)gcHandle.Target;
    }

    /// <summary>
    /// Same body as GetMethodHandleTarget, offered under the const-accessor name.
    /// </summary>
    [SecuritySafeCritical]
    internal static MethodInfo GetMethodHandleTargetConst(MethodInfoHandleSlot* self)
    {
        GCHandle gcHandle = (GCHandle)new IntPtr(*(long*)self);
        return (MethodInfo)gcHandle.Target;
    }

    /// <summary>
    /// Stores a MethodInfo in the slot's existing handle.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static MethodInfoHandleSlot* SetMethodHandleTarget(MethodInfoHandleSlot* self, MethodInfo t)
    {
        GCHandle gcHandle = (GCHandle)new IntPtr(*(long*)self);
        gcHandle.Target = t;
        return self;
    }

    /// <summary>
    /// Frees the MethodInfo slot's handle and zeroes the slot.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static void FreeMethodInfoHandle(MethodInfoHandleSlot* self)
    {
        GCHandle gcHandle = (GCHandle)new IntPtr(*(long*)self);
        gcHandle.Free();
        *(long*)self = 0L;
    }

    /// <summary>
    /// Allocates a strong, null-target handle for a MethodInfo slot.
    /// </summary>
    [SecuritySafeCritical]
    [DebuggerStepThrough]
    internal static MethodInfoHandleSlot* AllocMethodInfoHandle(MethodInfoHandleSlot* self)
    {
        IntPtr handle = (IntPtr)GCHandle.Alloc(null);
        *(long*)self = (long)handle.ToPointer();
        return self;
    }

    /// <summary>
    /// Returns the slot's target as object[]; an array of another element type that is not
    /// covariant with object[] throws InvalidCastException.
    /// </summary>
    [SecuritySafeCritical]
    internal static object[] GetArrayHandleTarget(ArrayHandleSlot* self)
    {
        GCHandle gcHandle = (GCHandle)new IntPtr(*(long*)self);
        return (object[])gcHandle.Target;
    }

    /// <summary>
    /// Same body as GetArrayHandleTarget, offered under the const-accessor name.
    /// </summary>
    [SecuritySafeCritical]
    internal static object[] GetArrayHandleTargetConst(ArrayHandleSlot* self)
    {
        GCHandle gcHandle = (GCHandle)new IntPtr(*(long*)self);
        return (object[])gcHandle.Target;
    }

    /// <summary>
    /// Stores an object[] in the slot's existing handle.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static ArrayHandleSlot* SetArrayHandleTarget(ArrayHandleSlot* self, object[] t)
    {
        GCHandle gcHandle = (GCHandle)new IntPtr(*(long*)self);
        gcHandle.Target = t;
        return self;
    }

    /// <summary>
    /// Frees the array slot's handle and zeroes the slot.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static void FreeArrayHandle(ArrayHandleSlot* self)
    {
        GCHandle gcHandle = (GCHandle)new IntPtr(*(long*)self);
        gcHandle.Free();
        *(long*)self = 0L;
    }

    /// <summary>
    /// Allocates a strong, null-target handle for an array slot.
    /// </summary>
    [DebuggerStepThrough]
    [SecuritySafeCritical]
    internal static ArrayHandleSlot* AllocArrayHandle(ArrayHandleSlot* self)
    {
        IntPtr handle = (IntPtr)GCHandle.Alloc(null);
        *(long*)self = (long)handle.ToPointer();
        return self;
    }

    /// <summary>
    /// Returns the target uncast; GetHandleDouble and GetHandleInt32 unbox what the const form
    /// returns.
    /// </summary>
    [SecuritySafeCritical]
    internal static object GetObjectHandleTarget(ObjectHandleSlot* self)
    {
        GCHandle gcHandle = (GCHandle)new IntPtr(*(long*)self);
        return gcHandle.Target;
    }

    /// <summary>
    /// Same body as GetObjectHandleTarget, offered under the const-accessor name.
    /// </summary>
    [SecuritySafeCritical]
    internal static object GetObjectHandleTargetConst(ObjectHandleSlot* self)
    {
        GCHandle gcHandle = (GCHandle)new IntPtr(*(long*)self);
        return gcHandle.Target;
    }

    /// <summary>
    /// Stores any object, boxed values included, in the slot's existing handle.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static ObjectHandleSlot* SetObjectHandleTarget(ObjectHandleSlot* self, object t)
    {
        GCHandle gcHandle = (GCHandle)new IntPtr(*(long*)self);
        gcHandle.Target = t;
        return self;
    }

    /// <summary>
    /// Frees the object slot's handle and zeroes the slot.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static void FreeObjectHandle(ObjectHandleSlot* self)
    {
        GCHandle gcHandle = (GCHandle)new IntPtr(*(long*)self);
        gcHandle.Free();
        *(long*)self = 0L;
    }

    /// <summary>
    /// Allocates a strong, null-target handle for an object slot.
    /// </summary>
    [SecuritySafeCritical]
    [DebuggerStepThrough]
    internal static ObjectHandleSlot* AllocObjectHandle(ObjectHandleSlot* self)
    {
        IntPtr handle = (IntPtr)GCHandle.Alloc(null);
        *(long*)self = (long)handle.ToPointer();
        return self;
    }

    /// <summary>
    /// Destroys the type list through awd, the routine DestroyMethodList also uses.
    /// </summary>
    internal static void DestroyTypeList(std.et* self)
    {
        awd(self);
    }

    /// <summary>
    /// Releases one reference to the external type; the last one deletes it through
    /// DeleteExternalType.
    /// </summary>
    internal static void DestroyTypeHandle(gtl.dy* self)
    {
        ReleaseTypeHandle(self);
    }

    /// <summary>
    /// Releases one reference to the external method; the last one deletes it through
    /// DeleteExternalMethod.
    /// </summary>
    internal static void DestroyMethodHandle(gtl.dx* self)
    {
        ReleaseMethodHandle(self);
    }

    internal static void DestroyLabelVector(std.ew* self)
    {
        awi(self);
    }

    internal static void DestroyStringVector(std.dz* self)
    {
        awk(self);
    }

    internal static void DestroyFieldVector(std.ei* self)
    {
        ayy((std.fg*)self);
    }

    internal static void DestroyRange(double** _First, double** _Last)
    {
    }

    /// <summary>
    /// Constructs a field entry in place from _Val through axe.
    /// </summary>
    internal static void
      ConstructFieldInPlace(std.fb* self,
      ixtador.external.FieldInfo* _Val)
    {
        axe(self, _Val);
    }

    /// <summary>
    /// Uses the same counting as ReleaseHandle, but the final reference deletes the object as an
    /// ixtador.external.Type through DeleteExternalType. Example: count 2 becomes 1 and the type
    /// survives; count 1 becomes 0 and the type is deleted. The slot is zeroed either way.
    /// </summary>
    internal static void ReleaseTypeHandle(gtl.dy* self)
    {
        gtl.handle_ref_counter* counter = (gtl.handle_ref_counter*)(*(long*)self);
        bool isLast;
        if (counter != null)
            isLast = *(int*)counter < 2;
        else
            isLast = false;
        bool destroy = (byte)(isLast ? 1 : 0) != 0;
        long raw;
        gtl.handle_ref_counter* current = (gtl.handle_ref_counter*)(raw = *(long*)self);
        if (current != null)
            --(*(int*)current);
        if (destroy)
        {
            ixtador.external.Type* type;
            if ((nint)(type = (ixtador.external.Type*)raw) != 0)
                DeleteExternalType(type);
        }
        *(long*)self = 0L;
    }

    /// <summary>
    /// Uses the same counting as ReleaseHandle, but the final reference deletes the object as an
    /// ixtador.external.Method through DeleteExternalMethod; the slot is zeroed either way.
    /// </summary>
    internal static void ReleaseMethodHandle(gtl.dx* self)
    {
        gtl.handle_ref_counter* counter = (gtl.handle_ref_counter*)(*(long*)self);
        bool isLast;
        if (counter != null)
            isLast = *(int*)counter < 2;
        else
            isLast = false;
        bool destroy = (byte)(isLast ? 1 : 0) != 0;
        long raw;
        gtl.handle_ref_counter* current = (gtl.handle_ref_counter*)(raw = *(long*)self);
        if (current != null)
            --(*(int*)current);
        if (destroy)
        {
            ixtador.external.Method* method;
            if ((nint)(method = (ixtador.external.Method*)raw) != 0)
                DeleteExternalMethod(method);
        }
        *(long*)self = 0L;
    }

    /// <summary>
    /// Constructs a label entry in place from _Val through axg.
    /// </summary>
    internal static void
      ConstructLabelInPlace(std.ew* self,
      ixtador.label.LabelInfo* _Val)
    {
        axg(self, _Val);
    }

    internal static void DestroyFieldBuffer(std.ff* self)
    {
        ayy((std.fg*)self);
    }

    /// <summary>
    /// Fixed size ceiling for the field vector, equal to long.MaxValue.
    /// </summary>
    internal static ulong FieldVectorMaxSize(std.ei* self)
    {
        return 9223372036854775807UL;
    }

    internal static math.matrix.storage.eg* ForwardStorage(math.matrix.storage.eg* _Arg)
    {
        return _Arg;
    }

    internal static double** ForwardDoublePointer(double** _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Always true, so the global vector may be destroyed at any time.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool
      CanDestroyGlobalVector(d.__l2.eb* _Arg)
    {
        return true;
    }

    /// <summary>
    /// Frees the 16-byte object only when _Dealloc is true; with false, nothing happens here.
    /// </summary>
    internal static void
      DeleteFunctor1(std.fi* self,
      [MarshalAs(UnmanagedType.U1)] bool _Dealloc)
    {
        if (!_Dealloc)
            return;
        delete((void*)self, 16UL);
    }

    /// <summary>
    /// Runs axx on the type and then frees its 80 bytes; a null pointer is ignored. The size must
    /// match the size the object was allocated with.
    /// </summary>
    internal static void DeleteExternalType(ixtador.external.Type* p)
    {
        if ((nint)p == 0)
            return;
        axx(p);
        delete((void*)p, 80UL);
    }

    /// <summary>
    /// Runs DestroyMethod and then frees 16 bytes; a null pointer is ignored.
    /// </summary>
    internal static void DeleteExternalMethod(ixtador.external.Method* p)
    {
        if ((nint)p == 0)
            return;
        DestroyMethod(p);
        delete((void*)p, 16UL);
    }

    /// <summary>
    /// Reads the storage pointer from the first 8 bytes; when it is nonzero, awk receives it, and
    /// when it is zero nothing happens.
    /// </summary>
    internal static void DestroyVectorStorage(std.fk* self)
    {
        void* storage = (void*)*(long*)self;
        if ((nint)storage == 0)
            return;
        awk((std.fk*)storage);
    }

    /// <summary>
    /// For a capacity above 576460752303423487, ayt is called first; ayv is then called with the
    /// requested capacity in either case.
    /// </summary>
    internal static void ReserveStringVector(std.dz* self, ulong _Newcapacity)
    {
        if (_Newcapacity > 576460752303423487UL)
            ayt();
        ayv((std.fk*)self, _Newcapacity);
    }

    internal static void DestroyFieldStorage(std.fg* self)
    {
        ayy(self);
    }

    /// <summary>
    /// Copy-constructs the string at _Obj from source through cou.
    /// </summary>
    internal static void ConstructStringCopy(std.bn* _Obj,
      std.bn* source)
    {
        cou(_Obj, source);
    }

    /// <summary>
    /// Calls ayy on the storage pointer read from the first 8 bytes, but only when that pointer is
    /// nonzero.
    /// </summary>
    internal static void DestroyFieldGuard(std.fo* self)
    {
        void* storage = (void*)*(long*)self;
        if ((nint)storage == 0)
            return;
        ayy((std.fg*)storage);
    }

    /// <summary>
    /// For a capacity above 4611686018427387903, bad is called first; bae is then called with the
    /// requested capacity in either case.
    /// </summary>
    internal static void ReserveFieldVector(std.fg* self, ulong _Newcapacity)
    {
        if (_Newcapacity > 4611686018427387903UL)
            bad();
        bae(self, _Newcapacity);
    }

    internal static void DestroyEmpty(std.fr* self)
    {
    }

    /// <summary>
    /// Calls awi on the storage pointer read from the first 8 bytes, but only when that pointer is
    /// nonzero.
    /// </summary>
    internal static void DestroyLabelGuard(std.fs* self)
    {
        void* storage = (void*)*(long*)self;
        if ((nint)storage == 0)
            return;
        awi((std.dz*)storage);
    }

    /// <summary>
    /// For a capacity above 288230376151711743, azj is called first; bat is then called with the
    /// requested capacity in either case.
    /// </summary>
    internal static void ReserveLabelVector(std.ew* self, ulong _Newcapacity)
    {
        if (_Newcapacity > 288230376151711743UL)
            azj();
        bat(self, _Newcapacity);
    }

    /// <summary>
    /// The numeric-limit accessors in this class return the .NET constants of each type, for
    /// example int.MinValue, which is -2147483648.
    /// </summary>
    internal static int Int32Min() => int.MinValue;

    internal static uint UInt32Min() => 0U;

    /// <summary>
    /// Picks the native bit-count routine by comparing __isa_available with 5; both routines take
    /// the same uint and return the count as an int.
    /// </summary>
    internal static int PopCount(uint _Val) => Module1.__isa_available >= 5 ?
      CountBitsPopcnt(_Val) :
      CountBitsFallback(_Val);

    internal static long Int64Max() => long.MaxValue;

    internal static ulong UInt64Max() => ulong.MaxValue;

    internal static ushort UInt16Max() => ushort.MaxValue;

    /// <summary>
    /// Accepts exactly tab, line feed, vertical tab, form feed, carriage return and space; other
    /// Unicode spaces such as U+00A0 return false.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsWideSpace([MarshalAs(UnmanagedType.U2)] char ch)
    {
        switch (ch)
        {
            case '\t':
            case '\n':
            case '\v':
            case '\f':
            case '\r':
            case ' ':
                return true;
            default:
                return false;
        }
    }

    internal static uint UInt32Max() => uint.MaxValue;

    /// <summary>
    /// Compares _Count wide characters with wmemcmp; the sign of the result tells which range sorts
    /// first.
    /// </summary>
    internal static int CompareWideChars(char* _First1, char* _First2,
      ulong _Count)
    {
        return Module1.wmemcmp(_First1, _First2, _Count);
    }

    /// <summary>
    /// Builds a new status whose reference-counted detail is created from a format string and five
    /// argument strings.
    /// </summary>
    internal static gtl.status*
      ConstructStatus(gtl.status* self, std.bn* sFormat, std.bn* sArg1, std.bn* sArg2,
      std.bn* sArg3, std.bn* sArg4, std.bn* sArg5)
    {
        gtl.status.detail* detail;
        // Allocates a 240-byte block for the detail, which bbt then constructs in place from the
        // format and arguments.
        gtl.status.detail* buffer = (gtl.status.detail*)@new(240UL);
        bool constructed = false;
        // If bbt throws, constructed is still false, and the finally block frees the 240-byte
        // block before the exception propagates; on success, the block belongs to the new status.
        try
        {
            if ((nint)buffer != 0)
            {
                detail = Module1.bbt(buffer, sFormat, sArg1, sArg2, sArg3, sArg4, sArg5);
                constructed = true;
            }
            else
            {
                // When @new returns null, the detail is null and the status ends up null, without
                // an exception here.
                detail = null;
                constructed = true;
            }
        }
        finally
        {
            if (!constructed)
                delete((void*)buffer, 240UL);
        }
        // Raising the count after construction gives self its reference to the detail; a null
        // detail is stored as a null status.
        if ((nint)detail != 0)
            ++(*(int*)detail);
        *(long*)self = (long)detail;
        return self;
    }

    internal static double DoubleMax() => double.MaxValue;

    internal static int Int32Max() => int.MaxValue;

    /// <summary>
    /// Assigning a string to itself returns at once; otherwise aor runs on self and then bca copies
    /// _Right into it.
    /// </summary>
    internal static std.bn* AssignString(std.bn* self,
      std.bn* _Right)
    {
        if ((nint)self == (nint)_Right)
            return self;
        aor(self);
        bca(self, _Right);
        return self;
    }

    /// <summary>
    /// _Count is measured in chars, so memmove moves twice that many bytes; overlapping source and
    /// destination ranges are allowed.
    /// </summary>
    internal static char* MoveWideChars(char* _First1, char* _First2,
      ulong _Count)
    {
        memmove((void*)_First1, (void*)_First2, _Count * 2UL);
        return _First1;
    }

    /// <summary>
    /// Releases self's current reference, copies rhs's pointer and raises its count. The self-check
    /// matters: with self equal to rhs, ReleaseHandle could destroy the detail and zero the slot
    /// before the copy.
    /// </summary>
    internal static gtl.bv* AssignHandle(gtl.bv* self,
      gtl.bv* rhs)
    {
        if ((nint)self == (nint)rhs)
            return self;
        ReleaseHandle(self);
        *(long*)self = *(long*)rhs;
        gtl.handle_ref_counter* counter;
        if ((counter = *(gtl.handle_ref_counter**)self) != null)
            ++(*(int*)counter);
        return self;
    }

    /// <summary>
    /// True when lhs holds no pointer, which is the null comparison for handles.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsHandleNull(gtl.bv* lhs,
      void** rhs)
    {
        return *(long*)lhs == 0L;
    }

    /// <summary>
    /// Starts the count at 0; the first owner raises it to 1.
    /// </summary>
    internal static gtl.handle_ref_counter*
      ConstructRefCounter(gtl.handle_ref_counter* self)
    {
        *(int*)self = 0;
        return self;
    }

    /// <summary>
    /// Adds bcm to the _atexit_m list.
    /// </summary>
    internal static void RegisterCleanup02()
    {
        Module1._atexit_m((delegate*<void>)&bcm);
    }

    /// <summary>
    /// Adds bcp to the _atexit_m list.
    /// </summary>
    internal static void RegisterCleanup03()
    {
        Module1._atexit_m((delegate*<void>)&bcp);
    }

    internal static oc.IOC* NullObject()
    {
        return null;
    }

    /// <summary>
    /// Reads the object pointer stored in the handle's first 8 bytes, without touching any
    /// reference count.
    /// </summary>
    internal static oc.IOC* GetObjectPointer(gtl.gs* self)
    {
        return (oc.IOC*)(*(long*)self);
    }

    /// <summary>
    /// Releases the object handle through bcv, treating it as a gtl.bv.
    /// </summary>
    internal static void DestroyObjectHandle(gtl.gs* self)
    {
        Module1.bcv((gtl.bv*)self);
    }

    /// <summary>
    /// Passes the storage value in the first word to bcw only when it is nonzero.
    /// </summary>
    internal static void DestroyParamTypeGuard(std.gy* self)
    {
        ulong storage;
        if ((storage = *(ulong*)self) == 0UL)
            return;
        bcw(storage);
    }

    /// <summary>
    /// For a capacity above 4611686018427387903, bcz is called first; bda is then called with the
    /// requested capacity in either case.
    /// </summary>
    internal static void ReserveParamTypes(std.gr* self, ulong _Newcapacity)
    {
        if (_Newcapacity > 4611686018427387903UL)
            Module1.bcz();
        Module1.bda((std.gx*)self, _Newcapacity);
    }

    /// <summary>
    /// Adds bdb to the _atexit_m list.
    /// </summary>
    internal static void RegisterCleanup04()
    {
        _atexit_m((delegate*<void>)&bdb);
    }

    /// <summary>
    /// Takes every tracked data-table pointer out of the shared set and destroys each one.
    /// </summary>
    internal static void CleanupTrackedTables()
    {
        IntPtr[] array = null;
        // The set is copied and cleared while TrackingLock is held, so each tracked pointer is
        // taken by only one caller; the native destruction then runs after the lock is released.
        Monitor.Enter(aa.DataTableCleanupState.TrackingLock);
        try
        {
            array = new IntPtr[aa.DataTableCleanupState.TrackedTables.Count];
            aa.DataTableCleanupState.TrackedTables.CopyTo(array);
            aa.DataTableCleanupState.TrackedTables.Clear();
        }
        finally
        {
            Monitor.Exit(aa.DataTableCleanupState.TrackingLock);
        }
        int index = 0;
        // An empty set returns here, so the do-while loop below always has at least one element to
        // visit.
        if (0 >= array.Length)
            return;
        do
        {
            IntPtr left = array[index];
            IntPtr zero = IntPtr.Zero;
            // Entries equal to IntPtr.Zero are skipped instead of being passed to
            // DestroyDataTable.
            if (!left.Equals((object)zero))
                Module1.DestroyDataTable(left.ToPointer());
            ++index;
        }
        while (index < array.Length);
    }

    internal static void* ToNativePointer(IntPtr mem) => mem.ToPointer();

    internal static std.gr* CreateParamTypes(uint[] @params)
    {
        std.gr* list = CreateParamTypeList((uint)@params.GetLength(0));
        uint index = 0;
        if (index < Module1.ToUInt32(@params.GetLength(0)))
        {
            do
            {
                SetParamType(list, index,
                  Module1.as_DataParamType(@params[(int)index]));
                ++index;
            }
            while (index < Module1.ToUInt32(@params.GetLength(0)));
        }
        return list;
    }

    /// <summary>
    /// Destroys the list through bcw, the routine DestroyParamTypeGuard also uses.
    /// </summary>
    internal static void DestroyParamTypes(std.gr* self)
    {
        Module1.bcw(self);
    }

    internal static std.gv* IdentityAllocator(std.gv* self)
    {
        return self;
    }

    /// <summary>
    /// Frees the 16-byte object only when _Dealloc is true.
    /// </summary>
    internal static void
      DeleteFunctor2(std.hc* self,
      [MarshalAs(UnmanagedType.U1)] bool _Dealloc)
    {
        if (!_Dealloc)
            return;
        Module1.delete((void*)self, 16UL);
    }

    /// <summary>
    /// Adds bee to the _atexit_m list.
    /// </summary>
    internal static void RegisterCleanup05()
    {
        _atexit_m((delegate*<void>)&bee);
    }

    /// <summary>
    /// Each narrow char is one byte, so _Count goes to memmove unchanged; overlapping ranges are
    /// allowed.
    /// </summary>
    internal static sbyte* MoveNarrowChars(sbyte* _First1, sbyte* _First2,
      ulong _Count)
    {
        Module1.memmove(_First1, _First2, _Count);
        return _First1;
    }

    internal static double* ToAddress(double* self)
    {
        return self;
    }

    /// <summary>
    /// Passes the same node pointer to bfj twice, once as std.hq and once as std.hr.
    /// </summary>
    internal static void DestroyHashNode(std.hn* self)
    {
        Module1.bfj((std.hq*)self, (std.hr*)self);
    }

    internal static void DestroyLockedHandle(gtl.hm* self)
    {
        Module1.bfn((gtl.hp*)self);
    }

    /// <summary>
    /// Guard destruction simply calls ReleaseExclusiveAccess.
    /// </summary>
    internal static void DestroyExclusiveAccess(gtl.ho* self)
    {
        Module1.ReleaseExclusiveAccess(self);
    }

    internal static void DestroyHashTable(std.hg* self)
    {
        Module1.bfs((std.hh*)self);
    }

    /// <summary>
    /// ParamTypesBegin and ParamTypesData both return the element pointer stored in the list's
    /// first 8 bytes.
    /// </summary>
    internal static DataParamType* ParamTypesBegin(std.gr* self)
    {
        return (DataParamType*)(*(long*)self);
    }

    internal static double* ForwardDouble(double* _Arg)
    {
        return _Arg;
    }

    internal static DataParamType* ParamTypesData(std.gr* self)
    {
        return (DataParamType*)(*(long*)self);
    }

    /// <summary>
    /// Releases the container lock through bge.
    /// </summary>
    internal static void DestroyContainerLock(gtl.hp* self)
    {
        Module1.bge(self);
    }

    /// <summary>
    /// Reads the guard's stored thread token, checks ownership before ReleaseExclusive gives the
    /// access up, and releases the token only when it was the owner. Finally it stores the current
    /// thread's token in the guard, so the guard is never left with a released token.
    /// </summary>
    internal static void ReleaseExclusiveAccess(gtl.ho* self)
    {
        bool wasOwner = Module1.IsExclusiveOwner((sys.thread.exclusiveaccess.hz*)self,
          *(sys.thread.hh**)self);
        Module1.ReleaseExclusive((sys.thread.exclusiveaccess.hz*)self, *(sys.thread.hh**)self);
        if (wasOwner)
            Module1.ReleaseThread(*(sys.thread.hh**)self);
        *(long*)self = (long)Module1.GetCurrentThreadToken();
    }

    /// <summary>
    /// Releases whatever self holds, lets TransferExclusive move rhs's access into self, then moves
    /// the token and zeroes rhs, so only self releases it later.
    /// </summary>
    internal static gtl.ho* MoveExclusiveAccess(gtl.ho* self,
      gtl.ho* rhs)
    {
        Module1.ReleaseExclusiveAccess(self);
        Module1.TransferExclusive((sys.thread.exclusiveaccess.hz*)self,
          (sys.thread.exclusiveaccess.hz*)rhs);
        *(long*)self = *(long*)rhs;
        *(long*)rhs = 0L;
        return self;
    }

    /// <summary>
    /// Acquires exclusive access for p first and records p in the guard afterwards, so the guard
    /// holds a token only once the access is held.
    /// </summary>
    internal static gtl.ho* ConstructExclusiveAccess(gtl.ho* self, sys.thread.hh* p)
    {
        Module1.AcquireExclusive((sys.thread.exclusiveaccess.hz*)self, p);
        *(long*)self = (long)p;
        return self;
    }

    internal static double* AsPointer(double* self)
    {
        return self;
    }

    internal static GSDocument**
      ForwardDocument(GSDocument** _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Stores *_New_val into *_Val and returns the pointer that was there before.
    /// </summary>
    internal static datatable.IParamEvaluator*
      ExchangeEvaluator(datatable.IParamEvaluator** _Val,
      void** _New_val)
    {
        long previous = *(long*)_Val;
        *(long*)_Val = *(long*)_New_val;
        return (datatable.IParamEvaluator*)previous;
    }

    /// <summary>
    /// Destroys the tree through DestroyTree, treating the holder as a std.ia.
    /// </summary>
    internal static void DestroyTreeHolder(std.hx* self)
    {
        Module1.DestroyTree((std.ia*)self);
    }

    /// <summary>
    /// Replaces the node's first word with what bgg returns for the same node.
    /// </summary>
    internal static void ResetHashNode(std.hn* self)
    {
        *(long*)self = (long)Module1.bgg((std.hr*)self);
    }

    /// <summary>
    /// Copies only the node pointer; CopyNodePointerAlt has the same body.
    /// </summary>
    internal static void
      CopyNodePointer(std.hs** _Obj, std.hs** source)
    {
        *(long*)_Obj = (long)(*(std.hs**)source);
    }

    internal static void
      CopyNodePointerAlt(std.hs** _Obj, std.hs** source)
    {
        *(long*)_Obj = (long)(*(std.hs**)source);
    }

    /// <summary>
    /// Declares the scope thread-safe and saves SetThreadSafeDeclared's result as one byte in the
    /// scope object.
    /// </summary>
    internal static gtl.thread.debug.scoped_declare_thread_safe*
      ConstructThreadSafeScope(gtl.thread.debug.scoped_declare_thread_safe* self)
    {
        *(bool*)self = Module1.SetThreadSafeDeclared(true);
        return self;
    }

    /// <summary>
    /// Passes the saved byte, as a bool, back to SetThreadSafeDeclared when the scope ends; scopes
    /// must end in reverse order for each to hand back its own saved value.
    /// </summary>
    internal static void
      DestroyThreadSafeScope(gtl.thread.debug.scoped_declare_thread_safe* self)
    {
        Module1.SetThreadSafeDeclared(*(byte*)self != 0);
    }

    /// <summary>
    /// Adds bgr to the _atexit_m list.
    /// </summary>
    internal static void RegisterCleanup06()
    {
        _atexit_m((delegate*<void>)&bgr);
    }

    /// <summary>
    /// Adds bgu to the _atexit_m list.
    /// </summary>
    internal static void RegisterCleanup07()
    {
        _atexit_m((delegate*<void>)&bgu);
    }

    internal static void NoOpHandle(gtl.bv* self) { }

    /// <summary>
    /// Only the table id 1001 compared here throws; every other id returns without effect. The
    /// exception text gives the reason and how to tell a Gauss point.
    /// </summary>
    internal static void EnsureTableSupportsCustomParams(uint tableId)
    {
        if ((int)tableId != 1001)
            return;
        throw new InvalidOperationException(
          "Custom parameters cannot be persisted on an Element Face Boundary because the context is a local (arbitrary) point despite Ixtador.ResultContext.Type returning Ixtador.ResultType.Gauss. " +
          "Check if Ixtador.ResultContext.ID is also available to confirm that it is a Gauss point.");
    }

    /// <summary>
    /// Adds bha to the _atexit_m list.
    /// </summary>
    internal static void RegisterCleanup08()
    {
        _atexit_m((delegate*<void>)&bha);
    }

    /// <summary>
    /// Adds bhe to the _atexit_m list.
    /// </summary>
    internal static void RegisterCleanup09()
    {
        _atexit_m((delegate*<void>)&bhe);
    }

    /// <summary>
    /// Combines the two hash codes as (first + 217) * 31 + second, with null counting as 0.
    /// Example: hash codes 1 and 2 give 218 * 31 + 2 = 6760. In the default unchecked context,
    /// large hash codes wrap instead of throwing.
    /// </summary>
    internal static int CombineHashCodes<T, U>(T t, U u)
    {
        object first = t;
        int firstHash = (first != null ? first.GetHashCode() : 0) + 217;
        object second = u;
        int secondHash = second != null ? second.GetHashCode() : 0;
        return firstHash * 31 + secondHash;
    }

    /// <summary>
    /// Makes sure the matrix has exactly nRow by nCol elements, replacing the caller's pointer
    /// through the ref parameter when it has to reallocate.
    /// </summary>
    internal static void EnsureMatrixSize(ref IntPtr mem, int nFlags, int nRow,
      int nCol)
    {
        ixtador.mngsrv.impl.MatrixData* matrix =
          (ixtador.mngsrv.impl.MatrixData*)mem.ToPointer();
        // A null matrix counts as the wrong shape, so it is reallocated too when the flags allow
        // it. Example: asking for 3x3 with an existing 2x3 matrix triggers a resize.
        if ((nint)matrix == 0 || Module1.GetMatrixDataRows(matrix) != nRow ||
          Module1.GetMatrixDataColumns(matrix) != nCol)
        {
            // When CanReallocate rejects nFlags, the caller's matrix stays as it was and
            // InvalidOperationException is thrown instead of reshaping it.
            if (!Module1.CanReallocate(nFlags))
                throw new InvalidOperationException(
                  "Matrix not allowed to reallocate calling argument");
            else
                mem = new IntPtr(ResizeMatrixData(matrix, nRow, nCol));
        }
    }

    /// <summary>
    /// Returns a pointer to element (i, j) after checking that the matrix is not null and that i
    /// and j are below the row and column counts; otherwise it throws ArgumentOutOfRangeException.
    /// Example: on a 2x3 matrix, (1, 2) succeeds and (2, 0) throws.
    /// </summary>
    internal static double* GetMatrixElement(ref IntPtr mem, int i, int j)
    {
        ixtador.mngsrv.impl.MatrixData* matrix =
          (ixtador.mngsrv.impl.MatrixData*)mem.ToPointer();
        if ((nint)matrix != 0 && i < Module1.GetMatrixDataRows(matrix) && j < Module1.GetMatrixDataColumns(matrix))
            return Module1.GetMatrixDataElement(matrix, i, j);
        throw new ArgumentOutOfRangeException();
    }

    /// <summary>
    /// Swaps the two ints through a temporary; when both pointers are the same, the value stays
    /// unchanged.
    /// </summary>
    internal static void SwapInt32(int* _Left, int* _Right)
    {
        int leftValue = *_Left;
        *_Left = *_Right;
        *_Right = leftValue;
    }

    internal static double**
      ForwardDoublePointerArg(double** _Arg)
    {
        return _Arg;
    }

    internal static int*
      ForwardInt32(int* _Arg)
    {
        return _Arg;
    }

    internal static ulong*
      ForwardUInt64(ulong* _Arg)
    {
        return _Arg;
    }

    internal static int*
      ForwardInt32Arg(int* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Reads the double pointer stored in the iterator's first 8 bytes.
    /// </summary>
    internal static double* GetIteratorPointer(gtl.impl.ik* self)
    {
        return *(double**)self;
    }

    /// <summary>
    /// Reads the double pointer stored in the buffer's first 8 bytes.
    /// </summary>
    internal static double* GetBufferPointer(gtl.impl.ev* self)
    {
        return *(double**)self;
    }

    internal static void NoOpReserve(gtl.ih* self, ulong n)
    {
    }

    internal static double*
      ForwardDoubleArg(double* _Arg)
    {
        return _Arg;
    }

    internal static double* IteratorAt(double** _It, long _Off)
    {
        return *_It;
    }

    internal static double Multiply(std.im* self,
      double* _Left, double* _Right)
    {
        return *_Left * *_Right;
    }

    internal static double Add(std.il* self,
      double* _Left, double* _Right)
    {
        return *_Left + *_Right;
    }

    internal static math.dk*
      ForwardMatrix(math.dk* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Boxes value types; a reference type comes back as the same reference.
    /// </summary>
    internal static object as_Object<T>(T value) => value;

    /// <summary>
    /// True when lhs holds no object pointer.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsObjectHandleNull(gtl.gs* lhs, void** rhs)
    {
        return *(long*)lhs == 0L;
    }

    /// <summary>
    /// Always true, so the scope guard may be destroyed at any time.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool
      CanDestroyScopeGuard(ixtador.mngsrv.impl.ae.__l2.it* _Arg)
    {
        return true;
    }

    /// <summary>
    /// Frees the 24-byte object only when _Dealloc is true.
    /// </summary>
    internal static void
      DeleteFunctor3(std.iu* self,
      [MarshalAs(UnmanagedType.U1)] bool _Dealloc)
    {
        if (!_Dealloc)
            return;
        Module1.delete((void*)self, 24UL);
    }

    /// <summary>
    /// Calls awq with 0 for the narrow string; ClearWideString does the same through bka.
    /// </summary>
    internal static void ClearString(std.bn* v)
    {
        Module1.awq(v, 0UL);
    }

    internal static void ClearWideString(std.bm* v)
    {
        Module1.bka(v, 0UL);
    }

    /// <summary>
    /// ParsePointerValue takes the output first, so the two arguments are passed in swapped order.
    /// </summary>
    internal static std.errc ParsePointer(std.bu* @in, void** @out)
    {
        return Module1.ParsePointerValue(@out, @in);
    }

    internal static short Int16Min()
    {
        return short.MinValue;
    }

    internal static ushort UInt16Min() => 0;

    internal static short Int16Max() => short.MaxValue;

    /// <summary>
    /// Accepts character codes 9 through 13 and 32, the same set IsWideSpace accepts, with all
    /// other bytes, including negative ones, rejected.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsNarrowSpace(sbyte ch)
    {
        switch (ch)
        {
            case 9:
            case 10:
            case 11:
            case 12:
            case 13:
            case 32:
                return true;
            default:
                return false;
        }
    }

    internal static long Int64Min()
    {
        return long.MinValue;
    }

    /// <summary>
    /// Placement delete for memory that was never separately allocated, so there is nothing to
    /// free.
    /// </summary>
    internal static void delete(void* pointer, void* place,
      g.__clr_placement_new_t tag)
    {
    }

    /// <summary>
    /// Assigning a wide string to itself returns at once; otherwise anw runs on self and then aos
    /// copies _Right into it.
    /// </summary>
    internal static std.bm* AssignWideString(std.bm* self,
      std.bm* _Right)
    {
        if ((nint)self == (nint)_Right)
            return self;
        anw(self);
        aos(self, _Right);
        return self;
    }

    /// <summary>
    /// Adds bll to the _atexit_m list.
    /// </summary>
    internal static void RegisterCleanup10()
    {
        _atexit_m((delegate*<void>)&bll);
    }

    /// <summary>
    /// Compares the stored object pointers, so two handles are equal only when they refer to the
    /// same object, not merely equal content.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool ObjectHandlesEqual(gtl.gs* lhs, gtl.gs* rhs)
    {
        return *(long*)lhs == *(long*)rhs;
    }

    /// <summary>
    /// CanDestroyStatic1 through CanDestroyStatic5 each return true, so none of these statics
    /// blocks destruction.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool
      CanDestroyStatic1(h.k.__l2.iz* _Arg)
    {
        return true;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool
      CanDestroyStatic2(h.l.__l2.ja* _Arg)
    {
        return true;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool
      CanDestroyStatic3(h.r.__l2.jb* _Arg)
    {
        return true;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool
      CanDestroyStatic4(h.w.__l2.jc* _Arg)
    {
        return true;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool
      CanDestroyStatic5(h.q.__l2.jd* _Arg)
    {
        return true;
    }

    /// <summary>
    /// DeleteFunctor4 through DeleteFunctor8 free their objects only when _Dealloc is true, each
    /// with its own fixed size of 24, 16, 24, 16 or 40 bytes.
    /// </summary>
    internal static void
      DeleteFunctor4(std.ji* self, [MarshalAs(UnmanagedType.U1)] bool _Dealloc)
    {
        if (!_Dealloc)
            return;
        Module1.delete((void*)self, 24UL);
    }

    internal static void
      DeleteFunctor5(std.jh* self, [MarshalAs(UnmanagedType.U1)] bool _Dealloc)
    {
        if (!_Dealloc)
            return;
        Module1.delete((void*)self, 16UL);
    }

    internal static void
      DeleteFunctor6(std.jg* self, [MarshalAs(UnmanagedType.U1)] bool _Dealloc)
    {
        if (!_Dealloc)
            return;
        Module1.delete((void*)self, 24UL);
    }

    internal static void
      DeleteFunctor7(std.jf* self, [MarshalAs(UnmanagedType.U1)] bool _Dealloc)
    {
        if (!_Dealloc)
            return;
        Module1.delete((void*)self, 16UL);
    }

    internal static void
      DeleteFunctor8(std.je* self, [MarshalAs(UnmanagedType.U1)] bool _Dealloc)
    {
        if (!_Dealloc)
            return;
        Module1.delete((void*)self, 40UL);
    }

    /// <summary>
    /// Adds bnp to the _atexit_m list.
    /// </summary>
    internal static void RegisterCleanup11()
    {
        _atexit_m((delegate*<void>)&bnp);
    }

    internal static void* ToRawPointer(IntPtr mem) => mem.ToPointer();

    /// <summary>
    /// Destroys the result vector through boc, treating it as a std.jw.
    /// </summary>
    internal static void DestroyResultVector(gtl.ju* self)
    {
        Module1.boc((std.jw*)self);
    }

    internal static void DestroyResultStorage(std.jx* self)
    {
        Module1.boe(self);
    }

    /// <summary>
    /// Passes the storage value in the first word to bod only when it is nonzero.
    /// </summary>
    internal static void DestroyResultGuard(std.ka* self)
    {
        ulong storage;
        if ((storage = *(ulong*)self) == 0UL)
            return;
        Module1.bod(storage);
    }

    /// <summary>
    /// For a capacity above 1152921504606846975, boq is called first; bor is then called with the
    /// requested capacity in either case.
    /// </summary>
    internal static void ReserveResultVector(std.jv* self, ulong _Newcapacity)
    {
        if (_Newcapacity > 1152921504606846975UL)
            Module1.boq();
        Module1.bor((std.jz*)self, _Newcapacity);
    }

    /// <summary>
    /// Passes the storage value in the first word to boe only when it is nonzero, the routine
    /// DestroyResultStorage also uses.
    /// </summary>
    internal static void DestroyResultStorageGuard(std.kb* self)
    {
        ulong storage;
        if ((storage = *(ulong*)self) == 0UL)
            return;
        Module1.boe(storage);
    }

    /// <summary>
    /// For a capacity above 768614336404564650, bos is called first; bot is then called with the
    /// requested capacity in either case.
    /// </summary>
    internal static void ReserveResultStorage(std.jx* self, ulong _Newcapacity)
    {
        if (_Newcapacity > 768614336404564650UL)
            Module1.bos();
        Module1.bot(self, _Newcapacity);
    }

    internal static gtl.ju* ForwardResultVector(gtl.ju* _Arg)
    {
        return _Arg;
    }

    internal static gtl.ju* ForwardResultVectorArg(gtl.ju* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Adds bow to the _atexit_m list; RegisterCleanup13 and RegisterCleanup14 add boz and bpb.
    /// </summary>
    internal static void RegisterCleanup12()
    {
        _atexit_m((delegate*<void>)&bow);
    }

    internal static void RegisterCleanup13()
    {
        _atexit_m((delegate*<void>)&boz);
    }

    internal static void RegisterCleanup14()
    {
        _atexit_m((delegate*<void>)&bpb);
    }

    /// <summary>
    /// Same check and message as EnsureTableSupportsCustomParams: only id 1001 throws.
    /// </summary>
    internal static void ValidateCustomParamTable(uint tableId)
    {
        if ((int)tableId != 1001)
            return;
        throw new InvalidOperationException(
          "Custom parameters cannot be persisted on an Element Face Boundary because the context is a local (arbitrary) point despite Ixtador.ResultContext.Type returning Ixtador.ResultType.Gauss. " +
          "Check if Ixtador.ResultContext.ID is also available to confirm that it is a Gauss point.");
    }

    /// <summary>
    /// Adds bpg to the _atexit_m list.
    /// </summary>
    internal static void RegisterCleanup15()
    {
        _atexit_m((delegate*<void>)&bpg);
    }

    /// <summary>
    /// Each Default*Unit accessor returns the enum's zero value, whichever member that is.
    /// </summary>
    internal static math.unitset.length.Type DefaultLengthUnit() =>
      default;

    internal static math.unitset.time.Type DefaultTimeUnit() =>
      default;

    internal static math.unitset.force.Type DefaultForceUnit() =>
      default;

    internal static math.unitset.temperature.Type DefaultTemperatureUnit() =>
      default;

    internal static math.unitset.mass.Type DefaultMassUnit() =>
      default;

    internal static math.unitset.energy.Type DefaultEnergyUnit() =>
      default;

    internal static math.unitset.angle.Type DefaultAngleUnit() =>
      default;

    /// <summary>
    /// Matches exact, case-sensitive names only: "Temp" maps to Temperature, "Concentration" maps
    /// to ConcentrationMoleBased, and anything else, such as "length" or null, gives Undefined.
    /// </summary>
    internal static math.units.Kind.Type ParseUnitKind(string unitKind)
    {
        if (unitKind == "Length")
            return math.units.Kind.Type.Length;
        if (unitKind == "Force")
            return math.units.Kind.Type.Force;
        if (unitKind == "Mass")
            return math.units.Kind.Type.Mass;
        if (unitKind == "Temp")
            return math.units.Kind.Type.Temperature;
        if (unitKind == "Volume")
            return math.units.Kind.Type.Volume;
        if (unitKind == "Energy")
            return math.units.Kind.Type.Energy;
        if (unitKind == "Pressure")
            return math.units.Kind.Type.Pressure;
        if (unitKind == "Density")
            return math.units.Kind.Type.Density;
        if (unitKind == "ForcePerLength")
            return math.units.Kind.Type.ForcePerLength;
        return unitKind == "Concentration" ?
          math.units.Kind.Type.ConcentrationMoleBased :
          math.units.Kind.Type.Undefined;
    }

    /// <summary>
    /// Destroys the GC manager through bqk, the routine DestroyCallbacks also uses.
    /// </summary>
    internal static void DestroyGCManager(ixtador.mngsrv.impl.GCManager* self)
    {
        Module1.bqk((std.kf*)self);
    }

    /// <summary>
    /// Waiting for pending finalizers after the collection lets finalizers of unreachable objects
    /// finish before the caller continues.
    /// </summary>
    internal static void CollectGarbage()
    {
        GC.Collect();
        GC.WaitForPendingFinalizers();
    }

    /// <summary>
    /// Runs CollectGarbage; the manager pointer is not read.
    /// </summary>
    internal static void PerformCollection(ixtador.mngsrv.impl.GCManager* self)
    {
        Module1.CollectGarbage();
    }

    /// <summary>
    /// Assigning the callbacks to themselves returns at once; otherwise bqi copies _Right into
    /// self.
    /// </summary>
    internal static void AssignCallbacks(std.kf* self, std.kf* _Right)
    {
        if ((nint)self == (nint)_Right)
            return;
        Module1.bqi((std.kh*)self, (std.kh*)_Right);
    }

    internal static void DestroyCallbacks(std.kf* self)
    {
        Module1.bqk(self);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool
      CanDestroyGcGuard(ixtador.mngsrv.impl.ad.__l2.ke* _Arg)
    {
        return true;
    }

    /// <summary>
    /// Frees the 16-byte object only when _Dealloc is true.
    /// </summary>
    internal static void
      DeleteFunctor9(std.ki* self, [MarshalAs(UnmanagedType.U1)] bool _Dealloc)
    {
        if (!_Dealloc)
            return;
        Module1.delete((void*)self, 16UL);
    }

    /// <summary>
    /// Destroys the error info through brj.
    /// </summary>
    internal static void DestroyErrorInfo(std.cy* self)
    {
        Module1.brj(self);
    }

    /// <summary>
    /// Copies a status into raw storage: it raises the source's count and then stores the pointer,
    /// without releasing anything already at _Location. The target must therefore hold no live
    /// reference, or that reference is lost. CopyStatusToAlt has the same body.
    /// </summary>
    internal static gtl.status* CopyStatusTo(gtl.status* _Location,
      gtl.status* source)
    {
        gtl.status* status = _Location;
        gtl.handle_ref_counter* counter;
        if ((counter = *(gtl.handle_ref_counter**)source) != null)
            ++(*(int*)counter);
        *(long*)_Location = *(long*)source;
        return status;
    }

    internal static gtl.status* CopyStatusToAlt(gtl.status* _Location,
      gtl.status* source)
    {
        gtl.status* status = _Location;
        gtl.handle_ref_counter* counter;
        if ((counter = *(gtl.handle_ref_counter**)source) != null)
            ++(*(int*)counter);
        *(long*)_Location = *(long*)source;
        return status;
    }

    /// <summary>
    /// Adds bry to the _atexit_m list.
    /// </summary>
    internal static void RegisterCleanup16()
    {
        _atexit_m((delegate*<void>)&bry);
    }

    /// <summary>
    /// Reports a failure during load-failure cleanup, carrying the original exception and the
    /// cleanup exception; nestedException is null when the cleanup failure was not an Exception.
    /// </summary>
    internal static void
      ThrowNestedModuleLoadException(Exception innerException,
      Exception nestedException)
    {
        throw new b.ModuleLoadExceptionHandlerException(
          "A nested exception occurred after the primary exception that caused the C++ module to fail to load.\n",
          innerException, nestedException);
    }

    /// <summary>
    /// Both overloads wrap the message in b.ModuleLoadException; the second also keeps the inner
    /// exception.
    /// </summary>
    internal static void ThrowModuleLoadException(string errorMessage)
    {
        throw new b.ModuleLoadException(errorMessage);
    }

    internal static void ThrowModuleLoadException(string errorMessage,
      Exception innerException)
    {
        throw new b.ModuleLoadException(errorMessage, innerException);
    }

    /// <summary>
    /// Registers the handler with b.ModuleUninitializer; InitializeUninitializer passes
    /// OnDomainUnload through here.
    /// </summary>
    internal static void RegisterModuleUninitializer(System.EventHandler handler)
    {
        b.ModuleUninitializer._ModuleUninitializer
          .AddHandler(handler);
    }

    /// <summary>
    /// Reports false while __scrt_native_dllmain_reason is 0 or 1, and true for any other value.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool __scrt_is_safe_for_managed_code()
    {
        switch (__scrt_native_dllmain_reason)
        {
            case 0:
            case 1:
                return false;
            default:
                return true;
        }
    }

    /// <summary>
    /// Keeps nothing of substance alive and returns 0; the cookie is not read.
    /// </summary>
    [SecuritySafeCritical]
    internal static unsafe int KeepAliveCallback(void* cookie)
    {
        GC.KeepAlive(int.MaxValue);
        return 0;
    }

    /// <summary>
    /// True when bsg() holds and amh is false, or when bsh() holds, amn is false and native startup
    /// is still Uninitialized; &amp;&amp; binds tighter than ||, so the two groups are
    /// alternatives.
    /// </summary>
    [SecuritySafeCritical]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool NeedsNativeInitialization()
    {
        return Module1.bsg() && !Module1.amh ||
          Module1.bsh() && !Module1.amn && Module1.__scrt_current_native_startup_state == __scrt_native_startup_state.Uninitialized;
    }

    /// <summary>
    /// Reports amf as the per-process initialization state.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsPerProcessInitialized() => Module1.amf;

    /// <summary>
    /// These Reset helpers return the load and unload statics to their starting values of 0, false
    /// or default.
    /// </summary>
    internal static void ResetDomainRegistration() => Module1.domainRegistered = 0;

    internal static void ResetUninitializeGuard() => Module1.uninitializeGuard = 0;

    internal static void ResetInitializedFlag() => Module1.initializedFlag = false;

    internal static void ResetPerProcessProgress() =>
      Module1.perProcessProgress = default;

    internal static void ResetVtablesProgress() =>
      Module1.vtablesProgress = default;

    internal static void ResetPerAppDomainProgress() =>
      Module1.perAppDomainProgress = default;

    internal static void ResetNativeProgress() =>
      Module1.nativeProgress = default;

    /// <summary>
    /// Writes this stage's failure text into the message slot before bsk runs, so a failure in bsk
    /// can be reported with it through GetMessageHandleTarget.
    /// </summary>
    [SecuritySafeCritical]
    internal static unsafe void InitializeDefaultDomain(b.LanguageSupport* self)
    {
        Module1.SetMessageHandleTarget((MessageHandleSlot*)self,
          "The C++ module failed to load while attempting to initialize the default appdomain.\n");
        Module1.bsk();
    }

    /// <summary>
    /// Writes its stage text into the message slot first and then registers OnDomainUnload with the
    /// module uninitializer.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe void InitializeUninitializer(b.LanguageSupport* self)
    {
        Module1.SetMessageHandleTarget((MessageHandleSlot*)self,
          "The C++ module failed to load during registration for the unload events.\n");
        EventHandler eventHandler = new EventHandler(Module1.OnDomainUnload);
        Module1.RegisterModuleUninitializer(eventHandler);
    }

    /// <summary>
    /// Wraps _app_exit_callback, so OnDomainUnload and CleanupAfterLoadFailure share one call site.
    /// </summary>
    [SecurityCritical]
    internal static void RunAppExitCallback()
    {
        Module1._app_exit_callback();
    }

    /// <summary>
    /// Runs _exit_callback, clears amh and amn, and only when amk is set also runs _cexit, sets
    /// native startup back to Uninitialized and clears amk. It returns 0.
    /// </summary>
    [SecurityCritical]
    internal static int DomainUnloadCleanup(void* cookie)
    {
        Module1._exit_callback();
        Module1.amh = false;
        if (Module1.amk)
        {
            Module1._cexit();
            Module1.__scrt_current_native_startup_state =
              __scrt_native_startup_state.Uninitialized;
            Module1.amk = false;
        }
        Module1.amn = false;
        return 0;
    }

    /// <summary>
    /// Runs at most once per registration: it needs domainRegistered set and must be the first to
    /// swap uninitializeGuard to 1.
    /// </summary>
    [PrePrepareMethod]
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    [SecurityCritical]
    internal static void OnDomainUnload(object sender, EventArgs e)
    {
        if (Module1.domainRegistered == 0 ||
          Interlocked.Exchange(ref Module1.uninitializeGuard, 1) != 0)
            return;
        // Each accepted call lowers loadCount; the app exit callback runs every time, while btb
        // runs only when the count reaches 0. Example: two loads and one unload leave loadCount at
        // 1 and skip btb.
        bool lastReference = 0 == Interlocked.Decrement(ref Module1.loadCount);
        Module1.RunAppExitCallback();
        if (!lastReference)
            return;
        Module1.btb();
    }

    /// <summary>
    /// Undoes the load count that a failed InitializeLanguageSupport raised, running the same exit
    /// steps as OnDomainUnload; any failure here is rethrown as a nested module-load exception that
    /// carries innerException.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    internal static unsafe void CleanupAfterLoadFailure(b.LanguageSupport* self,
      Exception innerException)
    {
        try
        {
            bool lastReference = 0 == Interlocked.Decrement(ref Module1.loadCount);
            Module1.RunAppExitCallback();
            if (lastReference)
                Module1.btb();
        }
        catch (Exception ex)
        {
            Module1.ThrowNestedModuleLoadException(innerException, ex);
        }
        catch
        {
            Module1.ThrowNestedModuleLoadException(innerException, null);
        }
    }

    /// <summary>
    /// self begins with a message slot; allocating its handle here is what lets
    /// Set/GetMessageHandleTarget work later, and DestroyLanguageSupport frees it.
    /// </summary>
    [SecurityCritical]
    internal static unsafe b.LanguageSupport*
      ConstructLanguageSupport(b.LanguageSupport* self)
    {
        Module1.AllocMessageHandle((MessageHandleSlot*)self);
        return self;
    }

    /// <summary>
    /// Frees the message slot's handle and zeroes it; after this, the slot's message can no longer
    /// be read.
    /// </summary>
    [SecurityCritical]
    internal static unsafe void DestroyLanguageSupport(b.LanguageSupport* self)
    {
        Module1.FreeMessageHandle((MessageHandleSlot*)self);
    }

    /// <summary>
    /// Runs module initialization through bsy with loadCount raised, and turns any failure into a
    /// ModuleLoadException that carries the current slot message.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    internal static unsafe void InitializeLanguageSupport(b.LanguageSupport* self)
    {
        bool countIncremented = false;
        try
        {
            Module1.SetMessageHandleTarget((MessageHandleSlot*)self, "The C++ module failed to load.\n");
            // The empty try with the work in its finally runs the increment and the flag update
            // together, without interruption by a thread abort, so countIncremented is true
            // exactly when loadCount was raised.
            try { } finally
            {
                Interlocked.Increment(ref Module1.loadCount);
                countIncremented = true;
            }
            Module1.bsy(self);
        }
        catch (Exception ex)
        {
            // Only a count that was actually raised is undone; CleanupAfterLoadFailure throws a
            // nested exception itself if its own cleanup fails.
            if (countIncremented)
                Module1.CleanupAfterLoadFailure(self, ex);
            // The message reported is whatever stage text is in the slot when the failure happens,
            // for example text that InitializeDefaultDomain or InitializeUninitializer wrote.
            Module1.ThrowModuleLoadException(Module1.GetMessageHandleTarget((MessageHandleSlot*)self), ex);
        }
        catch
        {
            // The bare catch covers thrown objects that are not Exception; it does the same
            // cleanup and passes null as the inner exception.
            if (countIncremented)
                Module1.CleanupAfterLoadFailure(self, null);
            Module1.ThrowModuleLoadException(Module1.GetMessageHandleTarget((MessageHandleSlot*)self), null);
        }
    }

    /// <summary>
    /// The message slot stores its GCHandle as a pointer-sized value; the target is cast to string,
    /// so a null target returns null.
    /// </summary>
    [SecuritySafeCritical]
    internal static unsafe string GetMessageHandleTarget(MessageHandleSlot* self)
    {
        GCHandle gcHandle = (GCHandle)new IntPtr(*(void**)self);
        return (string)gcHandle.Target;
    }

    /// <summary>
    /// Changes the message text without allocating a new handle; the slot must come from
    /// AllocMessageHandle.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe MessageHandleSlot* SetMessageHandleTarget(MessageHandleSlot* self, string t)
    {
        GCHandle gcHandle = (GCHandle)new IntPtr(*(void**)self);
        gcHandle.Target = t;
        return self;
    }

    /// <summary>
    /// Frees the message slot's handle and zeroes the slot.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe void FreeMessageHandle(MessageHandleSlot* self)
    {
        GCHandle gcHandle = (GCHandle)new IntPtr(*(void**)self);
        gcHandle.Free();
        *(long*)self = 0L;
    }

    /// <summary>
    /// Allocates a strong handle with a null message target.
    /// </summary>
    [DebuggerStepThrough]
    [SecuritySafeCritical]
    internal static unsafe MessageHandleSlot* AllocMessageHandle(MessageHandleSlot* self)
    {
        IntPtr handle = (IntPtr)GCHandle.Alloc(null);
        *(long*)self = (long)handle.ToPointer();
        return self;
    }

    /// <summary>
    /// Returns the boxed GCHandle made from lockHandle, or null when no handle is stored; callers
    /// have to unbox the result to GCHandle.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe ValueType GetLockHandle()
    {
        if (Module1.lockHandle != null)
        {
            IntPtr handle = new IntPtr(Module1.lockHandle);
            return GCHandle.FromIntPtr(handle);
        }
        return null;
    }

    /// <summary>
    /// Zeroes lockHandle and then hands the new lock object to btn.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe void SetLockObject(object value)
    {
        Module1.lockHandle = (void*)0L;
        Module1.btn(value);
    }

    /// <summary>
    /// Reports whether bto currently returns a lock object.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsLockCreated()
    {
        return Module1.bto() != null;
    }

    /// <summary>
    /// The first reference creates the lock object and restarts the count at 0 before incrementing,
    /// so after one call the count is 1.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static void AddLockReference()
    {
        if (!Module1.IsLockCreated())
        {
            Module1.SetLockObject(new object());
            Module1.lockRefCount = 0;
        }
        Module1.lockRefCount = Module1.lockRefCount + 1;
    }

    /// <summary>
    /// Lowers the reference count and calls btp once it reaches 0. Example: two AddLockReference
    /// calls followed by two removals run btp on the second removal only.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static void RemoveLockReference()
    {
        Module1.lockRefCount = Module1.lockRefCount - 1;
        if (Module1.lockRefCount != 0)
            return;
        Module1.btp();
    }

    /// <summary>
    /// EnterLock and ExitLock take and release the monitor on the object bto returns; they must be
    /// called in matching pairs on the same thread.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static void EnterLock()
    {
        Monitor.Enter(Module1.bto());
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal static void ExitLock()
    {
        Monitor.Exit(Module1.bto());
    }

    /// <summary>
    /// Enters the lock only when a lock object exists, and reports whether it did, so TryExitLock
    /// can be paired with it.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool TryEnterLock()
    {
        bool entered = false;
        if (Module1.IsLockCreated())
        {
            Module1.EnterLock();
            entered = true;
        }
        return entered;
    }

    /// <summary>
    /// Exits the lock only when a lock object exists, and reports whether it did.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool TryExitLock()
    {
        bool exited = false;
        if (Module1.IsLockCreated())
        {
            Module1.ExitLock();
            exited = true;
        }
        return exited;
    }

    /// <summary>
    /// Adds a lock reference, creating the lock object on first use, and reports whether a lock
    /// object exists afterwards.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool EnsureLock()
    {
        Module1.AddLockReference();
        return Module1.IsLockCreated();
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    internal static void ReleaseLockReference()
    {
        Module1.RemoveLockReference();
    }

    /// <summary>
    /// Sets up the module exit list and returns 1, or returns 0 without allocating when EnsureLock
    /// reports no lock object.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe int _initatexit_m()
    {
        int result = 0;
        if (Module1.EnsureLock())
        {
            // Allocates 256 bytes for 32 function-pointer entries of 8 bytes each; begin is stored
            // in encoded form, and end equal to begin means the list has no entries yet.
            nint exitList = Marshal.AllocHGlobal(256);
            Module1.__onexitbegin_m = (delegate*<void>*)EncodePointer(exitList.ToPointer());
            Module1.__onexitend_m = Module1.__onexitbegin_m;
            Module1.__exit_list_size_m = 32UL;
            result = 1;
        }
        return result;
    }

    /// <summary>
    /// Does the same setup for the per-domain exit list, but returns 1 even when EnsureLock fails
    /// and no list is allocated.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe int _initatexit_app_domain()
    {
        if (Module1.EnsureLock())
        {
            nint exitList = Marshal.AllocHGlobal(256);
            Module1.__onexitbegin_app_domain =
              (delegate*<void>*)EncodePointer(exitList.ToPointer());
            Module1.__onexitend_app_domain =
              Module1.__onexitbegin_app_domain;
            Module1.__exit_list_size_app_domain = 32UL;
        }
        return 1;
    }

    /// <summary>
    /// Uses the module that declares b.ThisModule as the module for token resolution.
    /// </summary>
    [DebuggerStepThrough]
    internal static ModuleHandle GetThisModuleHandle() =>
      typeof(b.ThisModule).Module.ModuleHandle;

    /// <summary>
    /// Treats the pointer value as a metadata method token: it is narrowed to int, resolved against
    /// this module, and the method's native entry point is returned. A value that is not a valid
    /// method token makes ResolveMethodHandle throw.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe delegate*<void*> ResolveMethodPointer(delegate*<void*> methodToken)
    {
        ModuleHandle moduleHandle = Module1.GetThisModuleHandle();
        RuntimeMethodHandle methodHandle = moduleHandle.ResolveMethodHandle((int)(nint)methodToken);
        IntPtr functionPointer = methodHandle.GetFunctionPointer();
        return (delegate*<void*>)functionPointer.ToPointer();
    }
}
