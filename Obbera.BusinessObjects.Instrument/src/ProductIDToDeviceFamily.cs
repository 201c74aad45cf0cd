/*
 * Translates an instrument product ID into a device family through one switch. Many IDs share a
 * family, and old and new variants of a product mostly map together. Some listed IDs and any
 * unlisted ID yield DeviceFamily.Unknown, which is distinct from DeviceFamily.UnknownDevice.
 */
using ElnoRex;
using ElnoRex.Interfaces;

namespace Obbera.BusinessObjects.Instrument
{
	internal class ProductIDToDeviceFamily
	{
		/// <summary>
		/// Holds no state; the result depends only on the argument.
		/// </summary>
		public DeviceFamily Map(ProductID productID)
		{
			switch (productID)
			{
				case ProductID.NewKn2MaxM:
				case ProductID.OldKn2MaxM:
					return DeviceFamily.Max;

				case ProductID.NewKn2Max32M:
				case ProductID.OldKn2Max32M:
					return DeviceFamily.Max32;

				// Unlike the paired IDs, the old and new Tp25 models map to different families, as
				// do the two Tp20 IDs further down.
				case ProductID.OldModelTp25:
					return DeviceFamily.Obbera176Tp25;

				case ProductID.NewModelTp25:
					return DeviceFamily.Obbera175Tp25;

				case ProductID.NewModel380Tp25:
					return DeviceFamily.Obbera380Tp25;

				case ProductID.OldTouchModel305:
				case ProductID.NewTouchModel305:
					return DeviceFamily.Obbera176T4;

				case ProductID.NewMaxMini4116:
				case ProductID.OldMaxMini:
					return DeviceFamily.MaxMini;

				case ProductID.OldKn1Mini:
					return DeviceFamily.Kn1Mini;

				case ProductID.Compactline:
					return DeviceFamily.CompactLine;

				// This group gives the same result as the fallback after the switch, so these
				// cases make the mapping explicit without changing it.
				case ProductID.NewKn1Mini4144:
				case ProductID.OldMiniDuoProbe:
				case ProductID.Kn1MaxMini4143:
				case ProductID.NewMicroCompactly:
				case ProductID.OldMicrolineGoldKn:
				case ProductID.OldMicrolineSilverKn:
				case ProductID.NewMiniDuoCompactly:
				case ProductID.OldMiniDuoCompactly:
				case ProductID.OldMicroCompactly:
				case ProductID.OldMini:
				case ProductID.OldMicro:
				case ProductID.Kn1Mini4142:
				case ProductID.NewDuo:
				case ProductID.OldDuo:
				case ProductID.OldMiniDuo:
				case ProductID.NewMicrolineGoldKn:
				case ProductID.Kn1Mini4141:
				case ProductID.NewMiniDuo:
					return DeviceFamily.Unknown;

				case ProductID.Kn2TouchModel308Tc1Tp1:
					return DeviceFamily.Obbera176;

				case ProductID.NewAchsenNoise:
					return DeviceFamily.TS551;

				// Only this ID yields DeviceFamily.UnknownDevice.
				case ProductID.UnknownDevice:
					return DeviceFamily.UnknownDevice;

				case ProductID.NewTsMax:
					return DeviceFamily.TsMax;

				case ProductID.OldModelTp20:
					return DeviceFamily.Obbera176Tp20;

				case ProductID.NewModelTestTp20:
					return DeviceFamily.Obbera175Tp20;
			}

			// Reached by any ProductID value not listed above, including an undefined numeric
			// value cast to the enum.
			return DeviceFamily.Unknown;
		}
	}
}
