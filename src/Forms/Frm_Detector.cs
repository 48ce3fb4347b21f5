/*
 * Holds the detector settings as static fields, so one set exists and is shared program-wide. The
 * settings tests show INI.Read filling Resolution, FWHM_K and EndCapMaterial from a [Detector]
 * section and INI.Write saving them.
 */
namespace SYNTH.NET
{
    /// <summary>
    /// Detector settings: crystal size, end cap, resolution and the fit coefficients of its response.
    /// </summary>
    class Frm_Detector
    {
        /// <summary>
        /// Starts as an empty string, not null.
        /// </summary>
        internal static string Detector_Data_Path = "";
        internal static int SelectedDetectorIndex;

        internal static double SensorDiameter;
        internal static double SensorLength;
        internal static double SensorWidth;
        internal static double SensorDepth;
        internal static double Efficiency;
        /// <summary>
        /// The tests expect it to be written as End_Cap_Material_Z=13 by default, which is the
        /// value of Constants.Z_Aluminum.
        /// </summary>
        internal static int EndCapMaterial;
        internal static double EndCapThickness;
        /// <summary>
        /// Program prints this with two decimals; the tests expect "Resolution=1.80" as the saved
        /// default.
        /// </summary>
        internal static double Resolution;
        internal static double Spacing;
        internal static double SensorDeadLayer;

        /// <summary>
        /// The tests expect FWHM_K=0.87135 as the saved default; like the fields below, these are
        /// float, while the fields above are double.
        /// </summary>
        internal static float FWHM_K;
        internal static float FWHM_A;
        internal static float FWHM_B;
        internal static float FWHM_C;

        internal static double ComptonRatioZero;
        internal static double ComptonRatioSlope;

        internal static float PeakToTotal_Zero;
        internal static float PeakToTotal_Slope;
        internal static float PeakToTotal_Quad;
        internal static float PeakToTotal_Cubic;
        internal static float SingleEscape_Zero;
        internal static float SingleEscape_Slope;
        internal static float SingleEscape_Quad;
        internal static float SingleEscape_Cubic;
        internal static float DoubleEscape_Zero;
        internal static float DoubleEscape_Slope;
        internal static float DoubleEscape_Quad;
        internal static float DoubleEscape_Cubic;
    }
}
