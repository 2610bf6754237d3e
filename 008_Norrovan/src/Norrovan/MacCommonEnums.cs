/*
 * Choice enums for analysis type, design life, pH range and temperature, where Label attributes
 * supply display text for each member in place of the member name.
 */
using Ixtador;

namespace Norrovan
{
    public enum CommonAnalysis { Static, Seismic }
    public enum CommonDesignLife
    {
        [Label("2 years")]
        Year2,
        [Label("60 years")]
        Year60,
        [Label("120 years")]
        Year120
    }

    public enum CommonPHOption
    {
        [Label("4 < pH < 9")]
        PH4To9,
        [Label("9.1 < pH < 9.5")]
        PH91To95,
        [Label("9.6 < pH < 11")]
        PH96To11
    }

    public enum CommonTemperature
    {
        [Label("20°C")]
        C20,
        [Label("30°C")]
        C30
    }
}
