/*
 * Stores rows of a class as a parquet blob keyed by a 64-digit uppercase hex hash. Reading them
 * back as tuples needs type arguments that match the columns in number and type.
 */
using BranoTro.Evo.ConnectorRestLib;

namespace ConnectorRestLib.Tests;

public class BinaryBlobsTests
{
    /// <summary>
    /// Public so the upgrade tests reuse it; the X, Y, Z order sets the column order.
    /// </summary>
    public class Vertex
    {
        public double X { get; set; }
        public double Y { get; set; }
        public double Z { get; set; }
    }

    [Fact]
    public async Task Rows_come_back_from_parquet_in_column_order()
    {
        using var blobs = new BinaryBlobs();
        var hash = await blobs.Add(new[] { new Vertex { X = 1, Y = 2, Z = 3 }, new Vertex { X = 4.5, Y = -5, Z = 6e10 } });

        Assert.Matches("^[0-9A-F]{64}$", hash);
        Assert.Equal([(1.0, 2.0, 3.0), (4.5, -5.0, 6e10)], await blobs.Get<double, double, double>(hash));
        await Assert.ThrowsAsync<InvalidCastException>(() => blobs.Get<ulong, ulong, ulong>(hash));
        await Assert.ThrowsAsync<InvalidOperationException>(() => blobs.Get<double, double>(hash));
    }
}
