using System.Windows.Controls;

namespace GalteDor
{
    /// <summary>
    /// An expander standing at the right edge of a page that opens to the left.
    /// </summary>
    public class ObberaVerticalExpander : Expander
    {
        public ObberaVerticalExpander()
        {
            ExpandDirection = ExpandDirection.Left;
        }
    }
}
