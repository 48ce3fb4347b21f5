/*
 * Value type pairing one energy with one efficiency as single-precision floats.
 */
namespace  McaIo
{
    struct EFF_PAIR
    {
        // Data members
        public float Energy ;
        public float Efficiency ;
    }
}
