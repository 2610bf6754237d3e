/*
 * Holds product metadata strings as mutable static fields; InformationVersion is composed from
 * Product and Month once at type initialization, so later edits to those two fields do not change
 * it.
 */
namespace BranoTro.Evo.Connector;

public static class BuildVariables
{
    public static String Year = "2026";
    public static String Month = "July";
    public static String Product = "Garsavia Evo Connection Client";
    public static String Company = "Garsavia Ltd.";
    public static String Copyright = "Copyright (C) 2026 Bentley Systems, Inc.  All rights reserved.";
    public static String Description = "Desktop client for accessing Evo services.";
    public static String FileVersion = "1.0.0.1083";
    public static String InformationVersion = $"{Product} {Month} Release";
}
