/*
 * Carries one online reading for IOnlineValue as float and text, with error state and value type;
 * new instances start valid, float-typed and NaN.
 */
using Obbera.BusinessObjects.Measurement.Interfaces;
using ElnoRex.Interfaces;

namespace ElnoRex
{
	public class OnlineValue : IOnlineValue
	{
		public OnlineValue()
		{
			ValueAsFloat=float.NaN;
			ValueAsString=string.Empty;
			MeasError=MeasError.valid;
			MeasValueType=MeasValueType.IsFloat;
		}
		public float ValueAsFloat { get; set; }
		public string ValueAsString { get; set; }
		public MeasValueType MeasValueType { get; set; }
		public MeasError MeasError { get; set; }
	}
}
