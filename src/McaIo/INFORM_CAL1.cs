/*
 * Serializes one fixed-size calibration record to and from a binary stream, field by field.
 * ReadCal1Record and WriteCal1Record visit the fields in the same order with the same types, so a
 * record written by one reads back unchanged with the other. Through BinaryReader and
 * BinaryWriter, which are little-endian, the layout is 4 Int16, 15 floats, 1 Int16, 4 bytes, 3
 * Int16, 10 floats and 8 bytes: 8+60+2+4+6+40+8 = 128 bytes. Both methods return false on any
 * exception instead of throwing.
 */
using System;
using System.IO;

namespace  McaIo
{
    class INFORM_CAL1
    {

        // Data members

        /* A-fit coefficient */
        public Int16 afit ;

        /* B-fit coefficient */
        public Int16 bfit ;

        public Int16 effprs ;

        public Int16 ChannelNumber ;

        public float knee ;

        public float asig ;

        public float bsig ;

        /* Calibration coefficients */
        public float EnergyCoeff1 ;
        public float EnergyCoeff2 ;
        public float EnergyCoeff3 ;
        public float FwhmCoeff1 ;
        public float FwhmCoeff2 ;
        public float FwhmCoeff3 ;
        public float PeakEffCoeff1 ;
        public float PeakEffCoeff2 ;
        public float PeakEffCoeff3 ;
        public float SumEffCoeff1 ;
        public float SumEffCoeff2 ;
        public float SumEffCoeff3 ;

        /* FWHM type */
        public Int16 FwhmType ;

        /* Reserved */
        public byte[] ReservedBytes1 ;

        public Int16 engprs ;

        /* Detector number */
        public Int16 detnum ;

        /* Number of knees */
        public Int16 KneeCount ;

        public float EnergyA2 ;

        public float EnergyB2 ;

        public float EnergyC2 ;

        public float calunc ;

        public float caldif ;

        public float ReservedValue7 ;

        public float ReservedValue8 ;

        public float ReservedValue9 ;

        public float ReservedValue10 ;

        public float FwhmCoeff4 ;

        /* Reserved  */
        public byte[] ReservedBytes2 ;

        /// <summary>
        /// Sizing the reserved arrays at 4 and 8 lets a freshly built record be written straight
        /// away with zero bytes in those slots; the arrays must keep these lengths, since the
        /// writer emits whatever length they have.
        /// </summary>
        public INFORM_CAL1 ()
        {
            ReservedBytes1 = new byte[4] ;
            ReservedBytes2 = new byte[8] ;
        }

        /// <summary>
        /// Fills the fields of the passed object in place, so cal1 must already be constructed; a
        /// null cal1 fails on the first assignment and yields false.
        /// </summary>
        public static bool ReadCal1Record(
            BinaryReader br,
            ref INFORM_CAL1 cal1
            )
        {

            try
            {
                cal1.afit    = br.ReadInt16 ();
                cal1.bfit    = br.ReadInt16 ();
                cal1.effprs  = br.ReadInt16 ();
                cal1.ChannelNumber = br.ReadInt16 ();
                cal1.knee    = br.ReadSingle ();
                cal1.asig    = br.ReadSingle ();
                cal1.bsig    = br.ReadSingle ();
                cal1.EnergyCoeff1  = br.ReadSingle ();
                cal1.EnergyCoeff2  = br.ReadSingle ();
                cal1.EnergyCoeff3  = br.ReadSingle ();
                cal1.FwhmCoeff1    = br.ReadSingle ();
                cal1.FwhmCoeff2    = br.ReadSingle ();
                cal1.FwhmCoeff3    = br.ReadSingle ();
                cal1.PeakEffCoeff1 = br.ReadSingle ();
                cal1.PeakEffCoeff2 = br.ReadSingle ();
                cal1.PeakEffCoeff3 = br.ReadSingle ();
                cal1.SumEffCoeff1  = br.ReadSingle ();
                cal1.SumEffCoeff2  = br.ReadSingle ();
                cal1.SumEffCoeff3  = br.ReadSingle ();
                // With eight bytes of Int16 and fifteen floats before it, FwhmType sits at offset
                // 68, the reserved bytes at 70 to 73, and FwhmCoeff4 later at 116.
                cal1.FwhmType      = br.ReadInt16 ();
                cal1.ReservedBytes1 = br.ReadBytes (4) ;
                cal1.engprs  = br.ReadInt16 ();
                cal1.detnum  = br.ReadInt16 ();
                cal1.KneeCount = br.ReadInt16 ();
                cal1.EnergyA2  = br.ReadSingle ();
                cal1.EnergyB2  = br.ReadSingle ();
                cal1.EnergyC2  = br.ReadSingle ();
                cal1.calunc  = br.ReadSingle ();
                cal1.caldif  = br.ReadSingle ();
                cal1.ReservedValue7  = br.ReadSingle ();
                cal1.ReservedValue8  = br.ReadSingle ();
                cal1.ReservedValue9  = br.ReadSingle ();
                cal1.ReservedValue10 = br.ReadSingle ();
                cal1.FwhmCoeff4      = br.ReadSingle ();
                // ReadBytes returns fewer bytes instead of throwing when the stream ends, so a
                // record cut short inside this last block still returns true with a shorter array.
                cal1.ReservedBytes2  = br.ReadBytes (8) ;
            }
            catch (Exception exc)
            {
                // Fields read before the failure keep their new values, and the stream stays where
                // the failing read left it.
                Err.HandleException ("INFORM_CAL1 ReadCal1Record",exc) ;
                return false ;
            }

            return true ;
        }

        /// <summary>
        /// On failure, any bytes already written stay in the stream, so a false result can leave a
        /// partial record behind.
        /// </summary>
        public static bool WriteCal1Record(
            BinaryWriter bw,
            INFORM_CAL1  cal1
            )
        {

            try
            {
                bw.Write (cal1.afit);
                bw.Write (cal1.bfit);
                bw.Write (cal1.effprs);
                bw.Write (cal1.ChannelNumber);
                bw.Write (cal1.knee);
                bw.Write (cal1.asig);
                bw.Write (cal1.bsig);
                bw.Write (cal1.EnergyCoeff1);
                bw.Write (cal1.EnergyCoeff2);
                bw.Write (cal1.EnergyCoeff3);
                bw.Write (cal1.FwhmCoeff1);
                bw.Write (cal1.FwhmCoeff2);
                bw.Write (cal1.FwhmCoeff3);
                bw.Write (cal1.PeakEffCoeff1);
                bw.Write (cal1.PeakEffCoeff2);
                bw.Write (cal1.PeakEffCoeff3);
                bw.Write (cal1.SumEffCoeff1);
                bw.Write (cal1.SumEffCoeff2);
                bw.Write (cal1.SumEffCoeff3);
                bw.Write (cal1.FwhmType);
                // Write(byte[]) adds no length prefix, so exactly the array's length is emitted
                // here; a null array throws and makes the method return false.
                bw.Write (cal1.ReservedBytes1) ;
                bw.Write (cal1.engprs);
                bw.Write (cal1.detnum);
                bw.Write (cal1.KneeCount);
                bw.Write (cal1.EnergyA2);
                bw.Write (cal1.EnergyB2);
                bw.Write (cal1.EnergyC2);
                bw.Write (cal1.calunc);
                bw.Write (cal1.caldif);
                bw.Write (cal1.ReservedValue7);
                bw.Write (cal1.ReservedValue8);
                bw.Write (cal1.ReservedValue9);
                bw.Write (cal1.ReservedValue10);
                bw.Write (cal1.FwhmCoeff4);
                bw.Write (cal1.ReservedBytes2) ;
            }
            catch (Exception exc)
            {
                Err.HandleException ("INFORM_CAL1 WriteCal1Record",exc) ;
                return false ;
            }

            return true ;
        }
    }
}
