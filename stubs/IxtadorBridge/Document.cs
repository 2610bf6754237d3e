// Stand-in for the native half of the bridge Ixtador.MngSrv.Interop (the solver's document, which
// can't be had here): named values that the stand-in host puts in. The unit system of the
// document stands under "Units" and is Metric until it is set.
using System;
using System.Collections.Generic;
using Ixtador;

namespace ixtador.mngsrv.impl
{
  public static class Document
  {
    private const string UnitsKey = "Units";
    private static readonly Dictionary<string, object> values = new Dictionary<string, object> { [UnitsKey] = "Metric" };

    /// <summary>
    /// Puts a named value in the document: a string, an IOC or an IFn2D.
    /// </summary>
    internal static void Set(string name, object value) => values[name] = value;

    public static string Get(string name) => Find<string>(name);

    public static IOC GetOC(string name) => Find<IOC>(name);

    public static IFn2D GetFunction2D(string name) => Find<IFn2D>(name);

    private static T Find<T>(string name) where T : class
    {
      if (!values.TryGetValue(name, out object value))
        throw new KeyNotFoundException($"The document holds nothing named '{name}'.");
      return value as T ?? throw new InvalidCastException($"'{name}' in the document is not a {typeof(T).Name}.");
    }
  }
}
