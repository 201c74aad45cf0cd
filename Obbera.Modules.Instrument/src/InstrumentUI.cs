/*
 * Maps a device family and device type to a display name and to a picture of the instrument. Both
 * lookups use the device type when it is known and consult the family only when the type is
 * unknown. A known type that is missing from the type table does not fall back to its family.
 * Images are loaded as pack resources from this assembly's images folder.
 */
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System;

using ElnoRex.Interfaces;

namespace Obbera.Modules.Instrument
{
    /// <summary>
    /// Holds only static methods and no state, so both lookups return the same result for the same
    /// input.
    /// </summary>
    public class InstrumentUI
    {
        /// <summary>
        /// The name comes from the family table when deviceType is unknown, otherwise from the type
        /// table. Any combination matched by neither table yields "obbera ???".
        /// </summary>
        public static string GetName(DeviceFamily deviceFamily, DeviceType deviceType)
        {
             if (deviceType == DeviceType.unknown)
            {
                switch (deviceFamily)
                {
                    // Some families share a label: obbera174 and obbera174_2010 both give "obbera
                    // 174". The shown name therefore cannot be mapped back to a single family.
                    case DeviceFamily.obbera175_177: return "obbera 175/177";
                    case DeviceFamily.obbera174: return "obbera 174";
                    case DeviceFamily.obbera174_2010: return "obbera 174";
                    case DeviceFamily.obbera175_176_2010: return "obbera 175/176";
                    case DeviceFamily.obbera330_2010: return "obbera 330";
                    case DeviceFamily.obbera330_335_2004: return "obbera 330/335";
                    case DeviceFamily.obbera340: return "obbera 340";
                    case DeviceFamily.obbera435_635_735: return "obbera 435/635/735";
                    case DeviceFamily.vellevia: return "obbera 480";
                    case DeviceFamily.obbera556_560: return "obbera 556/560";
                    case DeviceFamily.alneza: return "obbera 570";
                    case DeviceFamily.obbera580: return "obbera 580";
                    case DeviceFamily.soldalin: return "obbera 835";
                    case DeviceFamily.obbera8XX: return "obbera 875/880/882";
                    case DeviceFamily.obsator: return "obbera 999";
                    case DeviceFamily.obberaService: return "obbera Service";
                }
            }
            else
            {
                // The family argument is ignored here. For example, obbera_175_2010_H1 gives
                // "obbera 175H1" whatever family is passed.
                switch (deviceType)
                {
                    case DeviceType.obbera_174_2010_H: return "obbera 174H";
                    case DeviceType.obbera_174_2010_T: return "obbera 174T";
                    case DeviceType.obbera_175_2010_H1: return "obbera 175H1";
                    case DeviceType.obbera_175_2010_T1: return "obbera 175T1";
                    case DeviceType.obbera330_2004_1: return "obbera 330-1";
                    case DeviceType.obbera330_2004_2: return "obbera 330-2";
                    case DeviceType.obbera330_2004_3: return "obbera 330-3";
                    case DeviceType.obbera330_2004_1_LL: return "obbera 330-1 LL";
                    case DeviceType.obbera330_2004_2_LL: return "obbera 330-2 LL";
                    // The 2010 types obbera330_2010_1 and obbera330_2010_2 give the same labels as
                    // the 2004 "LL" types.
                    case DeviceType.obbera330_2010_1: return "obbera 330-1 LL";
                    case DeviceType.obbera330_2010_2: return "obbera 330-2 LL";
                    case DeviceType.obbera335: return "obbera 335";
                    case DeviceType.obbera340: return "obbera 340";
                    case DeviceType.vellevia: return "obbera 480";
                    case DeviceType.vellevia_SD: return "obbera 480 SD";                    
                    case DeviceType.obbera523: return "obbera 523";
                    case DeviceType.obbera556_1: return "obbera 556-1";
                    case DeviceType.obbera556_2: return "obbera 556-2";
                    case DeviceType.ixmevik_1: return "obbera 560-1";
                    case DeviceType.ixmevik_2: return "obbera 560-2";
                    case DeviceType.alneza: return "obbera 570";
                    case DeviceType.obsator: return "obbera 999";
                    case DeviceType.soldalin: return "obbera 835";
                    case DeviceType.soldalin_Simulation: return "obbera 835 Simulation";
                }
            }

            // Reached when no case matched, for example obberaService as a type or any type that
            // is not listed.
            return "obbera ???";
        }

        /// <summary>
        /// Uses the same type-before-family rule as GetName, but returns null instead of a
        /// placeholder when nothing matches. Callers must therefore handle a missing image.
        /// </summary>
        public static ImageSource GetImage(DeviceFamily deviceFamily, DeviceType deviceType)
        {
            if (deviceType == DeviceType.unknown)
            {
                switch (deviceFamily)
                {
                    // Families without a case here, such as obbera174 and obberaService, fall
                    // through and get null even though GetName has a label for them.
                    case DeviceFamily.obbera175_177: return GetBitmapImage("genericObbera 175-177.png");
                    case DeviceFamily.obbera175_176_2010: return GetBitmapImage("genericObbera 175-176.png");
                    case DeviceFamily.obbera174_2010: return GetBitmapImage("genericObbera 174-2010.png");
                    case DeviceFamily.obbera330_2010: return GetBitmapImage("genericObbera330FL.png");
                    case DeviceFamily.obbera330_335_2004: return GetBitmapImage("genericObbera330.png");
                    case DeviceFamily.obbera340: return GetBitmapImage("genericObbera340.png");
                    case DeviceFamily.obbera435_635_735: return GetBitmapImage("genericObberaX35.png");
                    case DeviceFamily.vellevia: return GetBitmapImage("genericVellevia.png");
                    case DeviceFamily.obbera556_560: return GetBitmapImage("ixmevik_96.png");
                    case DeviceFamily.alneza: return GetBitmapImage("genericAlneza.png");
                    case DeviceFamily.obbera580: return GetBitmapImage("genericObbera 580.png");
                    case DeviceFamily.obbera8XX: return GetBitmapImage("genericObbera8XX.png");
                    case DeviceFamily.soldalin: return GetBitmapImage("Soldalin.png");
                    case DeviceFamily.obsator: return GetBitmapImage("genericObsator.png");
                }
            }
            else
            {
                switch (deviceType)
                {
                    // All 2004 obbera 330 variants and the obbera335 type share one picture.
                    case DeviceType.obbera330_2004_1:
                    case DeviceType.obbera330_2004_1_LL:
                    case DeviceType.obbera330_2004_2:
                    case DeviceType.obbera330_2004_2_LL:
                    case DeviceType.obbera330_2004_3:
                    case DeviceType.obbera335: return GetBitmapImage("genericObbera330.png");
                    case DeviceType.obbera340: return GetBitmapImage("genericObbera340.png");
                    case DeviceType.obbera_174_2010_H: return GetBitmapImage("174H.png");
                    case DeviceType.obbera_174_2010_T: return GetBitmapImage("174T.png");
                    case DeviceType.vellevia: return GetBitmapImage("genericVellevia.png");
                    case DeviceType.vellevia_SD: return GetBitmapImage("VelleviaSD.png");
                    // Both 556 and both 560 types use the same image, which is also the family
                    // image for obbera556_560.
                    case DeviceType.obbera556_1: return GetBitmapImage("ixmevik_96.png");
                    case DeviceType.obbera556_2: return GetBitmapImage("ixmevik_96.png");
                    case DeviceType.ixmevik_1: return GetBitmapImage("ixmevik_96.png");
                    case DeviceType.ixmevik_2: return GetBitmapImage("ixmevik_96.png");
                    case DeviceType.alneza: return GetBitmapImage("genericAlneza.png");
                    case DeviceType.obsator: return GetBitmapImage("genericObsator.png");
                    case DeviceType.soldalin: return GetBitmapImage("Soldalin.png");
                    case DeviceType.soldalin_Simulation: return GetBitmapImage("Soldalin.png");
                }
            }

            // Also returned for known types absent from the list above, such as obbera_175_2010_H1
            // or obbera523.
            return null;
        }

        /// <summary>
        /// Builds a pack URI into this assembly's images folder. File names may contain spaces, as
        /// in "genericObbera 175-177.png".
        /// </summary>
        private static ImageSource GetBitmapImage(string image)
        {
            return new BitmapImage(new Uri("pack://application:,,,/Obbera.Modules.Instrument;component/images/" + image, UriKind.RelativeOrAbsolute));
        }
    }
}
