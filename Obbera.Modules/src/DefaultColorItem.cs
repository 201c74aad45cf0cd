/*
 * Hands out palette colours in rotation from one shared instance, stepping a counter on each Get
 * and picking the palette entry at the counter modulo 12.
 */
namespace Obbera.Modules
{
    public class DefaultColorItem
    {
        private static DefaultColorItem _defaultColorItem;
        private int _counter;

        static DefaultColorItem()
        {
            _defaultColorItem = new DefaultColorItem();
        }

        private DefaultColorItem()
        {
            _counter = 0;
        }

        public static DefaultColorItem Instance
        {
            get
            {
                return _defaultColorItem;
            }
        }


        public ColorItem Get()
        {
            // The counter is incremented before indexing, so the first call returns entry 1; the
            // twelfth call returns entry 0.
            _counter++;
            return ColorPalettes.FullPalette[_counter % 12];
        }
    }
}
