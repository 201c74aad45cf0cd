namespace Obbera.Modules.Instrument.Soldalin {
    using System;
    
    
    internal partial class Obbera_Modules_Instrument_Soldalin {
        
        internal static string NL_BE_Error_24005 {
            get {
                return ResourceManager.GetString("NL_BE.Error.24005", resourceCulture);
            }
        }
        
        internal static string NL_BE_Error_24006 {
            get {
                return ResourceManager.GetString("NL_BE.Error.24006", resourceCulture);
            }
        }
        
        internal static string NL_BE_Error_24010 {
            get {
                return ResourceManager.GetString("NL_BE.Error.24010", resourceCulture);
            }
        }
        
        internal static string NL_BE_Error_24011 {
            get {
                return ResourceManager.GetString("NL_BE.Error.24011", resourceCulture);
            }
        }
        
        internal static string NL_BE_Error_24012 {
            get {
                return ResourceManager.GetString("NL_BE.Error.24012", resourceCulture);
            }
        }
        
        internal static string NL_BE_Error_24014 {
            get {
                return ResourceManager.GetString("NL_BE.Error.24014", resourceCulture);
            }
        }
        
        internal static string NL_BE_Error_24015 {
            get {
                return ResourceManager.GetString("NL_BE.Error.24015", resourceCulture);
            }
        }
        
        internal static string NL_BE_Error_24016 {
            get {
                return ResourceManager.GetString("NL_BE.Error.24016", resourceCulture);
            }
        }
        
        internal static string NL_BE_Error_24017 {
            get {
                return ResourceManager.GetString("NL_BE.Error.24017", resourceCulture);
            }
        }
        
        internal static string NL_BE_Error_24018 {
            get {
                return ResourceManager.GetString("NL_BE.Error.24018", resourceCulture);
            }
        }
        
        internal static string NL_BE_File_BinaryFile_Text {
            get {
                return ResourceManager.GetString("NL_BE.File.BinaryFile.Text", resourceCulture);
            }
        }
        
        internal static string NL_BE_Group_Informations_Text {
            get {
                return ResourceManager.GetString("NL_BE.Group.Informations.Text", resourceCulture);
            }
        }
        
        internal static string NL_BE_Group_Service_Text {
            get {
                return ResourceManager.GetString("NL_BE.Group.Service.Text", resourceCulture);
            }
        }
        
        internal static string NL_BE_Group_Units_Text {
            get {
                return ResourceManager.GetString("NL_BE.Group.Units.Text", resourceCulture);
            }
        }
        
        internal static string NL_BE_Info_ClockFail_Text {
            get {
                return ResourceManager.GetString("NL_BE.Info.ClockFail.Text", resourceCulture);
            }
        }
        
        internal static string NL_BE_Info_ClockOK_Text {
            get {
                return ResourceManager.GetString("NL_BE.Info.ClockOK.Text", resourceCulture);
            }
        }
        
        internal static string NL_BE_Info_PrintText_Text {
            get {
                return ResourceManager.GetString("NL_BE.Info.PrintText.Text", resourceCulture);
            }
        }
        
        internal static string NL_BE_Info_ReadingData_Text {
            get {
                return ResourceManager.GetString("NL_BE.Info.ReadingData.Text", resourceCulture);
            }
        }
        
        internal static string NL_BE_Label_After_Text {
            get {
                return ResourceManager.GetString("NL_BE.Label.After.Text", resourceCulture);
            }
        }
        
        internal static string NL_BE_Label_Amount_Text {
            get {
                return ResourceManager.GetString("NL_BE.Label.Amount.Text", resourceCulture);
            }
        }
        
        internal static string NL_BE_Label_BatteryLevel_Text {
            get {
                return ResourceManager.GetString("NL_BE.Label.BatteryLevel.Text", resourceCulture);
            }
        }
        
        internal static string NL_BE_Label_Before_Text {
            get {
                return ResourceManager.GetString("NL_BE.Label.Before.Text", resourceCulture);
            }
        }
        
        internal static string NL_BE_Label_Correction_Text {
            get {
                return ResourceManager.GetString("NL_BE.Label.Correction.Text", resourceCulture);
            }
        }
        
        internal static string NL_BE_Label_Date_Text {
            get {
                return ResourceManager.GetString("NL_BE.Label.Date.Text", resourceCulture);
            }
        }
        
        internal static string NL_BE_Label_DateTime_Text {
            get {
                return ResourceManager.GetString("NL_BE.Label.DateTime.Text", resourceCulture);
            }
        }
        
        internal static string NL_BE_Label_DeviceDateTime_Text {
            get {
                return ResourceManager.GetString("NL_BE.Label.DeviceDateTime.Text", resourceCulture);
            }
        }
        
        internal static string NL_BE_Label_DeviceType_Text {
            get {
                return ResourceManager.GetString("NL_BE.Label.DeviceType.Text", resourceCulture);
            }
        }
        
        internal static string NL_BE_Label_DifferentUnits_Text {
            get {
                return ResourceManager.GetString("NL_BE.Label.DifferentUnits.Text", resourceCulture);
            }
        }
        
        internal static string NL_BE_Label_EndDate_Text {
            get {
                return ResourceManager.GetString("NL_BE.Label.EndDate.Text", resourceCulture);
            }
        }
        
        internal static string NL_BE_Label_FirmwareDate_Text {
            get {
                return ResourceManager.GetString("NL_BE.Label.FirmwareDate.Text", resourceCulture);
            }
        }
        
        internal static string NL_BE_Label_FirmwareVersion_Text {
            get {
                return ResourceManager.GetString("NL_BE.Label.FirmwareVersion.Text", resourceCulture);
            }
        }
        
        internal static string NL_BE_Label_Footer_Text {
            get {
                return ResourceManager.GetString("NL_BE.Label.Footer.Text", resourceCulture);
            }
        }
        
        internal static string NL_BE_Label_Initial_Text {
            get {
                return ResourceManager.GetString("NL_BE.Label.Initial.Text", resourceCulture);
            }
        }
        
        internal static string NL_BE_Label_Line_Text {
            get {
                return ResourceManager.GetString("NL_BE.Label.Line.Text", resourceCulture);
            }
        }
        
        internal static string NL_BE_Label_Line1_Text {
            get {
                return ResourceManager.GetString("NL_BE.Label.Line1.Text", resourceCulture);
            }
        }
        
        internal static string NL_BE_Label_Line2_Text {
            get {
                return ResourceManager.GetString("NL_BE.Label.Line2.Text", resourceCulture);
            }
        }
        
        internal static string NL_BE_Label_Line3_Text {
            get {
                return ResourceManager.GetString("NL_BE.Label.Line3.Text", resourceCulture);
            }
        }
        
        internal static string NL_BE_Label_Loading_Text {
            get {
                return ResourceManager.GetString("NL_BE.Label.Loading.Text", resourceCulture);
            }
        }
        
        internal static string NL_BE_Label_MemoryUsage_Text {
            get {
                return ResourceManager.GetString("NL_BE.Label.MemoryUsage.Text", resourceCulture);
            }
        }
        
        internal static string NL_BE_Label_MemoryUsed_Text {
            get {
                return ResourceManager.GetString("NL_BE.Label.MemoryUsed.Text", resourceCulture);
            }
        }
        
        internal static string NL_BE_Label_NewRefrigerant_Text {
            get {
                return ResourceManager.GetString("NL_BE.Label.NewRefrigerant.Text", resourceCulture);
            }
        }
        
        internal static string NL_BE_Label_Recipient_Text {
            get {
                return ResourceManager.GetString("NL_BE.Label.Recipient.Text", resourceCulture);
            }
        }
        
        internal static string NL_BE_Label_Seconds_Text {
            get {
                return ResourceManager.GetString("NL_BE.Label.Seconds.Text", resourceCulture);
            }
        }
        
        internal static string NL_BE_Label_SerialNumber_Text {
            get {
                return ResourceManager.GetString("NL_BE.Label.SerialNumber.Text", resourceCulture);
            }
        }
        
        internal static string NL_BE_Label_ShortName_Text {
            get {
                return ResourceManager.GetString("NL_BE.Label.ShortName.Text", resourceCulture);
            }
        }
        
        internal static string NL_BE_Label_ShortNameShort_Text {
            get {
                return ResourceManager.GetString("NL_BE.Label.ShortNameShort.Text", resourceCulture);
            }
        }
        
        internal static string NL_BE_Label_StartDate_Text {
            get {
                return ResourceManager.GetString("NL_BE.Label.StartDate.Text", resourceCulture);
            }
        }
        
        internal static string NL_BE_Label_Unknown_Text {
            get {
                return ResourceManager.GetString("NL_BE.Label.Unknown.Text", resourceCulture);
            }
        }
        
        internal static string NL_BE_Label_Unloading_Text {
            get {
                return ResourceManager.GetString("NL_BE.Label.Unloading.Text", resourceCulture);
            }
        }
        
        internal static string NL_BE_Name_ConfigurationVellevia_Text {
            get {
                return ResourceManager.GetString("NL_BE.Name.ConfigurationVellevia.Text", resourceCulture);
            }
        }
        
        internal static string NL_BE_Print_Email_Text {
            get {
                return ResourceManager.GetString("NL_BE.Print.Email.Text", resourceCulture);
            }
        }
        
        internal static string NL_BE_Print_EndDate_Text {
            get {
                return ResourceManager.GetString("NL_BE.Print.EndDate.Text", resourceCulture);
            }
        }
        
        internal static string NL_BE_Print_Fax_Text {
            get {
                return ResourceManager.GetString("NL_BE.Print.Fax.Text", resourceCulture);
            }
        }
        
        internal static string NL_BE_Print_Homepage_Text {
            get {
                return ResourceManager.GetString("NL_BE.Print.Homepage.Text", resourceCulture);
            }
        }
        
        internal static string NL_BE_Print_Mobile_Text {
            get {
                return ResourceManager.GetString("NL_BE.Print.Mobile.Text", resourceCulture);
            }
        }
        
        internal static string NL_BE_Print_Phone_Text {
            get {
                return ResourceManager.GetString("NL_BE.Print.Phone.Text", resourceCulture);
            }
        }
        
        internal static string NL_BE_Print_StartDate_Text {
            get {
                return ResourceManager.GetString("NL_BE.Print.StartDate.Text", resourceCulture);
            }
        }
        
        internal static string NL_BE_State_Connected {
            get {
                return ResourceManager.GetString("NL_BE.State.Connected", resourceCulture);
            }
        }
        
        internal static string NL_BE_State_NoPCCommands {
            get {
                return ResourceManager.GetString("NL_BE.State.NoPCCommands", resourceCulture);
            }
        }
        
        internal static string NL_BE_State_NotConnected {
            get {
                return ResourceManager.GetString("NL_BE.State.NotConnected", resourceCulture);
            }
        }
        
        internal static string NL_BE_State_PowerOff {
            get {
                return ResourceManager.GetString("NL_BE.State.PowerOff", resourceCulture);
            }
        }
        
        internal static string NL_BE_State_SearchingDevice {
            get {
                return ResourceManager.GetString("NL_BE.State.SearchingDevice", resourceCulture);
            }
        }
        
        internal static string NL_BE_Tab_Device_Text {
            get {
                return ResourceManager.GetString("NL_BE.Tab.Device.Text", resourceCulture);
            }
        }
        
        internal static string NL_BE_Tab_Memory_Text {
            get {
                return ResourceManager.GetString("NL_BE.Tab.Memory.Text", resourceCulture);
            }
        }
        
        internal static string NL_BE_Tab_PrintText_Text {
            get {
                return ResourceManager.GetString("NL_BE.Tab.PrintText.Text", resourceCulture);
            }
        }
        
        internal static string NL_BE_TxtFile {
            get {
                return ResourceManager.GetString("NL_BE.TxtFile", resourceCulture);
            }
        }
        
        internal static string NL_BE_ZIPFile {
            get {
                return ResourceManager.GetString("NL_BE.ZIPFile", resourceCulture);
            }
        }
        
        internal static string NL_Button_Add_Text {
            get {
                return ResourceManager.GetString("NL.Button.Add.Text", resourceCulture);
            }
        }
        
        internal static string NL_Button_AddAll_Help {
            get {
                return ResourceManager.GetString("NL.Button.AddAll.Help", resourceCulture);
            }
        }
        
        internal static string NL_Button_AddAll_Text {
            get {
                return ResourceManager.GetString("NL.Button.AddAll.Text", resourceCulture);
            }
        }
        
        internal static string NL_Button_AddOne_Help {
            get {
                return ResourceManager.GetString("NL.Button.AddOne.Help", resourceCulture);
            }
        }
        
        internal static string NL_Button_AddOne_Text {
            get {
                return ResourceManager.GetString("NL.Button.AddOne.Text", resourceCulture);
            }
        }
        
        internal static string NL_Button_Apply_Help {
            get {
                return ResourceManager.GetString("NL.Button.Apply.Help", resourceCulture);
            }
        }
        
        internal static string NL_Button_Apply_Text {
            get {
                return ResourceManager.GetString("NL.Button.Apply.Text", resourceCulture);
            }
        }
        
        internal static string NL_Button_Delete_Text {
            get {
                return ResourceManager.GetString("NL.Button.Delete.Text", resourceCulture);
            }
        }
        
        internal static string NL_Button_DeleteAll_Help {
            get {
                return ResourceManager.GetString("NL.Button.DeleteAll.Help", resourceCulture);
            }
        }
        
        internal static string NL_Button_DeleteAll_Text {
            get {
                return ResourceManager.GetString("NL.Button.DeleteAll.Text", resourceCulture);
            }
        }
        
        internal static string NL_Button_DeleteOne_Help {
            get {
                return ResourceManager.GetString("NL.Button.DeleteOne.Help", resourceCulture);
            }
        }
        
        internal static string NL_Button_DeleteOne_Text {
            get {
                return ResourceManager.GetString("NL.Button.DeleteOne.Text", resourceCulture);
            }
        }
        
        internal static string NL_Button_Down_Help {
            get {
                return ResourceManager.GetString("NL.Button.Down.Help", resourceCulture);
            }
        }
        
        internal static string NL_Button_Down_Text {
            get {
                return ResourceManager.GetString("NL.Button.Down.Text", resourceCulture);
            }
        }
        
        internal static string NL_Button_Export_Text {
            get {
                return ResourceManager.GetString("NL.Button.Export.Text", resourceCulture);
            }
        }
        
        internal static string NL_Button_ExportMemory_Text {
            get {
                return ResourceManager.GetString("NL.Button.ExportMemory.Text", resourceCulture);
            }
        }
        
        internal static string NL_Button_FactoryReset_Help {
            get {
                return ResourceManager.GetString("NL.Button.FactoryReset.Help", resourceCulture);
            }
        }
        
        internal static string NL_Button_FactoryReset_Text {
            get {
                return ResourceManager.GetString("NL.Button.FactoryReset.Text", resourceCulture);
            }
        }
        
        internal static string NL_Button_ImportMemory_Text {
            get {
                return ResourceManager.GetString("NL.Button.ImportMemory.Text", resourceCulture);
            }
        }
        
        internal static string NL_Button_Location_Text {
            get {
                return ResourceManager.GetString("NL.Button.Location.Text", resourceCulture);
            }
        }
        
        internal static string NL_Button_OK_Text {
            get {
                return ResourceManager.GetString("NL.Button.OK.Text", resourceCulture);
            }
        }
        
        internal static string NL_Button_Owner_Help {
            get {
                return ResourceManager.GetString("NL.Button.Owner.Help", resourceCulture);
            }
        }
        
        internal static string NL_Button_Owner_Text {
            get {
                return ResourceManager.GetString("NL.Button.Owner.Text", resourceCulture);
            }
        }
        
        internal static string NL_Button_Print_Text {
            get {
                return ResourceManager.GetString("NL.Button.Print.Text", resourceCulture);
            }
        }
        
        internal static string NL_Button_Save_Text {
            get {
                return ResourceManager.GetString("NL.Button.Save.Text", resourceCulture);
            }
        }
        
        internal static string NL_Button_Search_Text {
            get {
                return ResourceManager.GetString("NL.Button.Search.Text", resourceCulture);
            }
        }
        
        internal static string NL_Button_Synchronize_Help {
            get {
                return ResourceManager.GetString("NL.Button.Synchronize.Help", resourceCulture);
            }
        }
        
        internal static string NL_Button_Synchronize_Text {
            get {
                return ResourceManager.GetString("NL.Button.Synchronize.Text", resourceCulture);
            }
        }
        
        internal static string NL_Button_Up_Help {
            get {
                return ResourceManager.GetString("NL.Button.Up.Help", resourceCulture);
            }
        }
        
        internal static string NL_Button_Up_Text {
            get {
                return ResourceManager.GetString("NL.Button.Up.Text", resourceCulture);
            }
        }
        
        internal static string NL_Button_UpdateDeviceUnits_Help {
            get {
                return ResourceManager.GetString("NL.Button.UpdateDeviceUnits.Help", resourceCulture);
            }
        }
        
        internal static string NL_Button_UpdateDeviceUnits_Text {
            get {
                return ResourceManager.GetString("NL.Button.UpdateDeviceUnits.Text", resourceCulture);
            }
        }
        
        internal static string NL_Check_Customer_Text {
            get {
                return ResourceManager.GetString("NL.Check.Customer.Text", resourceCulture);
            }
        }
        
        internal static string NL_Check_Location_Text {
            get {
                return ResourceManager.GetString("NL.Check.Location.Text", resourceCulture);
            }
        }
        
        internal static string NL_Column_Amount_Text {
            get {
                return ResourceManager.GetString("NL.Column.Amount.Text", resourceCulture);
            }
        }
        
        internal static string NL_Column_ExecutionDate_Text {
            get {
                return ResourceManager.GetString("NL.Column.ExecutionDate.Text", resourceCulture);
            }
        }
        
        internal static string NL_Column_Recipient_Text {
            get {
                return ResourceManager.GetString("NL.Column.Recipient.Text", resourceCulture);
            }
        }
        
        internal static string NL_Column_ShortName_Text {
            get {
                return ResourceManager.GetString("NL.Column.ShortName.Text", resourceCulture);
            }
        }
        
        internal static string NL_Column_StockAfter_Text {
            get {
                return ResourceManager.GetString("NL.Column.StockAfter.Text", resourceCulture);
            }
        }
        
        internal static string NL_Column_StockBefore_Text {
            get {
                return ResourceManager.GetString("NL.Column.StockBefore.Text", resourceCulture);
            }
        }
        
        internal static string NL_Column_Type_Text {
            get {
                return ResourceManager.GetString("NL.Column.Type.Text", resourceCulture);
            }
        }
        
        internal static string NL_Error_24000 {
            get {
                return ResourceManager.GetString("NL.Error.24000", resourceCulture);
            }
        }
        
        internal static string NL_Error_24001 {
            get {
                return ResourceManager.GetString("NL.Error.24001", resourceCulture);
            }
        }
        
        internal static string NL_Error_24002 {
            get {
                return ResourceManager.GetString("NL.Error.24002", resourceCulture);
            }
        }
        
        internal static string NL_Error_24003 {
            get {
                return ResourceManager.GetString("NL.Error.24003", resourceCulture);
            }
        }
        
        internal static string NL_Error_24005 {
            get {
                return ResourceManager.GetString("NL.Error.24005", resourceCulture);
            }
        }
        
        internal static string NL_Error_24006 {
            get {
                return ResourceManager.GetString("NL.Error.24006", resourceCulture);
            }
        }
        
        internal static string NL_Error_24010 {
            get {
                return ResourceManager.GetString("NL.Error.24010", resourceCulture);
            }
        }
        
        internal static string NL_Error_24011 {
            get {
                return ResourceManager.GetString("NL.Error.24011", resourceCulture);
            }
        }
        
        internal static string NL_Error_24012 {
            get {
                return ResourceManager.GetString("NL.Error.24012", resourceCulture);
            }
        }
        
        internal static string NL_Error_24014 {
            get {
                return ResourceManager.GetString("NL.Error.24014", resourceCulture);
            }
        }
        
        internal static string NL_Error_24015 {
            get {
                return ResourceManager.GetString("NL.Error.24015", resourceCulture);
            }
        }
        
        internal static string NL_Error_24016 {
            get {
                return ResourceManager.GetString("NL.Error.24016", resourceCulture);
            }
        }
        
        internal static string NL_Error_24017 {
            get {
                return ResourceManager.GetString("NL.Error.24017", resourceCulture);
            }
        }
        
        internal static string NL_Error_24018 {
            get {
                return ResourceManager.GetString("NL.Error.24018", resourceCulture);
            }
        }
        
        internal static string NL_File_BinaryFile_Text {
            get {
                return ResourceManager.GetString("NL.File.BinaryFile.Text", resourceCulture);
            }
        }
        
        internal static string NL_Group_Informations_Text {
            get {
                return ResourceManager.GetString("NL.Group.Informations.Text", resourceCulture);
            }
        }
        
        internal static string NL_Group_Service_Text {
            get {
                return ResourceManager.GetString("NL.Group.Service.Text", resourceCulture);
            }
        }
        
        internal static string NL_Group_Units_Text {
            get {
                return ResourceManager.GetString("NL.Group.Units.Text", resourceCulture);
            }
        }
        
        internal static string NL_Info_ClockFail_Text {
            get {
                return ResourceManager.GetString("NL.Info.ClockFail.Text", resourceCulture);
            }
        }
        
        internal static string NL_Info_ClockOK_Text {
            get {
                return ResourceManager.GetString("NL.Info.ClockOK.Text", resourceCulture);
            }
        }
        
        internal static string NL_Info_PrintText_Text {
            get {
                return ResourceManager.GetString("NL.Info.PrintText.Text", resourceCulture);
            }
        }
        
        internal static string NL_Info_ReadingData_Text {
            get {
                return ResourceManager.GetString("NL.Info.ReadingData.Text", resourceCulture);
            }
        }
        
        internal static string NL_Label_After_Text {
            get {
                return ResourceManager.GetString("NL.Label.After.Text", resourceCulture);
            }
        }
        
        internal static string NL_Label_Amount_Text {
            get {
                return ResourceManager.GetString("NL.Label.Amount.Text", resourceCulture);
            }
        }
        
        internal static string NL_Label_BatteryLevel_Text {
            get {
                return ResourceManager.GetString("NL.Label.BatteryLevel.Text", resourceCulture);
            }
        }
        
        internal static string NL_Label_Before_Text {
            get {
                return ResourceManager.GetString("NL.Label.Before.Text", resourceCulture);
            }
        }
        
        internal static string NL_Label_Correction_Text {
            get {
                return ResourceManager.GetString("NL.Label.Correction.Text", resourceCulture);
            }
        }
        
        internal static string NL_Label_Date_Text {
            get {
                return ResourceManager.GetString("NL.Label.Date.Text", resourceCulture);
            }
        }
        
        internal static string NL_Label_DateTime_Text {
            get {
                return ResourceManager.GetString("NL.Label.DateTime.Text", resourceCulture);
            }
        }
        
        internal static string NL_Label_DeviceDateTime_Text {
            get {
                return ResourceManager.GetString("NL.Label.DeviceDateTime.Text", resourceCulture);
            }
        }
        
        internal static string NL_Label_DeviceType_Text {
            get {
                return ResourceManager.GetString("NL.Label.DeviceType.Text", resourceCulture);
            }
        }
        
        internal static string NL_Label_DifferentUnits_Text {
            get {
                return ResourceManager.GetString("NL.Label.DifferentUnits.Text", resourceCulture);
            }
        }
        
        internal static string NL_Label_EndDate_Text {
            get {
                return ResourceManager.GetString("NL.Label.EndDate.Text", resourceCulture);
            }
        }
        
        internal static string NL_Label_FirmwareDate_Text {
            get {
                return ResourceManager.GetString("NL.Label.FirmwareDate.Text", resourceCulture);
            }
        }
        
        internal static string NL_Label_FirmwareVersion_Text {
            get {
                return ResourceManager.GetString("NL.Label.FirmwareVersion.Text", resourceCulture);
            }
        }
        
        internal static string NL_Label_Footer_Text {
            get {
                return ResourceManager.GetString("NL.Label.Footer.Text", resourceCulture);
            }
        }
        
        internal static string NL_Label_Initial_Text {
            get {
                return ResourceManager.GetString("NL.Label.Initial.Text", resourceCulture);
            }
        }
        
        internal static string NL_Label_Line_Text {
            get {
                return ResourceManager.GetString("NL.Label.Line.Text", resourceCulture);
            }
        }
        
        internal static string NL_Label_Line1_Text {
            get {
                return ResourceManager.GetString("NL.Label.Line1.Text", resourceCulture);
            }
        }
        
        internal static string NL_Label_Line2_Text {
            get {
                return ResourceManager.GetString("NL.Label.Line2.Text", resourceCulture);
            }
        }
        
        internal static string NL_Label_Line3_Text {
            get {
                return ResourceManager.GetString("NL.Label.Line3.Text", resourceCulture);
            }
        }
        
        internal static string NL_Label_Loading_Text {
            get {
                return ResourceManager.GetString("NL.Label.Loading.Text", resourceCulture);
            }
        }
        
        internal static string NL_Label_MemoryUsage_Text {
            get {
                return ResourceManager.GetString("NL.Label.MemoryUsage.Text", resourceCulture);
            }
        }
        
        internal static string NL_Label_MemoryUsed_Text {
            get {
                return ResourceManager.GetString("NL.Label.MemoryUsed.Text", resourceCulture);
            }
        }
        
        internal static string NL_Label_NewRefrigerant_Text {
            get {
                return ResourceManager.GetString("NL.Label.NewRefrigerant.Text", resourceCulture);
            }
        }
        
        internal static string NL_Label_Recipient_Text {
            get {
                return ResourceManager.GetString("NL.Label.Recipient.Text", resourceCulture);
            }
        }
        
        internal static string NL_Label_Seconds_Text {
            get {
                return ResourceManager.GetString("NL.Label.Seconds.Text", resourceCulture);
            }
        }
        
        internal static string NL_Label_SerialNumber_Text {
            get {
                return ResourceManager.GetString("NL.Label.SerialNumber.Text", resourceCulture);
            }
        }
        
        internal static string NL_Label_ShortName_Text {
            get {
                return ResourceManager.GetString("NL.Label.ShortName.Text", resourceCulture);
            }
        }
        
        internal static string NL_Label_ShortNameShort_Text {
            get {
                return ResourceManager.GetString("NL.Label.ShortNameShort.Text", resourceCulture);
            }
        }
        
        internal static string NL_Label_StartDate_Text {
            get {
                return ResourceManager.GetString("NL.Label.StartDate.Text", resourceCulture);
            }
        }
        
        internal static string NL_Label_Unknown_Text {
            get {
                return ResourceManager.GetString("NL.Label.Unknown.Text", resourceCulture);
            }
        }
        
        internal static string NL_Label_Unloading_Text {
            get {
                return ResourceManager.GetString("NL.Label.Unloading.Text", resourceCulture);
            }
        }
        
        internal static string NL_Name_ConfigurationVellevia_Text {
            get {
                return ResourceManager.GetString("NL.Name.ConfigurationVellevia.Text", resourceCulture);
            }
        }
        
        internal static string NL_Print_Email_Text {
            get {
                return ResourceManager.GetString("NL.Print.Email.Text", resourceCulture);
            }
        }
        
        internal static string NL_Print_EndDate_Text {
            get {
                return ResourceManager.GetString("NL.Print.EndDate.Text", resourceCulture);
            }
        }
        
        internal static string NL_Print_Fax_Text {
            get {
                return ResourceManager.GetString("NL.Print.Fax.Text", resourceCulture);
            }
        }
        
        internal static string NL_Print_Homepage_Text {
            get {
                return ResourceManager.GetString("NL.Print.Homepage.Text", resourceCulture);
            }
        }
        
        internal static string NL_Print_Mobile_Text {
            get {
                return ResourceManager.GetString("NL.Print.Mobile.Text", resourceCulture);
            }
        }
        
        internal static string NL_Print_Phone_Text {
            get {
                return ResourceManager.GetString("NL.Print.Phone.Text", resourceCulture);
            }
        }
        
        internal static string NL_Print_StartDate_Text {
            get {
                return ResourceManager.GetString("NL.Print.StartDate.Text", resourceCulture);
            }
        }
        
        internal static string NL_State_Connected {
            get {
                return ResourceManager.GetString("NL.State.Connected", resourceCulture);
            }
        }
        
        internal static string NL_State_NoPCCommands {
            get {
                return ResourceManager.GetString("NL.State.NoPCCommands", resourceCulture);
            }
        }
        
        internal static string NL_State_NotConnected {
            get {
                return ResourceManager.GetString("NL.State.NotConnected", resourceCulture);
            }
        }
        
        internal static string NL_State_PowerOff {
            get {
                return ResourceManager.GetString("NL.State.PowerOff", resourceCulture);
            }
        }
        
        internal static string NL_State_SearchingDevice {
            get {
                return ResourceManager.GetString("NL.State.SearchingDevice", resourceCulture);
            }
        }
        
        internal static string NL_Tab_Device_Text {
            get {
                return ResourceManager.GetString("NL.Tab.Device.Text", resourceCulture);
            }
        }
        
        internal static string NL_Tab_Memory_Text {
            get {
                return ResourceManager.GetString("NL.Tab.Memory.Text", resourceCulture);
            }
        }
        
        internal static string NL_Tab_PrintText_Text {
            get {
                return ResourceManager.GetString("NL.Tab.PrintText.Text", resourceCulture);
            }
        }
        
        internal static string NL_TxtFile {
            get {
                return ResourceManager.GetString("NL.TxtFile", resourceCulture);
            }
        }
        
        internal static string NL_ZIPFile {
            get {
                return ResourceManager.GetString("NL.ZIPFile", resourceCulture);
            }
        }
        
        internal static string PL_Button_Add_Text {
            get {
                return ResourceManager.GetString("PL.Button.Add.Text", resourceCulture);
            }
        }
        
        internal static string PL_Button_AddAll_Help {
            get {
                return ResourceManager.GetString("PL.Button.AddAll.Help", resourceCulture);
            }
        }
        
        internal static string PL_Button_AddAll_Text {
            get {
                return ResourceManager.GetString("PL.Button.AddAll.Text", resourceCulture);
            }
        }
        
        internal static string PL_Button_AddOne_Help {
            get {
                return ResourceManager.GetString("PL.Button.AddOne.Help", resourceCulture);
            }
        }
        
        internal static string PL_Button_AddOne_Text {
            get {
                return ResourceManager.GetString("PL.Button.AddOne.Text", resourceCulture);
            }
        }
        
        internal static string PL_Button_Apply_Help {
            get {
                return ResourceManager.GetString("PL.Button.Apply.Help", resourceCulture);
            }
        }
        
        internal static string PL_Button_Apply_Text {
            get {
                return ResourceManager.GetString("PL.Button.Apply.Text", resourceCulture);
            }
        }
        
        internal static string PL_Button_Delete_Text {
            get {
                return ResourceManager.GetString("PL.Button.Delete.Text", resourceCulture);
            }
        }
        
        internal static string PL_Button_DeleteAll_Help {
            get {
                return ResourceManager.GetString("PL.Button.DeleteAll.Help", resourceCulture);
            }
        }
        
        internal static string PL_Button_DeleteAll_Text {
            get {
                return ResourceManager.GetString("PL.Button.DeleteAll.Text", resourceCulture);
            }
        }
        
        internal static string PL_Button_DeleteOne_Help {
            get {
                return ResourceManager.GetString("PL.Button.DeleteOne.Help", resourceCulture);
            }
        }
        
        internal static string PL_Button_DeleteOne_Text {
            get {
                return ResourceManager.GetString("PL.Button.DeleteOne.Text", resourceCulture);
            }
        }
        
        internal static string PL_Button_Down_Help {
            get {
                return ResourceManager.GetString("PL.Button.Down.Help", resourceCulture);
            }
        }
        
        internal static string PL_Button_Down_Text {
            get {
                return ResourceManager.GetString("PL.Button.Down.Text", resourceCulture);
            }
        }
        
        internal static string PL_Button_Export_Text {
            get {
                return ResourceManager.GetString("PL.Button.Export.Text", resourceCulture);
            }
        }
        
        internal static string PL_Button_ExportMemory_Text {
            get {
                return ResourceManager.GetString("PL.Button.ExportMemory.Text", resourceCulture);
            }
        }
        
        internal static string PL_Button_FactoryReset_Help {
            get {
                return ResourceManager.GetString("PL.Button.FactoryReset.Help", resourceCulture);
            }
        }
        
        internal static string PL_Button_FactoryReset_Text {
            get {
                return ResourceManager.GetString("PL.Button.FactoryReset.Text", resourceCulture);
            }
        }
        
        internal static string PL_Button_ImportMemory_Text {
            get {
                return ResourceManager.GetString("PL.Button.ImportMemory.Text", resourceCulture);
            }
        }
        
        internal static string PL_Button_Location_Text {
            get {
                return ResourceManager.GetString("PL.Button.Location.Text", resourceCulture);
            }
        }
    }
}
