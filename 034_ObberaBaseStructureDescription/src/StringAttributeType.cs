namespace Obbera.Base.StructureDescription
{
    public enum StringAttributeType
    {
        /// <summary>
        /// GUID.
        /// </summary>
        Guid,
        /// <summary>
        /// Measurement device type.
        /// </summary>
        MeasurementDeviceType,
        /// <summary>
        /// Measurement device serial number.
        /// </summary>
        MeasurementSerialNumber,
        /// <summary>
        /// Measurement duration.
        /// </summary>
        MeasurementDuration,
        /// <summary>
        /// Number of measurement.
        /// </summary>
        MeasurementCount,
        /// <summary>
        /// High or low pressure.
        /// </summary>
        MeasurementPressureMode,
        /// <summary>
        /// Measurement file.
        /// </summary>
        MeasurementFile,
        /// <summary>
        /// Complete path of device file.
        /// </summary>
        MeasurementDeviceFilePath,
        /// <summary>
        /// Refrigerant amount in gussed-in scale.
        /// </summary>
        RefrigerantAmountLocal,
        /// <summary>
        /// Refrigerant.
        /// </summary>
        Refrigerant,
        /// <summary>
        /// Remark.
        /// </summary>
        MeasureSitesRemark,
        /// <summary>
        /// System ID.
        /// </summary>
        MeasureSitesSystemIDShown,
        /// <summary>
        /// System description.
        /// </summary>
        MeasureSitesDescription,
        /// <summary>
        /// System address.
        /// </summary>
        MeasureSitesStreet,
        /// <summary>
        /// Postcode for system.
        /// </summary>
        MeasureSitesZIPCode,
        /// <summary>
        /// City for system.
        /// </summary>
        MeasureSitesCity,
        /// <summary>
        /// Additional field for address.
        /// </summary>
        MeasureSitesAddName,
        /// <summary>
        /// Phone.
        /// </summary>
        MeasureSitesPhone,
        /// <summary>
        /// Mobile phone number.
        /// </summary>
        MeasureSitesMobile,
        /// <summary>
        /// Fax number.
        /// </summary>
        MeasureSitesFax,
        /// <summary>
        /// Email address.
        /// </summary>
        MeasureSitesEmail,
        /// <summary>
        /// Manufacturer.
        /// </summary>
        MeasureSitesManufacturer,
        /// <summary>
        /// System type.
        /// </summary>
        MeasureSitesType,
        /// <summary>
        /// Fill up refrigerant amount.
        /// </summary>
        FillupRefrigerant,
        /// <summary>
        /// Fill up compressor oil amount.
        /// </summary>
        MeasureSitesFillupOil,
        /// <summary>
        /// System maximum pressure for high pressure side.
        /// </summary>
        MeasureSitesSystemMaxPressHigh,
        /// <summary>
        /// System maximum pressure for low pressure side.
        /// </summary>
        MeasureSitesSystemMaxPressLow,
        /// <summary>
        /// Contact person.
        /// </summary>
        MeasureSitesContact,
        /// <summary>
        /// Order number.
        /// </summary>
        MeasureSitesOrderNumber,
        /// <summary>
        /// Customer ID.
        /// </summary>
        CustomerIDShown,
        /// <summary>
        /// Customer title.
        /// </summary>
        CustomerTitle,
        /// <summary>
        /// Last name of customer.
        /// </summary>
        CustomerLastName,
        /// <summary>
        /// Additional field for customer.
        /// </summary>
        CustomerAddName,
        /// <summary>
        /// Customer address.
        /// </summary>
        CustomerStreet,
        /// <summary>
        /// Postcode.
        /// </summary>
        CustomerZIPCode,
        /// <summary>
        /// City.
        /// </summary>
        CustomerCity,
        /// <summary>
        /// The PO box of customer.
        /// </summary>
        CustomerPOBox,
        /// <summary>
        /// ZIPCode for PO box.
        /// </summary>
        CustomerPBZIPCodeOnly,
        /// <summary>
        /// City for PO box.
        /// </summary>
        CustomerPBCityOnly,
        /// <summary>
        /// Phone.
        /// </summary>
        CustomerPhone,
        /// <summary>
        /// Second phone number.
        /// </summary>
        CustomerPhone2,
        /// <summary>
        /// Mobilephone.
        /// </summary>
        CustomerMobile,
        /// <summary>
        /// Fax number.
        /// </summary>
        CustomerFax,
        /// <summary>
        /// Email.
        /// </summary>
        CustomerEmail,
        /// <summary>
        /// Remark.
        /// </summary>
        CustomerRemark,
        /// <summary>
        /// Probe.
        /// </summary>
        Probe,
        /// <summary>
        /// Node persistency path.
        /// </summary>
        NodePersistencyPath,
        /// <summary>
        /// Protocol number.
        /// </summary>
        ProtocolNo,
        /// <summary>
        /// Test report number.
        /// </summary>
        TestReportNo,
        /// <summary>
        /// Installation type of the system.
        /// </summary>
        MeasureSitesInstallationType,
        /// <summary>
        /// Installation ID of system.
        /// </summary>
        MeasureSitesInstallationID,
        /// <summary>
        /// Not set or known.
        /// </summary>
        Unknown
    }
}
