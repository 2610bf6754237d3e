// Stand-in for the native half of the bridge Ixtador.MngSrv.Interop (the solver's current point,
// which can't be had here): the testing harness holds the tables and the current point, a table id
// and a row, and the contexts read and write that row's parameters.
using System;
using System.Collections.Generic;
using Ixtador.Impl;

namespace ixtador.mngsrv.impl
{
  public static class Testing
  {
    private static readonly Dictionary<uint, DataTable> tables = new Dictionary<uint, DataTable>();

    internal static (uint TableId, uint Row)? Current { get; private set; }

    public static void Initialize()
    {
      tables.Clear();
      Current = null;
    }

    public static void Cleanup()
    {
      Module1.CleanupTrackedTables();
      Initialize();
    }

    public static void AssociateTable(uint tableId, IDataTable table)
    {
      tables[tableId] = table as DataTable ?? throw new ArgumentException("The table was not made by this bridge.", nameof(table));
    }

    /// <summary>
    /// Makes row id of the table associated with tableId the current point, and the context's own.
    /// </summary>
    public static void SetFunctionInstance(IDeepContext fn, uint tableId, int id)
    {
      if (id < 0 || id >= TableFor(tableId).RowCount)
        throw new ArgumentOutOfRangeException(nameof(id), $"Row {id} lies outside table {tableId}.");
      fn.SetID(tableId, (uint)id);
      Current = (tableId, (uint)id);
    }

    internal static DataTable TableFor(uint tableId)
    {
      return tables.TryGetValue(tableId, out var table) ? table : throw new InvalidOperationException($"No table is associated with table id {tableId}.");
    }

    internal static (DataTable Table, uint Row, uint TableId) Point((uint TableId, uint Row)? point)
    {
      if (point is not (uint tableId, uint row))
        throw new InvalidOperationException("No point is current.");
      return (TableFor(tableId), row, tableId);
    }
  }

  public class ShallowContext : IShallowContext
  {
    protected virtual (uint TableId, uint Row)? Instance => Testing.Current;

    public bool HasParam(uint param)
    {
      var (table, row, _) = Testing.Point(Instance);
      return table.Has(row, param);
    }

    public double GetParam(uint param)
    {
      var (table, row, _) = Testing.Point(Instance);
      return table.Get(row, param);
    }

    public double GetPrevStepParam(uint param)
    {
      var (table, row, _) = Testing.Point(Instance);
      return table.GetPrevious(row, param);
    }

    public void SetParam(uint param, double value)
    {
      var (table, row, tableId) = Testing.Point(Instance);
      if (!table.Has(row, param))
        Module1.EnsureTableSupportsCustomParams(tableId);
      table.Set(row, param, value);
    }
  }

  /// <summary>
  /// A context with an instance of its own, which SetID chooses; until then the current point.
  /// </summary>
  public sealed class DeepContext : ShallowContext, IDeepContext
  {
    private (uint TableId, uint Row)? instance;

    protected override (uint TableId, uint Row)? Instance => instance ?? Testing.Current;

    public uint ID => Instance?.Row ?? 0;

    public void SetID(uint tableId, uint instanceId)
    {
      instance = (tableId, instanceId);
    }
  }

  public static class ResultContext
  {
    /// <summary>
    /// The result type of the current point, from the kind of table it lies in.
    /// </summary>
    public static Ixtador.ResultType Type()
    {
      if (Testing.Current is not (uint tableId, _))
        return Ixtador.ResultType.Undefined;
      return (Ixtador.TableType)tableId switch
      {
        Ixtador.TableType.eNodeTable => Ixtador.ResultType.Nodes,
        Ixtador.TableType.eGaussTable => Ixtador.ResultType.Gauss,
        Ixtador.TableType.eGauss1DTable => Ixtador.ResultType.BeamGauss,
        Ixtador.TableType.eNodePairTable => Ixtador.ResultType.NodePair,
        Ixtador.TableType.eHistoryNodeTable => Ixtador.ResultType.History,
        Ixtador.TableType.eTimeTable => Ixtador.ResultType.Time,
        Ixtador.TableType.eStepTable => Ixtador.ResultType.TimeStep,
        _ => Ixtador.ResultType.Undefined
      };
    }
  }
}
