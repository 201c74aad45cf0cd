namespace Obbera.Modules.Instrument.Soldalin {
    using System;
    
    
    internal partial class Obbera_Modules_Instrument_Soldalin {
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string DA_Error_24012 {
            get {
                return ResourceManager.GetString("DA.Error.24012", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string DA_Error_24014 {
            get {
                return ResourceManager.GetString("DA.Error.24014", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string DA_Error_24015 {
            get {
                return ResourceManager.GetString("DA.Error.24015", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string DA_Error_24016 {
            get {
                return ResourceManager.GetString("DA.Error.24016", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string DA_Error_24017 {
            get {
                return ResourceManager.GetString("DA.Error.24017", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string DA_Error_24018 {
            get {
                return ResourceManager.GetString("DA.Error.24018", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string DA_File_BinaryFile_Text {
            get {
                return ResourceManager.GetString("DA.File.BinaryFile.Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string DA_Group_Informations_Text {
            get {
                return ResourceManager.GetString("DA.Group.Informations.Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string DA_Group_Service_Text {
            get {
                return ResourceManager.GetString("DA.Group.Service.Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string DA_Group_Units_Text {
            get {
                return ResourceManager.GetString("DA.Group.Units.Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string DA_Info_ClockFail_Text {
            get {
                return ResourceManager.GetString("DA.Info.ClockFail.Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string DA_Info_ClockOK_Text {
            get {
                return ResourceManager.GetString("DA.Info.ClockOK.Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string DA_Info_PrintText_Text {
            get {
                return ResourceManager.GetString("DA.Info.PrintText.Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string DA_Info_ReadingData_Text {
            get {
                return ResourceManager.GetString("DA.Info.ReadingData.Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string DA_Label_After_Text {
            get {
                return ResourceManager.GetString("DA.Label.After.Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string DA_Label_Amount_Text {
            get {
                return ResourceManager.GetString("DA.Label.Amount.Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string DA_Label_BatteryLevel_Text {
            get {
                return ResourceManager.GetString("DA.Label.BatteryLevel.Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string DA_Label_Before_Text {
            get {
                return ResourceManager.GetString("DA.Label.Before.Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string DA_Label_Correction_Text {
            get {
                return ResourceManager.GetString("DA.Label.Correction.Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string DA_Label_Date_Text {
            get {
                return ResourceManager.GetString("DA.Label.Date.Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string DA_Label_DateTime_Text {
            get {
                return ResourceManager.GetString("DA.Label.DateTime.Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string DA_Label_DeviceDateTime_Text {
            get {
                return ResourceManager.GetString("DA.Label.DeviceDateTime.Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string DA_Label_DeviceType_Text {
            get {
                return ResourceManager.GetString("DA.Label.DeviceType.Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string DA_Label_DifferentUnits_Text {
            get {
                return ResourceManager.GetString("DA.Label.DifferentUnits.Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string DA_Label_EndDate_Text {
            get {
                return ResourceManager.GetString("DA.Label.EndDate.Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string DA_Label_FirmwareDate_Text {
            get {
                return ResourceManager.GetString("DA.Label.FirmwareDate.Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string DA_Label_FirmwareVersion_Text {
            get {
                return ResourceManager.GetString("DA.Label.FirmwareVersion.Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string DA_Label_Footer_Text {
            get {
                return ResourceManager.GetString("DA.Label.Footer.Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string DA_Label_Initial_Text {
            get {
                return ResourceManager.GetString("DA.Label.Initial.Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string DA_Label_Line_Text {
            get {
                return ResourceManager.GetString("DA.Label.Line.Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string DA_Label_Line1_Text {
            get {
                return ResourceManager.GetString("DA.Label.Line1.Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string DA_Label_Line2_Text {
            get {
                return ResourceManager.GetString("DA.Label.Line2.Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string DA_Label_Line3_Text {
            get {
                return ResourceManager.GetString("DA.Label.Line3.Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string DA_Label_Loading_Text {
            get {
                return ResourceManager.GetString("DA.Label.Loading.Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string DA_Label_MemoryUsage_Text {
            get {
                return ResourceManager.GetString("DA.Label.MemoryUsage.Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string DA_Label_MemoryUsed_Text {
            get {
                return ResourceManager.GetString("DA.Label.MemoryUsed.Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string DA_Label_NewRefrigerant_Text {
            get {
                return ResourceManager.GetString("DA.Label.NewRefrigerant.Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string DA_Label_Recipient_Text {
            get {
                return ResourceManager.GetString("DA.Label.Recipient.Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string DA_Label_Seconds_Text {
            get {
                return ResourceManager.GetString("DA.Label.Seconds.Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string DA_Label_SerialNumber_Text {
            get {
                return ResourceManager.GetString("DA.Label.SerialNumber.Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string DA_Label_ShortName_Text {
            get {
                return ResourceManager.GetString("DA.Label.ShortName.Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string DA_Label_ShortNameShort_Text {
            get {
                return ResourceManager.GetString("DA.Label.ShortNameShort.Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string DA_Label_StartDate_Text {
            get {
                return ResourceManager.GetString("DA.Label.StartDate.Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string DA_Label_Unknown_Text {
            get {
                return ResourceManager.GetString("DA.Label.Unknown.Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string DA_Label_Unloading_Text {
            get {
                return ResourceManager.GetString("DA.Label.Unloading.Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string DA_Name_ConfigurationVellevia_Text {
            get {
                return ResourceManager.GetString("DA.Name.ConfigurationVellevia.Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string DA_Print_Email_Text {
            get {
                return ResourceManager.GetString("DA.Print.Email.Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string DA_Print_EndDate_Text {
            get {
                return ResourceManager.GetString("DA.Print.EndDate.Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string DA_Print_Fax_Text {
            get {
                return ResourceManager.GetString("DA.Print.Fax.Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string DA_Print_Homepage_Text {
            get {
                return ResourceManager.GetString("DA.Print.Homepage.Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string DA_Print_Mobile_Text {
            get {
                return ResourceManager.GetString("DA.Print.Mobile.Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string DA_Print_Phone_Text {
            get {
                return ResourceManager.GetString("DA.Print.Phone.Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string DA_Print_StartDate_Text {
            get {
                return ResourceManager.GetString("DA.Print.StartDate.Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Connected.
        /// </summary>
        internal static string DA_State_Connected {
            get {
                return ResourceManager.GetString("DA.State.Connected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No PC commands.
        /// </summary>
        internal static string DA_State_NoPCCommands {
            get {
                return ResourceManager.GetString("DA.State.NoPCCommands", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Not Connected.
        /// </summary>
        internal static string DA_State_NotConnected {
            get {
                return ResourceManager.GetString("DA.State.NotConnected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Power off.
        /// </summary>
        internal static string DA_State_PowerOff {
            get {
                return ResourceManager.GetString("DA.State.PowerOff", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Searching device….
        /// </summary>
        internal static string DA_State_SearchingDevice {
            get {
                return ResourceManager.GetString("DA.State.SearchingDevice", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Device.
        /// </summary>
        internal static string DA_Tab_Device_Text {
            get {
                return ResourceManager.GetString("DA.Tab.Device.Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Memory.
        /// </summary>
        internal static string DA_Tab_Memory_Text {
            get {
                return ResourceManager.GetString("DA.Tab.Memory.Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Printing.
        /// </summary>
        internal static string DA_Tab_PrintText_Text {
            get {
                return ResourceManager.GetString("DA.Tab.PrintText.Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to txt.
        /// </summary>
        internal static string DA_TxtFile {
            get {
                return ResourceManager.GetString("DA.TxtFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to zip.
        /// </summary>
        internal static string DA_ZIPFile {
            get {
                return ResourceManager.GetString("DA.ZIPFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Add.
        /// </summary>
        internal static string DE_Button_Add_Text {
            get {
                return ResourceManager.GetString("DE.Button.Add.Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Delete all events (All instruments are searched. All instruments must be turned on&lt;br&gt;and must not be busy with measurement data.).
        /// </summary>
        internal static string DE_Button_AddAll_Help {
            get {
                return ResourceManager.GetString("DE.Button.AddAll.Help", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Add all.
        /// </summary>
        internal static string DE_Button_AddAll_Text {
            get {
                return ResourceManager.GetString("DE.Button.AddAll.Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Delete selected event.
        /// </summary>
        internal static string DE_Button_AddOne_Help {
            get {
                return ResourceManager.GetString("DE.Button.AddOne.Help", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Add one.
        /// </summary>
        internal static string DE_Button_AddOne_Text {
            get {
                return ResourceManager.GetString("DE.Button.AddOne.Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Save the settings to the instrument (The instrument must be turned on&lt;br&gt;and not busy with an measurement and this software must be connected to the instrument.).
        /// </summary>
        internal static string DE_Button_Apply_Help {
            get {
                return ResourceManager.GetString("DE.Button.Apply.Help", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Apply.
        /// </summary>
        internal static string DE_Button_Apply_Text {
            get {
                return ResourceManager.GetString("DE.Button.Apply.Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Delete.
        /// </summary>
        internal static string DE_Button_Delete_Text {
            get {
                return ResourceManager.GetString("DE.Button.Delete.Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Delete all events (All instruments are searched.  All instruments must be turned on&lt;br&gt;and must not be busy with measurement data.).
        /// </summary>
        internal static string DE_Button_DeleteAll_Help {
            get {
                return ResourceManager.GetString("DE.Button.DeleteAll.Help", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Delete all.
        /// </summary>
        internal static string DE_Button_DeleteAll_Text {
            get {
                return ResourceManager.GetString("DE.Button.DeleteAll.Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Delete selected event.
        /// </summary>
        internal static string DE_Button_DeleteOne_Help {
            get {
                return ResourceManager.GetString("DE.Button.DeleteOne.Help", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Delete one.
        /// </summary>
        internal static string DE_Button_DeleteOne_Text {
            get {
                return ResourceManager.GetString("DE.Button.DeleteOne.Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Move emails down..
        /// </summary>
        internal static string DE_Button_Down_Help {
            get {
                return ResourceManager.GetString("DE.Button.Down.Help", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Down.
        /// </summary>
        internal static string DE_Button_Down_Text {
            get {
                return ResourceManager.GetString("DE.Button.Down.Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Export.
        /// </summary>
        internal static string DE_Button_Export_Text {
            get {
                return ResourceManager.GetString("DE.Button.Export.Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Export.
        /// </summary>
        internal static string DE_Button_ExportMemory_Text {
            get {
                return ResourceManager.GetString("DE.Button.ExportMemory.Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Delete all settings and logged data from the device.
        /// </summary>
        internal static string DE_Button_FactoryReset_Help {
            get {
                return ResourceManager.GetString("DE.Button.FactoryReset.Help", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Default settings.
        /// </summary>
        internal static string DE_Button_FactoryReset_Text {
            get {
                return ResourceManager.GetString("DE.Button.FactoryReset.Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Import.
        /// </summary>
        internal static string DE_Button_ImportMemory_Text {
            get {
                return ResourceManager.GetString("DE.Button.ImportMemory.Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Locations.
        /// </summary>
        internal static string DE_Button_Location_Text {
            get {
                return ResourceManager.GetString("DE.Button.Location.Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to OK.
        /// </summary>
        internal static string DE_Button_OK_Text {
            get {
                return ResourceManager.GetString("DE.Button.OK.Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Open contact list.
        /// </summary>
        internal static string DE_Button_Owner_Help {
            get {
                return ResourceManager.GetString("DE.Button.Owner.Help", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Owner.
        /// </summary>
        internal static string DE_Button_Owner_Text {
            get {
                return ResourceManager.GetString("DE.Button.Owner.Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Print.
        /// </summary>
        internal static string DE_Button_Print_Text {
            get {
                return ResourceManager.GetString("DE.Button.Print.Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Save.
        /// </summary>
        internal static string DE_Button_Save_Text {
            get {
                return ResourceManager.GetString("DE.Button.Save.Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Search.
        /// </summary>
        internal static string DE_Button_Search_Text {
            get {
                return ResourceManager.GetString("DE.Button.Search.Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Synchronize data and time of the instrument with the data and time of the PC.
        /// </summary>
        internal static string DE_Button_Synchronize_Help {
            get {
                return ResourceManager.GetString("DE.Button.Synchronize.Help", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Synchronize instrument clock.
        /// </summary>
        internal static string DE_Button_Synchronize_Text {
            get {
                return ResourceManager.GetString("DE.Button.Synchronize.Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Move emails up..
        /// </summary>
        internal static string DE_Button_Up_Help {
            get {
                return ResourceManager.GetString("DE.Button.Up.Help", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Up.
        /// </summary>
        internal static string DE_Button_Up_Text {
            get {
                return ResourceManager.GetString("DE.Button.Up.Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Copy all units to all &quot;to be deleted&quot; events (All instruments are searched. All instruments must be turned on and must not be busy with measurement data. Then tranfere the units to the instruemnts without unsaved changes.).
        /// </summary>
        internal static string DE_Button_UpdateDeviceUnits_Help {
            get {
                return ResourceManager.GetString("DE.Button.UpdateDeviceUnits.Help", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Transfer units to all unsaved events.
        /// </summary>
        internal static string DE_Button_UpdateDeviceUnits_Text {
            get {
                return ResourceManager.GetString("DE.Button.UpdateDeviceUnits.Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Customer number.
        /// </summary>
        internal static string DE_Check_Customer_Text {
            get {
                return ResourceManager.GetString("DE.Check.Customer.Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Location.
        /// </summary>
        internal static string DE_Check_Location_Text {
            get {
                return ResourceManager.GetString("DE.Check.Location.Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Amount.
        /// </summary>
        internal static string DE_Column_Amount_Text {
            get {
                return ResourceManager.GetString("DE.Column.Amount.Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Execution date.
        /// </summary>
        internal static string DE_Column_ExecutionDate_Text {
            get {
                return ResourceManager.GetString("DE.Column.ExecutionDate.Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Recipient.
        /// </summary>
        internal static string DE_Column_Recipient_Text {
            get {
                return ResourceManager.GetString("DE.Column.Recipient.Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Short name.
        /// </summary>
        internal static string DE_Column_ShortName_Text {
            get {
                return ResourceManager.GetString("DE.Column.ShortName.Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to After.
        /// </summary>
        internal static string DE_Column_StockAfter_Text {
            get {
                return ResourceManager.GetString("DE.Column.StockAfter.Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Before.
        /// </summary>
        internal static string DE_Column_StockBefore_Text {
            get {
                return ResourceManager.GetString("DE.Column.StockBefore.Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Type.
        /// </summary>
        internal static string DE_Column_Type_Text {
            get {
                return ResourceManager.GetString("DE.Column.Type.Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Address book contains no emails.
        /// </summary>
        internal static string DE_Error_24000 {
            get {
                return ResourceManager.GetString("DE.Error.24000", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Invalid HTTP format.
        /// </summary>
        internal static string DE_Error_24001 {
            get {
                return ResourceManager.GetString("DE.Error.24001", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Invalid email address.
        /// </summary>
        internal static string DE_Error_24002 {
            get {
                return ResourceManager.GetString("DE.Error.24002", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Invalid email distribution list.
        /// </summary>
        internal static string DE_Error_24003 {
            get {
                return ResourceManager.GetString("DE.Error.24003", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to File %1 not found..
        /// </summary>
        internal static string DE_Error_24005 {
            get {
                return ResourceManager.GetString("DE.Error.24005", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to An error occured when trying to read the file %1..
        /// </summary>
        internal static string DE_Error_24006 {
            get {
                return ResourceManager.GetString("DE.Error.24006", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Invalid phone number.
        /// </summary>
        internal static string DE_Error_24010 {
            get {
                return ResourceManager.GetString("DE.Error.24010", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Invalid emailaddress.
        /// </summary>
        internal static string DE_Error_24011 {
            get {
                return ResourceManager.GetString("DE.Error.24011", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Invalid telefaxnumber.
        /// </summary>
        internal static string DE_Error_24012 {
            get {
                return ResourceManager.GetString("DE.Error.24012", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Invalid webpage address.
        /// </summary>
        internal static string DE_Error_24014 {
            get {
                return ResourceManager.GetString("DE.Error.24014", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Invalid mobile number.
        /// </summary>
        internal static string DE_Error_24015 {
            get {
                return ResourceManager.GetString("DE.Error.24015", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Start date must be before the end date..
        /// </summary>
        internal static string DE_Error_24016 {
            get {
                return ResourceManager.GetString("DE.Error.24016", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Invalid email distribution list should be second line.
        /// </summary>
        internal static string DE_Error_24017 {
            get {
                return ResourceManager.GetString("DE.Error.24017", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Invalid email distribution list should not be last.
        /// </summary>
        internal static string DE_Error_24018 {
            get {
                return ResourceManager.GetString("DE.Error.24018", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to bin.
        /// </summary>
        internal static string DE_File_BinaryFile_Text {
            get {
                return ResourceManager.GetString("DE.File.BinaryFile.Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Informations.
        /// </summary>
        internal static string DE_Group_Informations_Text {
            get {
                return ResourceManager.GetString("DE.Group.Informations.Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Services.
        /// </summary>
        internal static string DE_Group_Service_Text {
            get {
                return ResourceManager.GetString("DE.Group.Service.Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Units.
        /// </summary>
        internal static string DE_Group_Units_Text {
            get {
                return ResourceManager.GetString("DE.Group.Units.Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Clock failure.
        /// </summary>
        internal static string DE_Info_ClockFail_Text {
            get {
                return ResourceManager.GetString("DE.Info.ClockFail.Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Battery should be checked.
        /// </summary>
        internal static string DE_Info_ClockOK_Text {
            get {
                return ResourceManager.GetString("DE.Info.ClockOK.Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Completing...
        /// </summary>
        internal static string DE_Info_PrintText_Text {
            get {
                return ResourceManager.GetString("DE.Info.PrintText.Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Reading...
        /// </summary>
        internal static string DE_Info_ReadingData_Text {
            get {
                return ResourceManager.GetString("DE.Info.ReadingData.Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to After.
        /// </summary>
        internal static string DE_Label_After_Text {
            get {
                return ResourceManager.GetString("DE.Label.After.Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Amount.
        /// </summary>
        internal static string DE_Label_Amount_Text {
            get {
                return ResourceManager.GetString("DE.Label.Amount.Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to B.level.
        /// </summary>
        internal static string DE_Label_BatteryLevel_Text {
            get {
                return ResourceManager.GetString("DE.Label.BatteryLevel.Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Before.
        /// </summary>
        internal static string DE_Label_Before_Text {
            get {
                return ResourceManager.GetString("DE.Label.Before.Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Correction (x.xx).
        /// </summary>
        internal static string DE_Label_Correction_Text {
            get {
                return ResourceManager.GetString("DE.Label.Correction.Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Date.
        /// </summary>
        internal static string DE_Label_Date_Text {
            get {
                return ResourceManager.GetString("DE.Label.Date.Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Date and time.
        /// </summary>
        internal static string DE_Label_DateTime_Text {
            get {
                return ResourceManager.GetString("DE.Label.DateTime.Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Actual device time.
        /// </summary>
        internal static string DE_Label_DeviceDateTime_Text {
            get {
                return ResourceManager.GetString("DE.Label.DeviceDateTime.Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Device type.
        /// </summary>
        internal static string DE_Label_DeviceType_Text {
            get {
                return ResourceManager.GetString("DE.Label.DeviceType.Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The following units are used on the instrument:.
        /// </summary>
        internal static string DE_Label_DifferentUnits_Text {
            get {
                return ResourceManager.GetString("DE.Label.DifferentUnits.Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to End date.
        /// </summary>
        internal static string DE_Label_EndDate_Text {
            get {
                return ResourceManager.GetString("DE.Label.EndDate.Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Date.
        /// </summary>
        internal static string DE_Label_FirmwareDate_Text {
            get {
                return ResourceManager.GetString("DE.Label.FirmwareDate.Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Version.
        /// </summary>
        internal static string DE_Label_FirmwareVersion_Text {
            get {
                return ResourceManager.GetString("DE.Label.FirmwareVersion.Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Footer.
        /// </summary>
        internal static string DE_Label_Footer_Text {
            get {
                return ResourceManager.GetString("DE.Label.Footer.Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Initi.
        /// </summary>
        internal static string DE_Label_Initial_Text {
            get {
                return ResourceManager.GetString("DE.Label.Initial.Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Line.
        /// </summary>
        internal static string DE_Label_Line_Text {
            get {
                return ResourceManager.GetString("DE.Label.Line.Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 1.
        /// </summary>
        internal static string DE_Label_Line1_Text {
            get {
                return ResourceManager.GetString("DE.Label.Line1.Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 2.
        /// </summary>
        internal static string DE_Label_Line2_Text {
            get {
                return ResourceManager.GetString("DE.Label.Line2.Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 3.
        /// </summary>
        internal static string DE_Label_Line3_Text {
            get {
                return ResourceManager.GetString("DE.Label.Line3.Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Loading...
        /// </summary>
        internal static string DE_Label_Loading_Text {
            get {
                return ResourceManager.GetString("DE.Label.Loading.Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Storage capacity.
        /// </summary>
        internal static string DE_Label_MemoryUsage_Text {
            get {
                return ResourceManager.GetString("DE.Label.MemoryUsage.Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Storage capacity.
        /// </summary>
        internal static string DE_Label_MemoryUsed_Text {
            get {
                return ResourceManager.GetString("DE.Label.MemoryUsed.Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Actual refrigerant.
        /// </summary>
        internal static string DE_Label_NewRefrigerant_Text {
            get {
                return ResourceManager.GetString("DE.Label.NewRefrigerant.Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Recipient(s).
        /// </summary>
        internal static string DE_Label_Recipient_Text {
            get {
                return ResourceManager.GetString("DE.Label.Recipient.Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Seconds.
        /// </summary>
        internal static string DE_Label_Seconds_Text {
            get {
                return ResourceManager.GetString("DE.Label.Seconds.Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Serial number.
        /// </summary>
        internal static string DE_Label_SerialNumber_Text {
            get {
                return ResourceManager.GetString("DE.Label.SerialNumber.Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Short name.
        /// </summary>
        internal static string DE_Label_ShortName_Text {
            get {
                return ResourceManager.GetString("DE.Label.ShortName.Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to S.name.
        /// </summary>
        internal static string DE_Label_ShortNameShort_Text {
            get {
                return ResourceManager.GetString("DE.Label.ShortNameShort.Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Start date.
        /// </summary>
        internal static string DE_Label_StartDate_Text {
            get {
                return ResourceManager.GetString("DE.Label.StartDate.Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unknown.
        /// </summary>
        internal static string DE_Label_Unknown_Text {
            get {
                return ResourceManager.GetString("DE.Label.Unknown.Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Printing Instrument data...
        /// </summary>
        internal static string DE_Label_Unloading_Text {
            get {
                return ResourceManager.GetString("DE.Label.Unloading.Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Configuration Obbera 480.
        /// </summary>
        internal static string DE_Name_ConfigurationVellevia_Text {
            get {
                return ResourceManager.GetString("DE.Name.ConfigurationVellevia.Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Mail.
        /// </summary>
        internal static string DE_Print_Email_Text {
            get {
                return ResourceManager.GetString("DE.Print.Email.Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to End.
        /// </summary>
        internal static string DE_Print_EndDate_Text {
            get {
                return ResourceManager.GetString("DE.Print.EndDate.Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Fax.
        /// </summary>
        internal static string DE_Print_Fax_Text {
            get {
                return ResourceManager.GetString("DE.Print.Fax.Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Web.
        /// </summary>
        internal static string DE_Print_Homepage_Text {
            get {
                return ResourceManager.GetString("DE.Print.Homepage.Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Mobil.
        /// </summary>
        internal static string DE_Print_Mobile_Text {
            get {
                return ResourceManager.GetString("DE.Print.Mobile.Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Tel.
        /// </summary>
        internal static string DE_Print_Phone_Text {
            get {
                return ResourceManager.GetString("DE.Print.Phone.Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Start.
        /// </summary>
        internal static string DE_Print_StartDate_Text {
            get {
                return ResourceManager.GetString("DE.Print.StartDate.Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Connected.
        /// </summary>
        internal static string DE_State_Connected {
            get {
                return ResourceManager.GetString("DE.State.Connected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No PC commands.
        /// </summary>
        internal static string DE_State_NoPCCommands {
            get {
                return ResourceManager.GetString("DE.State.NoPCCommands", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Not connected.
        /// </summary>
        internal static string DE_State_NotConnected {
            get {
                return ResourceManager.GetString("DE.State.NotConnected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Power off.
        /// </summary>
        internal static string DE_State_PowerOff {
            get {
                return ResourceManager.GetString("DE.State.PowerOff", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Searching device…..
        /// </summary>
        internal static string DE_State_SearchingDevice {
            get {
                return ResourceManager.GetString("DE.State.SearchingDevice", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Device.
        /// </summary>
        internal static string DE_Tab_Device_Text {
            get {
                return ResourceManager.GetString("DE.Tab.Device.Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Memory.
        /// </summary>
        internal static string DE_Tab_Memory_Text {
            get {
                return ResourceManager.GetString("DE.Tab.Memory.Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Print.
        /// </summary>
        internal static string DE_Tab_PrintText_Text {
            get {
                return ResourceManager.GetString("DE.Tab.PrintText.Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to txt.
        /// </summary>
        internal static string DE_TxtFile {
            get {
                return ResourceManager.GetString("DE.TxtFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to zip.
        /// </summary>
        internal static string DE_ZIPFile {
            get {
                return ResourceManager.GetString("DE.ZIPFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Add.
        /// </summary>
        internal static string EL_Button_Add_Text {
            get {
                return ResourceManager.GetString("EL.Button.Add.Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Delete all events (Alle Instrumente&lt;br&gt;werden durchsucht. Alle Instrumente müssen angeschaltet sein.).
        /// </summary>
        internal static string EL_Button_AddAll_Help {
            get {
                return ResourceManager.GetString("EL.Button.AddAll.Help", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Add all.
        /// </summary>
        internal static string EL_Button_AddAll_Text {
            get {
                return ResourceManager.GetString("EL.Button.AddAll.Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Delete selected event.
        /// </summary>
        internal static string EL_Button_AddOne_Help {
            get {
                return ResourceManager.GetString("EL.Button.AddOne.Help", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Add one.
        /// </summary>
        internal static string EL_Button_AddOne_Text {
            get {
                return ResourceManager.GetString("EL.Button.AddOne.Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Save the settings to the instrument (The instrument must be turned on&lt;br&gt;and not busy with an measurement and this software must be connected to the instrument.).
        /// </summary>
        internal static string EL_Button_Apply_Help {
            get {
                return ResourceManager.GetString("EL.Button.Apply.Help", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Apply.
        /// </summary>
        internal static string EL_Button_Apply_Text {
            get {
                return ResourceManager.GetString("EL.Button.Apply.Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Delete.
        /// </summary>
        internal static string EL_Button_Delete_Text {
            get {
                return ResourceManager.GetString("EL.Button.Delete.Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Delete all events (Allinstrumente&lt;br&gt; werden durchsucht. Alle Instrumemnte müssen angeschaltet sein.).
        /// </summary>
        internal static string EL_Button_DeleteAll_Help {
            get {
                return ResourceManager.GetString("EL.Button.DeleteAll.Help", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Delete all.
        /// </summary>
        internal static string EL_Button_DeleteAll_Text {
            get {
                return ResourceManager.GetString("EL.Button.DeleteAll.Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Delete selected event.
        /// </summary>
        internal static string EL_Button_DeleteOne_Help {
            get {
                return ResourceManager.GetString("EL.Button.DeleteOne.Help", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Delete one.
        /// </summary>
        internal static string EL_Button_DeleteOne_Text {
            get {
                return ResourceManager.GetString("EL.Button.DeleteOne.Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Move emails down..
        /// </summary>
        internal static string EL_Button_Down_Help {
            get {
                return ResourceManager.GetString("EL.Button.Down.Help", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Down.
        /// </summary>
        internal static string EL_Button_Down_Text {
            get {
                return ResourceManager.GetString("EL.Button.Down.Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Export.
        /// </summary>
        internal static string EL_Button_Export_Text {
            get {
                return ResourceManager.GetString("EL.Button.Export.Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Export.
        /// </summary>
        internal static string EL_Button_ExportMemory_Text {
            get {
                return ResourceManager.GetString("EL.Button.ExportMemory.Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Reset to instrument defaults. All data on the instrument will be deleted.
        /// </summary>
        internal static string EL_Button_FactoryReset_Help {
            get {
                return ResourceManager.GetString("EL.Button.FactoryReset.Help", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Reset to defaults.
        /// </summary>
        internal static string EL_Button_FactoryReset_Text {
            get {
                return ResourceManager.GetString("EL.Button.FactoryReset.Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Import.
        /// </summary>
        internal static string EL_Button_ImportMemory_Text {
            get {
                return ResourceManager.GetString("EL.Button.ImportMemory.Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Locations.
        /// </summary>
        internal static string EL_Button_Location_Text {
            get {
                return ResourceManager.GetString("EL.Button.Location.Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to OK.
        /// </summary>
        internal static string EL_Button_OK_Text {
            get {
                return ResourceManager.GetString("EL.Button.OK.Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Open contact list.
        /// </summary>
        internal static string EL_Button_Owner_Help {
            get {
                return ResourceManager.GetString("EL.Button.Owner.Help", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Owner.
        /// </summary>
        internal static string EL_Button_Owner_Text {
            get {
                return ResourceManager.GetString("EL.Button.Owner.Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Print.
        /// </summary>
        internal static string EL_Button_Print_Text {
            get {
                return ResourceManager.GetString("EL.Button.Print.Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Save.
        /// </summary>
        internal static string EL_Button_Save_Text {
            get {
                return ResourceManager.GetString("EL.Button.Save.Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Search.
        /// </summary>
        internal static string EL_Button_Search_Text {
            get {
                return ResourceManager.GetString("EL.Button.Search.Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Synchronize data and time of the instrument with the data and time of the PC.
        /// </summary>
        internal static string EL_Button_Synchronize_Help {
            get {
                return ResourceManager.GetString("EL.Button.Synchronize.Help", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Synchronize instrument clock.
        /// </summary>
        internal static string EL_Button_Synchronize_Text {
            get {
                return ResourceManager.GetString("EL.Button.Synchronize.Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Move emails up..
        /// </summary>
        internal static string EL_Button_Up_Help {
            get {
                return ResourceManager.GetString("EL.Button.Up.Help", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Up.
        /// </summary>
        internal static string EL_Button_Up_Text {
            get {
                return ResourceManager.GetString("EL.Button.Up.Text", resourceCulture);
            }
        }
    }
}
