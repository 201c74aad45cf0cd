using System.Resources;
using System.Windows.Forms;
using Obbera.Base;

namespace Obbera.Report.Controls
{
    /// <summary>
    /// Button whose caption is the resource "Button.&lt;name&gt;.Text".
    /// </summary>
    public class TButtonX : Button
    {
        public TButtonX(ResourceManager rm, string strName)
        {
            Name = strName;
            Text = Localize.GetText(rm, "Button." + strName + ".Text");
            AutoSize = true;
        }
    }

    public class TLabel : Label
    {
        public TLabel()
        {
            AutoSize = true;
        }
    }

    public class TTextBox : TextBox
    {
    }

    /// <summary>
    /// Screen scaling of the report dialogs.
    /// </summary>
    public class ColorScheme
    {
        private static readonly ColorScheme s_instance = new ColorScheme();

        public static ColorScheme Instance
        {
            get { return s_instance; }
        }

        /// <summary>
        /// Screen resolution relative to 96 dpi.
        /// </summary>
        public float ScaleFactor
        {
            get
            {
                using (var g = System.Drawing.Graphics.FromHwnd(System.IntPtr.Zero))
                {
                    return g.DpiX / 96f;
                }
            }
        }
    }
}
