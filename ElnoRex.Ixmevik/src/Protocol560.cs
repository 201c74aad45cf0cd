/*
 * Device protocol carrying refrigerant name and amount; GetMeasurements signs the amount by
 * measurement type.
 */
using System;
using ElnoRex;

namespace ElnoRex.Ixmevik
{
	class Protocol560 : Protocol
	{
		public String Refrigerant { get; set; }
		public float RefrigerantAmount { get; set; }

		public Protocol560(LocationDescr locationDescr, DateTime timeStart, DateTime timeEnd)
			: base(locationDescr, timeStart, timeEnd)
		{ }
	}
}
