using System.Windows.Controls;

namespace GalteDor
{
    /// <summary>
    /// A border framing a group of controls on a page.
    /// </summary>
    public class ObberaBorder : Border
    {
    }

    /// <summary>
    /// A border framing a whole page.
    /// </summary>
    public class ObberaBorderPage : Border
    {
    }
}
