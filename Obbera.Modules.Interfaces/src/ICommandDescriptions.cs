/*
 * Exposes four read-only tree command descriptions, one for each measurement action the property
 * names give: show, export, Excel export and Excel export from the device tree.
 */
namespace Obbera.Modules.Interfaces
{
    #region Using Directives

    using Obbera.Framework.Archive.BL.Interfaces.Description;

    #endregion

    public interface ICommandDescriptions
    {
        ICustomTreeCommandDescription ShowMeasurementCommandDescription { get; }

        ICustomTreeCommandDescription ExportMeasurementCommandDescription { get; }

        ICustomTreeCommandDescription ExportMeasurementExcelCommandDescription { get; }

        ICustomTreeCommandDescription ExportMeasurementExcelDeviceTreeCommandDescription { get; }
    }
}
