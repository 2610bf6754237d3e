/*
 * Choice between spreading a reinforcement force along its length or applying it at one point.
 */
namespace Ixtador.AddIns.ReinforcementShared
{
    public enum ForceDistributionType
    {
        Distributed,
        Concentrated
    }
}
