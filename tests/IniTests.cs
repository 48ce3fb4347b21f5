/*
 * Tests that INI.Read and INI.Write move settings between a file and the static Frm_* and
 * Spectrum_IO fields. Because these fields are static, the constructor resets them before each
 * test by reading a file that does not exist, and the assembly turns off parallel test runs. The
 * tests cover loading a hand-written file, a write followed by a read that brings the values back,
 * keeping lines that INI does not set, how missing and empty sections are handled, where list
 * entries are counted from, and a malformed number.
 */
using System;
using System.Globalization;
using System.IO;
using System.Threading;
using McaIo;
using SYNTH.NET;
using Xunit;

namespace SegreChart.Tests
{
    public class IniTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so each test gets its own temporary folder,
        /// which Dispose deletes with its contents.
        /// </summary>
        private readonly string m_Dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());

        public IniTests()
        {
            Directory.CreateDirectory(m_Dir);
            // The hand-written files below use "." as the decimal point.
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
            // defaultPath is static, so a path set by one test would otherwise carry into the
            // next.
            INI.defaultPath = null;
            ReadDefaults();
        }

        public void Dispose()
        {
            Directory.Delete(m_Dir, true);
        }

        // Read of a file that is not there sets every default.
        private void ReadDefaults()
        {
            INI.Read(Path.Combine(m_Dir, "missing.syn"));
        }

        private string HandWritten(params string[] lines)
        {
            // Every call writes the same name, so a test's later call replaces its earlier file.
            string file = Path.Combine(m_Dir, "hand.syn");
            File.WriteAllLines(file, lines);
            return file;
        }

        [Fact]
        public void Read_LoadsAHandWrittenFile()
        {
            // The section headers "[general]" and "[SAMPLE]" differ in case from the names that
            // Write uses, and a comment and a blank line sit inside [Sample]; all of these must
            // still load.
            INI.defaultPath = HandWritten(
                "; written by hand",
                "[general]",
                "StartupScreen=DISPLAY3",
                "[SAMPLE]",
                "; from the end cap",
                "",
                "Distance_cm=10.5",
                "n_Materials=1",
                "Material_0=50% Lead, 82",
                "[Source]",
                "Data_Library=other.db",
                "n_Terms=1",
                "Term_0=1.0E+03d\t820210\tFalse\t1s\t210 Lead, 82",
                "[Detector]",
                "Resolution=2.1",
                "[Electronics]",
                "Channels=2048",
                "[Spectrum]",
                "Input_Format=3");
            INI.Read(null);

            Assert.Equal("DISPLAY3", Frm_SYNTH_Main.SavedDisplayName);
            Assert.Equal(10.5F, Frm_Sample.Distance);
            // Geometry is absent from the file, so it keeps its default of 1.
            Assert.Equal(1, Frm_Sample.Geometry);
            Assert.Equal(new[] { "50% Lead, 82" }, Frm_Sample.sampleList);
            Assert.Equal("other.db", Frm_Source.SourceLibrary_FileName);
            // The tabs inside a term survive the read unchanged.
            Assert.Equal(new[] { "1.0E+03d\t820210\tFalse\t1s\t210 Lead, 82" }, Frm_Source.sourceTerms);
            Assert.Equal(2.1, Frm_Detector.Resolution);
            Assert.Equal(2048, Frm_CountParam.Channels);
            Assert.Equal(3, Spectrum_IO.InputFileFilterIndex);
        }

        [Fact]
        public void Write_SavesTheDefaultsAndChangedValuesThatReadBringsBack()
        {
            string file = Path.Combine(m_Dir, "new.syn");
            INI.Write(file);
            string text = File.ReadAllText(file);
            // Writing to a file that does not exist yet creates all seven sections.
            foreach (string section in new[] { "General", "Sample", "Source", "Absorbers", "Detector", "Electronics", "Spectrum" })
            {
                Assert.Contains("[" + section + "]", text);
            }
            Assert.Contains("End_Cap_Material_Z=13", text);
            Assert.Contains("FWHM_K=0.87135", text);

            string term = "1.0E+03d\t10000\tTrue\t2s\t1 Test, 1";
            Frm_Sample.Distance = 12.5F;
            Frm_Sample.sampleList.Clear();
            Frm_Sample.sampleList.Add("100% Iron, 26");
            Frm_Source.sourceTerms.Add(term);
            Frm_Absorbers.absorberList.Add("1 mm, Lead, 82");
            Frm_Detector.FWHM_K = 0.75F;
            Frm_Detector.EndCapMaterial = 4;
            Frm_CountParam.Channels = 1024;
            // The value holds an "=", so this checks that only the first "=" on a line splits the
            // key from its value.
            Spectrum_IO.SpectrumPath = "/data/a=b";
            INI.Write(file);

            // Resetting to defaults and clearing the path means the assertions can pass only if
            // the values come from the file.
            ReadDefaults();
            Spectrum_IO.SpectrumPath = "";
            INI.Read(file);
            Assert.Equal(12.5F, Frm_Sample.Distance);
            Assert.Equal(new[] { "100% Iron, 26" }, Frm_Sample.sampleList);
            // The defaults hold three source terms, so the added term comes back as the fourth, at
            // index 3.
            Assert.Equal(4, Frm_Source.sourceTerms.Count);
            Assert.Equal(term, Frm_Source.sourceTerms[3]);
            // The single default absorber stays first, and the added absorber follows it.
            Assert.Equal(new[] { ".05 cm, Carbon                       , 6", "1 mm, Lead, 82" }, Frm_Absorbers.absorberList);
            Assert.Equal(0.75F, Frm_Detector.FWHM_K);
            Assert.Equal(4, Frm_Detector.EndCapMaterial);
            Assert.Equal(1024, Frm_CountParam.Channels);
            Assert.Equal("/data/a=b", Spectrum_IO.SpectrumPath);
        }

        [Fact]
        public void Write_KeepsWhatItDoesNotSet()
        {
            string file = HandWritten(
                "; kept comment",
                "[detector]",
                "Crystal=HPGe",
                "Resolution=9",
                "[Extra]",
                "Note=x=y");
            // Writing into an existing file keeps the comment, the unknown key and the extra
            // section, and replaces Resolution in the lowercase [detector] section instead of
            // adding a second Detector section.
            INI.Write(file);

            string[] lines = File.ReadAllLines(file);
            Assert.Contains("; kept comment", lines);
            Assert.Contains("Crystal=HPGe", lines);
            Assert.Contains("Note=x=y", lines);
            Assert.Single(lines, l => l.StartsWith("Resolution="));
            Assert.Contains("Resolution=1.80", lines);
            Assert.Single(lines, l => l.Equals("[detector]", StringComparison.OrdinalIgnoreCase));
        }

        [Fact]
        public void Read_MissingSectionKeepsDefaults_EmptySectionEmptiesItsList()
        {
            // The present but empty [Sample] section empties sampleList, while Distance keeps its
            // default of 25. [Source] and [Absorbers] are missing, so their three terms and one
            // absorber stay.
            INI.Read(HandWritten("[Sample]", "[Detector]", "Resolution=2.5"));

            Assert.Empty(Frm_Sample.sampleList);
            Assert.Equal(25F, Frm_Sample.Distance);
            Assert.Equal(3, Frm_Source.sourceTerms.Count);
            Assert.Single(Frm_Absorbers.absorberList);
            Assert.Equal(2.5, Frm_Detector.Resolution);
        }

        [Fact]
        public void Read_ListEntriesCountOnlyAfterTheirCountKey()
        {
            // An entry counts only when it comes after its count key and its index is below the
            // count. With n_Materials=2, Material_0 comes too early and Material_2 is out of
            // range, which leaves only "b".
            INI.Read(HandWritten(
                "[Sample]", "Material_0=early", "n_Materials=2", "Material_1=b", "Material_2=c",
                "[Source]", "Term_0=early", "n_Terms=1", "Term_0=t", "Term_1=u",
                "[Absorbers]", "Absorber_0=early", "n_Absorbers=1", "Absorber_0=x", "Absorber_1=y"));

            Assert.Equal(new[] { "b" }, Frm_Sample.sampleList);
            Assert.Equal(new[] { "t" }, Frm_Source.sourceTerms);
            Assert.Equal(new[] { "x" }, Frm_Absorbers.absorberList);
        }

        [Fact]
        public void Read_BadNumberIsReportedAndLaterSectionsStillLoad()
        {
            // "two" is not a number, so the Sample section is logged with "INI.Read-Sample" and
            // Geometry keeps its default of 1, while the Electronics section is still read.
            string file = HandWritten("[Sample]", "Geometry=two", "[Electronics]", "Channels=512");
            string log = StdErr.Capture(() => INI.Read(file));

            Assert.Contains("INI.Read-Sample", log);
            Assert.Equal(1, Frm_Sample.Geometry);
            Assert.Equal(512, Frm_CountParam.Channels);
        }
    }
}
