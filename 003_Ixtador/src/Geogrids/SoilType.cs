/*
 * Soil choices for Geogrid's SoilGroup input, SandyGravel being the default.
 */
using Ixtador;
using Ixtador.AddIns.ReinforcementShared;

namespace Ixtador.Geogrids
{
    public enum SoilType
    {
        [Label("Sandy Gravel")]
        SandyGravel,
        [Label("Sand")]
        Sand
    }
}
