/*
 * Describes a source of extra measurement details for display. A caller first hands archive nodes,
 * their tree description, a protocol manager and preferred units to Initialize, then reads Groups.
 * Groups is a map from group name to a map from sensor name to a text value.
 */
namespace ElnoRex.Interfaces
{
    using System.Collections.Generic;

    using Obbera.BusinessObjects.Archive.Interfaces;
    using Obbera.BusinessObjects.Measurement.Interfaces;
    using Obbera.Framework.Archive.BL.Interfaces;
    using global::Obbera.Library.Measurement;


    /// <summary>
    /// Providing additional measurement information for the UI
    /// </summary>
    public interface IAdditionalMeasurementInfo
    {
        /// <summary>
        /// Get the prepared groups, this is a dictionary of a dictionary. The first dictionary represents a group,
        /// the second has the sensor name as a key and the value as a value
        /// </summary>
        /// <remarks>
        /// May be no longer required as it's prepared before (Initialize)
        /// </remarks>
        Dictionary<string, Dictionary<string, string>> Groups { get; }

        /// <summary>
        /// The three Unit arguments name the preferred units for temperature, climate pressure and
        /// flow, in that order; swapping them would still compile.
        /// </summary>
        void Initialize(IProtocolManager protocolManager, IEnumerable<IArchiveNode> nodes, IObberaArchiveTreeDescription obberaArchiveTreeDescription, Unit preferedTemperature, Unit preferedClimatePressure, Unit preferedFlow );
    }
}
