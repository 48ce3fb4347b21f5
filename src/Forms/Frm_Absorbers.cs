using System.Collections.Generic;

namespace SYNTH.NET
{
    /// <summary>
    /// Absorbers between source and detector, one string each.
    /// </summary>
    class Frm_Absorbers
    {
        internal static List<string> absorberList = new List<string>();
    }
}
