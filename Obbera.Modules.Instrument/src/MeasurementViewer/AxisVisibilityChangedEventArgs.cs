using System;

namespace Obbera.Modules.Instrument.MeasurementViewer
{
    /// <summary>
    /// EventArgs which are passed when an axis' visibility is changed
    /// </summary>
    public class AxisVisibilityChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Gets the name of the axis
        /// </summary>
        public string AxisName { get; private set; }

        /// <summary>
        /// Gets a value indicating whether this instance is visible
        /// </summary>
        public bool Visible { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="AxisVisibilityChangedEventArgs"/> class.
        /// </summary>
        /// <param name="axisName">Name of the axis.</param>
        /// <param name="visible">if set to <c>true</c> [visible].</param>
        public AxisVisibilityChangedEventArgs(string axisName, bool visible)
        {
            AxisName = axisName;
            Visible = visible;
        }
    }
}
