using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Xunit;

// The harness, the current point and the document are the solver's global state, so the tests run
// one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace AddIns.Tests
{
  /// <summary>
  /// Runs an add-in through the stand-in solver host and reads back the lines it prints.
  /// </summary>
  internal static class HostRun
  {
    public static Dictionary<string, string> Run(string addIn, params string[] args) => RunClass(addIn, addIn, args);

    public static Dictionary<string, string> RunClass(string assembly, string className, params string[] args)
    {
      CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
      string output = SolverHost.Run([Path.Combine(AppContext.BaseDirectory, assembly + ".dll"), className, .. args]);
      return output.Split('\n', StringSplitOptions.RemoveEmptyEntries)
        .Select(line => line.Split(" = ", 2))
        .ToDictionary(parts => parts[0], parts => parts[1]);
    }

    public static double[] Numbers(string text) =>
      text.Split(' ').Select(v => double.Parse(v, CultureInfo.InvariantCulture)).ToArray();
  }
}
