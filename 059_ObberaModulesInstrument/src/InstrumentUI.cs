using System.Windows.Media;
using System.Windows.Media.Imaging;
using System;

using ElnoRex.Interfaces;

namespace Obbera.Modules.Instrument
{
    public class InstrumentUI
    {
        public static string GetName(DeviceFamily deviceFamily, DeviceType deviceType)
        {
             if (deviceType == DeviceType.Unknown)
            {
                switch (deviceFamily)
                {
                    case DeviceFamily.obbera175_177: return "obbera 175/177";
                    case DeviceFamily.obbera174_2008: return "obbera 174";
                    case DeviceFamily.obbera174: return "obbera 174";
                    case DeviceFamily.obbera175_176: return "obbera 175/176";
                    case DeviceFamily.obbera330FL: return "obbera 330";
                    case DeviceFamily.obbera330: return "obbera 330/335";
                    case DeviceFamily.obbera340: return "obbera 340";
                    case DeviceFamily.obberaX35: return "obbera 435/635/735";
                    case DeviceFamily.vellevia: return "obbera 480";
                    case DeviceFamily.obbera556_560: return "obbera 556/560";
                    case DeviceFamily.alneza: return "obbera 570";
                    case DeviceFamily.obbera580: return "obbera 580";
                    case DeviceFamily.soldalin: return "obbera 835";
                    case DeviceFamily.obberaX31_X551: return "obbera 875/880/882";
                    case DeviceFamily.obsator: return "obbera 999";
                    case DeviceFamily.Unknown: return "obbera Service";
                }
            }
            else
            {
                switch (deviceType)
                {
                    case DeviceType.H174: return "obbera 174H";
                    case DeviceType.T174: return "obbera 174T";
                    case DeviceType.H175_1: return "obbera 175H1";
                    case DeviceType.T175_1: return "obbera 175T1";
                    case DeviceType.p330_1: return "obbera 330-1";
                    case DeviceType.p330_2: return "obbera 330-2";
                    case DeviceType.p330_3: return "obbera 330-3";
                    case DeviceType.p330_1_LL: return "obbera 330-1 LL";
                    case DeviceType.p330_2_LL: return "obbera 330-2 LL";
                    case DeviceType.Type330FolAd_1: return "obbera 330-1 LL";
                    case DeviceType.Type330FolAd_2: return "obbera 330-2 LL";
                    case DeviceType.T335: return "obbera 335";
                    case DeviceType.T340: return "obbera 340";
                    case DeviceType.vellevia: return "obbera 480";
                    case DeviceType.velleviaSD: return "obbera 480 SD";                    
                    case DeviceType.T523: return "obbera 523";
                    case DeviceType.obbera565_1: return "obbera 556-1";
                    case DeviceType.obbera565_2: return "obbera 556-2";
                    case DeviceType.ixmevik_1: return "obbera 560-1";
                    case DeviceType.ixmevik_2: return "obbera 560-2";
                    case DeviceType.alneza: return "obbera 570";
                    case DeviceType.obsator: return "obbera 999";
                    case DeviceType.T835: return "obbera 835";
                    case DeviceType.soldalinSimulation: return "obbera 835 Simulation";
                }
            }

            return "obbera ???";
        }

        public static ImageSource GetImage(DeviceFamily deviceFamily, DeviceType deviceType)
        {
            if (deviceType == DeviceType.Unknown)
            {
                switch (deviceFamily)
                {
                    case DeviceFamily.obbera175_177: return GetBitmapImage("genericObbera 175-177.png");
                    case DeviceFamily.obbera175_176: return GetBitmapImage("genericObbera 175-176.png");
                    case DeviceFamily.obbera174: return GetBitmapImage("genericObbera 174-2010.png");
                    case DeviceFamily.obbera330FL: return GetBitmapImage("genericObbera330FL.png");
                    case DeviceFamily.obbera330: return GetBitmapImage("genericObbera330.png");
                    case DeviceFamily.obbera340: return GetBitmapImage("genericObbera340.png");
                    case DeviceFamily.obberaX35: return GetBitmapImage("genericObberaX35.png");
                    case DeviceFamily.vellevia: return GetBitmapImage("genericVellevia.png");
                    case DeviceFamily.obbera556_560: return GetBitmapImage("ixmevik_96.png");
                    case DeviceFamily.alneza: return GetBitmapImage("genericAlneza.png");
                    case DeviceFamily.obbera580: return GetBitmapImage("genericObbera 580.png");
                    case DeviceFamily.obberaX31_X551: return GetBitmapImage("genericObbera8XX.png");
                    case DeviceFamily.soldalin: return GetBitmapImage("Soldalin.png");
                    case DeviceFamily.obsator: return GetBitmapImage("genericObsator.png");
                }
            }
            else
            {
                switch (deviceType)
                {
                    case DeviceType.p330_1:
                    case DeviceType.p330_1_LL:
                    case DeviceType.p330_2:
                    case DeviceType.p330_2_LL:
                    case DeviceType.p330_3:
                    case DeviceType.T335: return GetBitmapImage("genericObbera330.png");
                    case DeviceType.T340: return GetBitmapImage("genericObbera340.png");
                    case DeviceType.H174: return GetBitmapImage("174H.png");
                    case DeviceType.T174: return GetBitmapImage("174T.png");
                    case DeviceType.vellevia: return GetBitmapImage("genericVellevia.png");
                    case DeviceType.velleviaSD: return GetBitmapImage("VelleviaSD.png");
                    case DeviceType.obbera565_1: return GetBitmapImage("ixmevik_96.png");
                    case DeviceType.obbera565_2: return GetBitmapImage("ixmevik_96.png");
                    case DeviceType.ixmevik_1: return GetBitmapImage("ixmevik_96.png");
                    case DeviceType.ixmevik_2: return GetBitmapImage("ixmevik_96.png");
                    case DeviceType.alneza: return GetBitmapImage("genericAlneza.png");
                    case DeviceType.obsator: return GetBitmapImage("genericObsator.png");
                    case DeviceType.T835: return GetBitmapImage("Soldalin.png");
                    case DeviceType.soldalinSimulation: return GetBitmapImage("Soldalin.png");
                }
            }

            return null;
        }

        private static ImageSource GetBitmapImage(string image)
        {
            return new BitmapImage(new Uri("pack://application:,,,/Obbera.Modules.Instrument;component/images/" + image, UriKind.RelativeOrAbsolute));
        }
    }
}
