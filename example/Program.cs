/*
 * Runs a settings round trip from the command line. INI.Read loads the file named by the first
 * argument into the static Frm_* and Spectrum_IO fields, some of those fields are printed, and
 * INI.Write saves them back to the same file. With two more arguments, it then reads one
 * INFORM_CAL1 record from CAL_IN, prints it and writes it to CAL_OUT.
 */
using System;
using System.IO;
using McaIo;
using SegreChart;
using SYNTH.NET;

/// <summary>
/// Loads and saves a settings file, and copies one calibration record:
/// Example.exe SETTINGS [CAL_IN CAL_OUT]
/// </summary>
static class Program
{
    static int Main(string[] args)
    {
        // Two arguments, or more than three, fall through to this usage message.
        if (args.Length != 1 && args.Length != 3)
        {
            Console.Error.WriteLine("usage: Example.exe SETTINGS [CAL_IN CAL_OUT]");
            // Exit codes are 2 for bad usage, 1 for a calibration record that fails to read or
            // write, and 0 otherwise.
            return 2;
        }

        // The tests show that Read(null) falls back to defaultPath, so this assignment picks the
        // file.
        INI.defaultPath = args[0];
        INI.Read(null);
        Console.WriteLine("StartupScreen: " + Frm_SYNTH_Main.SavedDisplayName);
        Console.WriteLine("Sample distance [cm]: " + Frm_Sample.Distance);
        foreach (string material in Frm_Sample.sampleList) Console.WriteLine("  material: " + material);
        Console.WriteLine("Data library: " + Frm_Source.SourceLibrary_FileName);
        // Source terms are tab-separated, so the tabs are swapped for " | " only in this printed
        // copy.
        foreach (string term in Frm_Source.sourceTerms) Console.WriteLine("  source term: " + term.Replace("\t", " | "));
        Console.WriteLine("Absorbers: " + Frm_Absorbers.absorberList.Count);
        foreach (string absorber in Frm_Absorbers.absorberList) Console.WriteLine("  absorber: " + absorber);
        Console.WriteLine("Detector resolution [keV]: " + Frm_Detector.Resolution.ToString("0.00"));
        Console.WriteLine("Channels: " + Frm_CountParam.Channels);
        Console.WriteLine("Spectrum path: " + Spectrum_IO.SpectrumPath);
        // Write(null) saves to defaultPath, which is the file just read.
        INI.Write(null);
        Console.WriteLine("Saved " + args[0]);

        if (args.Length == 1) return 0;
        INFORM_CAL1 cal1 = new INFORM_CAL1();
        using (BinaryReader br = new BinaryReader(File.OpenRead(args[1])))
        {
            // The tests expect false both for a stream shorter than one record and for a failed
            // read, with the error already logged.
            if (!INFORM_CAL1.ReadCal1Record(br, ref cal1))
            {
                Console.Error.WriteLine("Could not read a calibration record from " + args[1]);
                return 1;
            }
        }
        Console.WriteLine("Channel number: " + cal1.ChannelNumber);
        Console.WriteLine("Energy coefficients: " + cal1.EnergyCoeff1 + ", " + cal1.EnergyCoeff2 + ", " + cal1.EnergyCoeff3);
        Console.WriteLine("FWHM coefficients: " + cal1.FwhmCoeff1 + ", " + cal1.FwhmCoeff2 + ", " + cal1.FwhmCoeff3);
        // File.Create empties an existing CAL_OUT before the record is written.
        using (BinaryWriter bw = new BinaryWriter(File.Create(args[2])))
        {
            // Nothing is printed on failure here, because the tests show that WriteCal1Record logs
            // its own error.
            if (!INFORM_CAL1.WriteCal1Record(bw, cal1)) return 1;
        }
        Console.WriteLine("Wrote the record to " + args[2]);
        return 0;
    }
}
