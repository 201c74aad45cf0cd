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
        Unknown,
        // used by 012, 014, 017, 041, 052, 054, 056, 057, 058, 059, 068
        Address, AddressCity, AddressEMail, AddressFax, AddressMobilePhone, AddressPhone, AddressStreet,
        AddressZIPCode, Arg, ARG_Location_City, ARG_Location_Contact, ARG_Location_OrderNumber,
        ARG_Location_Postalcode, ARG_Location_Street, ArgFilePath, AssignedProgram, AssignedProgrammName, BoilerType,
        ChargingValueString, City, ClimateZone, Comment, Company, Contact, ContactLastname, ContactSource,
        ContactTitle, ControllerSerialNumber, CoolingAgent, Country, CreatedByDevice, CreatorDevID,
        CreatorSoftwareVersion, Customer_AdditionalName, Customer_City, Customer_CustomerId, Customer_Email,
        Customer_Fax, Customer_LastName, Customer_Mobile, Customer_Phone1, Customer_Phone2, Customer_POBox,
        Customer_POBoxCity, Customer_POBoxZIPCode, Customer_Remark, Customer_Street, Customer_Type, Customer_ZIPCode,
        CustomerAddressStreet, CustomerCompany, CustomerEMail, CustomerName, CustomerNumber, CustomerZip,
        DatabasePath, DataPath, DefaultDefName, DefaultName, DefaultObjectName, Department, Description, DeviceNode,
        DeviceSerialNumber, DisplayName, EditModel, Email, ExportFile, Fax, FeatureNotes, FileDeviceNode, FileName,
        FilePath, FillOil, FillRefrigerant, GeneratedId, GeneratedMeasurementFileName, GUID, HiddenGuid,
        Identifier, Instrument, InstrumentSerialNumber, InstrumentType, Insulation, JobDescription, LastFileName, LLV,
        LocalFilenames, Location, Manufacturer, MaxPressureHigh, MaxPressureLow, MeasurementFileWithinLocalFolder,
        MeasurementGuid, MeasurementId, MeasurementMode, MeasurementPath, MeasurementProtocolNumber,
        MeasurementRemark, MeasurementSafety, MeasurementSafetyOld, MeasureSiteCustomerId,
        MeasuringLocation_IDof_System, MeasuringLocation_Remark, MeasuringLocation_System_AdditionalName,
        MeasuringLocation_System_BoilerType_Manufacturer, MeasuringLocation_System_BoilerType_Type,
        MeasuringLocation_System_City, MeasuringLocation_System_EMail, MeasuringLocation_System_Fax,
        MeasuringLocation_System_MaximumPressure_High, MeasuringLocation_System_MaximumPressure_Low,
        MeasuringLocation_System_Mobile, MeasuringLocation_System_OilFilling, MeasuringLocation_System_Phone,
        MeasuringLocation_System_Refrigerant_Value, MeasuringLocation_System_RefrigerantFilling,
        MeasuringLocation_System_Street, MeasuringLocation_System_ZIPCode, MeasuringLocation_Systemidentifiertag,
        MeasuringPerson, MeasuringSiteArea, MeasuringSiteChannel, MeasuringSiteCounter, MeasuringSiteDepartment,
        MeasuringSiteMeteringDevice, MeasuringSiteMeteringUnit, MeasuringSitePlace, MeasuringSiteRemark,
        MeasuringSiteSystem, MeasuringSiteType, Medium, Name, Name1, Name2, NodeName,
        NodeStateLocation, Number, NumberOfPoints, ObberaFilePathOnPC, ObberaID,
        ObberaMeasurementDocument_Id_Instrument, ObberaNodeDataName, ObberaSerialNumber, Occupant1, Occupant2,
        OrderNumber, Path, PathToPmd, PathToPmdFile, PersistencyPath, Phone, PostalCode, PostOfficeBox,
        PostOfficeBoxCity, PostOfficeBoxZIPCode, PressureMode, Priority, ProbeType, ProgramName, ProtocolLocation,
        Radiation, RefrigerantAmountStr, RefrigerantId, RefrigerantName, Remark, SerialNumber, ShownSystemID,
        SingleFilename, Sitetype, SOHTPath, Street, StreetAddress, StringAttributeIndex0, StringPropFolder1,
        StringPropFolder2, StringPropFolder3, StringVar11, StringVar12, StringVar13, Substitute1, Substitute2,
        TestReportNumber, Town, TypeName, Zip,
    }
}
