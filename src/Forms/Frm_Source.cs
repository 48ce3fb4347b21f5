using System.Collections.Generic;

namespace SYNTH.NET
{
    /// <summary>
    /// Source settings: the nuclear data library and the source terms, one tab-separated string each.
    /// </summary>
    class Frm_Source
    {
        internal static string SourceLibrary_FileName;
        internal static List<string> sourceTerms = new List<string>();
        internal static bool ViewDiagnostics;
        internal static bool BatemanEquations;
    }
}
