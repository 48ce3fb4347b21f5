/*
 * Holds five static string-to-integer dictionaries shared across the program; none is created
 * here, so each stays null until assigned.
 */
using System.Collections.Generic;

class LookupTables
{
    #region Variables

    internal static Dictionary<string, int> NuclideIndexes;
    internal static Dictionary<string, int> PeakIndexes;
    internal static Dictionary<string, int> ShellIndexes;
    internal static Dictionary<string, int> DecayIndexes;

    internal static Dictionary<string, int> ReactionIndexes;

    #endregion
}
