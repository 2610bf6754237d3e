/*
 * Declares the module-load types under namespace b: a progress enum, two empty marker types, a
 * load exception whose handler variant also keeps a nested exception, and one shared object that
 * runs registered handlers when the process exits.
 */
using System;
using System.Collections.Generic;

// The module-load classes that Module1's startup code names.
namespace b
{
  internal enum Progress { NotStarted, Started, Finished }

  internal struct LanguageSupport { }

  internal sealed class ThisModule { }

  internal class ModuleLoadException : Exception
  {
    public ModuleLoadException(string message) : base(message) { }
    public ModuleLoadException(string message, Exception innerException) : base(message, innerException) { }
  }

  internal sealed class ModuleLoadExceptionHandlerException : ModuleLoadException
  {
    public ModuleLoadExceptionHandlerException(string message, Exception innerException, Exception nestedException)
      : base(message, innerException)
    {
      NestedException = nestedException;
    }

    public Exception NestedException { get; }
  }

  /// <summary>
  /// Runs the handlers that the module registers for its unload when the process exits, last
  /// registered first.
  /// </summary>
  internal sealed class ModuleUninitializer
  {
    /// <summary>
    /// Built on first use of the class, which hooks ProcessExit once; handlers added afterwards
    /// still run, since the hook reads the stack only at exit.
    /// </summary>
    internal static readonly ModuleUninitializer _ModuleUninitializer = new ModuleUninitializer();
    private readonly Stack<EventHandler> handlers = new Stack<EventHandler>();

    private ModuleUninitializer()
    {
      AppDomain.CurrentDomain.ProcessExit += (sender, e) =>
      {
        // Popping empties the stack, so each handler runs once, newest first; an exception from
        // one handler ends the loop before the rest run.
        while (handlers.Count > 0)
          handlers.Pop()(sender, e);
      };
    }

    internal void AddHandler(EventHandler handler)
    {
      handlers.Push(handler);
    }
  }
}
