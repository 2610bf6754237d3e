using BranoTro.Evo.Connector.Converters;
using BranoTro.Evo.ConnectorRestLib.Goose.V1_0_1;

namespace BranoTro.Evo.Connector;

/// <summary>
/// Various validation bits and bobs.
/// </summary>
public static class Validators
{
    /// <summary>
    /// Find whether a material key exists in a list.
    /// </summary>
    /// <param name="key">The important material key to search and maybe find.</param>
    /// <param name="list">The list of materials to search.</param>
    /// <returns>True, then the key exists in that list.</returns>
    static bool FindMaterial(string key, Material[]? list)
    {
        // A null list means no materials exist, so every key is reported as not found.
        if (list is not null)
        {
            foreach (Material candidate in list)
            {
                if (candidate.Key == key)
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Find whether a geometry part key exists in a list.
    /// </summary>
    /// <param name="key">The important geometry part key to search and maybe find.</param>
    /// <param name="list">The list of geometry parts to search.</param>
    /// <returns>True, then the key exists in that list.</returns>
    static bool FindPart(string key, GeometryPart[]? list)
    {
        if (list is not null)
        {
            foreach (GeometryPart candidate in list)
            {
                if (candidate.Key == key)
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Find any keys in a list that occur more than once.
    /// </summary>
    /// <param name="keys">A list to search for duplicated keys.</param>
    /// <returns>An enumerable of duplicated keys.</returns>
    static IEnumerable<string> FindDuplicates(List<string> keys)
    {
        // Comparison is ordinal and case-sensitive, so "A" and "a" are distinct keys. Example: a,
        // b, a, a yields just "a" once.
        return keys.GroupBy(x => x)
            .Where(group => group.Count() > 1)
            .Select(group => group.Key);
    }

    /// <summary>
    /// Validate a design geometry. Checks especially that keys are unique and not missing.
    /// </summary>
    /// <param name="designGeometry">The design geometry to validate.</param>
    /// <returns>An array of validation errors. Empty on OK.</returns>
    public static string[] Validate(BranoTro.Evo.ConnectorRestLib.Goose.V1_1_0.DesignGeometry designGeometry)
    {
        // Errors are collected rather than thrown so one call reports every problem at once.
        List<string> errors = [];

        if (designGeometry.Materials is not null)
        {
            List<string> materialKeys = [];
            for (int i = 0; i < designGeometry.Materials.Length; ++i)
            {
                Material material = designGeometry.Materials[i];
                // Keys that are missing are reported by index and kept out of the duplicate check,
                // so several blank keys never show up as duplicates of each other.
                if (material.Key.IsMissing())
                {
                    errors.Add($"Material '{i}' is a missing key");
                }
                else
                {
                    materialKeys.Add(material.Key);
                }
            }
            IEnumerable<string> materialDups = FindDuplicates(materialKeys);
            if (materialDups.Any())
            {
                errors.Add("Duplicated material keys: " + string.Join(", ", materialDups));
            }
        }

        if (designGeometry.Parts is not null)
        {
            List<string> partKeys = [];
            for (int i = 0; i < designGeometry.Parts.Length; ++i)
            {
                GeometryPart part = designGeometry.Parts[i];
                // Parts without a name are identified by their array index in messages.
                string name = part.Name ?? $"{i}";

                if (part.Key.IsMissing())
                {
                    errors.Add("Geometry part '" + name + "' is missing a key");
                }
                else
                {
                    partKeys.Add(part.Key);
                }
                // A part with no feature or an empty material key is not checked; only a present
                // key must match an existing material.
                if (!(part.Feature?.MaterialKey).IsMissing() && !FindMaterial(part.Feature!.MaterialKey!, designGeometry.Materials))
                {
                    errors.Add($"Geometry part '{name}' uses material key '{part.Feature!.MaterialKey}' which does not exist");
                }
                // The referenced part key is searched in the whole part list, including the
                // referring part itself, so a self-reference passes.
                if (!(part.Geometry?.PartKey).IsMissing() && !FindPart(part.Geometry!.PartKey!, designGeometry.Parts))
                {
                    errors.Add($"Geometry part '{name}' uses part key '{part.Geometry!.PartKey}' which does not exist");
                }
            }
            IEnumerable<string> partDups = FindDuplicates(partKeys);
            if (partDups.Any())
            {
                errors.Add("Duplicated geometry part keys: " + string.Join(", ", partDups));
            }
        }

        // An empty array means the geometry passed every check.
        return [.. errors];
    }
}
