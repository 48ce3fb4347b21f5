using System;

/// <summary>
/// Logs an exception that its caller catches and then goes on from.
/// </summary>
static class Err
{
    internal static void HandleException(string where, Exception e)
    {
        Console.Error.WriteLine(where + ": " + e.Message);
    }
}
