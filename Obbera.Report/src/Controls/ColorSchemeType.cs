using System.Windows.Forms;


namespace Obbera.Report.Controls
{
    internal enum Schemes
    {
        System = 0,
        Blue = 1,
        OliveGreen = 2,
        Silver = 3,
        VistaBlue = 4,
        VistaSilver = 5,
        VistaBlack = 6
    }



    /// <summary>
    /// An Enumerator to determine the color scheme to be used.
    /// </summary>
    public enum ColorSchemeType
    {
        /// <summary>
        /// <para>The Windows System color scheme.</para>
        /// </summary>
        SystemColor = 1,

        /// <summary>
        /// <para>Sets the color scheme <i>Office 2003 - blue</i>.</para>
        /// </summary>
        Office2003Blue = 2,

        /// <summary>
        /// <para>Sets the color scheme <i>Office 2003 – silver</i>.</para>
        /// </summary>
        Office2003Silver = 3,

        /// <summary>
        /// <para>Sets the color scheme <i>Office 2003 – olive</i>.</para>
        /// </summary>
        Office2003Olive = 4,

        /// <summary>
        /// <para>Sets the color scheme <i>Office 2007 - blue</i>.</para>
        /// </summary>
        Office2007Blue = 5,

        /// <summary>
        /// <para>Sets the color scheme <i>Office 2007 - black</i>.</para>
        /// </summary>
        Office2007Black = 6,

        /// <summary>
        /// <para>Sets the color scheme <i>Office 2007 - silver</i>.</para>
        /// </summary>
        Office2007Silver = 7,

        /// <summary>
        /// <para>Sets a user defined color scheme.</para>
        /// </summary>
        Office2007User = 8
    }
}
