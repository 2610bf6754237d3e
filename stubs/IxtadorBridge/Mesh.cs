// Stand-in for the native half of the bridge Ixtador.MngSrv.Interop (the solver's mesh, which can't
// be had here): a nodal value at a point, weighted by inverse distance to the nodes of a table that
// holds their coordinates; at a node it is that node's value.
using System;
using Ixtador.Impl;

namespace ixtador.mngsrv.impl
{
  public static class Mesh
  {
    public static double ComputeNodalValueAtXY(IDataTable table, double x, double y, uint param) =>
      Interpolate(table, param, row => Square(table.Get(row, X) - x) + Square(table.Get(row, Y) - y));

    public static double ComputeNodalValueAtXYZ(IDataTable table, double x, double y, double z, uint param) =>
      Interpolate(table, param, row => Square(table.Get(row, X) - x) + Square(table.Get(row, Y) - y) + Square(table.Get(row, Z) - z));

    private static readonly uint X = Ixtador.DataParamType.eXCoord.ID, Y = Ixtador.DataParamType.eYCoord.ID, Z = Ixtador.DataParamType.eZCoord.ID;

    private static double Square(double v) => v * v;

    private static double Interpolate(IDataTable table, uint param, Func<uint, double> squaredDistance)
    {
      var nodes = table as DataTable ?? throw new ArgumentException("The table was not made by this bridge.", nameof(table));
      if (nodes.RowCount == 0)
        throw new ArgumentException("The table holds no nodes.", nameof(table));
      double weighted = 0, weights = 0;
      for (uint row = 0; row < nodes.RowCount; ++row)
      {
        double d2 = squaredDistance(row);
        if (d2 == 0)
          return nodes.Get(row, param);
        weighted += nodes.Get(row, param) / d2;
        weights += 1 / d2;
      }
      return weighted / weights;
    }
  }
}
