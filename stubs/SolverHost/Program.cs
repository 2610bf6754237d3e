// Stand-in for the native solver that hosts the add-ins, which can't be had here. It does the
// solver's part for one point and no more:
//   SolverHost <add-in.dll> <class> [label=value]... [-p Param=value]... [--doc Key=value]...
//              [<method> <argument>...]
// It loads the add-in with its dependencies, creates the class, sets its [Label] fields and
// properties, makes a one-row node table of the -p parameters (DataParamType names) the current point
// through Ixtador.Testing, calls Initialize() when there is one and then the method:
//   Calculate <time in s>
//   CalculateLocalizedForce <unfactored column weight> <mobilized shear direction in rad>
//   CalculateForce|CalculateShearForce <xi,yi,zi;xb,yb,zb;xe,ye,ze> <mobilized shear direction>
//                                      <column base inclination> <nx,ny,nz>
//   (the points of the slip surface intersection, the reinforcement's begin and end, one a row)
// It prints the result, then the add-in's public fields and properties.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Loader;
using System.Text;
using Ixtador;
using VariableType = ixtador.external.Variable.Type;

public static class SolverHost
{
  private static readonly CultureInfo Invariant = CultureInfo.InvariantCulture;
  private static readonly HashSet<string> addInFolders = new HashSet<string>();

  public static int Main(string[] args)
  {
    try
    {
      Console.Write(Run(args));
      return 0;
    }
    catch (Exception e)
    {
      Console.Error.WriteLine($"{e.GetType().Name}: {e.Message}");
      return 1;
    }
  }

  public static string Run(params string[] args)
  {
    if (args.Length < 2)
      throw new ArgumentException("Usage: SolverHost <add-in.dll> <class> [label=value]... [-p Param=value]... [--doc Key=value]... [<method> <argument>...]");
    Type type = Load(args[0], args[1]);
    var labels = new List<string>();
    var point = new List<string>();
    var call = new List<string>();
    for (int i = 2; i < args.Length; ++i)
    {
      if (call.Count > 0 || !args[i].Contains('=') && !args[i].StartsWith('-'))
        call.Add(args[i]);
      else if (args[i] == "-p")
        point.Add(args[++i]);
      else if (args[i] == "--doc")
      {
        var (key, value) = Split(args[++i]);
        ixtador.mngsrv.impl.Document.Set(key, value);
      }
      else
        labels.Add(args[i]);
    }

    object addIn = Activator.CreateInstance(type, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DoNotWrapExceptions, null, null, null);
    foreach (string label in labels)
      SetLabel(addIn, label);
    Testing.Initialize();
    try
    {
      using var row = PointTable(point);
      Testing.AssociateTable(TableType.eNodeTable, row);
      Testing.SetFunctionInstance(new DeepContext(), TableType.eNodeTable, 0);
      Invoke(addIn, "Initialize", Type.EmptyTypes, [], required: false);
      var output = new StringBuilder();
      if (call.Count > 0)
        output.Append(Call(addIn, call));
      foreach (var (name, value) in Members(addIn))
        output.AppendLine($"{name} = {value}");
      return output.ToString();
    }
    finally
    {
      Testing.Cleanup();
    }
  }

  private static Type Load(string path, string className)
  {
    string dir = Path.GetDirectoryName(Path.GetFullPath(path));
    if (addInFolders.Add(dir))
      AssemblyLoadContext.Default.Resolving += (context, name) =>
      {
        string candidate = Path.Combine(dir, name.Name + ".dll");
        return File.Exists(candidate) ? context.LoadFromAssemblyPath(candidate) : null;
      };
    Assembly assembly = AssemblyLoadContext.Default.LoadFromAssemblyName(AssemblyName.GetAssemblyName(path));
    return assembly.GetType(className) ?? assembly.GetTypes().FirstOrDefault(t => t.Name == className)
      ?? throw new ArgumentException($"{assembly.GetName().Name} holds no class {className}.");
  }

  private static (string, string) Split(string nameValue)
  {
    int at = nameValue.IndexOf('=');
    if (at <= 0)
      throw new ArgumentException($"'{nameValue}' is not name=value.");
    return (nameValue[..at], nameValue[(at + 1)..]);
  }

  private static void SetLabel(object addIn, string nameValue)
  {
    var (name, text) = Split(nameValue);
    MemberInfo member = addIn.GetType().GetMember(name, BindingFlags.Public | BindingFlags.Instance)
      .FirstOrDefault(m => m.IsDefined(typeof(LabelAttribute), true))
      ?? throw new ArgumentException($"{addIn.GetType().Name} has no labelled field {name}.");
    Type memberType = member is FieldInfo f ? f.FieldType : ((PropertyInfo)member).PropertyType;
    object value = Parse(memberType, text);
    try
    {
      if (member is FieldInfo field)
        field.SetValue(addIn, value);
      else
        ((PropertyInfo)member).SetValue(addIn, value);
    }
    catch (TargetInvocationException e)
    {
      throw e.InnerException;
    }
  }

  private static object Parse(Type type, string text)
  {
    switch (Module1.GetVariableType(type))
    {
      case VariableType.Double: return double.Parse(text, Invariant);
      case VariableType.Bool: return bool.Parse(text);
      case VariableType.CString: return text;
      case VariableType.Enum:
        // The solver offers an enum's members by their labels; the member names are taken too.
        var byLabel = type.GetFields(BindingFlags.Public | BindingFlags.Static)
          .FirstOrDefault(m => m.GetCustomAttribute<LabelAttribute>()?.Label == text);
        return byLabel?.GetValue(null) ?? Enum.Parse(type, text);
      default:
        throw new ArgumentException($"The solver can't set a field of type {type.Name}.");
    }
  }

  /// <summary>
  /// Rows split by ';', values by ','.
  /// </summary>
  private static double[,] Matrix2D(string text)
  {
    double[][] rows = text.Split(';').Select(Numbers).ToArray();
    var values = new double[rows.Length, rows[0].Length];
    for (int i = 0; i < rows.Length; ++i)
      for (int j = 0; j < rows[i].Length; ++j)
        values[i, j] = rows[i][j];
    return values;
  }

  private static double[] Numbers(string text) => text.Split(',').Select(v => double.Parse(v, Invariant)).ToArray();

  private static DataTable PointTable(List<string> point)
  {
    Ixtador.DataParamType Param(string name) =>
      typeof(Ixtador.DataParamType).GetField(name, BindingFlags.Public | BindingFlags.Static)?.GetValue(null) as Ixtador.DataParamType
      ?? throw new ArgumentException($"There is no parameter {name}.");
    var pairs = point.Select(Split).ToList();
    var data = new double[1, pairs.Count];
    for (int j = 0; j < pairs.Count; ++j)
      data[0, j] = double.Parse(pairs[j].Item2, Invariant);
    return new DataTable(Ixtador.DataParamType.eCommonNodeNum, pairs.Select(p => Param(p.Item1)).ToArray(), data);
  }

  private static object Invoke(object addIn, string name, Type[] parameters, object[] args, bool required = true)
  {
    MethodInfo method = addIn.GetType().GetMethod(name, parameters);
    if (method == null)
      return required ? throw new ArgumentException($"The add-in has no {name}.") : null;
    try
    {
      return method.Invoke(addIn, args);
    }
    catch (TargetInvocationException e)
    {
      throw e.InnerException;
    }
  }

  private static string Call(object addIn, List<string> call)
  {
    double Number(int i) => double.Parse(call[i], Invariant);
    string Row(Matrix m) => string.Join(" ", Enumerable.Range(0, m.Columns).Select(j => m[0, j].ToString("R", Invariant)));
    switch (call[0])
    {
      case "Calculate":
        object result = Invoke(addIn, "Calculate", [typeof(double)], [Number(1)]);
        return $"result = {((double)result).ToString("R", Invariant)}\n";
      case "CalculateLocalizedForce":
      {
        Matrix force = Matrix.Zero(1, 3), location = Matrix.Zero(1, 3);
        Invoke(addIn, call[0], [typeof(Matrix), typeof(Matrix), typeof(double), typeof(double)], [force, location, Number(1), Number(2)]);
        return $"force = {Row(force)}\nlocation = {Row(location)}\n";
      }
      case "CalculateForce":
      case "CalculateShearForce":
      {
        Matrix force = Matrix.Zero(1, 3);
        Matrix intersect = new Matrix(Matrix2D(call[1]));
        Matrix normal = new Matrix(Matrix2D(call[4]));
        Invoke(addIn, call[0], [typeof(Matrix), typeof(Matrix), typeof(double), typeof(double), typeof(Matrix)], [force, intersect, Number(2), Number(3), normal]);
        return $"force = {Row(force)}\n";
      }
      default:
        throw new ArgumentException($"The solver calls no method {call[0]}.");
    }
  }

  /// <summary>
  /// The add-in's own public fields and properties, as they stand after the call.
  /// </summary>
  private static IEnumerable<(string, string)> Members(object addIn)
  {
    foreach (MemberInfo member in addIn.GetType().GetMembers(BindingFlags.Public | BindingFlags.Instance))
    {
      if (member.DeclaringType.Assembly == typeof(ShallowContext).Assembly || member is not (FieldInfo or PropertyInfo { CanRead: true }))
        continue;
      object value;
      try
      {
        value = member is FieldInfo field ? field.GetValue(addIn) : ((PropertyInfo)member).GetValue(addIn);
      }
      catch (TargetInvocationException)
      {
        continue;
      }
      yield return (member.Name, Convert.ToString(value, Invariant));
    }
  }
}
