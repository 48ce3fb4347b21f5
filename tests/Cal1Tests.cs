/*
 * Checks INFORM_CAL1's binary record. WriteCal1Record must produce exactly 128 bytes with each
 * field at a fixed offset, and ReadCal1Record must restore every public field from those bytes.
 * Both must return false and log to standard error when given a truncated stream or a disposed
 * writer. DistinctRecord gives each field a value of its own, and Write turns a record into its
 * bytes through a memory stream.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using McaIo;
using Xunit;

namespace SegreChart.Tests
{
    public class Cal1Tests
    {
        // Every field gets its own value, so a field written or read in the wrong place shows.
        static INFORM_CAL1 DistinctRecord()
        {
            INFORM_CAL1 cal1 = new INFORM_CAL1();
            // n rises for every field, including the byte arrays it skips, so no two short or
            // float fields share a value.
            int n = 1;
            foreach (FieldInfo f in typeof(INFORM_CAL1).GetFields())
            {
                // A short field gets n itself and a float field gets n + 0.25; for example, the
                // third field reads 3 or 3.25.
                if (f.FieldType == typeof(short)) f.SetValue(cal1, (short)n);
                else if (f.FieldType == typeof(float)) f.SetValue(cal1, n + 0.25F);
                n++;
            }
            // The reflection loop only fills short and float fields, so the two reserved arrays
            // are set here; their lengths of 4 and 8 match the gaps at offsets 70 and 120.
            cal1.ReservedBytes1 = new byte[] { 1, 2, 3, 4 };
            cal1.ReservedBytes2 = new byte[] { 5, 6, 7, 8, 9, 10, 11, 12 };
            return cal1;
        }

        static byte[] Write(INFORM_CAL1 cal1)
        {
            MemoryStream ms = new MemoryStream();
            using (BinaryWriter bw = new BinaryWriter(ms))
            {
                Assert.True(INFORM_CAL1.WriteCal1Record(bw, cal1));
            }
            // MemoryStream.ToArray still works after the writer has disposed the stream.
            return ms.ToArray();
        }

        [Fact]
        public void WriteCal1Record_WritesThe128ByteLayout()
        {
            INFORM_CAL1 cal1 = DistinctRecord();
            byte[] bytes = Write(cal1);

            // The checked offsets pin the layout: ChannelNumber at 6, EnergyCoeff1 at 20, FwhmType
            // at 68, the 4 reserved bytes at 70, engprs at 74, FwhmCoeff4 at 116 and the last 8
            // bytes at 120.
            Assert.Equal(128, bytes.Length);
            Assert.Equal(cal1.ChannelNumber, BitConverter.ToInt16(bytes, 6));
            Assert.Equal(cal1.EnergyCoeff1, BitConverter.ToSingle(bytes, 20));
            Assert.Equal(cal1.FwhmType, BitConverter.ToInt16(bytes, 68));
            Assert.Equal(cal1.ReservedBytes1, bytes.Skip(70).Take(4));
            Assert.Equal(cal1.engprs, BitConverter.ToInt16(bytes, 74));
            Assert.Equal(cal1.FwhmCoeff4, BitConverter.ToSingle(bytes, 116));
            Assert.Equal(cal1.ReservedBytes2, bytes.Skip(120));
        }

        [Fact]
        public void ReadCal1Record_ReadsBackAWrittenRecordFieldForField()
        {
            INFORM_CAL1 written = DistinctRecord();
            INFORM_CAL1 read = new INFORM_CAL1();
            using (BinaryReader br = new BinaryReader(new MemoryStream(Write(written))))
            {
                Assert.True(INFORM_CAL1.ReadCal1Record(br, ref read));
                // Position 128 shows that a read uses exactly one record, leaving a stream ready
                // for the next one.
                Assert.Equal(128, br.BaseStream.Position);
            }
            foreach (FieldInfo f in typeof(INFORM_CAL1).GetFields())
            {
                // xUnit compares the reserved byte arrays element by element, so reading them back
                // as new arrays still passes.
                Assert.Equal(f.GetValue(written), f.GetValue(read));
            }
        }

        [Fact]
        public void FailedReadOrWrite_ReturnsFalseAndIsReported()
        {
            // 100 bytes stop the record partway through its float fields, so the read runs out of
            // data.
            byte[] shortRecord = Write(DistinctRecord()).Take(100).ToArray();
            INFORM_CAL1 read = new INFORM_CAL1();
            bool ok = true;
            string log = StdErr.Capture(() =>
                ok = INFORM_CAL1.ReadCal1Record(new BinaryReader(new MemoryStream(shortRecord)), ref read));
            Assert.False(ok);
            Assert.Contains("INFORM_CAL1 ReadCal1Record", log);

            // Writing through a disposed BinaryWriter throws, which WriteCal1Record must turn into
            // false and a log line.
            BinaryWriter closed = new BinaryWriter(new MemoryStream());
            closed.Dispose();
            log = StdErr.Capture(() => ok = INFORM_CAL1.WriteCal1Record(closed, DistinctRecord()));
            Assert.False(ok);
            Assert.Contains("INFORM_CAL1 WriteCal1Record", log);
        }
    }
}
