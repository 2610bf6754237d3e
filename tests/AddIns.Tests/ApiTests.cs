using System;
using System.Collections.Generic;
using Ixtador;
using Xunit;

namespace AddIns.Tests
{
  public class MatrixTests
  {
    [Fact]
    public void ArithmeticGoesIntoTheResultMatrix()
    {
      var a = new Matrix(new double[,] { { 1, 2 }, { 3, 4 } });
      var b = new Matrix(new double[,] { { 0, 1 }, { 1, 0 } });
      var result = new Matrix();

      Matrix.Multiply(result, a, b, 2);
      Assert.True(result.Equals(new double[,] { { 4, 2 }, { 8, 6 } }));

      Matrix.SumMultiply(result, a, b, 2, a);
      Assert.True(result.Equals(new double[,] { { 5, 4 }, { 11, 10 } }));

      Matrix.Subtract(result, a, b);
      Assert.True(result.Equals(new double[,] { { 1, 1 }, { 2, 4 } }));

      Matrix transposed = Matrix.Transpose(a);
      Assert.True(transposed.Equals(new double[,] { { 1, 3 }, { 2, 4 } }));
      Assert.True(a.Equals(new double[,] { { 1, 2 }, { 3, 4 } }));
      Assert.Equal(1 * 0 + 2 * 1 + 3 * 1 + 4 * 0, Matrix.Dot(a, b));
      Assert.True(a == a.Clone());
      Assert.True(a.Equals((object)a.Clone()));
    }
  }

  public class UnitSetTests
  {
    [Fact]
    public void ConvertsBetweenMetricAndImperial()
    {
      var metric = new UnitSet("Metric");
      var imperial = new UnitSet("Imperial");
      Assert.Equal(3.048, metric.Convert(UnitKind.Length, 10, UnitSystem.Imperial), 12);
      Assert.Equal(68.521766, imperial.Convert(UnitKind.ForcePerLength, 1, UnitSystem.Metric), 5);
      Assert.Equal(20.885434, imperial.Convert(UnitKind.Pressure, 1, UnitSystem.Metric), 5);
      Assert.Equal(100, metric.Convert(UnitKind.Temp, 212, UnitSystem.Imperial), 12);
      Assert.Equal(7, metric.Convert(UnitKind.Force, 7, UnitSystem.Metric));
      Assert.Equal(5, imperial.Convert(UnitKind.Force, imperial.Convert(UnitKind.Force, 5, UnitSystem.Imperial, UnitSystem.Metric), UnitSystem.Metric), 12);
    }

    [Fact]
    public void UnknownUnitSystemsAreRefused()
    {
      Assert.Throws<ArgumentException>(() => new UnitSet("metric"));
      Assert.Throws<ArgumentException>(() => new UnitSet("Metric").Convert(UnitKind.Length, 1, UnitSystem.Unspecified));
    }
  }

  public class DataTableAndContextTests
  {
    private static DataTable Nodes() => new DataTable(DataParamType.eCommonNodeNum, [DataParamType.eXCoord, DataParamType.eUnitWeight],
      new double[,] { { 0, 18 }, { 5, 19 } });

    [Fact]
    public void GetReadsARowsParameter()
    {
      using var table = Nodes();
      Assert.Equal(19, table.Get(1, DataParamType.eUnitWeight));
      Assert.Equal(1, table.Get(1, DataParamType.eCommonNodeNum));
      Assert.Throws<KeyNotFoundException>(() => table.Get(0, DataParamType.eYCoord));
      Assert.Throws<ArgumentOutOfRangeException>(() => table.Get(2, DataParamType.eXCoord));
    }

    [Fact]
    public void TestingMakesTheChosenRowTheCurrentPoint()
    {
      Testing.Initialize();
      try
      {
        using var table = Nodes();
        Testing.AssociateTable(TableType.eNodeTable, table);
        var fn = new DeepContext();
        Testing.SetFunctionInstance(fn, TableType.eNodeTable, 1);

        var point = new ShallowContext();
        Assert.Equal(5, point.GetParam(DataParamType.eXCoord));
        Assert.False(point.HasParam(DataParamType.eYCoord));
        point.SetParam(DataParamType.eUnitWeight, 21);
        Assert.Equal(21, fn.GetParam(DataParamType.eUnitWeight));
        Assert.Equal(19, point.GetPrevStepParam(DataParamType.eUnitWeight));
        Assert.Equal(21, DataTable.Load("analysis", TableType.eNodeTable, -1).Get(1, DataParamType.eUnitWeight));
        Assert.Throws<ArgumentOutOfRangeException>(() => Testing.SetFunctionInstance(fn, TableType.eNodeTable, 2));
        Assert.Throws<InvalidOperationException>(() => Testing.SetFunctionInstance(fn, TableType.eGaussTable, 0));
      }
      finally
      {
        Testing.Cleanup();
      }
    }

    [Fact]
    public void MeshWeighsTheNodalValuesByDistance()
    {
      using var nodes = new DataTable(DataParamType.eCommonNodeNum, [DataParamType.eXCoord, DataParamType.eYCoord, DataParamType.eUnitWeight],
        new double[,] { { 0, 0, 10 }, { 2, 0, 20 } });
      Assert.Equal(20, Mesh.ComputeNodalValueAtXY(nodes, 2, 0, DataParamType.eUnitWeight));
      Assert.Equal(15, Mesh.ComputeNodalValueAtXY(nodes, 1, 0, DataParamType.eUnitWeight), 12);
      Assert.Throws<KeyNotFoundException>(() => Mesh.ComputeNodalValueAtXYZ(nodes, 1, 0, 0, DataParamType.eUnitWeight));
    }

    [Fact]
    public void ResultContextGivesTheNodeNumber()
    {
      Testing.Initialize();
      try
      {
        using var table = new DataTable(DataParamType.eCommonNodeNum, [DataParamType.eCommonNodeNum], new double[,] { { 7 }, { 8 } });
        Testing.AssociateTable(TableType.eNodeTable, table);
        Testing.SetFunctionInstance(new DeepContext(), TableType.eNodeTable, 1);
        Assert.Equal(ResultType.Nodes, ResultContext.Type());
        Assert.Equal(8u, ResultContext.ID());
      }
      finally
      {
        Testing.Cleanup();
      }
      Assert.Equal(ResultType.Undefined, ResultContext.Type());
      Assert.Equal(0u, ResultContext.ID());
    }
  }
}
