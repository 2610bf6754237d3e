using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

// The stand-in solver host asks Module1 which field types an add-in may have, as the solver does.
[assembly: InternalsVisibleTo("SolverHost")]

// Module1.cs keeps the decompiled code. Its P/Invoke and MethodImpl attributes name a native half that
// can't be had: the compiler refuses DllImport("") and CoreCLR refuses to load a type whose
// methods are marked MethodImplOptions.Unmanaged. These attribute types, declared under the same
// names, take the place of the built-in ones for Module1, so its externs stay plain declarations
// (calling one still fails) and its managed helpers can run.
namespace System.Runtime.InteropServices
{
  [AttributeUsage(AttributeTargets.Method)]
  internal sealed class DllImportAttribute(params object[] dllName) : Attribute
  {
    public string EntryPoint;
    public bool SetLastError;
    public CallingConvention CallingConvention;
  }
}

internal unsafe partial class Module1
{
  [AttributeUsage(AttributeTargets.Method)]
  internal sealed class MethodImplAttribute(MethodImplOptions options) : Attribute { }

  // The C runtime's startup state.
  internal static int __isa_available;
  internal static int __scrt_native_dllmain_reason;
  internal static __scrt_native_startup_state __scrt_current_native_startup_state;
  internal static bool amf, amh, amk, amn, fpuExceptionControlEnabled;
  internal static int loadCount;
  internal static delegate*<void>* __onexitbegin_m, __onexitend_m;
  internal static ulong __exit_list_size_m;
  internal static std.dz* globalVector;

  // Members of the native half, under the decompiler's short names.
  internal static extern int _atexit_m(delegate*<void> function);
  internal static extern void _app_exit_callback();
  internal static extern void _exit_callback();
  internal static extern int wmemcmp(char* first1, char* first2, ulong count);
  internal static extern void* apa(ulong bytes);
  internal static extern Assembly apg(object sender, ResolveEventArgs args);
  internal static extern ixtador.mngsrv.impl.GCManager* bps();
  internal static extern gtl.status.detail* bbt(gtl.status.detail* self, std.bn* format, std.bn* arg1, std.bn* arg2, std.bn* arg3, std.bn* arg4, std.bn* arg5);
  internal static extern char* awv(char* first, char* last, char* dest);
  internal static extern double* aww(double* first, double* last, double* dest);
  internal static extern void* bgg(std.hr* self);
  internal static extern bool bsg();
  internal static extern bool bsh();
  internal static extern object bto();
  internal static extern void btn(object value);
  internal static extern void bsy(b.LanguageSupport* self);
  internal static extern void aoa(); internal static extern void bcm(); internal static extern void bcp();
  internal static extern void bdb(); internal static extern void bee(); internal static extern void bgr();
  internal static extern void bgu(); internal static extern void bha(); internal static extern void bhe();
  internal static extern void bll(); internal static extern void bnp(); internal static extern void bow();
  internal static extern void boz(); internal static extern void bpb(); internal static extern void bpg();
  internal static extern void bry();
  internal static extern void ano(); internal static extern void ayt(); internal static extern void azj();
  internal static extern void bad(); internal static extern void bcz(); internal static extern void boq();
  internal static extern void bos(); internal static extern void bsk(); internal static extern void btb();
  internal static extern void btp();
  internal static extern void anw(std.bm* self);
  internal static extern void aos(std.bm* self, std.bm* right);
  internal static extern void bka(std.bm* self, ulong size);
  internal static extern void aor(std.bn* self);
  internal static extern void awq(std.bn* self, ulong size);
  internal static extern void bca(std.bn* self, std.bn* right);
  internal static extern void cou(std.bn* self, std.bn* source);
  internal static extern void awd(std.et* self);
  internal static extern void awi(std.ew* self);
  internal static extern void awi(std.dz* self);
  internal static extern void awk(std.fk* self);
  internal static extern void awk(std.dz* self);
  internal static extern void axe(std.fb* self, ixtador.external.FieldInfo* value);
  internal static extern void axg(std.ew* self, ixtador.label.LabelInfo* value);
  internal static extern void axx(ixtador.external.Type* self);
  internal static extern void ayv(std.fk* self, ulong capacity);
  internal static extern void ayy(std.fg* self);
  internal static extern void bae(std.fg* self, ulong capacity);
  internal static extern void bat(std.ew* self, ulong capacity);
  internal static extern void bcv(gtl.bv* self);
  internal static extern void bcw(ulong storage);
  internal static extern void bcw(std.gr* self);
  internal static extern void bda(std.gx* self, ulong capacity);
  internal static extern void bfj(std.hq* self, std.hr* node);
  internal static extern void bfn(gtl.hp* self);
  internal static extern void bfs(std.hh* self);
  internal static extern void bge(gtl.hp* self);
  internal static extern void boc(std.jw* self);
  internal static extern void bod(ulong storage);
  internal static extern void boe(std.jx* self);
  internal static extern void boe(ulong storage);
  internal static extern void bor(std.jz* self, ulong capacity);
  internal static extern void bot(std.jx* self, ulong capacity);
  internal static extern void bqi(std.kh* self, std.kh* right);
  internal static extern void bqk(std.kf* self);
  internal static extern void brj(std.cy* self);
}

namespace aa
{
  /// <summary>
  /// The native data tables that are still to be destroyed, as CleanupTrackedTables reads them.
  /// </summary>
  internal static class DataTableCleanupState
  {
    internal static readonly object TrackingLock = new object();
    internal static readonly List<IntPtr> TrackedTables = new List<IntPtr>();
  }
}
