namespace SYNTH.NET
{
    /// <summary>
    /// Lower level discriminator: the energy threshold.
    /// </summary>
    class Frm_LLD
    {
        internal static float LLD;
    }
}
