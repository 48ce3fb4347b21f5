namespace SYNTH.NET
{
    /// <summary>
    /// Counting settings: energy calibration, count time and channel count.
    /// </summary>
    class Frm_CountParam
    {
        internal static float Zero;
        internal static float Gain;
        internal static float Quad;
        internal static bool IntrinsicNonLinearity;
        internal static float Count_Time;
        internal static int Channels;
    }
}
