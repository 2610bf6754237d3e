// Stand-in for the native half of the bridge Ixtador.MngSrv.Interop (the solver's data tables,
// which can't be had here): a table in memory, one row per instance (node, Gauss point, ...) and
// one column per parameter. Values set during the step lie over the step's starting values, which
// stay readable as the previous step's.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Ixtador.Impl;

namespace ixtador.mngsrv.impl
{
  public sealed class DataTable : IDataTable, IDisposable
  {
    private readonly uint keyParam;
    private readonly uint[] parameters;
    private readonly double[,] data;
    private readonly Dictionary<(uint Row, uint Param), double> setValues = new Dictionary<(uint, uint), double>();
    private GCHandle pinned;

    /// <summary>
    /// data[i, j] is row i's value of parameters[j]; the key parameter of a row is its row id
    /// unless a column holds it.
    /// </summary>
    public DataTable(uint keyParam, uint[] parameters, double[,] data)
    {
      if (data.GetLength(1) != parameters.Length)
        throw new ArgumentException($"The data has {data.GetLength(1)} columns for {parameters.Length} parameters.", nameof(data));
      this.keyParam = keyParam;
      this.parameters = (uint[])parameters.Clone();
      this.data = (double[,])data.Clone();
    }

    /// <summary>
    /// The stand-in solver keeps only the current step's tables, the ones the harness holds.
    /// </summary>
    public static IDataTable Load(string analysisName, uint tableId, int step)
    {
      if (step != -1)
        throw new ArgumentOutOfRangeException(nameof(step), "Only the current step (-1) is kept.");
      return Testing.TableFor(tableId);
    }

    internal int RowCount => data.GetLength(0);

    public double Get(uint id, uint param) => Value(id, param, true);

    internal double GetPrevious(uint id, uint param) => Value(id, param, false);

    private double Value(uint id, uint param, bool current)
    {
      CheckRow(id);
      if (current && setValues.TryGetValue((id, param), out double value))
        return value;
      int column = Array.IndexOf(parameters, param);
      if (column >= 0)
        return data[id, column];
      if (param == keyParam)
        return id;
      throw new KeyNotFoundException($"The table holds no parameter {param}.");
    }

    internal bool Has(uint id, uint param)
    {
      CheckRow(id);
      return param == keyParam || Array.IndexOf(parameters, param) >= 0 || setValues.ContainsKey((id, param));
    }

    internal void Set(uint id, uint param, double value)
    {
      CheckRow(id);
      setValues[(id, param)] = value;
    }

    private void CheckRow(uint id)
    {
      if (id >= RowCount)
        throw new ArgumentOutOfRangeException(nameof(id), $"Row {id} lies outside a table of {RowCount} rows.");
    }

    public nint RawAddress()
    {
      if (!pinned.IsAllocated)
        pinned = GCHandle.Alloc(data, GCHandleType.Pinned);
      return pinned.AddrOfPinnedObject();
    }

    public void Dispose()
    {
      if (pinned.IsAllocated)
        pinned.Free();
    }
  }
}
