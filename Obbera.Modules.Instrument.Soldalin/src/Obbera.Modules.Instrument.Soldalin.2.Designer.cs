namespace Obbera.Modules.Instrument.Soldalin {
    using System;
    
    
    internal partial class Obbera_Modules_Instrument_Soldalin {
        
        internal static string Error_24001 {
            get {
                return ResourceManager.GetString("Error.24001", resourceCulture);
            }
        }
        
        internal static string Error_24002 {
            get {
                return ResourceManager.GetString("Error.24002", resourceCulture);
            }
        }
        
        internal static string Error_24003 {
            get {
                return ResourceManager.GetString("Error.24003", resourceCulture);
            }
        }
        
        internal static string Error_24005 {
            get {
                return ResourceManager.GetString("Error.24005", resourceCulture);
            }
        }
        
        internal static string Error_24006 {
            get {
                return ResourceManager.GetString("Error.24006", resourceCulture);
            }
        }
        
        internal static string Error_24010 {
            get {
                return ResourceManager.GetString("Error.24010", resourceCulture);
            }
        }
        
        internal static string Error_24011 {
            get {
                return ResourceManager.GetString("Error.24011", resourceCulture);
            }
        }
        
        internal static string Error_24012 {
            get {
                return ResourceManager.GetString("Error.24012", resourceCulture);
            }
        }
        
        internal static string Error_24014 {
            get {
                return ResourceManager.GetString("Error.24014", resourceCulture);
            }
        }
        
        internal static string Error_24015 {
            get {
                return ResourceManager.GetString("Error.24015", resourceCulture);
            }
        }
        
        internal static string Error_24016 {
            get {
                return ResourceManager.GetString("Error.24016", resourceCulture);
            }
        }
        
        internal static string Error_24017 {
            get {
                return ResourceManager.GetString("Error.24017", resourceCulture);
            }
        }
        
        internal static string Error_24018 {
            get {
                return ResourceManager.GetString("Error.24018", resourceCulture);
            }
        }
        
        internal static string ES_Button_Add_Text {
            get {
                return ResourceManager.GetString("ES.Button.Add.Text", resourceCulture);
            }
        }
        
        internal static string ES_Button_AddAll_Help {
            get {
                return ResourceManager.GetString("ES.Button.AddAll.Help", resourceCulture);
            }
        }
        
        internal static string ES_Button_AddAll_Text {
            get {
                return ResourceManager.GetString("ES.Button.AddAll.Text", resourceCulture);
            }
        }
        
        internal static string ES_Button_AddOne_Help {
            get {
                return ResourceManager.GetString("ES.Button.AddOne.Help", resourceCulture);
            }
        }
        
        internal static string ES_Button_AddOne_Text {
            get {
                return ResourceManager.GetString("ES.Button.AddOne.Text", resourceCulture);
            }
        }
        
        internal static string ES_Button_Apply_Help {
            get {
                return ResourceManager.GetString("ES.Button.Apply.Help", resourceCulture);
            }
        }
        
        internal static string ES_Button_Apply_Text {
            get {
                return ResourceManager.GetString("ES.Button.Apply.Text", resourceCulture);
            }
        }
        
        internal static string ES_Button_Delete_Text {
            get {
                return ResourceManager.GetString("ES.Button.Delete.Text", resourceCulture);
            }
        }
        
        internal static string ES_Button_DeleteAll_Help {
            get {
                return ResourceManager.GetString("ES.Button.DeleteAll.Help", resourceCulture);
            }
        }
        
        internal static string ES_Button_DeleteAll_Text {
            get {
                return ResourceManager.GetString("ES.Button.DeleteAll.Text", resourceCulture);
            }
        }
        
        internal static string ES_Button_DeleteOne_Help {
            get {
                return ResourceManager.GetString("ES.Button.DeleteOne.Help", resourceCulture);
            }
        }
        
        internal static string ES_Button_DeleteOne_Text {
            get {
                return ResourceManager.GetString("ES.Button.DeleteOne.Text", resourceCulture);
            }
        }
        
        internal static string ES_Button_Down_Help {
            get {
                return ResourceManager.GetString("ES.Button.Down.Help", resourceCulture);
            }
        }
        
        internal static string ES_Button_Down_Text {
            get {
                return ResourceManager.GetString("ES.Button.Down.Text", resourceCulture);
            }
        }
        
        internal static string ES_Button_Export_Text {
            get {
                return ResourceManager.GetString("ES.Button.Export.Text", resourceCulture);
            }
        }
        
        internal static string ES_Button_ExportMemory_Text {
            get {
                return ResourceManager.GetString("ES.Button.ExportMemory.Text", resourceCulture);
            }
        }
        
        internal static string ES_Button_FactoryReset_Help {
            get {
                return ResourceManager.GetString("ES.Button.FactoryReset.Help", resourceCulture);
            }
        }
        
        internal static string ES_Button_FactoryReset_Text {
            get {
                return ResourceManager.GetString("ES.Button.FactoryReset.Text", resourceCulture);
            }
        }
        
        internal static string ES_Button_ImportMemory_Text {
            get {
                return ResourceManager.GetString("ES.Button.ImportMemory.Text", resourceCulture);
            }
        }
        
        internal static string ES_Button_Location_Text {
            get {
                return ResourceManager.GetString("ES.Button.Location.Text", resourceCulture);
            }
        }
        
        internal static string ES_Button_OK_Text {
            get {
                return ResourceManager.GetString("ES.Button.OK.Text", resourceCulture);
            }
        }
        
        internal static string ES_Button_Owner_Help {
            get {
                return ResourceManager.GetString("ES.Button.Owner.Help", resourceCulture);
            }
        }
        
        internal static string ES_Button_Owner_Text {
            get {
                return ResourceManager.GetString("ES.Button.Owner.Text", resourceCulture);
            }
        }
        
        internal static string ES_Button_Print_Text {
            get {
                return ResourceManager.GetString("ES.Button.Print.Text", resourceCulture);
            }
        }
        
        internal static string ES_Button_Save_Text {
            get {
                return ResourceManager.GetString("ES.Button.Save.Text", resourceCulture);
            }
        }
        
        internal static string ES_Button_Search_Text {
            get {
                return ResourceManager.GetString("ES.Button.Search.Text", resourceCulture);
            }
        }
        
        internal static string ES_Button_Synchronize_Help {
            get {
                return ResourceManager.GetString("ES.Button.Synchronize.Help", resourceCulture);
            }
        }
        
        internal static string ES_Button_Synchronize_Text {
            get {
                return ResourceManager.GetString("ES.Button.Synchronize.Text", resourceCulture);
            }
        }
        
        internal static string ES_Button_Up_Help {
            get {
                return ResourceManager.GetString("ES.Button.Up.Help", resourceCulture);
            }
        }
        
        internal static string ES_Button_Up_Text {
            get {
                return ResourceManager.GetString("ES.Button.Up.Text", resourceCulture);
            }
        }
        
        internal static string ES_Button_UpdateDeviceUnits_Help {
            get {
                return ResourceManager.GetString("ES.Button.UpdateDeviceUnits.Help", resourceCulture);
            }
        }
        
        internal static string ES_Button_UpdateDeviceUnits_Text {
            get {
                return ResourceManager.GetString("ES.Button.UpdateDeviceUnits.Text", resourceCulture);
            }
        }
        
        internal static string ES_Check_Customer_Text {
            get {
                return ResourceManager.GetString("ES.Check.Customer.Text", resourceCulture);
            }
        }
        
        internal static string ES_Check_Location_Text {
            get {
                return ResourceManager.GetString("ES.Check.Location.Text", resourceCulture);
            }
        }
        
        internal static string ES_Column_Amount_Text {
            get {
                return ResourceManager.GetString("ES.Column.Amount.Text", resourceCulture);
            }
        }
        
        internal static string ES_Column_ExecutionDate_Text {
            get {
                return ResourceManager.GetString("ES.Column.ExecutionDate.Text", resourceCulture);
            }
        }
        
        internal static string ES_Column_Recipient_Text {
            get {
                return ResourceManager.GetString("ES.Column.Recipient.Text", resourceCulture);
            }
        }
        
        internal static string ES_Column_ShortName_Text {
            get {
                return ResourceManager.GetString("ES.Column.ShortName.Text", resourceCulture);
            }
        }
        
        internal static string ES_Column_StockAfter_Text {
            get {
                return ResourceManager.GetString("ES.Column.StockAfter.Text", resourceCulture);
            }
        }
        
        internal static string ES_Column_StockBefore_Text {
            get {
                return ResourceManager.GetString("ES.Column.StockBefore.Text", resourceCulture);
            }
        }
        
        internal static string ES_Column_Type_Text {
            get {
                return ResourceManager.GetString("ES.Column.Type.Text", resourceCulture);
            }
        }
        
        internal static string ES_Error_24000 {
            get {
                return ResourceManager.GetString("ES.Error.24000", resourceCulture);
            }
        }
        
        internal static string ES_Error_24001 {
            get {
                return ResourceManager.GetString("ES.Error.24001", resourceCulture);
            }
        }
        
        internal static string ES_Error_24002 {
            get {
                return ResourceManager.GetString("ES.Error.24002", resourceCulture);
            }
        }
        
        internal static string ES_Error_24003 {
            get {
                return ResourceManager.GetString("ES.Error.24003", resourceCulture);
            }
        }
        
        internal static string ES_Error_24005 {
            get {
                return ResourceManager.GetString("ES.Error.24005", resourceCulture);
            }
        }
        
        internal static string ES_Error_24006 {
            get {
                return ResourceManager.GetString("ES.Error.24006", resourceCulture);
            }
        }
        
        internal static string ES_Error_24010 {
            get {
                return ResourceManager.GetString("ES.Error.24010", resourceCulture);
            }
        }
        
        internal static string ES_Error_24011 {
            get {
                return ResourceManager.GetString("ES.Error.24011", resourceCulture);
            }
        }
        
        internal static string ES_Error_24012 {
            get {
                return ResourceManager.GetString("ES.Error.24012", resourceCulture);
            }
        }
        
        internal static string ES_Error_24014 {
            get {
                return ResourceManager.GetString("ES.Error.24014", resourceCulture);
            }
        }
        
        internal static string ES_Error_24015 {
            get {
                return ResourceManager.GetString("ES.Error.24015", resourceCulture);
            }
        }
        
        internal static string ES_Error_24016 {
            get {
                return ResourceManager.GetString("ES.Error.24016", resourceCulture);
            }
        }
        
        internal static string ES_Error_24017 {
            get {
                return ResourceManager.GetString("ES.Error.24017", resourceCulture);
            }
        }
        
        internal static string ES_Error_24018 {
            get {
                return ResourceManager.GetString("ES.Error.24018", resourceCulture);
            }
        }
        
        internal static string ES_File_BinaryFile_Text {
            get {
                return ResourceManager.GetString("ES.File.BinaryFile.Text", resourceCulture);
            }
        }
        
        internal static string ES_Group_Informations_Text {
            get {
                return ResourceManager.GetString("ES.Group.Informations.Text", resourceCulture);
            }
        }
        
        internal static string ES_Group_Service_Text {
            get {
                return ResourceManager.GetString("ES.Group.Service.Text", resourceCulture);
            }
        }
        
        internal static string ES_Group_Units_Text {
            get {
                return ResourceManager.GetString("ES.Group.Units.Text", resourceCulture);
            }
        }
        
        internal static string ES_Info_ClockFail_Text {
            get {
                return ResourceManager.GetString("ES.Info.ClockFail.Text", resourceCulture);
            }
        }
        
        internal static string ES_Info_ClockOK_Text {
            get {
                return ResourceManager.GetString("ES.Info.ClockOK.Text", resourceCulture);
            }
        }
        
        internal static string ES_Info_PrintText_Text {
            get {
                return ResourceManager.GetString("ES.Info.PrintText.Text", resourceCulture);
            }
        }
        
        internal static string ES_Info_ReadingData_Text {
            get {
                return ResourceManager.GetString("ES.Info.ReadingData.Text", resourceCulture);
            }
        }
        
        internal static string ES_Label_After_Text {
            get {
                return ResourceManager.GetString("ES.Label.After.Text", resourceCulture);
            }
        }
        
        internal static string ES_Label_Amount_Text {
            get {
                return ResourceManager.GetString("ES.Label.Amount.Text", resourceCulture);
            }
        }
        
        internal static string ES_Label_BatteryLevel_Text {
            get {
                return ResourceManager.GetString("ES.Label.BatteryLevel.Text", resourceCulture);
            }
        }
        
        internal static string ES_Label_Before_Text {
            get {
                return ResourceManager.GetString("ES.Label.Before.Text", resourceCulture);
            }
        }
        
        internal static string ES_Label_Correction_Text {
            get {
                return ResourceManager.GetString("ES.Label.Correction.Text", resourceCulture);
            }
        }
        
        internal static string ES_Label_Date_Text {
            get {
                return ResourceManager.GetString("ES.Label.Date.Text", resourceCulture);
            }
        }
        
        internal static string ES_Label_DateTime_Text {
            get {
                return ResourceManager.GetString("ES.Label.DateTime.Text", resourceCulture);
            }
        }
        
        internal static string ES_Label_DeviceDateTime_Text {
            get {
                return ResourceManager.GetString("ES.Label.DeviceDateTime.Text", resourceCulture);
            }
        }
        
        internal static string ES_Label_DeviceType_Text {
            get {
                return ResourceManager.GetString("ES.Label.DeviceType.Text", resourceCulture);
            }
        }
        
        internal static string ES_Label_DifferentUnits_Text {
            get {
                return ResourceManager.GetString("ES.Label.DifferentUnits.Text", resourceCulture);
            }
        }
        
        internal static string ES_Label_EndDate_Text {
            get {
                return ResourceManager.GetString("ES.Label.EndDate.Text", resourceCulture);
            }
        }
        
        internal static string ES_Label_FirmwareDate_Text {
            get {
                return ResourceManager.GetString("ES.Label.FirmwareDate.Text", resourceCulture);
            }
        }
        
        internal static string ES_Label_FirmwareVersion_Text {
            get {
                return ResourceManager.GetString("ES.Label.FirmwareVersion.Text", resourceCulture);
            }
        }
        
        internal static string ES_Label_Footer_Text {
            get {
                return ResourceManager.GetString("ES.Label.Footer.Text", resourceCulture);
            }
        }
        
        internal static string ES_Label_Initial_Text {
            get {
                return ResourceManager.GetString("ES.Label.Initial.Text", resourceCulture);
            }
        }
        
        internal static string ES_Label_Line_Text {
            get {
                return ResourceManager.GetString("ES.Label.Line.Text", resourceCulture);
            }
        }
        
        internal static string ES_Label_Line1_Text {
            get {
                return ResourceManager.GetString("ES.Label.Line1.Text", resourceCulture);
            }
        }
        
        internal static string ES_Label_Line2_Text {
            get {
                return ResourceManager.GetString("ES.Label.Line2.Text", resourceCulture);
            }
        }
        
        internal static string ES_Label_Line3_Text {
            get {
                return ResourceManager.GetString("ES.Label.Line3.Text", resourceCulture);
            }
        }
        
        internal static string ES_Label_Loading_Text {
            get {
                return ResourceManager.GetString("ES.Label.Loading.Text", resourceCulture);
            }
        }
        
        internal static string ES_Label_MemoryUsage_Text {
            get {
                return ResourceManager.GetString("ES.Label.MemoryUsage.Text", resourceCulture);
            }
        }
        
        internal static string ES_Label_MemoryUsed_Text {
            get {
                return ResourceManager.GetString("ES.Label.MemoryUsed.Text", resourceCulture);
            }
        }
        
        internal static string ES_Label_NewRefrigerant_Text {
            get {
                return ResourceManager.GetString("ES.Label.NewRefrigerant.Text", resourceCulture);
            }
        }
        
        internal static string ES_Label_Recipient_Text {
            get {
                return ResourceManager.GetString("ES.Label.Recipient.Text", resourceCulture);
            }
        }
        
        internal static string ES_Label_Seconds_Text {
            get {
                return ResourceManager.GetString("ES.Label.Seconds.Text", resourceCulture);
            }
        }
        
        internal static string ES_Label_SerialNumber_Text {
            get {
                return ResourceManager.GetString("ES.Label.SerialNumber.Text", resourceCulture);
            }
        }
        
        internal static string ES_Label_ShortName_Text {
            get {
                return ResourceManager.GetString("ES.Label.ShortName.Text", resourceCulture);
            }
        }
        
        internal static string ES_Label_ShortNameShort_Text {
            get {
                return ResourceManager.GetString("ES.Label.ShortNameShort.Text", resourceCulture);
            }
        }
        
        internal static string ES_Label_StartDate_Text {
            get {
                return ResourceManager.GetString("ES.Label.StartDate.Text", resourceCulture);
            }
        }
        
        internal static string ES_Label_Unknown_Text {
            get {
                return ResourceManager.GetString("ES.Label.Unknown.Text", resourceCulture);
            }
        }
        
        internal static string ES_Label_Unloading_Text {
            get {
                return ResourceManager.GetString("ES.Label.Unloading.Text", resourceCulture);
            }
        }
        
        internal static string ES_Name_ConfigurationVellevia_Text {
            get {
                return ResourceManager.GetString("ES.Name.ConfigurationVellevia.Text", resourceCulture);
            }
        }
        
        internal static string ES_Print_Email_Text {
            get {
                return ResourceManager.GetString("ES.Print.Email.Text", resourceCulture);
            }
        }
        
        internal static string ES_Print_EndDate_Text {
            get {
                return ResourceManager.GetString("ES.Print.EndDate.Text", resourceCulture);
            }
        }
        
        internal static string ES_Print_Fax_Text {
            get {
                return ResourceManager.GetString("ES.Print.Fax.Text", resourceCulture);
            }
        }
        
        internal static string ES_Print_Homepage_Text {
            get {
                return ResourceManager.GetString("ES.Print.Homepage.Text", resourceCulture);
            }
        }
        
        internal static string ES_Print_Mobile_Text {
            get {
                return ResourceManager.GetString("ES.Print.Mobile.Text", resourceCulture);
            }
        }
        
        internal static string ES_Print_Phone_Text {
            get {
                return ResourceManager.GetString("ES.Print.Phone.Text", resourceCulture);
            }
        }
        
        internal static string ES_Print_StartDate_Text {
            get {
                return ResourceManager.GetString("ES.Print.StartDate.Text", resourceCulture);
            }
        }
        
        internal static string ES_State_Connected {
            get {
                return ResourceManager.GetString("ES.State.Connected", resourceCulture);
            }
        }
        
        internal static string ES_State_NoPCCommands {
            get {
                return ResourceManager.GetString("ES.State.NoPCCommands", resourceCulture);
            }
        }
        
        internal static string ES_State_NotConnected {
            get {
                return ResourceManager.GetString("ES.State.NotConnected", resourceCulture);
            }
        }
        
        internal static string ES_State_PowerOff {
            get {
                return ResourceManager.GetString("ES.State.PowerOff", resourceCulture);
            }
        }
        
        internal static string ES_State_SearchingDevice {
            get {
                return ResourceManager.GetString("ES.State.SearchingDevice", resourceCulture);
            }
        }
        
        internal static string ES_Tab_Device_Text {
            get {
                return ResourceManager.GetString("ES.Tab.Device.Text", resourceCulture);
            }
        }
        
        internal static string ES_Tab_Memory_Text {
            get {
                return ResourceManager.GetString("ES.Tab.Memory.Text", resourceCulture);
            }
        }
        
        internal static string ES_Tab_PrintText_Text {
            get {
                return ResourceManager.GetString("ES.Tab.PrintText.Text", resourceCulture);
            }
        }
        
        internal static string ES_TxtFile {
            get {
                return ResourceManager.GetString("ES.TxtFile", resourceCulture);
            }
        }
        
        internal static string ES_ZIPFile {
            get {
                return ResourceManager.GetString("ES.ZIPFile", resourceCulture);
            }
        }
        
        internal static string File_BinaryFile_Text {
            get {
                return ResourceManager.GetString("File.BinaryFile.Text", resourceCulture);
            }
        }
        
        internal static string FR_BE_Button_Add_Text {
            get {
                return ResourceManager.GetString("FR_BE.Button.Add.Text", resourceCulture);
            }
        }
        
        internal static string FR_BE_Button_AddAll_Help {
            get {
                return ResourceManager.GetString("FR_BE.Button.AddAll.Help", resourceCulture);
            }
        }
        
        internal static string FR_BE_Button_AddAll_Text {
            get {
                return ResourceManager.GetString("FR_BE.Button.AddAll.Text", resourceCulture);
            }
        }
        
        internal static string FR_BE_Button_AddOne_Help {
            get {
                return ResourceManager.GetString("FR_BE.Button.AddOne.Help", resourceCulture);
            }
        }
        
        internal static string FR_BE_Button_AddOne_Text {
            get {
                return ResourceManager.GetString("FR_BE.Button.AddOne.Text", resourceCulture);
            }
        }
        
        internal static string FR_BE_Button_Apply_Help {
            get {
                return ResourceManager.GetString("FR_BE.Button.Apply.Help", resourceCulture);
            }
        }
        
        internal static string FR_BE_Button_Apply_Text {
            get {
                return ResourceManager.GetString("FR_BE.Button.Apply.Text", resourceCulture);
            }
        }
        
        internal static string FR_BE_Button_Delete_Text {
            get {
                return ResourceManager.GetString("FR_BE.Button.Delete.Text", resourceCulture);
            }
        }
        
        internal static string FR_BE_Button_DeleteAll_Help {
            get {
                return ResourceManager.GetString("FR_BE.Button.DeleteAll.Help", resourceCulture);
            }
        }
        
        internal static string FR_BE_Button_DeleteAll_Text {
            get {
                return ResourceManager.GetString("FR_BE.Button.DeleteAll.Text", resourceCulture);
            }
        }
        
        internal static string FR_BE_Button_DeleteOne_Help {
            get {
                return ResourceManager.GetString("FR_BE.Button.DeleteOne.Help", resourceCulture);
            }
        }
        
        internal static string FR_BE_Button_DeleteOne_Text {
            get {
                return ResourceManager.GetString("FR_BE.Button.DeleteOne.Text", resourceCulture);
            }
        }
        
        internal static string FR_BE_Button_Down_Help {
            get {
                return ResourceManager.GetString("FR_BE.Button.Down.Help", resourceCulture);
            }
        }
        
        internal static string FR_BE_Button_Down_Text {
            get {
                return ResourceManager.GetString("FR_BE.Button.Down.Text", resourceCulture);
            }
        }
        
        internal static string FR_BE_Button_Export_Text {
            get {
                return ResourceManager.GetString("FR_BE.Button.Export.Text", resourceCulture);
            }
        }
        
        internal static string FR_BE_Button_ExportMemory_Text {
            get {
                return ResourceManager.GetString("FR_BE.Button.ExportMemory.Text", resourceCulture);
            }
        }
        
        internal static string FR_BE_Button_FactoryReset_Help {
            get {
                return ResourceManager.GetString("FR_BE.Button.FactoryReset.Help", resourceCulture);
            }
        }
        
        internal static string FR_BE_Button_FactoryReset_Text {
            get {
                return ResourceManager.GetString("FR_BE.Button.FactoryReset.Text", resourceCulture);
            }
        }
        
        internal static string FR_BE_Button_ImportMemory_Text {
            get {
                return ResourceManager.GetString("FR_BE.Button.ImportMemory.Text", resourceCulture);
            }
        }
        
        internal static string FR_BE_Button_Location_Text {
            get {
                return ResourceManager.GetString("FR_BE.Button.Location.Text", resourceCulture);
            }
        }
        
        internal static string FR_BE_Button_OK_Text {
            get {
                return ResourceManager.GetString("FR_BE.Button.OK.Text", resourceCulture);
            }
        }
        
        internal static string FR_BE_Button_Owner_Help {
            get {
                return ResourceManager.GetString("FR_BE.Button.Owner.Help", resourceCulture);
            }
        }
        
        internal static string FR_BE_Button_Owner_Text {
            get {
                return ResourceManager.GetString("FR_BE.Button.Owner.Text", resourceCulture);
            }
        }
        
        internal static string FR_BE_Button_Print_Text {
            get {
                return ResourceManager.GetString("FR_BE.Button.Print.Text", resourceCulture);
            }
        }
        
        internal static string FR_BE_Button_Save_Text {
            get {
                return ResourceManager.GetString("FR_BE.Button.Save.Text", resourceCulture);
            }
        }
        
        internal static string FR_BE_Button_Search_Text {
            get {
                return ResourceManager.GetString("FR_BE.Button.Search.Text", resourceCulture);
            }
        }
        
        internal static string FR_BE_Button_Synchronize_Help {
            get {
                return ResourceManager.GetString("FR_BE.Button.Synchronize.Help", resourceCulture);
            }
        }
        
        internal static string FR_BE_Button_Synchronize_Text {
            get {
                return ResourceManager.GetString("FR_BE.Button.Synchronize.Text", resourceCulture);
            }
        }
        
        internal static string FR_BE_Button_Up_Help {
            get {
                return ResourceManager.GetString("FR_BE.Button.Up.Help", resourceCulture);
            }
        }
        
        internal static string FR_BE_Button_Up_Text {
            get {
                return ResourceManager.GetString("FR_BE.Button.Up.Text", resourceCulture);
            }
        }
        
        internal static string FR_BE_Button_UpdateDeviceUnits_Help {
            get {
                return ResourceManager.GetString("FR_BE.Button.UpdateDeviceUnits.Help", resourceCulture);
            }
        }
        
        internal static string FR_BE_Button_UpdateDeviceUnits_Text {
            get {
                return ResourceManager.GetString("FR_BE.Button.UpdateDeviceUnits.Text", resourceCulture);
            }
        }
        
        internal static string FR_BE_Check_Customer_Text {
            get {
                return ResourceManager.GetString("FR_BE.Check.Customer.Text", resourceCulture);
            }
        }
        
        internal static string FR_BE_Check_Location_Text {
            get {
                return ResourceManager.GetString("FR_BE.Check.Location.Text", resourceCulture);
            }
        }
        
        internal static string FR_BE_Column_Amount_Text {
            get {
                return ResourceManager.GetString("FR_BE.Column.Amount.Text", resourceCulture);
            }
        }
        
        internal static string FR_BE_Column_ExecutionDate_Text {
            get {
                return ResourceManager.GetString("FR_BE.Column.ExecutionDate.Text", resourceCulture);
            }
        }
        
        internal static string FR_BE_Column_Recipient_Text {
            get {
                return ResourceManager.GetString("FR_BE.Column.Recipient.Text", resourceCulture);
            }
        }
        
        internal static string FR_BE_Column_ShortName_Text {
            get {
                return ResourceManager.GetString("FR_BE.Column.ShortName.Text", resourceCulture);
            }
        }
        
        internal static string FR_BE_Column_StockAfter_Text {
            get {
                return ResourceManager.GetString("FR_BE.Column.StockAfter.Text", resourceCulture);
            }
        }
        
        internal static string FR_BE_Column_StockBefore_Text {
            get {
                return ResourceManager.GetString("FR_BE.Column.StockBefore.Text", resourceCulture);
            }
        }
        
        internal static string FR_BE_Column_Type_Text {
            get {
                return ResourceManager.GetString("FR_BE.Column.Type.Text", resourceCulture);
            }
        }
        
        internal static string FR_BE_Error_24000 {
            get {
                return ResourceManager.GetString("FR_BE.Error.24000", resourceCulture);
            }
        }
        
        internal static string FR_BE_Error_24001 {
            get {
                return ResourceManager.GetString("FR_BE.Error.24001", resourceCulture);
            }
        }
        
        internal static string FR_BE_Error_24002 {
            get {
                return ResourceManager.GetString("FR_BE.Error.24002", resourceCulture);
            }
        }
        
        internal static string FR_BE_Error_24003 {
            get {
                return ResourceManager.GetString("FR_BE.Error.24003", resourceCulture);
            }
        }
        
        internal static string FR_BE_Error_24005 {
            get {
                return ResourceManager.GetString("FR_BE.Error.24005", resourceCulture);
            }
        }
        
        internal static string FR_BE_Error_24006 {
            get {
                return ResourceManager.GetString("FR_BE.Error.24006", resourceCulture);
            }
        }
        
        internal static string FR_BE_Error_24010 {
            get {
                return ResourceManager.GetString("FR_BE.Error.24010", resourceCulture);
            }
        }
        
        internal static string FR_BE_Error_24011 {
            get {
                return ResourceManager.GetString("FR_BE.Error.24011", resourceCulture);
            }
        }
        
        internal static string FR_BE_Error_24012 {
            get {
                return ResourceManager.GetString("FR_BE.Error.24012", resourceCulture);
            }
        }
        
        internal static string FR_BE_Error_24014 {
            get {
                return ResourceManager.GetString("FR_BE.Error.24014", resourceCulture);
            }
        }
        
        internal static string FR_BE_Error_24015 {
            get {
                return ResourceManager.GetString("FR_BE.Error.24015", resourceCulture);
            }
        }
        
        internal static string FR_BE_Error_24016 {
            get {
                return ResourceManager.GetString("FR_BE.Error.24016", resourceCulture);
            }
        }
        
        internal static string FR_BE_Error_24017 {
            get {
                return ResourceManager.GetString("FR_BE.Error.24017", resourceCulture);
            }
        }
        
        internal static string FR_BE_Error_24018 {
            get {
                return ResourceManager.GetString("FR_BE.Error.24018", resourceCulture);
            }
        }
        
        internal static string FR_BE_File_BinaryFile_Text {
            get {
                return ResourceManager.GetString("FR_BE.File.BinaryFile.Text", resourceCulture);
            }
        }
        
        internal static string FR_BE_Group_Informations_Text {
            get {
                return ResourceManager.GetString("FR_BE.Group.Informations.Text", resourceCulture);
            }
        }
        
        internal static string FR_BE_Group_Service_Text {
            get {
                return ResourceManager.GetString("FR_BE.Group.Service.Text", resourceCulture);
            }
        }
        
        internal static string FR_BE_Group_Units_Text {
            get {
                return ResourceManager.GetString("FR_BE.Group.Units.Text", resourceCulture);
            }
        }
        
        internal static string FR_BE_Info_ClockFail_Text {
            get {
                return ResourceManager.GetString("FR_BE.Info.ClockFail.Text", resourceCulture);
            }
        }
        
        internal static string FR_BE_Info_ClockOK_Text {
            get {
                return ResourceManager.GetString("FR_BE.Info.ClockOK.Text", resourceCulture);
            }
        }
        
        internal static string FR_BE_Info_PrintText_Text {
            get {
                return ResourceManager.GetString("FR_BE.Info.PrintText.Text", resourceCulture);
            }
        }
        
        internal static string FR_BE_Info_ReadingData_Text {
            get {
                return ResourceManager.GetString("FR_BE.Info.ReadingData.Text", resourceCulture);
            }
        }
        
        internal static string FR_BE_Label_After_Text {
            get {
                return ResourceManager.GetString("FR_BE.Label.After.Text", resourceCulture);
            }
        }
        
        internal static string FR_BE_Label_Amount_Text {
            get {
                return ResourceManager.GetString("FR_BE.Label.Amount.Text", resourceCulture);
            }
        }
        
        internal static string FR_BE_Label_BatteryLevel_Text {
            get {
                return ResourceManager.GetString("FR_BE.Label.BatteryLevel.Text", resourceCulture);
            }
        }
        
        internal static string FR_BE_Label_Before_Text {
            get {
                return ResourceManager.GetString("FR_BE.Label.Before.Text", resourceCulture);
            }
        }
        
        internal static string FR_BE_Label_Correction_Text {
            get {
                return ResourceManager.GetString("FR_BE.Label.Correction.Text", resourceCulture);
            }
        }
        
        internal static string FR_BE_Label_Date_Text {
            get {
                return ResourceManager.GetString("FR_BE.Label.Date.Text", resourceCulture);
            }
        }
        
        internal static string FR_BE_Label_DateTime_Text {
            get {
                return ResourceManager.GetString("FR_BE.Label.DateTime.Text", resourceCulture);
            }
        }
        
        internal static string FR_BE_Label_DeviceDateTime_Text {
            get {
                return ResourceManager.GetString("FR_BE.Label.DeviceDateTime.Text", resourceCulture);
            }
        }
        
        internal static string FR_BE_Label_DeviceType_Text {
            get {
                return ResourceManager.GetString("FR_BE.Label.DeviceType.Text", resourceCulture);
            }
        }
        
        internal static string FR_BE_Label_DifferentUnits_Text {
            get {
                return ResourceManager.GetString("FR_BE.Label.DifferentUnits.Text", resourceCulture);
            }
        }
        
        internal static string FR_BE_Label_EndDate_Text {
            get {
                return ResourceManager.GetString("FR_BE.Label.EndDate.Text", resourceCulture);
            }
        }
        
        internal static string FR_BE_Label_FirmwareDate_Text {
            get {
                return ResourceManager.GetString("FR_BE.Label.FirmwareDate.Text", resourceCulture);
            }
        }
    }
}
