using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace Ixtador
{
  /// <summary>
  /// Class to access mng data tables, for example the "eNodeTable" table
  /// </summary>
  public sealed class DataTable : IDisposable
  {
    #region Static Members
    /// <summary>
    /// The interop type that every DataTable delegate and constructor call is bound to; resolved
    /// once by the static constructor.
    /// </summary>
    private static Type? dataTableType = null;
    private static LoadType? load = null;


    /// <summary>
    /// Signature of the interop "Load" method; the table id is passed as a uint cast from
    /// TableType.
    /// </summary>
    private delegate Impl.IDataTable LoadType(string analysisName, uint tableId, int step);


    /// <summary>
    /// Construct a table of calculated value
    /// </summary>
    /// <param name="keyParam">The Key Parameter, typically the Location of the node, but could also be a string such as a zone name</param>
    /// <param name="parameters">Parameters such as Displacement that will be created</param>
    /// <param name="data">A matrix with [i,j], where i corresponds to the size of the keyParam, and j with the index into the parameters array</param>
    private static Impl.IDataTable CreateInstance(DataParamType keyParam, DataParamType[] parameters, double[,] data)
    {
      // The interop constructor takes raw parameter ids rather than DataParamType objects, so the
      // ids are copied out in the same order as the parameters array, which is also the column
      // order of data.
      uint[] parameterIDs = new uint[parameters.Length];
      for (int i = 0; i < parameters.Length; ++i)
        parameterIDs[i] = parameters[i].ID;
      // Arguments must match the interop constructor in order: key id, parameter ids, then the
      // data matrix.
      return Factory.CreateObject<Impl.IDataTable>(dataTableType!, [keyParam.ID, parameterIDs, data])!;
    }

    private static Method CreateDelegate<Method>(string name)
      where Method : class
    {
      return Factory.CreateDelegate<Method>(dataTableType!, name)!;
    }

    /// <summary>
    /// Runs once before first use; if the interop type or its "Load" method cannot be found, the
    /// failure surfaces here and the type stays unusable for the rest of the process.
    /// </summary>
    static DataTable()
    {
      dataTableType = Factory.GetType("DataTable");
      load = CreateDelegate<LoadType>("Load");
    }

    #endregion

    #region Impl

    /// <summary>
    /// Initializes a new instance of the <see cref="DataTable"/> class.
    /// </summary>
    /// <param name="table">The table.</param>
    /// <remarks>Should be populated by static methods</remarks>
    private DataTable(Impl.IDataTable table)
    {
      impl = table;
    }

    #endregion

    #region Public Members

    /// <summary>
    /// Initializes a new instance of the <see cref="DataTable"/> class.
    /// </summary>
    public DataTable(DataParamType keyParam, DataParamType[] parameters, double[,] data)
    {
      impl = CreateInstance(keyParam, parameters, data);
    }

    /// <summary>
    /// Loads a specific data table for a given step
    /// </summary>
    /// <param name="analysisName">Name of the analysis.</param>
    /// <param name="tableId">The table id to retrieve.</param>
    /// <param name="step">The step (Use -1 for current)</param>
    public static DataTable Load(string analysisName, TableType tableId, int step)
    {
      // A step of -1 selects the current step; the resulting table is wrapped and owned by the
      // returned DataTable.
      Impl.IDataTable table = load!(analysisName, (uint)tableId, step);
      return new DataTable(table);
    }

    /// <summary>
    /// Gets the specified parameter value of the table for the given id.
    /// </summary>
    /// <param name="id">The row in the table.</param>
    /// <param name="param">The parameter to retrieve.</param>
    public double Get(uint id, DataParamType param)
    {
      ThrowIfDisposed();
      return impl.Get(id, param.ID);
    }

    /// <summary>
    /// Gets the memory address of the underlying data.
    /// </summary>
    /// <remarks>Should be used for testing purposes only</remarks>
    public IntPtr RawAddress()
    {
      ThrowIfDisposed();
      return impl.RawAddress();
    }

    #endregion

    #region IDisposable Members

    /// <summary>
    /// Finalizes an instance of the <see cref="DataTable"/> class.
    /// </summary>
    ~DataTable()
    {
      // Called from the finalizer, so only the interop table is released; the flag keeps a later
      // Dispose from running twice.
      Dispose(false);
    }

    /// <summary>
    /// Releases unmanaged and - optionally - managed resources
    /// </summary>
    public void Dispose()
    {
      Dispose(true);
      // Dispose has already released the interop table, so the finalizer has nothing left to do.
      GC.SuppressFinalize(this);
    }

    private void Dispose(bool disposing)
    {
      // Repeated Dispose calls, or Dispose followed by the finalizer, do nothing after the first.
      if (disposed)
        return;

      // The interop table is released only if it implements IDisposable; otherwise the reference
      // is just dropped.
      if (impl is IDisposable d)
        d.Dispose();
      // Cleared so that later use fails through ThrowIfDisposed instead of reaching a released
      // interop object.
      impl = null!;

      disposed = true;
    }

    private void ThrowIfDisposed()
    {
      if (disposed)
        throw new ObjectDisposedException(nameof(DataTable));
    }

    private bool disposed = false;
    #endregion

    #region Internal Data
    internal Impl.IDataTable impl;
    #endregion
  }

  /// <summary>
  /// Class to access a set of parameters and identifications of parameters.
  /// </summary>
  public class DeepContext
  {
    /// <summary>
    /// Each instance gets its own interop context object; nothing is shared between instances.
    /// </summary>
    public DeepContext()
    {
      impl = Factory.CreateObject<Impl.IDeepContext>(functionType!, null)!;
    }

    /// <summary>
    /// Determine if the active parameter has the specified parameter.
    /// </summary>
    /// <param name="param">The param to lookup.</param>
    /// <returns></returns>
    public bool HasParam(DataParamType param)
    {
      return impl.HasParam(param.ID);
    }

    /// <summary>
    /// Gets the value of the parameter for the current step.
    /// </summary>
    /// <param name="param">The param to retrieve.</param>
    /// <returns></returns>
    public double GetParam(DataParamType param)
    {
      return impl.GetParam(param.ID);
    }

    /// <summary>
    /// Gets the value of the parameter for the previous step.
    /// </summary>
    /// <param name="param">The param to retrieve.</param>
    /// <returns></returns>
    public double GetPrevStepParam(DataParamType param)
    {
      return impl.GetPrevStepParam(param.ID);
    }

    /// <summary>
    /// Sets the value of the given parameter.
    /// </summary>
    /// <param name="param">The parameter to set.</param>
    /// <param name="value">The new value of the parameter.</param>
    public void SetParam(DataParamType param, double value)
    {
      impl.SetParam(param.ID, value);
    }

    /// <summary>
    /// Sets the ID associated with the given state.
    /// </summary>
    /// <param name="tableId">The table id associated with the state.</param>
    /// <param name="instanceId">The instance id, for example a node id or element id, associatd with the table id.</param>
    public void SetID(uint tableId, uint instanceId)
    {
      impl.SetID(tableId, instanceId);
    }

    #region Members
    private static Type? functionType = null;
    #endregion

    #region Implementation
    /// <summary>
    /// Resolves the interop "DeepContext" type once; constructing an instance before this succeeds
    /// cannot work.
    /// </summary>
    static DeepContext()
    {
      functionType = Factory.GetType(nameof(DeepContext));
    }
    internal Impl.IDeepContext impl;
    #endregion
  }

  /// <summary>
  /// Static entry points to named document objects; each call is forwarded to a same-named static
  /// method of the interop "Document" type.
  /// </summary>
  public static class Document
  {
    private static Type documentType = null!;
    private static FnGetIFn2D fnGetFunction2D = null!;
    private static FnGetOC fnGetOC = null!;
    private static FnGetType fnGet = null!;


    public static string Get(string name)
    {
      return fnGet(name);
    }

    public static IOC GetOC(string name)
    {
      return fnGetOC(name);
    }
    public static IFn2D GetFunction2D(string name)
    {
      return fnGetFunction2D(name);
    }


    /// <summary>
    /// Delegates are bound by member name, so renaming Get, GetOC or GetFunction2D breaks the
    /// lookup in the interop type.
    /// </summary>
    static Document()
    {
      documentType = Factory.GetType(nameof(Document))!;
      fnGet = Factory.CreateDelegate<FnGetType>(documentType, nameof(Get))!;
      fnGetOC = Factory.CreateDelegate<FnGetOC>(documentType, nameof(GetOC))!;
      fnGetFunction2D = Factory.CreateDelegate<FnGetIFn2D>(documentType, nameof(GetFunction2D))!;
    }

    // Fn signatures
    private delegate IFn2D FnGetIFn2D(string name);
    private delegate IOC FnGetOC(string name);
    private delegate string FnGetType(string name);
  }

  public interface IFn2D : IDisposable
  {
    double Calculate(double x);
  }

  public interface ILineForce
  {
    void CalculateForce(Matrix force, Matrix ptIntersectBeginEnd, double mobilizedShearDirection, double columnBaseInclination, Matrix columnBaseNormalVector);
    void CalculateShearForce(Matrix shearForce, Matrix ptIntersectBeginEnd, double mobilizedShearDirection, double columnBaseInclination, Matrix columnBaseNormalVector);
  }

  public static class Mesh
  {
    private static Type meshType = null!;
    private static ComputeNodalValueAtXYType computeNodalValueAtXY = null!;
    private static ComputeNodalValueAtXYZType computeNodalValueAtXYZ = null!;

    private delegate double ComputeNodalValueAtXYType(Impl.IDataTable table, double x, double y, uint param);

    private delegate double ComputeNodalValueAtXYZType(Impl.IDataTable table, double x, double y, double z, uint param);

    private static Method CreateDelegate<Method>(string name)
      where Method : class
    {
      return Factory.CreateDelegate<Method>(meshType!, name)!;
    }
    /// <summary>
    /// Both delegates are bound by the public method names, so these names must match the interop
    /// "Mesh" methods.
    /// </summary>
    static Mesh()
    {
      meshType = Factory.GetType(nameof(Mesh))!;
      computeNodalValueAtXY = CreateDelegate<ComputeNodalValueAtXYType>(nameof(ComputeNodalValueAtXY));
      computeNodalValueAtXYZ = CreateDelegate<ComputeNodalValueAtXYZType>(nameof(ComputeNodalValueAtXYZ));
    }

    /// <summary>
    /// Determines the nodal value at (x,y) in the given table.
    /// </summary>
    /// <param name="table">The nodal values</param>
    /// <param name="x">The x coordinate</param>
    /// <param name="y">The y coordinate</param>
    /// <param name="param">The parameter to retrieve</param>
    /// <returns>The nodal value at (x,y)</returns>
    public static double ComputeNodalValueAtXY(DataTable table, double x, double y, DataParamType param)
    {
      // Only the interop table and the parameter id cross the boundary; a disposed DataTable
      // passes a null table here because this path does not check the disposed flag.
      return computeNodalValueAtXY(table.impl, x, y, param.ID);
    }

    /// <summary>
    /// Determines the nodal value at (x,y,z) in the given table.
    /// </summary>
    /// <param name="table">The nodal values</param>
    /// <param name="x">The x coordinate</param>
    /// <param name="y">The y coordinate</param>
    /// <param name="z">The z coordinate</param>
    /// <param name="param">The parameter to retrieve</param>
    /// <returns>The nodal value at (x,y,z)</returns>
    public static double ComputeNodalValueAtXYZ(DataTable table, double x, double y, double z, DataParamType param)
    {
      return computeNodalValueAtXYZ(table.impl, x, y, z, param.ID);
    }
  }

  /// <summary>
  /// Container State Object
  /// </summary>
  public interface IOC : IDisposable
  {
    string Name { get; }
    IOC this[int index] { get; }
    IOC this[string subTag] { get; }

    object GetValue(Type resultType);
    T GetValue<T>();

    void SetValue(object value);
    void SetValue<T>(T value);

    void Resize(int count);

    int Add();
    int Add(object value);
    int Add<T>(T value);

    int Add(string field, object value);
    int Add<T>(string field, T value);

    void AddRange(System.Collections.ICollection collection);

    System.Collections.Generic.IEnumerable<IOC> Children { get; }
  }

  /// <summary>
  /// The debugger shows the contents as a 2D array by copying them out of the interop matrix.
  /// </summary>
  [DebuggerDisplay("{DebuggerDisplay,nq}")]
  public class Matrix : IEquatable<Matrix>
  {
    #region Static Members
    /// <summary>
    /// The three factories are bound by the interop method names, given as literal strings.
    /// </summary>
    static Matrix()
    {
      matrixType = Factory.GetType("Matrix")!;
      makeMatrix = Factory.CreateDelegate<SizedMatrixFactoryDelegate>(matrixType, "MakeMatrix")!;
      makeEmptyMatrix = Factory.CreateDelegate<DefaultMatrixFactoryDelegate>(matrixType, "MakeEmptyMatrix")!;
      makeWrapperMatrix = Factory.CreateDelegate<WrapperMatrixFactoryDelegate>(matrixType, "MakeWrapperMatrix")!;
    }

    /// <summary>
    /// Result receives lhs times rhs; all three are interop matrices and no size check is done
    /// here.
    /// </summary>
    public static void Multiply(Matrix result, Matrix lhs, Matrix rhs)
    {
      result.impl.Multiply(lhs.impl, rhs.impl);
    }

    /// <summary>
    /// The result is first overwritten with lhs and then scaled in place, so passing the same
    /// matrix as result and lhs still gives lhs times rhs.
    /// </summary>
    public static void Multiply(Matrix result, Matrix lhs, double rhs)
    {
      result.impl.Assign(lhs.impl);
      result.impl.Multiply(rhs);
    }

    /// <summary>
    /// Computes alpha times the product lhs times rhs, for example alpha 2 on a product entry of 3
    /// gives 6.
    /// </summary>
    public static void Multiply(Matrix result, Matrix lhs, Matrix rhs, double alpha)
    {
      result.impl.Multiply(lhs.impl, rhs.impl);
      result.impl.Multiply(alpha);
    }

    public static void Add(Matrix result, Matrix lhs, Matrix rhs)
    {
      result.impl.Add(lhs.impl, rhs.impl);
    }

    /// <summary>
    /// Overwrites result with lhs, then adds the scalar in place to that copy.
    /// </summary>
    public static void Add(Matrix result, Matrix lhs, double rhs)
    {
      result.impl.Assign(lhs.impl);
      result.impl.Add(rhs);
    }

    public static void Subtract(Matrix result, Matrix lhs, Matrix rhs)
    {
      result.impl.Subtract(lhs.impl, rhs.impl);
    }

    /// <summary>
    /// Overwrites result with lhs, then subtracts the scalar in place from that copy.
    /// </summary>
    public static void Subtract(Matrix result, Matrix lhs, double rhs)
    {
      result.impl.Assign(lhs.impl);
      result.impl.Subtract(rhs);
    }

    /// <summary>
    /// Computes alpha times lhs times rhs plus sum; sum is added after scaling, so it is not
    /// multiplied by alpha. With a product entry of 3, alpha 2 and sum 1 the entry becomes 7.
    /// </summary>
    public static void SumMultiply(Matrix result, Matrix lhs, Matrix rhs, double alpha, Matrix sum)
    {
      result.impl.Multiply(lhs.impl, rhs.impl);
      result.impl.Multiply(alpha);
      result.impl.Add(sum.impl);
    }

    /// <summary>
    /// Computes lhs times rhs plus sum in two in-place steps on result.
    /// </summary>
    public static void SumMultiply(Matrix result, Matrix lhs, Matrix rhs, Matrix sum)
    {
      result.impl.Multiply(lhs.impl, rhs.impl);
      result.impl.Add(sum.impl);
    }

    /// <summary>
    /// Computes alpha times matrix plus sum; matrix is copied into result first, so its own
    /// contents stay unchanged.
    /// </summary>
    public static void SumMultiply(Matrix result, Matrix matrix, double alpha, Matrix sum)
    {
      result.impl.Assign(matrix.impl);
      result.impl.Multiply(alpha);
      result.impl.Add(sum.impl);
    }

    public static void TensorCross(Matrix result, Matrix lhs, Matrix rhs)
    {
      result.impl.TensorCross(lhs.impl, rhs.impl);
    }

    public static void Assign(Matrix result, Matrix matrix)
    {
      result.impl.Assign(matrix.impl);
    }

    public static void AssignTranspose(Matrix result, Matrix matrix)
    {
      result.impl.AssignTranspose(matrix.impl);
    }

    public static double Dot(Matrix lhs, Matrix rhs)
    {
      return lhs.impl.Dot(rhs.impl);
    }

    /// <summary>
    /// The matrix is zeroed explicitly after creation.
    /// </summary>
    public static Matrix Zero(int rowSize, int columnSize)
    {
      Matrix m = new Matrix(rowSize, columnSize);
      m.Zero();
      return m;
    }

    /// <summary>
    /// Transposes a clone, so the argument itself is left unchanged.
    /// </summary>
    public static Matrix Transpose(Matrix matrix)
    {
      Matrix transposed = matrix.Clone();
      transposed.Transpose();
      return transposed;
    }

    public static Matrix Clone(Matrix matrix)
    {
      return matrix.Clone();
    }
    #endregion

    #region Constructors
    public Matrix()
    {
      impl = CreateMatrix();
    }

    public Matrix(double[,] other)
    {
      int rows = other.GetLength(0);
      int cols = other.GetLength(1);
      impl = CreateMatrix(rows, cols);
      impl.Assign(other);
    }

    public Matrix(int rowSize, int columnSize)
    {
      impl = CreateMatrix(rowSize, columnSize);
    }

    /// <summary>
    /// Wraps existing memory instead of allocating a new matrix; the memory must outlive this
    /// matrix.
    /// </summary>
    public Matrix(IntPtr memory)
    {
      impl = makeWrapperMatrix!(memory);
    }

    #endregion

    #region Member functions
    public Matrix Clone()
    {
      // Wraps the cloned interop matrix through the private constructor, so no second allocation
      // is made.
      return new Matrix(impl.Clone());
    }

    public double[,] As2DArray()
    {
      return impl.As2DArray();
    }

    public void Assign(Matrix other)
    {
      impl.Assign(other.impl);
    }

    public void Assign(double[,] other)
    {
      impl.Assign(other);
    }

    /// <summary>
    /// Points this matrix at external memory; the caller keeps that memory alive while the matrix
    /// uses it.
    /// </summary>
    public void Wrap(IntPtr data)
    {
      impl.Wrap(data);
    }

    public IntPtr Data()
    {
      return impl.Data();
    }

    public double this[int rowIndex, int columnIndex]
    {
      get { return impl[rowIndex, columnIndex]; }
      set { impl[rowIndex, columnIndex] = value; }
    }

    public int Rows
    {
      get
      {
        return impl.Rows;
      }
    }

    public int Columns
    {
      get
      {
        return impl.Columns;
      }
    }
    #endregion

    #region Equality
    public bool Equals(Matrix? other)
    {
      // Compares the interop matrices; there is no null check on other here.
      return impl.Equals(other!.impl);
    }

    public bool Equals(double[,] other)
    {
      return impl.Equals(other);
    }

    /// <summary>
    /// Forwards the interop matrix of a managed Matrix argument to the interop Equals; any other
    /// argument is forwarded as is.
    /// </summary>
    public override bool Equals(object? obj)
    {
      return obj is Matrix other ? impl.Equals(other.impl) : impl.Equals(obj);
    }

    public override int GetHashCode()
    {
      return impl.GetHashCode();
    }

    public void Zero()
    {
      impl.Zero();
    }

    public void Transpose()
    {
      impl.Transpose();
    }

    public void Multiply(double rhs)
    {
      impl.Multiply(rhs);
    }

    public void Divide(double rhs)
    {
      impl.Divide(rhs);
    }

    public void Add(Matrix rhs)
    {
      impl.Add(rhs.impl);
    }

    public void Add(double rhs)
    {
      impl.Add(rhs);
    }

    public void Subtract(Matrix rhs)
    {
      impl.Subtract(rhs.impl);
    }

    public void Subtract(double rhs)
    {
      impl.Subtract(rhs);
    }

    /// <summary>
    /// Two null references are equal and a single null is unequal; only when both are present are
    /// the interop matrices compared.
    /// </summary>
    public static bool operator ==(Matrix first, Matrix second)
    {
      bool firstIsNull = first is null;
      bool secondIsNull = second is null;
      if (firstIsNull ^ secondIsNull)
        return false;

      return firstIsNull || first!.impl.Equals(second!.impl);
    }

    public static bool operator !=(Matrix first, Matrix second)
    {
      return !(first == second);
    }
    #endregion

    #region Implementation
    private static Impl.IMatrix CreateMatrix()
    {
      return makeEmptyMatrix!();
    }

    private static Impl.IMatrix CreateMatrix(int nRows, int nColumns)
    {
      return makeMatrix!(nRows, nColumns);
    }

    private Matrix(Impl.IMatrix other)
    {
      impl = other;
    }


    // Delegates
    private delegate Impl.IMatrix SizedMatrixFactoryDelegate(int rows, int columns);

    private delegate Impl.IMatrix DefaultMatrixFactoryDelegate();

    private delegate Impl.IMatrix WrapperMatrixFactoryDelegate(IntPtr mem);

    // Members
    private static Type matrixType = null!;
    private static SizedMatrixFactoryDelegate makeMatrix = null!;
    private static DefaultMatrixFactoryDelegate makeEmptyMatrix = null!;
    private static WrapperMatrixFactoryDelegate makeWrapperMatrix = null!;

    // Debug
    double[,] DebuggerDisplay { get {return As2DArray();} }

    internal Impl.IMatrix impl;
    #endregion
  }

  public enum UnitKind
  {
    Length,
    Force,
    Mass,
    Temp,
    Volume,
    Energy,
    Pressure,
    Density,
    ForcePerLength,
    Concentration
  }

  public enum UnitSystem
  {
    Unspecified,
    Imperial,
    Metric
  }

  /// <summary>
  /// Holds the default target unit system and converts values through the interop "UnitConversion"
  /// object.
  /// </summary>
  public class UnitSet
  {
    private UnitSystem unitSystem_;
    private readonly HashSet<string> validUnitSystems_ = new HashSet<string>{ "Metric", "Imperial" };

    public UnitSet(string unitSystem)
    {
      // Only the exact case-sensitive strings "Metric" and "Imperial" are accepted.
      if (!validUnitSystems_.Contains(unitSystem))
      {
        throw new ArgumentException("Invalid unit set: " + unitSystem);
      }
      unitSystem_ = (unitSystem == "Imperial") ? UnitSystem.Imperial : UnitSystem.Metric;

      // The interop type is looked up and a new conversion object is created for every UnitSet.
      unitConversionType = Factory.GetType("UnitConversion");
      impl = Factory.CreateObject<Impl.IUnits>(unitConversionType!, null)!;
    }

    /// <summary>
    /// The target defaults to this set's own system; converting to the same system returns the
    /// value unchanged without calling the interop.
    /// </summary>
    public double Convert(UnitKind unitKind, double value, UnitSystem unitSystemFrom, UnitSystem unitSystemTo = Ixtador.UnitSystem.Unspecified)
    {
      // Unspecified is only allowed as the target, where it means this set's system.
      if (unitSystemFrom == UnitSystem.Unspecified)
      {
        throw new ArgumentException("Invalid unit set: " + unitSystemFrom.ToString());
      }

      if (unitSystemTo == UnitSystem.Unspecified)
        unitSystemTo = unitSystem_;

      if (unitSystemFrom == unitSystemTo)
        return value;
      // Unit kind and systems are passed to the interop as their enum names, so renaming enum
      // members changes what it receives.
      return impl.ConvertBetweenUnitSets(unitKind.ToString(), value, unitSystemFrom.ToString(), unitSystemTo.ToString());
    }

    public UnitSystem GetUnitSystem()
    {
      return unitSystem_;
    }

    public bool IsImperial()
    {
      return unitSystem_ == UnitSystem.Imperial;
    }

    public bool IsMetric()
    {
      return unitSystem_ == UnitSystem.Metric;
    }

    #region Implementation
    private static Type? unitConversionType;
    internal Impl.IUnits impl;
    #endregion
  }

  public static class Angles
  {
    /// <summary>
    /// Multiplying by pi/180 turns 180 degrees into pi radians; Degrees divides by the same factor.
    /// </summary>
    private const double degreeToRadianConversionFactor = Math.PI / 180.0;

    public static double Radians(double value)
    { return value * degreeToRadianConversionFactor; }

    public static double Degrees(double value)
    { return value / degreeToRadianConversionFactor; }
  }

  [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false)]
  public sealed class ValidValues : Attribute
  {
    private object[] valids_;

    public ValidValues(params object[] input)
    {
      valids_ = input;
    }

    public object[] ValidList()
    {
      return valids_;
    }
  }

  [AttributeUsage(AttributeTargets.Class, Inherited = false, AllowMultiple = false)]
  public sealed class StateParametersAttribute : Attribute
  {
    public StateParametersAttribute(int count)
    {
      this.count = count;
    }
    public int Count
    {
      get
      {
        return count;
      }
    }

    int count;
  }

  [Flags]
  public enum PlasticState
  {
    None = 0,
    Failed = 1,
    Shear = 2,
    Tension = 4,
    Cap = 8,
    JointShear = 16,
    JointTension = 32
  }

  /// <summary>
  /// A set of PlasticState flags combined into one value; the default value is None.
  /// </summary>
  public struct PlasticStateSet
  {
    public PlasticStateSet(params PlasticState[] states)
    {
      plasticStateSet_ = PlasticState.None;
      foreach (var state in states)
        plasticStateSet_ |= state;
    }

    public bool this[PlasticState state]
    {
      // A combined state such as Shear together with Tension reads as true only when every one of
      // its bits is set.
      get { return (plasticStateSet_ & state) == state; }
      set
      {
        if (value)
          plasticStateSet_ |= state;
        else
          plasticStateSet_ &= ~state;
      }
    }

    public int ToInt()
    {
      // Shear plus Tension gives 6.
      return (int)plasticStateSet_;
    }

    private PlasticState plasticStateSet_;
  }

  /// <summary>
  /// The type of table (also knows as ResultType).
  /// </summary>
  /// <remarks>Do not change the order</remarks>
  public enum ResultType : int
  {
    Undefined = 0,
    Nodes = 1,
    Elements,
    Gauss, 
    ElementNodes,
    Time,
    NodePair,
    Cover,
    History,
    TimeStep,
    FlowPath,
    Slip,
    CriticalSlip,
    Column,
    Intercolumn,
    LambdaFOS,
    Reinforcement,
    ParticleAir,
    Sample,
    Probabilistic,
    Iteration,
    BeamGauss,
    ParticleWater,
    SavedTimeStep,
    /// <summary>
    /// Number of real result types, not a result type itself.
    /// </summary>
    Count
  }

  [AttributeUsage(AttributeTargets.Class | AttributeTargets.Property | AttributeTargets.Field, Inherited = false, AllowMultiple = false)]
  public sealed class LabelAttribute : Attribute
  {
    public LabelAttribute(string label)
    {
      this.label = label;
    }
    public string Label
    {
      get
      {
        return label;
      }
    }

    string label;
  }

  /// <summary>
  /// The values are passed to the interop as table ids, so they must stay as numbered.
  /// </summary>
  public enum TableType
  {
    eNodeTable = 0,
    eGaussTable = 1,
    eGauss1DTable = 2,
    eNodePairTable = 3,
    eSurfaceLayerTable = 4,
    eHistoryNodeTable = 5,
    eTimeTable = 6,
    eStepTable = 7
  }

  /// <summary>
  /// Class to access results without needing to iterate over every node or element result item 
  /// </summary>
  public static class ResultContext
  {
    #region Static Members
    private delegate ResultType GetContextType();

    /// <summary>
    /// Gets the result type of the current iterator context (node, element, face)
    /// </summary>
    /// <returns></returns>
    public static ResultType Type()
    {
      // Asks the interop which result type the current iteration context is.
      return typeMethod();
    }

    /// <summary>
    /// Gets a unique id of the context result item.
    /// </summary>
    public static uint ID()
    {
      // Stays 0 for result types with no id parameter, so 0 also means no id is available.
      uint id = 0;
      switch(Type())
      {
        case ResultType.Nodes:
          // The interop returns the id as a double; it is truncated to uint.
          id = (uint) impl.GetParam(DataParamType.eCommonNodeNum.ID);
          break;
        case ResultType.Gauss:
          id = (uint)impl.GetParam(DataParamType.eCommonGaussPointNum.ID);
          break;
        case ResultType.Elements:
          id = (uint)impl.GetParam(DataParamType.eCommonElemNum.ID);
          break;
        case ResultType.ElementNodes:
          id = (uint)impl.GetParam(DataParamType.eCommonElemNodeNum.ID);
          break;
      }
      return id;
    }
    #endregion

    #region Implementation
    /// <summary>
    /// Both the type lookup and the shared parameter context are created once and used by all
    /// callers.
    /// </summary>
    static ResultContext()
    {
      functionType = Factory.GetType(nameof(ResultContext));
      typeMethod = Factory.CreateDelegate<GetContextType>(functionType!, nameof(Type))!;

      getParamType = Factory.GetType(nameof(ShallowContext));
      impl = Factory.CreateObject<Impl.IShallowContext>(getParamType!, null)!;
    }

    private static Type? functionType = null;
    private static Type? getParamType = null;
    private static GetContextType typeMethod;
    private static Impl.IShallowContext impl;
    #endregion
  }

  /// <summary>
  /// Class to access the parameters of the current processing context.
  /// </summary>
  public class ShallowContext
  {
    /// <summary>
    /// Each instance gets its own interop context object; nothing is shared between instances.
    /// </summary>
    public ShallowContext()
    {
      impl = Factory.CreateObject<Impl.IShallowContext>(functionType!, null)!;
    }

    /// <summary>
    /// Determine if the active parameter has the specified parameter.
    /// </summary>
    /// <param name="param">The param to lookup.</param>
    /// <returns></returns>
    public bool HasParam(DataParamType param)
    {
      return impl.HasParam(param.ID);
    }

    /// <summary>
    /// Gets the value of the parameter for the current step.
    /// </summary>
    /// <param name="param">The param to retrieve.</param>
    /// <returns></returns>
    public double GetParam(DataParamType param)
    {
      return impl.GetParam(param.ID);
    }

    /// <summary>
    /// Gets the value of the parameter for the previous step.
    /// </summary>
    /// <param name="param">The param to retrieve.</param>
    /// <returns></returns>
    public double GetPrevStepParam(DataParamType param)
    {
      return impl.GetPrevStepParam(param.ID);
    }

    /// <summary>
    /// Sets the value of the given parameter.
    /// </summary>
    /// <param name="param">The parameter to set.</param>
    /// <param name="value">The new value of the parameter.</param>
    public void SetParam(DataParamType param, double value)
    {
      impl.SetParam(param.ID, value);
    }

    #region Members
    private static Type? functionType = null;
    #endregion

    #region Implementation
    static ShallowContext()
    {
      functionType = Factory.GetType(nameof(ShallowContext));
    }

    /// <summary>
    /// Impl
    /// </summary>
    internal Impl.IShallowContext impl;
    #endregion
  }

  /// <summary>
  /// Class to allow testing scripts
  /// </summary>
  public static class Testing
  {
    #region Static Members
    private delegate void InitializeType();
    private delegate void CleanupType();
    private delegate void AssociateTableType(uint tableId, Impl.IDataTable table);
    private delegate void SetFunctionInstanceType(Impl.IDeepContext fn, uint tableId, int id);

    /// <summary>
    /// Initializes the script testing harness.
    /// </summary>
    public static void Initialize()
    {
      // Sets up the harness before any tables or script instances are associated.
      initialize!();
    }

    /// <summary>
    /// Clean up the testing harness.
    /// </summary>
    public static void Cleanup()
    {
      cleanup!();
    }

    /// <summary>
    /// Associates the given table with the testing harness.
    /// </summary>
    /// <param name="tableId">The table id to associate with the table</param>
    /// <param name="table">The DataTable containing n rows of data.</param>
    public static void AssociateTable(TableType tableId, DataTable table)
    {
      // Only the interop table is passed; the DataTable must stay alive and undisposed while the
      // harness uses it.
      associateTable!((uint)tableId, table.impl);
    }

    /// <summary>
    /// Defines a script with the given instance.
    /// </summary>
    /// <param name="fn">The script</param>
    /// <param name="tableId">The table id to associate with the script instance.</param>
    /// <param name="id">The row index into the table.</param>
    public static void SetFunctionInstance(DeepContext fn, TableType tableId, int id)
    {
      // id is a row index into the table previously associated for tableId.
      setFunctionInstance!(fn.impl, (uint)tableId, id);
    }
    #endregion

    #region Implementation
    private static Method CreateDelegate<Method>(string name)
      where Method : class
    {
      return Factory.CreateDelegate<Method>(testingType!, name)!;
    }

    static Testing()
    {
      testingType = Factory.GetType("Testing");
      initialize = CreateDelegate<InitializeType>(nameof(Initialize));
      cleanup = CreateDelegate<CleanupType>(nameof(Cleanup));
      associateTable = CreateDelegate<AssociateTableType>(nameof(AssociateTable));
      setFunctionInstance = CreateDelegate<SetFunctionInstanceType>("SetFunctionInstance");
    }

    private static InitializeType? initialize = null;
    private static CleanupType? cleanup = null;
    private static AssociateTableType? associateTable = null;
    private static SetFunctionInstanceType? setFunctionInstance = null;

    private static Type? testingType = null;

    #endregion
  }
}
