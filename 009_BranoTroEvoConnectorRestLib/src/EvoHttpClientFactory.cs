/*
 * Create is a replaceable static delegate that builds clients, defaulting to DefaultCreate's
 * EvoHttpClient.
 */
using System;

namespace BranoTro.Evo.ConnectorRestLib;

public static class EvoHttpClientFactory
{
    public static IEvoHttpClient DefaultCreate(EvoEnvironment env)
    {
        return new EvoHttpClient(env);
    }

    public static Func<EvoEnvironment, IEvoHttpClient> Create = DefaultCreate;
}
