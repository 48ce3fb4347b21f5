using System.Collections.Generic;

namespace SYNTH.NET
{
    /// <summary>
    /// Sample settings: geometry, size, mass and the list of its materials.
    /// </summary>
    class Frm_Sample
    {
        internal static int Geometry;
        internal static float Distance;
        internal static float Diameter;
        internal static float Thickness;
        internal static float Mass;
        internal static float Density;

        internal static List<string> sampleList = new List<string>();
    }
}
