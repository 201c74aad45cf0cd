/*
 * Holds one adjustment point of a probe: a text label plus the float pair Soll and Ist. Point is
 * fixed once constructed, while Soll and Ist stay writable afterwards.
 */
namespace ElnoRex.Interfaces
{
    /// <summary>
    /// Obbera485-Adjustmentdata 
    /// </summary>
    public class AdjustmentValue
    {
        private float _soll;
        private float _ist;

        /// <summary>
        /// Point can only be given here because its setter is private; a null or empty label is
        /// accepted as is.
        /// </summary>
        public AdjustmentValue(string point, float soll, float ist)
        {
            Point = point;
            Soll = soll;
            Ist = ist;
        }

        /// <summary>
        /// Get or Set Point
        /// </summary>
        public string Point { get; private set; }

        /// <summary>
        /// Get or Set Soll Value
        /// </summary>
        public float Soll
        {
            get { return _soll; }
            set { _soll = value; }
        }

        /// <summary>
        /// Get or Set Ist Value
        /// </summary>
        public float Ist
        {
            get { return _ist; }
            set { _ist = value; }
        }
    }
}
