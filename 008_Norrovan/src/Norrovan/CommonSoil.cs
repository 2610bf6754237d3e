/*
 * Soil classes the user picks; Terramesh maps each one to a pullout coefficient.
 */
namespace Norrovan
{
    public enum CommonSoil { Clay, Silt, Sand, Gravel }
}
