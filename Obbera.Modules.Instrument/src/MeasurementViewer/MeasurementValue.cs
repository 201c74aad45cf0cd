/*
 * One display row: channel name, unit text and the untyped measured value.
 */
namespace Obbera.Modules.Instrument.MeasurementViewer
{
    public class MeasurementValue
    {
        public string Name { get; set; }

        public string Unit { get; set; }

        public object Value { get; set; }
    }
}
