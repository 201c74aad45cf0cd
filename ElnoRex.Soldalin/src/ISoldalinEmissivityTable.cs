using System.Collections.ObjectModel;

namespace ElnoRex.Soldalin
{
	/// <summary>
	/// One material of the emissivity table.
	/// </summary>
	public interface ISoldalinEmissivity
	{
		string Name { get; set; }

		float Emissivity { get; set; }
	}

	/// <summary>
	/// The emissivity table of the device, read and written as a whole or from/to an XML file.
	/// </summary>
	public interface ISoldalinEmissivityTable
	{
		ObservableCollection<ISoldalinEmissivity> EmissivityTable { get; set; }

		void ReadEmissivityTableFromDevice();

		void WriteEmissivityTableIntoDevice();

		ObservableCollection<ISoldalinEmissivity> OpenEmissivityTableFromXml(string fileName);

		bool SaveEmissivityTableToXml(string fileName, ObservableCollection<ISoldalinEmissivity> emissivityTable);
	}
}
