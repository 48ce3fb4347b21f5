/*
 * Loads and saves the settings of a spectrum synthesis program as an INI file, moving values
 * between the file and static fields of the program's forms and of McaIo.Spectrum_IO. Read first
 * sets most of the fields it handles to built-in defaults, then opens the given file or the
 * default path and overlays whatever keys it finds, one section at a time. Each section of Read
 * has its own try, so a bad entry in one section does not stop the later ones. Write does the
 * reverse: it formats each field into a key and saves once at the end. List-valued settings are
 * stored as a count key followed by numbered keys, and key names written in mixed case are matched
 * in lower case on reading, so the two methods must keep the same key names.
 */
using System;
using System.Collections.Specialized;
using System.IO; // Using Disk classes
using System.Windows.Forms;
using IniFile;
using McaIo;

namespace SegreChart
{
    /// <summary>
    /// Has no instance state; both operations are static and share only the default path held
    /// below.
    /// </summary>
    public class INI
    {
        /// <summary>
        /// Backing store for defaultPath; being static, one value serves every Read and Write in
        /// the process.
        /// </summary>
        private static string m_DefaultPath;

        /// <summary>
        /// The private constructor keeps callers from creating instances, since every member is
        /// static.
        /// </summary>
        private INI()
        {
        }

        /// <summary>
        /// Both Read and Write build their reader on this path before checking the name they were
        /// given, so it is used on every call and is the only file touched when that name is null
        /// or empty.
        /// </summary>
        public static string defaultPath
        {
            get
            {
                return m_DefaultPath;
            }
            set
            {
                m_DefaultPath = value;
            }
        }

        /// <summary>
        /// Restores the defaults, then loads settings from inputFileName, or from defaultPath when
        /// inputFileName is null or empty. Keys missing from the file keep the defaults set here. A
        /// section whose item collection comes back null leaves all of that section's defaults in
        /// place, list contents included. Exceptions raised while parsing are caught per section
        /// and passed to Err.HandleException, tagged with that section's name.
        /// </summary>
        public static void Read(string inputFileName)
        {
            // Default values.
            SYNTH.NET.Frm_SYNTH_Main.SavedDisplayName = @"\\.\DISPLAY1";
            SYNTH.NET.Frm_Sample.Geometry = 1;	// Point geometry.
            SYNTH.NET.Frm_Sample.Distance = 25;	// 25 cm.
            SYNTH.NET.Frm_Sample.Diameter = 1.00F;	// 1 cm.
            SYNTH.NET.Frm_Sample.Thickness = 0.20F;	// 0.2 cm.
            SYNTH.NET.Frm_Sample.Mass = 0.150F;	// 150 mg.
            SYNTH.NET.Frm_Sample.Density = 0.98F;	// 0.98 gm/cc and composition defaults to the C:H = 86:14 polypropylene simulant.
            // Each list is cleared before its defaults are added, so calling Read more than once
            // does not pile up duplicate entries.
            SYNTH.NET.Frm_Sample.sampleList.Clear();
            SYNTH.NET.Frm_Sample.sampleList.Add("86 % Carbon                       , 6");
            SYNTH.NET.Frm_Sample.sampleList.Add("14% Hydrogen                       , 1");
            SYNTH.NET.Frm_Source.SourceLibrary_FileName = "NuDat 2.6 [10-21-16].db";
            SYNTH.NET.Frm_Source.sourceTerms.Clear();
            SYNTH.NET.Frm_Source.sourceTerms.Add("3.700E+05d	950241	False	1s	241 Americium                       , 95");
            SYNTH.NET.Frm_Source.sourceTerms.Add("3.700E+05d	550137	False	1s	137 Cesium                       , 55");
            SYNTH.NET.Frm_Source.sourceTerms.Add("3.700E+05d	270060	False	1s	60 Cobalt                       , 27");
            SYNTH.NET.Frm_Source.ViewDiagnostics = true;
            SYNTH.NET.Frm_Source.BatemanEquations = true;
            // The default threshold lives on Frm_LLD, but the file stores it in the Source section
            // as Energy_Threshold rather than in a section of its own.
            SYNTH.NET.Frm_LLD.LLD = 20.00F;	// 1% of 2 MeV range.
            SYNTH.NET.Frm_Absorbers.absorberList.Clear();
            SYNTH.NET.Frm_Absorbers.absorberList.Add(".05 cm, Carbon                       , 6");

            // Each detector default below has a matching key in the Detector section. Most keys
            // follow the field name, but the key names are not always the same as the field names:
            // SensorDeadLayer, for instance, pairs with Thickness_mm.
            SYNTH.NET.Frm_Detector.SelectedDetectorIndex = 0;
            SYNTH.NET.Frm_Detector.SensorDiameter = 7.62F;	// [cm].
            SYNTH.NET.Frm_Detector.SensorLength = 7.62F;	// [cm].
            SYNTH.NET.Frm_Detector.SensorWidth = 0;	// [cm].
            SYNTH.NET.Frm_Detector.SensorDepth = 0;	// [cm].
            SYNTH.NET.Frm_Detector.Efficiency = 80.00;	// [%].
            SYNTH.NET.Frm_Detector.EndCapMaterial = Constants.Z_Aluminum;
            SYNTH.NET.Frm_Detector.EndCapThickness = 0.5;	// [mm].
            SYNTH.NET.Frm_Detector.Resolution = 1.8F;	// [keV] @ 662 keV.
            SYNTH.NET.Frm_Detector.Spacing = 3.0;	// [mm].
            SYNTH.NET.Frm_Detector.SensorDeadLayer = 0.70F;	// [mm].
            SYNTH.NET.Frm_Detector.FWHM_K = 0.871350F;
            SYNTH.NET.Frm_Detector.FWHM_A = 0.1F;
            SYNTH.NET.Frm_Detector.FWHM_B = 1.8F;
            SYNTH.NET.Frm_Detector.FWHM_C = 0.5F;
            SYNTH.NET.Frm_Detector.ComptonRatioZero = 0.95F;
            SYNTH.NET.Frm_Detector.ComptonRatioSlope = 0.0;
            SYNTH.NET.Frm_Detector.PeakToTotal_Zero = -5.127F;
            SYNTH.NET.Frm_Detector.PeakToTotal_Slope = 2.385F;
            SYNTH.NET.Frm_Detector.PeakToTotal_Quad = -0.327F;
            SYNTH.NET.Frm_Detector.PeakToTotal_Cubic = 0.0107F;
            SYNTH.NET.Frm_Detector.SingleEscape_Zero = -7.4196F;
            SYNTH.NET.Frm_Detector.SingleEscape_Slope = 9.1433F;
            SYNTH.NET.Frm_Detector.SingleEscape_Quad = -3.919489F;
            SYNTH.NET.Frm_Detector.SingleEscape_Cubic = 0.63404F;
            SYNTH.NET.Frm_Detector.DoubleEscape_Zero = -7.8F;
            SYNTH.NET.Frm_Detector.DoubleEscape_Slope = 9.0F;
            SYNTH.NET.Frm_Detector.DoubleEscape_Quad = -3.9F;
            SYNTH.NET.Frm_Detector.DoubleEscape_Cubic = 0.6F;

            // Electronics defaults, overlaid from the Electronics section, where Count_Time and
            // Channels map to these same fields.
            SYNTH.NET.Frm_CountParam.Zero = 0.0F;
            SYNTH.NET.Frm_CountParam.Gain = 1.0F;
            SYNTH.NET.Frm_CountParam.Quad = 0.0F;
            SYNTH.NET.Frm_CountParam.IntrinsicNonLinearity = false;
            SYNTH.NET.Frm_CountParam.Count_Time = 100.0F;	// [sec].
            SYNTH.NET.Frm_CountParam.Channels = 4096;

            // These two indices are overlaid from the Spectrum section, where they are stored as
            // Input_Format and Output_Format.
            McaIo.Spectrum_IO.InputFileFilterIndex = 1;	// Compass File (*.cmp).
            McaIo.Spectrum_IO.OutputFileFilterIndex = 1;	// Compass File (*.cmp).
            SYNTH.NET.Frm_Spectrum.Integer_Data_Option = false;

            // The reader is always built on defaultPath first and replaced when a file name is
            // given. This construction sits outside every try, so an exception while opening the
            // file leaves Read with only the defaults applied.
            IniFileReader iniFile = new IniFileReader(defaultPath, false);
            if (!string.IsNullOrEmpty(inputFileName)) iniFile = new IniFileReader(inputFileName, false);
            // Else use the default file name.
            #region Read General section.

            try
            {
                // Each item is split below into a key and a value at its '='. A null result skips
                // the whole section and leaves its defaults.
                StringCollection items = iniFile.AllItemsInSection("general");
                if (items != null)
                {
                    foreach (string item in items)
                    {
                        // The split is made at the first '=', so a value may itself contain '='.
                        // An item without '=' gives -1 here, Substring then throws, and the rest
                        // of this section is dropped in its catch.
                        int i = item.IndexOf("=");
                        // Keys are lowered so that the mixed-case names Write produces, such as
                        // StartupScreen, match the lower-case case labels.
                        string iniKey = item.Substring(0, i).ToLower();
                        string iniValue = item.Substring(i + 1);
                        switch (iniKey)
                        {
                            // StartupScreen is the only key taken from this section; any other key
                            // is ignored.
                            case "startupscreen":
                                SYNTH.NET.Frm_SYNTH_Main.SavedDisplayName = iniValue;
                                break;
                        }
                    }
                }
            }
            catch (Exception e) { Err.HandleException("INI.Read-General", e); }
            #endregion

            #region Read Sample section.

            try
            {
                StringCollection items = iniFile.AllItemsInSection("Sample");
                if (items != null)
                {
                    // The count must come before any Material_ key in the file, because the
                    // default branch only accepts indices below the count seen so far. With
                    // n_Materials still 0, every material key is ignored. Write sets n_Materials
                    // before the numbered keys.
                    int n_Materials = 0;
                    // The list is cleared only once the section exists. A Sample section that has
                    // no Material_ keys therefore yields an empty list, not the defaults.
                    SYNTH.NET.Frm_Sample.sampleList.Clear();
                    foreach (string item in items)
                    {
                        int i = item.IndexOf("=");
                        string iniKey = item.Substring(0, i).ToLower();
                        string iniValue = item.Substring(i + 1);

                        switch (iniKey)
                        {
                            case "geometry":
                                SYNTH.NET.Frm_Sample.Geometry = Convert.ToInt32(iniValue);
                                break;

                            case "distance_cm":
                                SYNTH.NET.Frm_Sample.Distance = Convert.ToSingle(iniValue);
                                break;

                            case "diameter_cm":
                                SYNTH.NET.Frm_Sample.Diameter = Convert.ToSingle(iniValue);
                                break;

                            case "thickness_cm":
                                SYNTH.NET.Frm_Sample.Thickness = Convert.ToSingle(iniValue);
                                break;

                            case "mass_gm":
                                SYNTH.NET.Frm_Sample.Mass = Convert.ToSingle(iniValue);
                                break;

                            case "density":
                                SYNTH.NET.Frm_Sample.Density = Convert.ToSingle(iniValue);
                                break;

                            case "n_materials":
                                n_Materials = Convert.ToInt32(iniValue);
                                break;

                            // Any key not matched above lands here and is compared with material_0
                            // up to material_(n-1). Example: with n_Materials=2 and keys
                            // Material_0, Material_1 and Material_2 in that order, the first two
                            // are added and the third is dropped. Entries are appended in file
                            // order, not placed by their index, and a repeated key is added twice.
                            default:
                                for (int j = 0; j < n_Materials; j++)
                                {
                                    string ky = "material_" + j.ToString();
                                    if (iniKey == ky) SYNTH.NET.Frm_Sample.sampleList.Add(iniValue);
                                }
                                break;
                        }
                    }
                }
            }
            catch(Exception e) { Err.HandleException("INI.Read-Sample", e); }
            #endregion

            #region Read Source section.

            try
            {
                StringCollection items = iniFile.AllItemsInSection("Source");
                if (items != null)
                {
                    int n_Terms = 0;
                    // As with the sample list, the term list is cleared only when the section is
                    // present; otherwise the three default terms stay.
                    SYNTH.NET.Frm_Source.sourceTerms.Clear();
                    foreach (string item in items)
                    {
                        int i = item.IndexOf("=");
                        string iniKey = item.Substring(0, i).ToLower();
                        string iniValue = item.Substring(i + 1);

                        // An if/else chain is used here because term keys are first filtered with
                        // Contains("term_") and only then checked for an exact index match.
                        if (iniKey == "data_library") SYNTH.NET.Frm_Source.SourceLibrary_FileName = iniValue;
                        else if (iniKey == "n_terms") n_Terms = Convert.ToInt32(iniValue);
                        else if (iniKey.Contains("term_"))
                        {
                            // Only term_0 up to term_(n_Terms-1) are accepted, so n_Terms must
                            // precede them. A key that merely contains term_ somewhere, or carries
                            // an index outside that range, is ignored.
                            for(int j = 0; j < n_Terms; j++)
                            {
                                string ky = "term_" + j.ToString();
                                if (iniKey == ky) SYNTH.NET.Frm_Source.sourceTerms.Add(iniValue);
                            }
                        }
                        else if (iniKey == "energy_threshold") SYNTH.NET.Frm_LLD.LLD = Convert.ToSingle(iniValue);
                        else if (iniKey == "view_diagnostics") SYNTH.NET.Frm_Source.ViewDiagnostics = Convert.ToBoolean(iniValue);
                        // This test stands outside the else-if chain, so it runs for every key,
                        // but it can only match its own key. Energy_Threshold in this section sets
                        // Frm_LLD.LLD; Write stores it here as well.
                        if (iniKey == "bateman_equations") SYNTH.NET.Frm_Source.BatemanEquations = Convert.ToBoolean(iniValue);
                    }
                }
            }
            catch (Exception e) { Err.HandleException("INI.Read-Source", e); }
            #endregion

            #region Read Absorbers section.

            try
            {
                StringCollection items = iniFile.AllItemsInSection("Absorbers");
                if (items != null)
                {
                    // The count must again come before the numbered keys. Unlike Sample and
                    // Source, the index loop below runs after the switch for every key, including
                    // n_absorbers itself, which can never equal an absorber_ key.
                    int n_Absorbers = 0;
                    SYNTH.NET.Frm_Absorbers.absorberList.Clear();
                    foreach (string item in items)
                    {
                        int i = item.IndexOf("=");
                        string iniKey = item.Substring(0, i).ToLower();
                        string iniValue = item.Substring(i + 1);

                        switch (iniKey)
                        {
                            case "n_absorbers":
                                n_Absorbers = Convert.ToInt32(iniValue);
                                break;
                        }
                        for(int j = 0; j < n_Absorbers; j++)
                        {
                            string ky = "absorber_" + j.ToString();
                            if (iniKey == ky) SYNTH.NET.Frm_Absorbers.absorberList.Add(iniValue);
                        }
                    }
                }
            }
            catch (Exception e) { Err.HandleException("INI.Read-Absorbers", e); }
            #endregion

            #region Read Detector section.
            
            try
            {
                // diameter_cm also appears in the Sample section. Because only this section's
                // items are scanned here, the value goes to the detector field.
                StringCollection items = iniFile.AllItemsInSection("Detector");
                if (items != null)
                {
                    foreach (string item in items)
                    {
                        int i = item.IndexOf("=");
                        string iniKey = item.Substring(0, i).ToLower();
                        string iniValue = item.Substring(i + 1);

                        switch (iniKey)
                        {
                            case "detector_files":
                                SYNTH.NET.Frm_Detector.Detector_Data_Path = iniValue;
                                break;

                            case "selected_detector_index":
                                SYNTH.NET.Frm_Detector.SelectedDetectorIndex = Convert.ToInt32(iniValue);
                                break;

                            case "diameter_cm":
                                SYNTH.NET.Frm_Detector.SensorDiameter = Convert.ToDouble(iniValue);
                                break;

                            case "length_cm":
                                SYNTH.NET.Frm_Detector.SensorLength = Convert.ToDouble(iniValue);
                                break;

                            case "width_cm":
                                SYNTH.NET.Frm_Detector.SensorWidth = Convert.ToDouble(iniValue);
                                break;

                            case "depth_cm":
                                SYNTH.NET.Frm_Detector.SensorDepth = Convert.ToDouble(iniValue);
                                break;

                            case "efficiency":
                                SYNTH.NET.Frm_Detector.Efficiency = Convert.ToDouble(iniValue);
                                break;

                            case "end_cap_material_z":
                                SYNTH.NET.Frm_Detector.EndCapMaterial = Convert.ToInt32(iniValue);
                                break;

                            case "end_cap_thickness_mm":
                                SYNTH.NET.Frm_Detector.EndCapThickness = Convert.ToDouble(iniValue);
                                break;

                            case "resolution":
                                SYNTH.NET.Frm_Detector.Resolution = Convert.ToDouble(iniValue);
                                break;

                            case "spacing_mm":
                                SYNTH.NET.Frm_Detector.Spacing = Convert.ToDouble(iniValue);
                                break;

                            // The key thickness_mm fills SensorDeadLayer, and Write uses the same
                            // Thickness_mm name for it, so the pair must change together.
                            case "thickness_mm":
                                SYNTH.NET.Frm_Detector.SensorDeadLayer = Convert.ToDouble(iniValue);
                                break;

                            case "fwhm_k":
                                SYNTH.NET.Frm_Detector.FWHM_K = Convert.ToSingle(iniValue);
                                break;

                            case "fwhm_a":
                                SYNTH.NET.Frm_Detector.FWHM_A = Convert.ToSingle(iniValue);
                                break;

                            case "fwhm_b":
                                SYNTH.NET.Frm_Detector.FWHM_B = Convert.ToSingle(iniValue);
                                break;

                            case "fwhm_c":
                                SYNTH.NET.Frm_Detector.FWHM_C = Convert.ToSingle(iniValue);
                                break;

                            case "compton_ratio_zero":
                                SYNTH.NET.Frm_Detector.ComptonRatioZero = Convert.ToDouble(iniValue);
                                break;

                            case "compton_ratio_slope":
                                SYNTH.NET.Frm_Detector.ComptonRatioSlope = Convert.ToDouble(iniValue);
                                break;

                            case "peak-to-total_zero":
                                SYNTH.NET.Frm_Detector.PeakToTotal_Zero = Convert.ToSingle(iniValue);
                                break;

                            case "peak-to-total_slope":
                                SYNTH.NET.Frm_Detector.PeakToTotal_Slope = Convert.ToSingle(iniValue);
                                break;

                            case "peak-to-total_quad":
                                SYNTH.NET.Frm_Detector.PeakToTotal_Quad = Convert.ToSingle(iniValue);
                                break;

                            case "peak-to-total_cubic":
                                SYNTH.NET.Frm_Detector.PeakToTotal_Cubic = Convert.ToSingle(iniValue);
                                break;

                            case "single-escape_zero":
                                SYNTH.NET.Frm_Detector.SingleEscape_Zero = Convert.ToSingle(iniValue);
                                break;

                            case "single-escape_slope":
                                SYNTH.NET.Frm_Detector.SingleEscape_Slope = Convert.ToSingle(iniValue);
                                break;

                            case "single-escape_quad":
                                SYNTH.NET.Frm_Detector.SingleEscape_Quad = Convert.ToSingle(iniValue);
                                break;

                            case "single-escape_cubic":
                                SYNTH.NET.Frm_Detector.SingleEscape_Cubic = Convert.ToSingle(iniValue);
                                break;

                            case "double-escape_zero":
                                SYNTH.NET.Frm_Detector.DoubleEscape_Zero = Convert.ToSingle(iniValue);
                                break;

                            case "double-escape_slope":
                                SYNTH.NET.Frm_Detector.DoubleEscape_Slope = Convert.ToSingle(iniValue);
                                break;

                            case "double-escape_quad":
                                SYNTH.NET.Frm_Detector.DoubleEscape_Quad = Convert.ToSingle(iniValue);
                                break;

                            case "double-escape_cubic":
                                SYNTH.NET.Frm_Detector.DoubleEscape_Cubic = Convert.ToSingle(iniValue);
                                break;
                        }
                    }
                }
            }
            catch (Exception e) { Err.HandleException("INI.Read-Detector", e); }
            #endregion

            #region Read Electronics section.

            try
            {
                StringCollection items = iniFile.AllItemsInSection("Electronics");
                if (items != null)
                {
                    foreach (string item in items)
                    {
                        int i = item.IndexOf("=");
                        string iniKey = item.Substring(0, i).ToLower();
                        string iniValue = item.Substring(i + 1);

                        switch (iniKey)
                        {
                            case "zero":
                                SYNTH.NET.Frm_CountParam.Zero = Convert.ToSingle(iniValue);
                                break;

                            case "gain":
                                SYNTH.NET.Frm_CountParam.Gain = Convert.ToSingle(iniValue);
                                break;

                            case "quad":
                                SYNTH.NET.Frm_CountParam.Quad = Convert.ToSingle(iniValue);
                                break;

                            // Convert.ToBoolean accepts True or False in any letter case, which is
                            // what bool.ToString writes. Any other text throws and ends the
                            // section, so keys after it are not read.
                            case "intrinsic_non_linearity":
                                SYNTH.NET.Frm_CountParam.IntrinsicNonLinearity = Convert.ToBoolean(iniValue);
                                break;

                            case "count_time":
                                SYNTH.NET.Frm_CountParam.Count_Time = Convert.ToSingle(iniValue);
                                break;

                            case "channels":
                                SYNTH.NET.Frm_CountParam.Channels = Convert.ToInt32(iniValue);
                                break;
                        }
                    }
                }
            }
            catch (Exception e) { Err.HandleException("INI.Read-Electronics", e); }
            #endregion

            #region Read Spectrum section.

            try
            {
                StringCollection items = iniFile.AllItemsInSection("Spectrum");
                if (items != null)
                {
                    foreach (string item in items)
                    {
                        int i = item.IndexOf("=");
                        string iniKey = item.Substring(0, i).ToLower();
                        string iniValue = item.Substring(i + 1);

                        switch (iniKey)
                        {
                            // Format indices must be integers. A non-numeric value throws here,
                            // and every key later in the section, the paths included, is skipped.
                            case "input_format":
                                McaIo.Spectrum_IO.InputFileFilterIndex = Convert.ToInt32(iniValue);
                                break;

                            case "output_format":
                                McaIo.Spectrum_IO.OutputFileFilterIndex = Convert.ToInt32(iniValue);
                                break;

                            case "integer_data_option":
                                SYNTH.NET.Frm_Spectrum.Integer_Data_Option = Convert.ToBoolean(iniValue);
                                break;

                            // Paths are taken as the raw text after the first '=', with no
                            // conversion or checking.
                            case "spectrum_path":
                                McaIo.Spectrum_IO.SpectrumPath = iniValue;
                                break;

                            case "background_path":
                                McaIo.Spectrum_IO.BackgroundPath = iniValue;
                                break;

                            case "reference_path":
                                McaIo.Spectrum_IO.ReferencePath = iniValue;
                                break;
                        }
                    }
                }
            }
            catch (Exception e) { Err.HandleException("INI.Read-Spectrum", e); }
            #endregion
        }

        /// <summary>
        /// Writes the current form values to outFileName, or to defaultPath when outFileName is
        /// null or empty, and saves once at the end. The whole body is one try, so an exception at
        /// any key skips the remaining keys and the Save call, and it is reported as INI.Write.
        /// </summary>
        public static void Write(string outFileName)
        {
            try
            {
                // OutputFilename is pointed at the same path the reader was opened on, so Save
                // writes back to that file.
                IniFileReader iniFile = new IniFileReader(defaultPath, false);
                iniFile.OutputFilename = defaultPath;
                if (!string.IsNullOrEmpty(outFileName))
                {
                    iniFile = new IniFileReader(outFileName, false);
                    iniFile.OutputFilename = outFileName;
                }

                #region Write General section.

                // Key names here, once lower-cased, must equal the case labels in Read; for
                // example StartupScreen becomes startupscreen.
                string section = "General";
                iniFile.SetIniValue(section, "StartupScreen", SYNTH.NET.Frm_SYNTH_Main.SavedDisplayName);
                #endregion

                #region Write Sample section.

                section = "Sample";
                iniFile.SetIniValue(section, "Geometry", SYNTH.NET.Frm_Sample.Geometry.ToString());
                // The fixed formats round to the places shown, so reading back gives the rounded
                // value. A distance of 25 is written as 25.00, and a thickness of 0.127 comes back
                // as 0.13.
                iniFile.SetIniValue(section, "Distance_cm", SYNTH.NET.Frm_Sample.Distance.ToString("0.00"));
                iniFile.SetIniValue(section, "Diameter_cm", SYNTH.NET.Frm_Sample.Diameter.ToString("0.00"));
                iniFile.SetIniValue(section, "Thickness_cm", SYNTH.NET.Frm_Sample.Thickness.ToString("0.00"));
                // Mass gets three places, so the 0.150 default is written as 0.150 and reloads
                // unchanged.
                iniFile.SetIniValue(section, "Mass_gm", SYNTH.NET.Frm_Sample.Mass.ToString("0.000"));
                iniFile.SetIniValue(section, "Density", SYNTH.NET.Frm_Sample.Density.ToString("0.00"));
                // The count is taken from the same list the loop walks, so n_Materials always
                // equals the number of Material_ keys written, as Read's index check requires.
                iniFile.SetIniValue(section, "n_Materials", SYNTH.NET.Frm_Sample.sampleList.Count.ToString());
                for (int i = 0; i < SYNTH.NET.Frm_Sample.sampleList.Count; i++)
                {
                    string ky = "Material_" + i.ToString();
                    // Trim removes only leading and trailing whitespace; padding inside an entry,
                    // such as the spaces before the comma in the default entries, is kept.
                    iniFile.SetIniValue(section, ky, SYNTH.NET.Frm_Sample.sampleList[i].Trim());
                }
                #endregion

                #region Write Source section.

                section = "Source";
                iniFile.SetIniValue(section, "Data_Library", SYNTH.NET.Frm_Source.SourceLibrary_FileName.ToString());
                iniFile.SetIniValue(section, "Energy_Threshold", SYNTH.NET.Frm_LLD.LLD.ToString());
                iniFile.SetIniValue(section, "View_Diagnostics", SYNTH.NET.Frm_Source.ViewDiagnostics.ToString());
                iniFile.SetIniValue(section, "Bateman_Equations", SYNTH.NET.Frm_Source.BatemanEquations.ToString());
                // As with materials, the term count is set before the Term_ keys, and each term is
                // trimmed at both ends only.
                iniFile.SetIniValue(section, "n_Terms", SYNTH.NET.Frm_Source.sourceTerms.Count.ToString());
                for (int i = 0; i < SYNTH.NET.Frm_Source.sourceTerms.Count; i++)
                {
                    string ky = "Term_" + i.ToString();
                    iniFile.SetIniValue(section, ky, SYNTH.NET.Frm_Source.sourceTerms[i].Trim());
                }
                #endregion

                #region Write Absorbers section.

                section = "Absorbers";
                // Absorbers follow the same layout: a count, then Absorber_0 upward.
                iniFile.SetIniValue(section, "n_Absorbers", SYNTH.NET.Frm_Absorbers.absorberList.Count.ToString());
                for (int i = 0; i < SYNTH.NET.Frm_Absorbers.absorberList.Count; i++)
                {
                    string ky = "Absorber_" + i.ToString();
                    iniFile.SetIniValue(section, ky, SYNTH.NET.Frm_Absorbers.absorberList[i].Trim());
                }
                #endregion

                #region Write Detector section.

                section = "Detector";
                iniFile.SetIniValue(section, "Detector_Files", SYNTH.NET.Frm_Detector.Detector_Data_Path.ToString());
                iniFile.SetIniValue(section, "Selected_Detector_Index", SYNTH.NET.Frm_Detector.SelectedDetectorIndex.ToString());
                // Sensor sizes and the dead layer are written with two decimals, so any detail
                // finer than 0.01 in the stored unit is lost on reload.
                iniFile.SetIniValue(section, "Diameter_cm", SYNTH.NET.Frm_Detector.SensorDiameter.ToString("0.00"));
                iniFile.SetIniValue(section, "Length_cm", SYNTH.NET.Frm_Detector.SensorLength.ToString("0.00"));
                iniFile.SetIniValue(section, "Width_cm", SYNTH.NET.Frm_Detector.SensorWidth.ToString("0.00"));
                iniFile.SetIniValue(section, "Depth_cm", SYNTH.NET.Frm_Detector.SensorDepth.ToString("0.00"));
                iniFile.SetIniValue(section, "Efficiency", SYNTH.NET.Frm_Detector.Efficiency.ToString("0.00"));
                iniFile.SetIniValue(section, "End_Cap_Material_Z", SYNTH.NET.Frm_Detector.EndCapMaterial.ToString());
                iniFile.SetIniValue(section, "End_Cap_Thickness_mm", SYNTH.NET.Frm_Detector.EndCapThickness.ToString("0.00"));
                iniFile.SetIniValue(section, "Resolution", SYNTH.NET.Frm_Detector.Resolution.ToString("0.00"));
                iniFile.SetIniValue(section, "Spacing_mm", SYNTH.NET.Frm_Detector.Spacing.ToString("0.00"));
                iniFile.SetIniValue(section, "Thickness_mm", SYNTH.NET.Frm_Detector.SensorDeadLayer.ToString("0.00"));
                // These coefficients use plain ToString, with no fixed decimals, so values such as
                // 0.0107 or 0.87135 are not cut to two places.
                iniFile.SetIniValue(section, "FWHM_K", SYNTH.NET.Frm_Detector.FWHM_K.ToString());
                iniFile.SetIniValue(section, "FWHM_A", SYNTH.NET.Frm_Detector.FWHM_A.ToString());
                iniFile.SetIniValue(section, "FWHM_B", SYNTH.NET.Frm_Detector.FWHM_B.ToString());
                iniFile.SetIniValue(section, "FWHM_C", SYNTH.NET.Frm_Detector.FWHM_C.ToString());
                iniFile.SetIniValue(section, "Compton_Ratio_Zero", SYNTH.NET.Frm_Detector.ComptonRatioZero.ToString());
                iniFile.SetIniValue(section, "Compton_Ratio_Slope", SYNTH.NET.Frm_Detector.ComptonRatioSlope.ToString());
                iniFile.SetIniValue(section, "Peak-To-Total_Zero", SYNTH.NET.Frm_Detector.PeakToTotal_Zero.ToString());
                iniFile.SetIniValue(section, "Peak-To-Total_Slope", SYNTH.NET.Frm_Detector.PeakToTotal_Slope.ToString());
                iniFile.SetIniValue(section, "Peak-To-Total_Quad", SYNTH.NET.Frm_Detector.PeakToTotal_Quad.ToString());
                iniFile.SetIniValue(section, "Peak-To-Total_Cubic", SYNTH.NET.Frm_Detector.PeakToTotal_Cubic.ToString());
                iniFile.SetIniValue(section, "Single-Escape_Zero", SYNTH.NET.Frm_Detector.SingleEscape_Zero.ToString());
                iniFile.SetIniValue(section, "Single-Escape_Slope", SYNTH.NET.Frm_Detector.SingleEscape_Slope.ToString());
                iniFile.SetIniValue(section, "Single-Escape_Quad", SYNTH.NET.Frm_Detector.SingleEscape_Quad.ToString());
                iniFile.SetIniValue(section, "Single-Escape_Cubic", SYNTH.NET.Frm_Detector.SingleEscape_Cubic.ToString());
                iniFile.SetIniValue(section, "Double-Escape_Zero", SYNTH.NET.Frm_Detector.DoubleEscape_Zero.ToString());
                iniFile.SetIniValue(section, "Double-Escape_Slope", SYNTH.NET.Frm_Detector.DoubleEscape_Slope.ToString());
                iniFile.SetIniValue(section, "Double-Escape_Quad", SYNTH.NET.Frm_Detector.DoubleEscape_Quad.ToString());
                iniFile.SetIniValue(section, "Double-Escape_Cubic", SYNTH.NET.Frm_Detector.DoubleEscape_Cubic.ToString());
                #endregion

                #region Write Electronics section.

                section = "Electronics";
                iniFile.SetIniValue(section, "Zero", SYNTH.NET.Frm_CountParam.Zero.ToString());
                iniFile.SetIniValue(section, "Gain", SYNTH.NET.Frm_CountParam.Gain.ToString());
                iniFile.SetIniValue(section, "Quad", SYNTH.NET.Frm_CountParam.Quad.ToString());
                iniFile.SetIniValue(section, "Intrinsic_Non_Linearity", SYNTH.NET.Frm_CountParam.IntrinsicNonLinearity.ToString());
                // Count_Time and the Zero, Gain and Quad values also use general formatting, so a
                // count time of 100 is written as 100, not 100.00.
                iniFile.SetIniValue(section, "Count_Time", SYNTH.NET.Frm_CountParam.Count_Time.ToString());
                iniFile.SetIniValue(section, "Channels", SYNTH.NET.Frm_CountParam.Channels.ToString());
                #endregion

                #region Write Spectrum section.

                section = "Spectrum";
                // The filter indices are written as plain integers, matching the Convert.ToInt32
                // parse in Read.
                iniFile.SetIniValue(section, "Input_Format", McaIo.Spectrum_IO.InputFileFilterIndex.ToString());
                iniFile.SetIniValue(section, "Output_Format", McaIo.Spectrum_IO.OutputFileFilterIndex.ToString());
                iniFile.SetIniValue(section, "Integer_Data_Option", SYNTH.NET.Frm_Spectrum.Integer_Data_Option.ToString());
                iniFile.SetIniValue(section, "Spectrum_Path", McaIo.Spectrum_IO.SpectrumPath.ToString());
                iniFile.SetIniValue(section, "Background_Path", McaIo.Spectrum_IO.BackgroundPath.ToString());
                // The three paths are written as stored. The Save call after this region is the
                // step that writes the file.
                iniFile.SetIniValue(section, "Reference_Path", McaIo.Spectrum_IO.ReferencePath.ToString());
                #endregion

                //Save the document to a .syn file
                iniFile.Save();
            }
            catch (System.Exception e) { Err.HandleException("INI.Write", e); }
        }
    }
}
