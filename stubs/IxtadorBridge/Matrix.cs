// Stand-in for the native half of the bridge Ixtador.MngSrv.Interop (the solver's matrices, which
// can't be had here): a matrix over a managed array. Data() hands out a handle to the matrix's
// storage, and a matrix that wraps that address shares the storage.
using System;
using System.Runtime.InteropServices;
using Ixtador.Impl;

namespace ixtador.mngsrv.impl
{
  public sealed class Matrix : IMatrix
  {
    private sealed class Storage
    {
      public double[,] Values = new double[0, 0];
      private GCHandle handle;

      public nint Address()
      {
        if (!handle.IsAllocated)
          handle = GCHandle.Alloc(this, GCHandleType.Weak);
        return GCHandle.ToIntPtr(handle);
      }

      public static Storage At(nint address)
      {
        return GCHandle.FromIntPtr(address).Target as Storage ?? throw new ArgumentException("No matrix at this address.", nameof(address));
      }

      ~Storage()
      {
        if (handle.IsAllocated)
          handle.Free();
      }
    }

    private Storage storage = new Storage();

    public static IMatrix MakeMatrix(int rows, int columns) => new Matrix { storage = { Values = new double[rows, columns] } };

    public static IMatrix MakeEmptyMatrix() => new Matrix();

    public static IMatrix MakeWrapperMatrix(nint mem)
    {
      var matrix = new Matrix();
      matrix.Wrap(mem);
      return matrix;
    }

    private double[,] Values => storage.Values;

    public int Rows => Values.GetLength(0);

    public int Columns => Values.GetLength(1);

    public double this[int row, int column]
    {
      get { CheckIndex(row, column); return Values[row, column]; }
      set { CheckIndex(row, column); Values[row, column] = value; }
    }

    private void CheckIndex(int row, int column)
    {
      if (row < 0 || row >= Rows || column < 0 || column >= Columns)
        throw new ArgumentOutOfRangeException(nameof(row), $"({row},{column}) lies outside a {Rows}x{Columns} matrix.");
    }

    public IMatrix Clone() => new Matrix { storage = { Values = As2DArray() } };

    public nint Data() => storage.Address();

    public void Wrap(nint data) => storage = Storage.At(data);

    public double[,] As2DArray() => (double[,])Values.Clone();

    public bool Equals(IMatrix matrix) => matrix != null && Equals(matrix.As2DArray());

    public bool Equals(double[,] array2D)
    {
      if (array2D == null || array2D.GetLength(0) != Rows || array2D.GetLength(1) != Columns)
        return false;
      for (int i = 0; i < Rows; ++i)
        for (int j = 0; j < Columns; ++j)
          if (Values[i, j] != array2D[i, j])
            return false;
      return true;
    }

    public override bool Equals(object matrix) => matrix switch
    {
      IMatrix m => Equals(m),
      double[,] a => Equals(a),
      _ => false
    };

    public override int GetHashCode()
    {
      int hash = Module1.CombineHashCodes(Rows, Columns);
      foreach (double value in Values)
        hash = Module1.CombineHashCodes(hash, value);
      return hash;
    }

    public void Assign(IMatrix matrix) => storage.Values = matrix.As2DArray();

    public void Assign(double[,] matrix) => storage.Values = (double[,])matrix.Clone();

    public void AssignTranspose(IMatrix matrix)
    {
      Assign(matrix);
      Transpose();
    }

    public void Multiply(IMatrix lhs, IMatrix rhs)
    {
      if (lhs.Columns != rhs.Rows)
        throw new ArgumentException($"Can't multiply a {lhs.Rows}x{lhs.Columns} matrix by a {rhs.Rows}x{rhs.Columns} matrix.");
      var product = new double[lhs.Rows, rhs.Columns];
      for (int i = 0; i < lhs.Rows; ++i)
        for (int j = 0; j < rhs.Columns; ++j)
          for (int k = 0; k < lhs.Columns; ++k)
            product[i, j] += lhs[i, k] * rhs[k, j];
      storage.Values = product;
    }

    public void Multiply(double scalar) => Apply(v => v * scalar);

    public void Divide(double scalar) => Apply(v => v / scalar);

    public void Add(double scalar) => Apply(v => v + scalar);

    public void Subtract(double scalar) => Apply(v => v - scalar);

    public void Add(IMatrix lhs, IMatrix rhs) => Combine(lhs, rhs, 1);

    public void Subtract(IMatrix lhs, IMatrix rhs) => Combine(lhs, rhs, -1);

    public void Add(IMatrix rhs) => Combine(this, rhs, 1);

    public void Subtract(IMatrix rhs) => Combine(this, rhs, -1);

    private void Apply(Func<double, double> f)
    {
      for (int i = 0; i < Rows; ++i)
        for (int j = 0; j < Columns; ++j)
          Values[i, j] = f(Values[i, j]);
    }

    private void Combine(IMatrix lhs, IMatrix rhs, double sign)
    {
      if (lhs.Rows != rhs.Rows || lhs.Columns != rhs.Columns)
        throw new ArgumentException($"Can't combine a {lhs.Rows}x{lhs.Columns} matrix with a {rhs.Rows}x{rhs.Columns} matrix.");
      var sum = new double[lhs.Rows, lhs.Columns];
      for (int i = 0; i < lhs.Rows; ++i)
        for (int j = 0; j < lhs.Columns; ++j)
          sum[i, j] = lhs[i, j] + sign * rhs[i, j];
      storage.Values = sum;
    }

    /// <summary>
    /// The cross product of two three-component vectors, each a row or a column; the result takes
    /// the shape of lhs.
    /// </summary>
    public void TensorCross(IMatrix lhs, IMatrix rhs)
    {
      double[] a = Vector3(lhs), b = Vector3(rhs);
      double[] c = { a[1] * b[2] - a[2] * b[1], a[2] * b[0] - a[0] * b[2], a[0] * b[1] - a[1] * b[0] };
      var result = new double[lhs.Rows, lhs.Columns];
      for (int k = 0; k < 3; ++k)
        result[lhs.Rows == 1 ? 0 : k, lhs.Rows == 1 ? k : 0] = c[k];
      storage.Values = result;
    }

    private static double[] Vector3(IMatrix m)
    {
      if (m.Rows * m.Columns != 3 || (m.Rows != 1 && m.Columns != 1))
        throw new ArgumentException($"A {m.Rows}x{m.Columns} matrix is not a three-component vector.");
      return m.Rows == 1 ? new[] { m[0, 0], m[0, 1], m[0, 2] } : new[] { m[0, 0], m[1, 0], m[2, 0] };
    }

    public void Transpose()
    {
      var transposed = new double[Columns, Rows];
      for (int i = 0; i < Rows; ++i)
        for (int j = 0; j < Columns; ++j)
          transposed[j, i] = Values[i, j];
      storage.Values = transposed;
    }

    public void Zero() => Array.Clear(Values);

    public double Dot(IMatrix matrix)
    {
      if (matrix.Rows * matrix.Columns != Rows * Columns)
        throw new ArgumentException($"Can't take the dot product of a {Rows}x{Columns} and a {matrix.Rows}x{matrix.Columns} matrix.");
      double[,] other = matrix.As2DArray();
      double sum = 0;
      int n = 0;
      foreach (double value in other)
      {
        sum += Values[n / Columns, n % Columns] * value;
        ++n;
      }
      return sum;
    }
  }
}
