/*
 * Keeps a fixed set of axis configurations for the measurement viewer. It builds the chart legend
 * from enabled axes and active channels, and applies an action to every axis, to every axis with
 * its index, or to every axis but one. Enumeration goes over the same array.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;

namespace Obbera.Modules.Instrument.MeasurementViewer
{
    public class AxisConfigurationController : IEnumerable<AxisConfiguration>
    {
        /// <summary>
        /// Stores the array passed to the constructor, in the order given. Indices handed to
        /// actions refer to this order.
        /// </summary>
        private readonly AxisConfiguration[] _axes;

        public AxisConfigurationController(params AxisConfiguration[] axes)
        {
            _axes = axes;
        }

        public IEnumerable<Tuple<string, Brush>> CurrentLegend
        {
            get
            {
                // The query is deferred, so each enumeration rereads enablement, units and colours
                // and creates new brushes. A blank unit is trimmed away: unit "" with channel "T1"
                // gives "T1".
                return (from axis in _axes where axis.ConfigEnabled
                 from channelModel in axis.CompatibleChannels
                 let t = new { x = axis, c = channelModel }
                 where t.c.IsChannelActive
                 select new Tuple<string, Brush>((t.x.SelectedUnit + " " + t.c.ChannelName).Trim(),
                                                 new SolidColorBrush(t.c.SelectedColor.Color)));
            }
        }

        public void SendCommandToAxisConfiguration(Action<AxisConfiguration> action)
        {
            Action<int, AxisConfiguration> a = (i, x) => action(x);
            SendCommandToAxisConfiguration(a);
        }

        public void SendCommandToAxisConfiguration(Action<int, AxisConfiguration> action)
        {
            for (int i = 0; i < _axes.Length; i++)
            {
                action(i, _axes[i]);
            }
        }

        public void SendCommandToAxisConfiguration(Action<AxisConfiguration> action, AxisConfiguration excludingThis)
        {
            foreach (var axisConfiguration in _axes)
            {
                // Equals decides what is skipped, so an element equal to excludingThis is left out
                // even if it is another instance.
                if (!axisConfiguration.Equals(excludingThis))
                {
                    action(axisConfiguration);
                }
            }
        }

        public IEnumerator<AxisConfiguration> GetEnumerator()
        {
            // OfType drops null entries, so enumeration can yield fewer items than the
            // SendCommandToAxisConfiguration loops visit.
            return _axes.OfType<AxisConfiguration>().GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
