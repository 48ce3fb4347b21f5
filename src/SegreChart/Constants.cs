namespace SegreChart
{
    class Constants
    {
        internal const int Z_Aluminum = 13;	// Atomic number of aluminium.
    }
}
