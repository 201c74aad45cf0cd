using System.Drawing;

namespace Obbera.Modul
{
    /// <summary>
    /// Base of the old module API: a module hands out its icon as a GDI+ bitmap.
    /// </summary>
    public abstract class Interface
    {
        public abstract Bitmap GetBitmap();
    }
}
