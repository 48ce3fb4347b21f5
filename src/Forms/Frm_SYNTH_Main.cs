namespace SYNTH.NET
{
    /// <summary>
    /// Main window's settings: the display it was last shown on.
    /// </summary>
    class Frm_SYNTH_Main
    {
        internal static string SavedDisplayName;
    }
}
