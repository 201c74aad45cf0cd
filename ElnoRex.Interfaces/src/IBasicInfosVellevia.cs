/*
 * Gives access to status, maintenance and owner data for one device model. It offers memory use,
 * total memory and battery level as ready-made text, the last service date, a factory reset and a
 * firmware update from a file. The ten owner properties each have a matching maximum-length
 * property that callers can check before assigning text. SaveDeviceOwner takes no arguments, so it
 * can only act on values already set through those properties. Set every changed field first, then
 * call it once.
 */
using System;
namespace ElnoRex.Interfaces
{
    /// <summary>
    /// Does not extend IBasicInfos, so a class offering both general and model-specific details
    /// must implement each interface on its own.
    /// </summary>
    public interface IBasicInfosVellevia
    {
        /// <summary>
        /// Memory and battery figures come as strings, so callers get display text and cannot
        /// compute with them without parsing a format this contract does not fix.
        /// </summary>
        string MemoryUsage { get; }
        string TotalMemory { get; }
        string BatteryLevel { get; }
        DateTime LastService { get; }

        /// <summary>
        /// Returns nothing, so unlike DoFirmwareUpdate it gives the caller no result to check.
        /// </summary>
        void DoFactoryReset();
        /// <summary>
        /// Takes the update file as a string and returns a bool, the only success signal this
        /// contract gives; check it before treating the device as updated.
        /// </summary>
        bool DoFirmwareUpdate(string file);

        /// <summary>
        /// Gets or sets the Owners Name
        /// </summary>
        /// <value>The name of the owner.</value>
        string OwnerName { get; set; }
        /// <summary>
        /// Gets or sets the Owners Company
        /// </summary>
        /// <value>The owner company.</value>
        string OwnerCompany { get; set; }
        /// <summary>
        /// Gets or sets the Owners Street
        /// </summary>
        /// <value>The owner street.</value>
        string OwnerStreet { get; set; }
        /// <summary>
        /// Gets or sets the Owners city
        /// </summary>
        /// <value>The owner city.</value>
        string OwnerCity { get; set; }
        /// <summary>
        /// Gets or sets the Owners Postal Code
        /// </summary>
        /// <value>The owner PLZ.</value>
        string OwnerPlz { get; set; }
        /// <summary>
        /// Gets or sets the Owners Phone Number
        /// </summary>
        /// <value>The owner phone.</value>
        string OwnerPhone { get; set; }
        /// <summary>
        /// Gets or sets the Owners Fax Number
        /// </summary>
        /// <value>The owner FAX.</value>
        string OwnerFax { get; set; }
        /// <summary>
        /// Gets or sets the Owner Mobile
        /// </summary>
        /// <value>The owner mobile number</value>
        string OwnerMobile { get; set; }
        /// <summary>
        /// Gets or sets the Email Adress
        /// </summary>
        /// <value>The owner Email.</value>
        string OwnerEmail { get; set; }
        /// <summary>
        /// Gets or sets the owners Homepage
        /// </summary>
        /// <value>The owner homepage.</value>
        string OwnerHomepage { get; set; }

        /// <summary>
        /// The contract does not say how over-long owner texts are handled. Compare each one with
        /// its MaxLength property before this call, for example a 40-character name against an
        /// OwnerNameMaxLength of 30.
        /// </summary>
        void SaveDeviceOwner();

        //Maxlenghts
        /// <summary>
        /// Gets the maximum length for the OwnerName
        /// </summary>
        /// <value>OwnerName max length.</value>
        int OwnerNameMaxLength { get; }
        /// <summary>
        /// Gets the maximum length for the OwnerCompany
        /// </summary>
        /// <value>OwnerCompany max length.</value>
        int OwnerCompanyMaxLength { get; }
        /// <summary>
        /// Gets the maximum length for the OwnerStreet
        /// </summary>
        /// <value>Owner street max length.</value>
        int OwnerStreetMaxLength { get; }
        /// <summary>
        /// Gets the maximum length for the OwnerCity
        /// </summary>
        /// <value>Owner city max length.</value>
        int OwnerCityMaxLength { get; }
        /// <summary>
        /// Gets the maximum length for the OwnerPostCode
        /// </summary>
        /// <value>The owner plz max length.</value>
        int OwnerPlzMaxLength { get; }
        /// <summary>
        /// Gets the maximum length for the OwnerFax
        /// </summary>
        /// <value>Owner fax max length.</value>
        int OwnerFaxMaxLength { get; }
        /// <summary>
        /// Gets the maximum length for the OwnerPhone
        /// </summary>
        /// <value>Owner Phone max length.</value>
        int OwnerPhoneMaxLength { get; }
        /// <summary>
        /// Gets the maximum length for the OwnerMobile
        /// </summary>
        /// <value>Owner mobile max length.</value>
        int OwnerMobileMaxLength { get; }
        /// <summary>
        /// Gets the maximum length for the OwnerEmail
        /// </summary>
        /// <value>Owner email max length.</value>
        int OwnerEmailMaxLength { get; }
        /// <summary>
        /// Gets the maximum length for the OwnerHomepage
        /// </summary>
        /// <value>Owner homepage max length.</value>
        int OwnerHomepageMaxLength { get; }

    }
}
