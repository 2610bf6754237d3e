/*
 * Create is a replaceable static delegate for making listeners, defaulting to EvoHttpListener.
 */
using System;

namespace BranoTro.Evo.ConnectorRestLib;

public static class EvoHttpListenerFactory
{
    public static IEvoHttpListener CreateDefault()
    {
        return new EvoHttpListener();
    }

    public static Func<IEvoHttpListener> Create = CreateDefault;
}
