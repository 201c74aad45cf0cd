// Default refrigerant list of the 551/558 (59 places). Its names are nowhere in the code, so the
// list is empty here.
using System.Collections;

namespace ElnoRex.Alneza_2015
{
    public class Const551_558
    {
        public static ArrayList DefaultRefrigerants = new ArrayList();
    }
}
