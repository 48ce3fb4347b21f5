namespace SYNTH.NET
{
    /// <summary>
    /// Spectrum settings.
    /// </summary>
    class Frm_Spectrum
    {
        internal static bool Integer_Data_Option;
    }
}
