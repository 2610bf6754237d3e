/*
 * Parameter store keyed by uint with current and previous-step values, an ID, and a
 * table-and-instance setter.
 */
namespace Ixtador.Impl;

public interface IDeepContext
{
    uint ID { get; }
    bool HasParam(uint param);
    double GetParam(uint param);
    double GetPrevStepParam(uint param);
    void SetParam(uint param, double value);
    void SetID(uint tableId, uint instanceId);
}
