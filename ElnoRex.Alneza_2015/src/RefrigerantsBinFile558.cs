// The assembly ElnoRex.Alneza_2015 is missing. Only what 061's offline export calls is here: the
// layout of the 558 refrigerant .bin file is nowhere in the code, so Export refuses.
using System;

namespace ElnoRex.Alneza_2015
{
    /// <summary>
    /// Refrigerant list of the obbera 558.
    /// </summary>
    public class Refrigerant558
    {
    }

    /// <summary>
    /// Writes the refrigerant .bin file of the obbera 558.
    /// </summary>
    public class RefrigerantsBinFile558
    {
        public bool Export(string fileName, int type, Refrigerant558 refrigerant, byte[] value)
        {
            throw new NotSupportedException("558 refrigerant file format is not available");
        }
    }
}
