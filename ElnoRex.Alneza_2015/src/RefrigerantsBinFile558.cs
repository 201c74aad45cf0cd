// The assembly ElnoRex.Alneza_2015 is missing. Only what 061's offline export calls is here: the 558's
// refrigerant .bin file is written with the 5xx writer's records (056 RefrigerantsBinFile). What the code
// does not give of its layout is this project's reading: 59 places (the export page's limit), the ids of
// places 52 to 59 (the 570's ids continued, 0x609A to 0x60A1) and the file size (the 560's 8512 bytes,
// the one given size that holds 59 places).
using System;
using ElnoRex.Alneza;

namespace ElnoRex.Alneza_2015
{
    /// <summary>
    /// Refrigerant list of the obbera 558.
    /// </summary>
    public class Refrigerant558 : Refrigerant570
    {
        private const int NumberOfPlaces = 59;

        public Refrigerant558()
        {
            EEPID570[] ids = new EEPID570[NumberOfPlaces];
            Array.Copy(_refrigerantsIDs570, ids, _refrigerantsIDs570.Length);
            for (int i = _refrigerantsIDs570.Length; i < NumberOfPlaces; i++)
            {
                ids[i] = ids[i - 1] + 1;
            }
            _refrigerantsIDs570 = ids;
        }

        public override int NumberOfRefrigerantsMemory
        {
            get { return NumberOfPlaces; }
        }

        public override int NumberOfAllowedRefrigerants
        {
            get { return NumberOfPlaces; }
        }
    }

    /// <summary>
    /// Writes the refrigerant .bin file of the obbera 558.
    /// </summary>
    public class RefrigerantsBinFile558 : RefrigerantsBinFile
    {
        protected override short FileSize(int type)
        {
            return FileSizeWithChecksum;
        }
    }
}
