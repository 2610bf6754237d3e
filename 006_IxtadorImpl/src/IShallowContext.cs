/*
 * Parameter store keyed by uint with current and previous-step values, without IDeepContext's ID
 * members.
 */
namespace Ixtador.Impl
{
    public interface IShallowContext
    {
        bool HasParam(uint param);
        double GetParam(uint param);
        double GetPrevStepParam(uint param);
        void SetParam(uint param, double value);
    }
}
