namespace BranoTro.Evo.Utilities
{
    /// <summary>
    /// bool.ToString gives "True" or "False", so lowercasing yields "true" or "false".
    /// </summary>
    public static class BoolExtensions
    {
         /// <summary>
         /// Converts from value to lower case - e.g. for use in json files/props where "true"/"false" rather than "True"/"False" is needed
         /// </summary>
         /// <param name="value"></param>
         /// <returns></returns>
        public static string ToStringLowerInvariant( this bool value ) => value.ToString().ToLowerInvariant();
    }
}
