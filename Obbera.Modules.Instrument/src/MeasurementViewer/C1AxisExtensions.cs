using C1.WPF.C1Chart;

namespace Obbera.Modules.Instrument.MeasurementViewer
{
    public static class C1AxisExtensions
    {
        public static int GetAxisIndex(this Axis axis)
        {
            return GetAxisIndex(axis.Name);
        }

        public static int GetAxisIndex(this string axisName)
        {
            //WARNING: IF THE WAY YOU NAME AXES IN XAML CHANGES,
            //THEN THE BEHAVIOUR OF THE APPLICATION WILL BREAK
            try
            {
                int axisIndex = int.Parse(axisName.Substring(1)) - 1;
                return axisIndex;
            }
            catch (System.FormatException)
            {
                throw new System.InvalidOperationException(
                        "The name of the C1 axis should be of the form 'Yn' with n being an integer. The first axis should be called 'Y1'");
            }
        }
    }
}
