/*
 * Holds one measured point of an RLT measurement: its value, error, X/Y position and decimal
 * exponent. The exponent sets the number of decimals shown, and CompareByCoors gives an order of
 * points by position.
 */
namespace Obbera.BusinessObjects.Measurement.RLT
{
    using Interfaces.RLT;

    internal sealed class MeasuredDataObject : IMeasuredDataObject
    {
        public float Error { get; set; }
        public float Value { get; set; }
        public float CoorX { get; set; }
        public float CoorY { get; set; }
        public sbyte Exp { get; set; }

        public string ValueAsString
        {
            // The exponent selects the decimals, e.g. Exp -2 formats 1.5 as "1.50".
            get { return this.Value.ToString(MeasurementHelper.GetStringFormatPrecision(this.Exp)); }
        }

        /// <summary>Orders points row by row: by Y, then by X.</summary>
        public static int CompareByCoors(MeasuredDataObject a, MeasuredDataObject b)
        {
            // Y decides first and X only breaks ties, so (0,1) comes before (5,2) and (2,2) before
            // (5,2); the signature fits List.Sort as a Comparison.
            int result = a.CoorY.CompareTo(b.CoorY);
            return result != 0 ? result : a.CoorX.CompareTo(b.CoorX);
        }
    }

    internal static class MeasurementHelper
    {
        /// <summary>Number format for a decimal exponent (-2 gives "F2").</summary>
        public static string GetStringFormatPrecision(sbyte exp)
        {
            // Negative exponents give that many decimals; zero or positive ones give "F0", so 3
            // gives "F0".
            return "F" + (exp < 0 ? -exp : 0);
        }
    }
}
