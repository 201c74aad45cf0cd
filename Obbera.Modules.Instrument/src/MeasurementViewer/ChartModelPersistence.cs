/*
 * Converts a chart's settings to and from an XML string. Deflate copies a ChartModel into a
 * ChartConfigurationPersistence: the X-axis mode, then four axis entries, each with its compatible
 * channels. GetPersistString serializes that object with XmlSerializer. Inflate deserializes a
 * string back into the persistence object, not into a ChartModel. The storage classes call
 * GetPersistString when saving and Inflate when loading.
 */
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;

namespace Obbera.Modules.Instrument.MeasurementViewer
{
    public static class ChartModelPersistence
    {
        public static string GetPersistString(this ChartModel model)
        {
            var serializer = new XmlSerializer(typeof(ChartConfigurationPersistence));
            var deflated = model.Deflate();
            var stream = new MemoryStream();
            serializer.Serialize(stream, deflated);
            // Serializing leaves the stream positioned at its end, so without rewinding, ReadToEnd
            // would return an empty string. Disposing the reader also disposes the memory stream.
            stream.Seek(0, SeekOrigin.Begin);
            using (var streamReader = new StreamReader(stream))
            {
                return streamReader.ReadToEnd();
            }
        }

        /// <summary>
        /// Accepts only XML in the shape GetPersistString writes, since both use the same
        /// serializer type.
        /// </summary>
        public static ChartConfigurationPersistence Inflate(this string persistString)
        {
            var serializer = new XmlSerializer(typeof(ChartConfigurationPersistence));
            return (ChartConfigurationPersistence)serializer.Deserialize(XmlReader.Create(new StringReader(persistString)));
        }

        public static ChartConfigurationPersistence Deflate(this ChartModel model)
        {
            var configurationPersistence = new ChartConfigurationPersistence
                {
                    ShowsTimeOnX = !model.XAxisConfig.IsShowingRelative
                };
            // The array order is fixed as Config1 to Config4. Each config must be non-null,
            // because its Deflate reads the config's members.
            configurationPersistence.Axes = new[] {model.Config1, model.Config2, model.Config3, model.Config4}.Select(x => x.Deflate()).ToArray();
            return configurationPersistence;
        }

        public static AxisPersistence Deflate(this AxisConfiguration axis)
        {
            var persistenceAxis = new AxisPersistence
                {
                    Name = axis.AxisName, 
                    AttachedTo = axis.NameOfAttachedAxis,
                    IsVisible = axis.ConfigEnabled, 
                    SelectedUnit = axis.SelectedUnit,
                    AutoScale = axis.AxisScale.AutoScaleEnabled,
                    ShowLimits = axis.ShowLimits,
                    LowerLimit = axis.LowerLimit,
                    UpperLimit = axis.UpperLimit,
                    SelectedColorForLimits = axis.SelectedColorForLimits.Color.ToString(),
                    Channels = axis.CompatibleChannels.Select(cm => cm.Deflate()).ToArray()
                };
            // An explicit range is only meaningful without auto-scaling, so MinValue and MaxValue
            // are written only when AutoScale is off and are otherwise left unset.
            if (!persistenceAxis.AutoScale)
            {
                persistenceAxis.MinValue = axis.AxisScale.MinValue;
                persistenceAxis.MaxValue = axis.AxisScale.MaxValue;
            }
            return persistenceAxis;
        }

          /// <summary>
          /// Stores only the shown flag, the color text and the channel name, not the IChannel
          /// itself.
          /// </summary>
          public static ChannelPersistence Deflate(this ChannelModel channel)
          {
              var channelPersistence = new ChannelPersistence
                  {
                      Shown = channel.IsChannelActive,
                      Color = channel.SelectedColor.Color.ToString(),
                      ChannelName = channel.ChannelName
                  };
              return channelPersistence;
          }
       }

    }
