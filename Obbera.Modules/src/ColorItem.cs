using System.Windows.Media;

namespace Obbera.Modules
{
    /// <summary>
    /// A named colour of the palette.
    /// </summary>
    public struct ColorItem
    {
        public Color Color { get; set; }

        public string Name { get; set; }
    }
}
