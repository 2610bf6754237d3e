/*
 * Contract for reading a double by id and parameter, plus a native address.
 */
namespace Ixtador.Impl;

public interface IDataTable
{
    double Get(uint id, uint param);
    nint RawAddress();
}
