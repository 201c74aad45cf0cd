namespace Obbera.Modules.Instrument.Soldalin {
    using System;
    
    internal partial class Obbera_Modules_Instrument_Soldalin {
        
        internal static string EL_Button_UpdateDeviceUnits_Help {
            get {
                return ResourceManager.GetString("EL.Button.UpdateDeviceUnits.Help", resourceCulture);
            }
        }
        
        internal static string EL_Button_UpdateDeviceUnits_Text {
            get {
                return ResourceManager.GetString("EL.Button.UpdateDeviceUnits.Text", resourceCulture);
            }
        }
        
        internal static string EL_Check_Customer_Text {
            get {
                return ResourceManager.GetString("EL.Check.Customer.Text", resourceCulture);
            }
        }
        
        internal static string EL_Check_Location_Text {
            get {
                return ResourceManager.GetString("EL.Check.Location.Text", resourceCulture);
            }
        }
        
        internal static string EL_Column_Amount_Text {
            get {
                return ResourceManager.GetString("EL.Column.Amount.Text", resourceCulture);
            }
        }
        
        internal static string EL_Column_ExecutionDate_Text {
            get {
                return ResourceManager.GetString("EL.Column.ExecutionDate.Text", resourceCulture);
            }
        }
        
        internal static string EL_Column_Recipient_Text {
            get {
                return ResourceManager.GetString("EL.Column.Recipient.Text", resourceCulture);
            }
        }
        
        internal static string EL_Column_ShortName_Text {
            get {
                return ResourceManager.GetString("EL.Column.ShortName.Text", resourceCulture);
            }
        }
        
        internal static string EL_Column_StockAfter_Text {
            get {
                return ResourceManager.GetString("EL.Column.StockAfter.Text", resourceCulture);
            }
        }
        
        internal static string EL_Column_StockBefore_Text {
            get {
                return ResourceManager.GetString("EL.Column.StockBefore.Text", resourceCulture);
            }
        }
        
        internal static string EL_Column_Type_Text {
            get {
                return ResourceManager.GetString("EL.Column.Type.Text", resourceCulture);
            }
        }
        
        internal static string EL_Error_24000 {
            get {
                return ResourceManager.GetString("EL.Error.24000", resourceCulture);
            }
        }
        
        internal static string EL_Error_24001 {
            get {
                return ResourceManager.GetString("EL.Error.24001", resourceCulture);
            }
        }
        
        internal static string EL_Error_24002 {
            get {
                return ResourceManager.GetString("EL.Error.24002", resourceCulture);
            }
        }
        
        internal static string EL_Error_24003 {
            get {
                return ResourceManager.GetString("EL.Error.24003", resourceCulture);
            }
        }
        
        internal static string EL_Error_24005 {
            get {
                return ResourceManager.GetString("EL.Error.24005", resourceCulture);
            }
        }
        
        internal static string EL_Error_24006 {
            get {
                return ResourceManager.GetString("EL.Error.24006", resourceCulture);
            }
        }
        
        internal static string EL_Error_24010 {
            get {
                return ResourceManager.GetString("EL.Error.24010", resourceCulture);
            }
        }
        
        internal static string EL_Error_24011 {
            get {
                return ResourceManager.GetString("EL.Error.24011", resourceCulture);
            }
        }
        
        internal static string EL_Error_24012 {
            get {
                return ResourceManager.GetString("EL.Error.24012", resourceCulture);
            }
        }
        
        internal static string EL_Error_24014 {
            get {
                return ResourceManager.GetString("EL.Error.24014", resourceCulture);
            }
        }
        
        internal static string EL_Error_24015 {
            get {
                return ResourceManager.GetString("EL.Error.24015", resourceCulture);
            }
        }
        
        internal static string EL_Error_24016 {
            get {
                return ResourceManager.GetString("EL.Error.24016", resourceCulture);
            }
        }
        
        internal static string EL_Error_24017 {
            get {
                return ResourceManager.GetString("EL.Error.24017", resourceCulture);
            }
        }
        
        internal static string EL_Error_24018 {
            get {
                return ResourceManager.GetString("EL.Error.24018", resourceCulture);
            }
        }
        
        internal static string EL_File_BinaryFile_Text {
            get {
                return ResourceManager.GetString("EL.File.BinaryFile.Text", resourceCulture);
            }
        }
        
        internal static string EL_Group_Informations_Text {
            get {
                return ResourceManager.GetString("EL.Group.Informations.Text", resourceCulture);
            }
        }
        
        internal static string EL_Group_Service_Text {
            get {
                return ResourceManager.GetString("EL.Group.Service.Text", resourceCulture);
            }
        }
        
        internal static string EL_Group_Units_Text {
            get {
                return ResourceManager.GetString("EL.Group.Units.Text", resourceCulture);
            }
        }
        
        internal static string EL_Info_ClockFail_Text {
            get {
                return ResourceManager.GetString("EL.Info.ClockFail.Text", resourceCulture);
            }
        }
        
        internal static string EL_Info_ClockOK_Text {
            get {
                return ResourceManager.GetString("EL.Info.ClockOK.Text", resourceCulture);
            }
        }
        
        internal static string EL_Info_PrintText_Text {
            get {
                return ResourceManager.GetString("EL.Info.PrintText.Text", resourceCulture);
            }
        }
        
        internal static string EL_Info_ReadingData_Text {
            get {
                return ResourceManager.GetString("EL.Info.ReadingData.Text", resourceCulture);
            }
        }
        
        internal static string EL_Label_After_Text {
            get {
                return ResourceManager.GetString("EL.Label.After.Text", resourceCulture);
            }
        }
        
        internal static string EL_Label_Amount_Text {
            get {
                return ResourceManager.GetString("EL.Label.Amount.Text", resourceCulture);
            }
        }
        
        internal static string EL_Label_BatteryLevel_Text {
            get {
                return ResourceManager.GetString("EL.Label.BatteryLevel.Text", resourceCulture);
            }
        }
        
        internal static string EL_Label_Before_Text {
            get {
                return ResourceManager.GetString("EL.Label.Before.Text", resourceCulture);
            }
        }
        
        internal static string EL_Label_Correction_Text {
            get {
                return ResourceManager.GetString("EL.Label.Correction.Text", resourceCulture);
            }
        }
        
        internal static string EL_Label_Date_Text {
            get {
                return ResourceManager.GetString("EL.Label.Date.Text", resourceCulture);
            }
        }
        
        internal static string EL_Label_DateTime_Text {
            get {
                return ResourceManager.GetString("EL.Label.DateTime.Text", resourceCulture);
            }
        }
        
        internal static string EL_Label_DeviceDateTime_Text {
            get {
                return ResourceManager.GetString("EL.Label.DeviceDateTime.Text", resourceCulture);
            }
        }
        
        internal static string EL_Label_DeviceType_Text {
            get {
                return ResourceManager.GetString("EL.Label.DeviceType.Text", resourceCulture);
            }
        }
        
        internal static string EL_Label_DifferentUnits_Text {
            get {
                return ResourceManager.GetString("EL.Label.DifferentUnits.Text", resourceCulture);
            }
        }
        
        internal static string EL_Label_EndDate_Text {
            get {
                return ResourceManager.GetString("EL.Label.EndDate.Text", resourceCulture);
            }
        }
        
        internal static string EL_Label_FirmwareDate_Text {
            get {
                return ResourceManager.GetString("EL.Label.FirmwareDate.Text", resourceCulture);
            }
        }
        
        internal static string EL_Label_FirmwareVersion_Text {
            get {
                return ResourceManager.GetString("EL.Label.FirmwareVersion.Text", resourceCulture);
            }
        }
        
        internal static string EL_Label_Footer_Text {
            get {
                return ResourceManager.GetString("EL.Label.Footer.Text", resourceCulture);
            }
        }
        
        internal static string EL_Label_Initial_Text {
            get {
                return ResourceManager.GetString("EL.Label.Initial.Text", resourceCulture);
            }
        }
        
        internal static string EL_Label_Line_Text {
            get {
                return ResourceManager.GetString("EL.Label.Line.Text", resourceCulture);
            }
        }
        
        internal static string EL_Label_Line1_Text {
            get {
                return ResourceManager.GetString("EL.Label.Line1.Text", resourceCulture);
            }
        }
        
        internal static string EL_Label_Line2_Text {
            get {
                return ResourceManager.GetString("EL.Label.Line2.Text", resourceCulture);
            }
        }
        
        internal static string EL_Label_Line3_Text {
            get {
                return ResourceManager.GetString("EL.Label.Line3.Text", resourceCulture);
            }
        }
        
        internal static string EL_Label_Loading_Text {
            get {
                return ResourceManager.GetString("EL.Label.Loading.Text", resourceCulture);
            }
        }
        
        internal static string EL_Label_MemoryUsage_Text {
            get {
                return ResourceManager.GetString("EL.Label.MemoryUsage.Text", resourceCulture);
            }
        }
        
        internal static string EL_Label_MemoryUsed_Text {
            get {
                return ResourceManager.GetString("EL.Label.MemoryUsed.Text", resourceCulture);
            }
        }
        
        internal static string EL_Label_NewRefrigerant_Text {
            get {
                return ResourceManager.GetString("EL.Label.NewRefrigerant.Text", resourceCulture);
            }
        }
        
        internal static string EL_Label_Recipient_Text {
            get {
                return ResourceManager.GetString("EL.Label.Recipient.Text", resourceCulture);
            }
        }
        
        internal static string EL_Label_Seconds_Text {
            get {
                return ResourceManager.GetString("EL.Label.Seconds.Text", resourceCulture);
            }
        }
        
        internal static string EL_Label_SerialNumber_Text {
            get {
                return ResourceManager.GetString("EL.Label.SerialNumber.Text", resourceCulture);
            }
        }
        
        internal static string EL_Label_ShortName_Text {
            get {
                return ResourceManager.GetString("EL.Label.ShortName.Text", resourceCulture);
            }
        }
        
        internal static string EL_Label_ShortNameShort_Text {
            get {
                return ResourceManager.GetString("EL.Label.ShortNameShort.Text", resourceCulture);
            }
        }
        
        internal static string EL_Label_StartDate_Text {
            get {
                return ResourceManager.GetString("EL.Label.StartDate.Text", resourceCulture);
            }
        }
        
        internal static string EL_Label_Unknown_Text {
            get {
                return ResourceManager.GetString("EL.Label.Unknown.Text", resourceCulture);
            }
        }
        
        internal static string EL_Label_Unloading_Text {
            get {
                return ResourceManager.GetString("EL.Label.Unloading.Text", resourceCulture);
            }
        }
        
        internal static string EL_Name_ConfigurationVellevia_Text {
            get {
                return ResourceManager.GetString("EL.Name.ConfigurationVellevia.Text", resourceCulture);
            }
        }
        
        internal static string EL_Print_Email_Text {
            get {
                return ResourceManager.GetString("EL.Print.Email.Text", resourceCulture);
            }
        }
        
        internal static string EL_Print_EndDate_Text {
            get {
                return ResourceManager.GetString("EL.Print.EndDate.Text", resourceCulture);
            }
        }
        
        internal static string EL_Print_Fax_Text {
            get {
                return ResourceManager.GetString("EL.Print.Fax.Text", resourceCulture);
            }
        }
        
        internal static string EL_Print_Homepage_Text {
            get {
                return ResourceManager.GetString("EL.Print.Homepage.Text", resourceCulture);
            }
        }
        
        internal static string EL_Print_Mobile_Text {
            get {
                return ResourceManager.GetString("EL.Print.Mobile.Text", resourceCulture);
            }
        }
        
        internal static string EL_Print_Phone_Text {
            get {
                return ResourceManager.GetString("EL.Print.Phone.Text", resourceCulture);
            }
        }
        
        internal static string EL_Print_StartDate_Text {
            get {
                return ResourceManager.GetString("EL.Print.StartDate.Text", resourceCulture);
            }
        }
        
        internal static string EL_State_Connected {
            get {
                return ResourceManager.GetString("EL.State.Connected", resourceCulture);
            }
        }
        
        internal static string EL_State_NoPCCommands {
            get {
                return ResourceManager.GetString("EL.State.NoPCCommands", resourceCulture);
            }
        }
        
        internal static string EL_State_NotConnected {
            get {
                return ResourceManager.GetString("EL.State.NotConnected", resourceCulture);
            }
        }
        
        internal static string EL_State_PowerOff {
            get {
                return ResourceManager.GetString("EL.State.PowerOff", resourceCulture);
            }
        }
        
        internal static string EL_State_SearchingDevice {
            get {
                return ResourceManager.GetString("EL.State.SearchingDevice", resourceCulture);
            }
        }
        
        internal static string EL_Tab_Device_Text {
            get {
                return ResourceManager.GetString("EL.Tab.Device.Text", resourceCulture);
            }
        }
        
        internal static string EL_Tab_Memory_Text {
            get {
                return ResourceManager.GetString("EL.Tab.Memory.Text", resourceCulture);
            }
        }
        
        internal static string EL_Tab_PrintText_Text {
            get {
                return ResourceManager.GetString("EL.Tab.PrintText.Text", resourceCulture);
            }
        }
        
        internal static string EL_TxtFile {
            get {
                return ResourceManager.GetString("EL.TxtFile", resourceCulture);
            }
        }
        
        internal static string EL_ZIPFile {
            get {
                return ResourceManager.GetString("EL.ZIPFile", resourceCulture);
            }
        }
        
        internal static string EN_GB_Button_Add_Text {
            get {
                return ResourceManager.GetString("EN_GB.Button.Add.Text", resourceCulture);
            }
        }
        
        internal static string EN_GB_Button_AddAll_Help {
            get {
                return ResourceManager.GetString("EN_GB.Button.AddAll.Help", resourceCulture);
            }
        }
        
        internal static string EN_GB_Button_AddAll_Text {
            get {
                return ResourceManager.GetString("EN_GB.Button.AddAll.Text", resourceCulture);
            }
        }
        
        internal static string EN_GB_Button_AddOne_Help {
            get {
                return ResourceManager.GetString("EN_GB.Button.AddOne.Help", resourceCulture);
            }
        }
        
        internal static string EN_GB_Button_AddOne_Text {
            get {
                return ResourceManager.GetString("EN_GB.Button.AddOne.Text", resourceCulture);
            }
        }
        
        internal static string EN_GB_Button_Apply_Help {
            get {
                return ResourceManager.GetString("EN_GB.Button.Apply.Help", resourceCulture);
            }
        }
        
        internal static string EN_GB_Button_Apply_Text {
            get {
                return ResourceManager.GetString("EN_GB.Button.Apply.Text", resourceCulture);
            }
        }
        
        internal static string EN_GB_Button_Delete_Text {
            get {
                return ResourceManager.GetString("EN_GB.Button.Delete.Text", resourceCulture);
            }
        }
        
        internal static string EN_GB_Button_DeleteAll_Help {
            get {
                return ResourceManager.GetString("EN_GB.Button.DeleteAll.Help", resourceCulture);
            }
        }
        
        internal static string EN_GB_Button_DeleteAll_Text {
            get {
                return ResourceManager.GetString("EN_GB.Button.DeleteAll.Text", resourceCulture);
            }
        }
        
        internal static string EN_GB_Button_DeleteOne_Help {
            get {
                return ResourceManager.GetString("EN_GB.Button.DeleteOne.Help", resourceCulture);
            }
        }
        
        internal static string EN_GB_Button_DeleteOne_Text {
            get {
                return ResourceManager.GetString("EN_GB.Button.DeleteOne.Text", resourceCulture);
            }
        }
        
        internal static string EN_GB_Button_Down_Help {
            get {
                return ResourceManager.GetString("EN_GB.Button.Down.Help", resourceCulture);
            }
        }
        
        internal static string EN_GB_Button_Down_Text {
            get {
                return ResourceManager.GetString("EN_GB.Button.Down.Text", resourceCulture);
            }
        }
        
        internal static string EN_GB_Button_Export_Text {
            get {
                return ResourceManager.GetString("EN_GB.Button.Export.Text", resourceCulture);
            }
        }
        
        internal static string EN_GB_Button_ExportMemory_Text {
            get {
                return ResourceManager.GetString("EN_GB.Button.ExportMemory.Text", resourceCulture);
            }
        }
        
        internal static string EN_GB_Button_FactoryReset_Help {
            get {
                return ResourceManager.GetString("EN_GB.Button.FactoryReset.Help", resourceCulture);
            }
        }
        
        internal static string EN_GB_Button_FactoryReset_Text {
            get {
                return ResourceManager.GetString("EN_GB.Button.FactoryReset.Text", resourceCulture);
            }
        }
        
        internal static string EN_GB_Button_ImportMemory_Text {
            get {
                return ResourceManager.GetString("EN_GB.Button.ImportMemory.Text", resourceCulture);
            }
        }
        
        internal static string EN_GB_Button_Location_Text {
            get {
                return ResourceManager.GetString("EN_GB.Button.Location.Text", resourceCulture);
            }
        }
        
        internal static string EN_GB_Button_OK_Text {
            get {
                return ResourceManager.GetString("EN_GB.Button.OK.Text", resourceCulture);
            }
        }
        
        internal static string EN_GB_Button_Owner_Help {
            get {
                return ResourceManager.GetString("EN_GB.Button.Owner.Help", resourceCulture);
            }
        }
        
        internal static string EN_GB_Button_Owner_Text {
            get {
                return ResourceManager.GetString("EN_GB.Button.Owner.Text", resourceCulture);
            }
        }
        
        internal static string EN_GB_Button_Print_Text {
            get {
                return ResourceManager.GetString("EN_GB.Button.Print.Text", resourceCulture);
            }
        }
        
        internal static string EN_GB_Button_Save_Text {
            get {
                return ResourceManager.GetString("EN_GB.Button.Save.Text", resourceCulture);
            }
        }
        
        internal static string EN_GB_Button_Search_Text {
            get {
                return ResourceManager.GetString("EN_GB.Button.Search.Text", resourceCulture);
            }
        }
        
        internal static string EN_GB_Button_Synchronize_Help {
            get {
                return ResourceManager.GetString("EN_GB.Button.Synchronize.Help", resourceCulture);
            }
        }
        
        internal static string EN_GB_Button_Synchronize_Text {
            get {
                return ResourceManager.GetString("EN_GB.Button.Synchronize.Text", resourceCulture);
            }
        }
        
        internal static string EN_GB_Button_Up_Help {
            get {
                return ResourceManager.GetString("EN_GB.Button.Up.Help", resourceCulture);
            }
        }
        
        internal static string EN_GB_Button_Up_Text {
            get {
                return ResourceManager.GetString("EN_GB.Button.Up.Text", resourceCulture);
            }
        }
        
        internal static string EN_GB_Button_UpdateDeviceUnits_Help {
            get {
                return ResourceManager.GetString("EN_GB.Button.UpdateDeviceUnits.Help", resourceCulture);
            }
        }
        
        internal static string EN_GB_Button_UpdateDeviceUnits_Text {
            get {
                return ResourceManager.GetString("EN_GB.Button.UpdateDeviceUnits.Text", resourceCulture);
            }
        }
        
        internal static string EN_GB_Check_Customer_Text {
            get {
                return ResourceManager.GetString("EN_GB.Check.Customer.Text", resourceCulture);
            }
        }
        
        internal static string EN_GB_Check_Location_Text {
            get {
                return ResourceManager.GetString("EN_GB.Check.Location.Text", resourceCulture);
            }
        }
        
        internal static string EN_GB_Column_Amount_Text {
            get {
                return ResourceManager.GetString("EN_GB.Column.Amount.Text", resourceCulture);
            }
        }
        
        internal static string EN_GB_Column_ExecutionDate_Text {
            get {
                return ResourceManager.GetString("EN_GB.Column.ExecutionDate.Text", resourceCulture);
            }
        }
        
        internal static string EN_GB_Column_Recipient_Text {
            get {
                return ResourceManager.GetString("EN_GB.Column.Recipient.Text", resourceCulture);
            }
        }
        
        internal static string EN_GB_Column_ShortName_Text {
            get {
                return ResourceManager.GetString("EN_GB.Column.ShortName.Text", resourceCulture);
            }
        }
        
        internal static string EN_GB_Column_StockAfter_Text {
            get {
                return ResourceManager.GetString("EN_GB.Column.StockAfter.Text", resourceCulture);
            }
        }
        
        internal static string EN_GB_Column_StockBefore_Text {
            get {
                return ResourceManager.GetString("EN_GB.Column.StockBefore.Text", resourceCulture);
            }
        }
        
        internal static string EN_GB_Column_Type_Text {
            get {
                return ResourceManager.GetString("EN_GB.Column.Type.Text", resourceCulture);
            }
        }
        
        internal static string EN_GB_Error_24000 {
            get {
                return ResourceManager.GetString("EN_GB.Error.24000", resourceCulture);
            }
        }
        
        internal static string EN_GB_Error_24001 {
            get {
                return ResourceManager.GetString("EN_GB.Error.24001", resourceCulture);
            }
        }
        
        internal static string EN_GB_Error_24002 {
            get {
                return ResourceManager.GetString("EN_GB.Error.24002", resourceCulture);
            }
        }
        
        internal static string EN_GB_Error_24003 {
            get {
                return ResourceManager.GetString("EN_GB.Error.24003", resourceCulture);
            }
        }
        
        internal static string EN_GB_Error_24005 {
            get {
                return ResourceManager.GetString("EN_GB.Error.24005", resourceCulture);
            }
        }
        
        internal static string EN_GB_Error_24006 {
            get {
                return ResourceManager.GetString("EN_GB.Error.24006", resourceCulture);
            }
        }
        
        internal static string EN_GB_Error_24010 {
            get {
                return ResourceManager.GetString("EN_GB.Error.24010", resourceCulture);
            }
        }
        
        internal static string EN_GB_Error_24011 {
            get {
                return ResourceManager.GetString("EN_GB.Error.24011", resourceCulture);
            }
        }
        
        internal static string EN_GB_Error_24012 {
            get {
                return ResourceManager.GetString("EN_GB.Error.24012", resourceCulture);
            }
        }
        
        internal static string EN_GB_Error_24014 {
            get {
                return ResourceManager.GetString("EN_GB.Error.24014", resourceCulture);
            }
        }
        
        internal static string EN_GB_Error_24015 {
            get {
                return ResourceManager.GetString("EN_GB.Error.24015", resourceCulture);
            }
        }
        
        internal static string EN_GB_Error_24016 {
            get {
                return ResourceManager.GetString("EN_GB.Error.24016", resourceCulture);
            }
        }
        
        internal static string EN_GB_Error_24017 {
            get {
                return ResourceManager.GetString("EN_GB.Error.24017", resourceCulture);
            }
        }
        
        internal static string EN_GB_Error_24018 {
            get {
                return ResourceManager.GetString("EN_GB.Error.24018", resourceCulture);
            }
        }
        
        internal static string EN_GB_File_BinaryFile_Text {
            get {
                return ResourceManager.GetString("EN_GB.File.BinaryFile.Text", resourceCulture);
            }
        }
        
        internal static string EN_GB_Group_Informations_Text {
            get {
                return ResourceManager.GetString("EN_GB.Group.Informations.Text", resourceCulture);
            }
        }
        
        internal static string EN_GB_Group_Service_Text {
            get {
                return ResourceManager.GetString("EN_GB.Group.Service.Text", resourceCulture);
            }
        }
        
        internal static string EN_GB_Group_Units_Text {
            get {
                return ResourceManager.GetString("EN_GB.Group.Units.Text", resourceCulture);
            }
        }
        
        internal static string EN_GB_Info_ClockFail_Text {
            get {
                return ResourceManager.GetString("EN_GB.Info.ClockFail.Text", resourceCulture);
            }
        }
        
        internal static string EN_GB_Info_ClockOK_Text {
            get {
                return ResourceManager.GetString("EN_GB.Info.ClockOK.Text", resourceCulture);
            }
        }
        
        internal static string EN_GB_Info_PrintText_Text {
            get {
                return ResourceManager.GetString("EN_GB.Info.PrintText.Text", resourceCulture);
            }
        }
        
        internal static string EN_GB_Info_ReadingData_Text {
            get {
                return ResourceManager.GetString("EN_GB.Info.ReadingData.Text", resourceCulture);
            }
        }
        
        internal static string EN_GB_Label_After_Text {
            get {
                return ResourceManager.GetString("EN_GB.Label.After.Text", resourceCulture);
            }
        }
        
        internal static string EN_GB_Label_Amount_Text {
            get {
                return ResourceManager.GetString("EN_GB.Label.Amount.Text", resourceCulture);
            }
        }
        
        internal static string EN_GB_Label_BatteryLevel_Text {
            get {
                return ResourceManager.GetString("EN_GB.Label.BatteryLevel.Text", resourceCulture);
            }
        }
        
        internal static string EN_GB_Label_Before_Text {
            get {
                return ResourceManager.GetString("EN_GB.Label.Before.Text", resourceCulture);
            }
        }
        
        internal static string EN_GB_Label_Correction_Text {
            get {
                return ResourceManager.GetString("EN_GB.Label.Correction.Text", resourceCulture);
            }
        }
        
        internal static string EN_GB_Label_Date_Text {
            get {
                return ResourceManager.GetString("EN_GB.Label.Date.Text", resourceCulture);
            }
        }
        
        internal static string EN_GB_Label_DateTime_Text {
            get {
                return ResourceManager.GetString("EN_GB.Label.DateTime.Text", resourceCulture);
            }
        }
        
        internal static string EN_GB_Label_DeviceDateTime_Text {
            get {
                return ResourceManager.GetString("EN_GB.Label.DeviceDateTime.Text", resourceCulture);
            }
        }
        
        internal static string EN_GB_Label_DeviceType_Text {
            get {
                return ResourceManager.GetString("EN_GB.Label.DeviceType.Text", resourceCulture);
            }
        }
        
        internal static string EN_GB_Label_DifferentUnits_Text {
            get {
                return ResourceManager.GetString("EN_GB.Label.DifferentUnits.Text", resourceCulture);
            }
        }
        
        internal static string EN_GB_Label_EndDate_Text {
            get {
                return ResourceManager.GetString("EN_GB.Label.EndDate.Text", resourceCulture);
            }
        }
        
        internal static string EN_GB_Label_FirmwareDate_Text {
            get {
                return ResourceManager.GetString("EN_GB.Label.FirmwareDate.Text", resourceCulture);
            }
        }
        
        internal static string EN_GB_Label_FirmwareVersion_Text {
            get {
                return ResourceManager.GetString("EN_GB.Label.FirmwareVersion.Text", resourceCulture);
            }
        }
        
        internal static string EN_GB_Label_Footer_Text {
            get {
                return ResourceManager.GetString("EN_GB.Label.Footer.Text", resourceCulture);
            }
        }
        
        internal static string EN_GB_Label_Initial_Text {
            get {
                return ResourceManager.GetString("EN_GB.Label.Initial.Text", resourceCulture);
            }
        }
        
        internal static string EN_GB_Label_Line_Text {
            get {
                return ResourceManager.GetString("EN_GB.Label.Line.Text", resourceCulture);
            }
        }
        
        internal static string EN_GB_Label_Line1_Text {
            get {
                return ResourceManager.GetString("EN_GB.Label.Line1.Text", resourceCulture);
            }
        }
        
        internal static string EN_GB_Label_Line2_Text {
            get {
                return ResourceManager.GetString("EN_GB.Label.Line2.Text", resourceCulture);
            }
        }
        
        internal static string EN_GB_Label_Line3_Text {
            get {
                return ResourceManager.GetString("EN_GB.Label.Line3.Text", resourceCulture);
            }
        }
        
        internal static string EN_GB_Label_Loading_Text {
            get {
                return ResourceManager.GetString("EN_GB.Label.Loading.Text", resourceCulture);
            }
        }
        
        internal static string EN_GB_Label_MemoryUsage_Text {
            get {
                return ResourceManager.GetString("EN_GB.Label.MemoryUsage.Text", resourceCulture);
            }
        }
        
        internal static string EN_GB_Label_MemoryUsed_Text {
            get {
                return ResourceManager.GetString("EN_GB.Label.MemoryUsed.Text", resourceCulture);
            }
        }
        
        internal static string EN_GB_Label_NewRefrigerant_Text {
            get {
                return ResourceManager.GetString("EN_GB.Label.NewRefrigerant.Text", resourceCulture);
            }
        }
        
        internal static string EN_GB_Label_Recipient_Text {
            get {
                return ResourceManager.GetString("EN_GB.Label.Recipient.Text", resourceCulture);
            }
        }
        
        internal static string EN_GB_Label_Seconds_Text {
            get {
                return ResourceManager.GetString("EN_GB.Label.Seconds.Text", resourceCulture);
            }
        }
        
        internal static string EN_GB_Label_SerialNumber_Text {
            get {
                return ResourceManager.GetString("EN_GB.Label.SerialNumber.Text", resourceCulture);
            }
        }
        
        internal static string EN_GB_Label_ShortName_Text {
            get {
                return ResourceManager.GetString("EN_GB.Label.ShortName.Text", resourceCulture);
            }
        }
        
        internal static string EN_GB_Label_ShortNameShort_Text {
            get {
                return ResourceManager.GetString("EN_GB.Label.ShortNameShort.Text", resourceCulture);
            }
        }
        
        internal static string EN_GB_Label_StartDate_Text {
            get {
                return ResourceManager.GetString("EN_GB.Label.StartDate.Text", resourceCulture);
            }
        }
        
        internal static string EN_GB_Label_Unknown_Text {
            get {
                return ResourceManager.GetString("EN_GB.Label.Unknown.Text", resourceCulture);
            }
        }
        
        internal static string EN_GB_Label_Unloading_Text {
            get {
                return ResourceManager.GetString("EN_GB.Label.Unloading.Text", resourceCulture);
            }
        }
        
        internal static string EN_GB_Name_ConfigurationVellevia_Text {
            get {
                return ResourceManager.GetString("EN_GB.Name.ConfigurationVellevia.Text", resourceCulture);
            }
        }
        
        internal static string EN_GB_Print_Email_Text {
            get {
                return ResourceManager.GetString("EN_GB.Print.Email.Text", resourceCulture);
            }
        }
        
        internal static string EN_GB_Print_EndDate_Text {
            get {
                return ResourceManager.GetString("EN_GB.Print.EndDate.Text", resourceCulture);
            }
        }
        
        internal static string EN_GB_Print_Fax_Text {
            get {
                return ResourceManager.GetString("EN_GB.Print.Fax.Text", resourceCulture);
            }
        }
        
        internal static string EN_GB_Print_Homepage_Text {
            get {
                return ResourceManager.GetString("EN_GB.Print.Homepage.Text", resourceCulture);
            }
        }
        
        internal static string EN_GB_Print_Mobile_Text {
            get {
                return ResourceManager.GetString("EN_GB.Print.Mobile.Text", resourceCulture);
            }
        }
        
        internal static string EN_GB_Print_Phone_Text {
            get {
                return ResourceManager.GetString("EN_GB.Print.Phone.Text", resourceCulture);
            }
        }
        
        internal static string EN_GB_Print_StartDate_Text {
            get {
                return ResourceManager.GetString("EN_GB.Print.StartDate.Text", resourceCulture);
            }
        }
        
        internal static string EN_GB_State_Connected {
            get {
                return ResourceManager.GetString("EN_GB.State.Connected", resourceCulture);
            }
        }
        
        internal static string EN_GB_State_NoPCCommands {
            get {
                return ResourceManager.GetString("EN_GB.State.NoPCCommands", resourceCulture);
            }
        }
        
        internal static string EN_GB_State_NotConnected {
            get {
                return ResourceManager.GetString("EN_GB.State.NotConnected", resourceCulture);
            }
        }
        
        internal static string EN_GB_State_PowerOff {
            get {
                return ResourceManager.GetString("EN_GB.State.PowerOff", resourceCulture);
            }
        }
        
        internal static string EN_GB_State_SearchingDevice {
            get {
                return ResourceManager.GetString("EN_GB.State.SearchingDevice", resourceCulture);
            }
        }
        
        internal static string EN_GB_Tab_Device_Text {
            get {
                return ResourceManager.GetString("EN_GB.Tab.Device.Text", resourceCulture);
            }
        }
        
        internal static string EN_GB_Tab_Memory_Text {
            get {
                return ResourceManager.GetString("EN_GB.Tab.Memory.Text", resourceCulture);
            }
        }
        
        internal static string EN_GB_Tab_PrintText_Text {
            get {
                return ResourceManager.GetString("EN_GB.Tab.PrintText.Text", resourceCulture);
            }
        }
        
        internal static string EN_GB_TxtFile {
            get {
                return ResourceManager.GetString("EN_GB.TxtFile", resourceCulture);
            }
        }
        
        internal static string EN_GB_ZIPFile {
            get {
                return ResourceManager.GetString("EN_GB.ZIPFile", resourceCulture);
            }
        }
        
        internal static string Error_24000 {
            get {
                return ResourceManager.GetString("Error.24000", resourceCulture);
            }
        }
    }
}
