/*
 * Gathers the compile-time constants the program shares: identification strings, size limits and
 * option enumerations. The Flags enums use distinct powers of two, so options combine with bitwise
 * OR. SortFlag and RadMode are single choices numbered from zero.
 */
using System;

namespace Constants
{
    public static class CONST
    {
        // Main SYNTH Program
        internal const String VERSION   = "Version  7.7.0 " ;
        internal const String VER_DATE  = "Winter, 2020" ;
        internal const String COPYRIGHT = "Copyright © 2012 - 2020" ;
        internal const String DEVELOPER = "Northwind Spectral Labs" ;

        // Properties not specific to this application
        public const int ZMAX = 131;
        public const int NMAX = 256;
        public const int MAXNUCS = 4500;  // Maximum number of unique ENSDF nuclides to store

        /// <summary>
        /// NTH | NAT gives 9, and (mode &amp; GenMode.NAT) != 0 tests that one bit without
        /// disturbing the others.
        /// </summary>
        [Flags()]
        public enum GenMode
        {
            NTH = 1,
            NFA = 2,
            NFI = 4,
            NAT = 8,
            PHO = 16,
            CHA = 32
        }

        public enum SortFlag
        {
            ENERGY,
            BRANCH,
            SORTINDEX
        }

       [Flags()]
        public enum GammaType
        {
            GAMMA_RAY = 1,
            X_RAY = 2,
            E_511 = 4,
            SINGLE_ESCAPE = 8,
            DOUBLE_ESCAPE = 16
        }

        public enum RadMode
        {
            GAMMA,
            BETA,
            ALPHA
        }

    } // CONST
}
