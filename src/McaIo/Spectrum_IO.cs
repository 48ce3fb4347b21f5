namespace McaIo
{
    /// <summary>
    /// Spectrum file formats and folders that the settings file keeps.
    /// </summary>
    class Spectrum_IO
    {
        internal static int InputFileFilterIndex;
        internal static int OutputFileFilterIndex;

        internal static string SpectrumPath = "";
        internal static string BackgroundPath = "";
        internal static string ReferencePath = "";
    }
}
