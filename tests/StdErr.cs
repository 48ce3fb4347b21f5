using System;
using System.IO;
using Xunit;

// INI keeps its settings in static fields, and Err writes to the one standard error stream.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SegreChart.Tests
{
    static class StdErr
    {
        /// <summary>
        /// Runs the action and returns what it wrote to standard error.
        /// </summary>
        internal static string Capture(Action action)
        {
            TextWriter old = Console.Error;
            StringWriter captured = new StringWriter();
            Console.SetError(captured);
            try { action(); }
            finally { Console.SetError(old); }
            return captured.ToString();
        }
    }
}
