/*
 * Writes record sequences to Parquet and reads them back as single values, pairs or triples of
 * value types. SerializeAsync hands the data to Parquet.Net's ParquetSerializer. The typed
 * DeserializeAsync overloads pass their type lists to one shared reader. That reader walks every
 * row group, reads each data column through a generic ReadColumnAsync chosen at runtime by
 * reflection, and builds rows column by column. Each public overload then unboxes the row arrays
 * into the requested types.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Parquet;
using Parquet.Serialization;
using Parquet.Data;
using Parquet.Schema;

namespace BranoTro.Evo.ConnectorRestLib;


public static class BinaryBlobsSerializationUtils
{
    public static async Task SerializeAsync<T>(IEnumerable<T> data, Stream stream)
    {
        await ParquetSerializer.SerializeAsync(data, stream);
    }

    public static async Task<IEnumerable<T>> DeserializeAsync<T>(Stream stream) where T: struct
    {
        var result = await DeserializeAsync([typeof(T)], stream);
        // The shared reader has already checked the exact stored type of each column, so unboxing
        // works. Select is deferred, so the casts run only as the result is enumerated.
        return result.Select(item => (T)item[0]);
    }

    public static async Task<IEnumerable<(T1, T2)>> DeserializeAsync<T1, T2>(Stream stream) where T1 : struct where T2 : struct
    {
        var result = await DeserializeAsync([typeof(T1), typeof(T2)], stream);
        return result.Select(item => ((T1)item[0], (T2)item[1]));
    }

    public static async Task<IEnumerable<(T1, T2, T3)>> DeserializeAsync<T1, T2, T3>(Stream stream) where T1 : struct where T2 : struct where T3 : struct
    {
        var result = await DeserializeAsync([typeof(T1), typeof(T2), typeof(T3)], stream);
        return result.Select(item => ((T1)item[0], (T2)item[1], (T3)item[2]));
    }

    private static async Task<IList<object[]>> DeserializeAsync(Type[] types, Stream stream)
    {
        // First check that types are valid
        foreach (var type in types)
        {
            // Reference types and Nullable<T> are refused because each row value is later unboxed
            // into a non-nullable struct.
            if (type.IsValueType == false || Nullable.GetUnderlyingType(type) != null)
            {
                throw new ArgumentException($"Type {type} is not a non-nullable value type.");
            }
        }

        var result = new List<object[]>();
        await using var reader = await ParquetReader.CreateAsync(stream);
        // Rows from all row groups are appended to one list in file order.
        for (var groupIndex = 0; groupIndex < reader.RowGroupCount; groupIndex++)
        {
            using ParquetRowGroupReader rowGroupReader = reader.OpenRowGroupReader(groupIndex);
            // Read columns into native .NET types
            ParquetSchema schema = reader.Schema;
            var columns = new List<Array>();
            for (int i = 0; i < schema.DataFields.Length; i++)
            {
                var field = schema.DataFields[i];
                // ReadColumnAsync has a struct constraint, so a column whose CLR type is a
                // reference type makes MakeGenericMethod throw ArgumentException. The invoked
                // method returns Task<Array>, which is cast and awaited.
                var column = await (Task<Array>)ReadColumnMethod.MakeGenericMethod(field.ClrType).Invoke(null, [rowGroupReader, field])!;
                columns.Add(column);
            }

            // Check that there are enough supplied types for all columns
            if (types.Length == 0)
                throw new ArgumentException("The number of types is 0.");
            // The check runs for each row group after its columns are read, so a file with no row
            // groups returns an empty list without checking the type count.
            if (types.Length != columns.Count)
                throw new InvalidOperationException("The number of columns in the Parquet representation " +
                    "is not equal to the number of types.");

            // Create objects and copy the column data into the result
            int resultIndex = result.Count();
            // The row count comes from the first column. Rows are indexed from resultIndex so that
            // each group follows the last: groups of 3 and 2 rows fill indices 0–2, then 3–4.
            for (int i = 0; i < columns[0].Length; i++)
            {
                // Create object for the row - start with all numeric/float/etc. fields with their default values
                result.Add(new object[types.Length]);
            }
            // The fill is column-major: every row of column i, then every row of column i+1.
            for (int i = 0; i < columns.Count; i++)
            {
                for (int row = 0; row < columns[i].Length; row++)
                {
                    var value = columns[i].GetValue(row);
                    // A nullable column read into T?[] boxes missing values as null, and null is
                    // rejected here.
                    if (value == null)
                    {
                        throw new InvalidCastException("Unexpected null value.");
                    }
                    // IsInstanceOfType on a boxed value type needs the exact type, so an int
                    // column requested as long fails here.
                    if (types[i].IsInstanceOfType(value) == false)
                    {
                        throw new InvalidCastException($"The type of the data in the column {i} is not equal " +
                            $"to the type of the array element {types[i].ToString()} != {value.GetType().ToString()}");
                    }
                    result[resultIndex + row][i] = value;
                }
            }
        }

        return result;
    }

    /// <summary>
    /// The method is looked up once, and MakeGenericMethod then closes it over each column's CLR
    /// type.
    /// </summary>
    private static readonly MethodInfo ReadColumnMethod =
        typeof(BinaryBlobsSerializationUtils).GetMethod(nameof(ReadColumnAsync), BindingFlags.NonPublic | BindingFlags.Static)!;

    /// <summary>
    /// Reads one column of the row group into a T[] (or a T?[] for a nullable column, whose nulls
    /// box to null).
    /// </summary>
    private static async Task<Array> ReadColumnAsync<T>(ParquetRowGroupReader rowGroupReader, DataField field) where T : struct
    {
        if (field.IsNullable)
        {
            // Each array is sized to the row group's RowCount so that one ReadAsync fills the
            // whole column.
            var nullableValues = new T?[rowGroupReader.RowCount];
            await rowGroupReader.ReadAsync(field, nullableValues.AsMemory());
            return nullableValues;
        }
        var values = new T[rowGroupReader.RowCount];
        await rowGroupReader.ReadAsync(field, values.AsMemory());
        return values;
    }
}
