/*
 * Finds the interop assembly once, in the static constructor, and then turns plain names into its
 * types, instances and delegates. An assembly that is already loaded and whose simple name
 * matches, ignoring case, is reused. Otherwise the DLL is loaded into the default load context
 * from this assembly's folder, or from the application base directory. GetType adds a fixed
 * namespace prefix to the name. CreateObject and CreateDelegate then build objects and bind static
 * methods from the resulting types.
 */
using System;
using System.Reflection;
using System.Runtime.Loader;
using System.IO;

namespace Ixtador
{
  internal static class Factory
  {
    /// <summary>
    /// Only public static methods are visible to CreateDelegate.
    /// </summary>
    private static BindingFlags flags = BindingFlags.Public | BindingFlags.Static;
    private static Assembly asmMngSrv = null!;

    // Simple assembly name, e.g. we will try to find an already-loaded assmebly
    // substantiated with this name, and failing that, try to load "Ixtador.MngSrv.Interop.dll"
    // from the same folder as this assembly.
    private const string InteropName = "Ixtador.MngSrv.Interop";

    static Factory()
    {
      asmMngSrv = FindLoadedAssembly(InteropName)!;
      if (asmMngSrv == null)
      {
        var path = ResolveInteropPath(InteropName);
        asmMngSrv = AssemblyLoadContext.Default.LoadFromAssemblyPath(path);
      }
    }

    private static Assembly? FindLoadedAssembly(string simpleName)
    {
      foreach (var asm in AppDomain.CurrentDomain.GetAssemblies())
      {
        if (string.Equals(asm.GetName().Name, simpleName, StringComparison.OrdinalIgnoreCase))
          return asm;
      }
      return null;
    }

    private static string ResolveInteropPath(string simpleName)
    {
      // Prefer: next to this assembly
      string? dir = Path.GetDirectoryName(typeof(Factory).Assembly.Location);
      // Location can be empty, for example when the assembly was not loaded from a file, so the
      // application base directory is used instead.
      if (string.IsNullOrEmpty(dir))
        dir = AppContext.BaseDirectory;

      string path = Path.Combine(dir, simpleName + ".dll");

      return path;
    }

    public static Type? GetType(string name)
    {
      // For example "Matrix" becomes "ixtador.mngsrv.impl.Matrix". The lookup is case-sensitive
      // and returns null when no type matches.
      string typeName = "ixtador.mngsrv.impl." + name;
      Type? type = asmMngSrv.GetType(typeName);
      return type;
    }

    public static Interface? CreateObject<Interface>(Type type, object?[]? args) where Interface : class
    {
      // The result is null if the created object does not implement Interface.
      return Activator.CreateInstance(type, args) as Interface;
    }

    public static Signature? CreateDelegate<Signature>(Type type, string name) where Signature : class
    {
      MethodInfo? method = type.GetMethod(name, flags);
      // If no public static method has this name, method is null and Delegate.CreateDelegate
      // throws.
      return Delegate.CreateDelegate(typeof(Signature), method!) as Signature;
    }
  }
}
