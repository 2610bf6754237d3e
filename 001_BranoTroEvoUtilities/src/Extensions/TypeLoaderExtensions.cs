using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace BranoTro.Evo.Utilities.Extensions {

    /// <summary>
    /// Util to load assembly types
    /// </summary>
    public static class TypeLoaderExtensions {
        /// <summary>
        /// Returns an enumerable of types that successfully loaded from an assembly
        /// </summary>
        /// <param name="assembly">The assembly</param>
        /// <returns>An enumerable of <see cref="Type"/></returns>
        public static IEnumerable<Type> GetLoadableTypes(this Assembly assembly) {
            // A null assembly throws here rather than giving an empty result.
            if (assembly == null) throw new ArgumentNullException();

            try {
                return assembly.GetTypes();
            } catch (ReflectionTypeLoadException ex) {
                // Types holds null for each type that failed to load, so only the loaded ones are
                // returned.
                return ex.Types.Where(t => t != null);
            }
        }
    }
}
