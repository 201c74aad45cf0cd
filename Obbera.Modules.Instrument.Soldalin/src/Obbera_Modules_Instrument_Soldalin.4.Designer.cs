namespace Obbera.Modules.Instrument.Soldalin {
    using System;
    
    
    internal partial class Obbera_Modules_Instrument_Soldalin {
        
        internal static string KO_State_Connected {
            get {
                return ResourceManager.GetString("KO.State.Connected", resourceCulture);
            }
        }
        
        internal static string KO_State_NoPCCommands {
            get {
                return ResourceManager.GetString("KO.State.NoPCCommands", resourceCulture);
            }
        }
        
        internal static string KO_State_NotConnected {
            get {
                return ResourceManager.GetString("KO.State.NotConnected", resourceCulture);
            }
        }
        
        internal static string KO_State_PowerOff {
            get {
                return ResourceManager.GetString("KO.State.PowerOff", resourceCulture);
            }
        }
        
        internal static string KO_State_SearchingDevice {
            get {
                return ResourceManager.GetString("KO.State.SearchingDevice", resourceCulture);
            }
        }
        
        internal static string KO_Tab_Device_Text {
            get {
                return ResourceManager.GetString("KO.Tab.Device.Text", resourceCulture);
            }
        }
        
        internal static string KO_Tab_Memory_Text {
            get {
                return ResourceManager.GetString("KO.Tab.Memory.Text", resourceCulture);
            }
        }
        
        internal static string KO_Tab_PrintText_Text {
            get {
                return ResourceManager.GetString("KO.Tab.PrintText.Text", resourceCulture);
            }
        }
        
        internal static string KO_TxtFile {
            get {
                return ResourceManager.GetString("KO.TxtFile", resourceCulture);
            }
        }
        
        internal static string KO_ZIPFile {
            get {
                return ResourceManager.GetString("KO.ZIPFile", resourceCulture);
            }
        }
        
        internal static string Label_After_Text {
            get {
                return ResourceManager.GetString("Label.After.Text", resourceCulture);
            }
        }
        
        internal static string Label_Amount_Text {
            get {
                return ResourceManager.GetString("Label.Amount.Text", resourceCulture);
            }
        }
        
        internal static string Label_BatteryLevel_Text {
            get {
                return ResourceManager.GetString("Label.BatteryLevel.Text", resourceCulture);
            }
        }
        
        internal static string Label_Before_Text {
            get {
                return ResourceManager.GetString("Label.Before.Text", resourceCulture);
            }
        }
        
        internal static string Label_Correction_Text {
            get {
                return ResourceManager.GetString("Label.Correction.Text", resourceCulture);
            }
        }
        
        internal static string Label_Date_Text {
            get {
                return ResourceManager.GetString("Label.Date.Text", resourceCulture);
            }
        }
        
        internal static string Label_DateTime_Text {
            get {
                return ResourceManager.GetString("Label.DateTime.Text", resourceCulture);
            }
        }
        
        internal static string Label_DeviceDateTime_Text {
            get {
                return ResourceManager.GetString("Label.DeviceDateTime.Text", resourceCulture);
            }
        }
        
        internal static string Label_DeviceType_Text {
            get {
                return ResourceManager.GetString("Label.DeviceType.Text", resourceCulture);
            }
        }
        
        internal static string Label_DifferentUnits_Text {
            get {
                return ResourceManager.GetString("Label.DifferentUnits.Text", resourceCulture);
            }
        }
        
        internal static string Label_EndDate_Text {
            get {
                return ResourceManager.GetString("Label.EndDate.Text", resourceCulture);
            }
        }
        
        internal static string Label_FirmwareDate_Text {
            get {
                return ResourceManager.GetString("Label.FirmwareDate.Text", resourceCulture);
            }
        }
        
        internal static string Label_FirmwareVersion_Text {
            get {
                return ResourceManager.GetString("Label.FirmwareVersion.Text", resourceCulture);
            }
        }
        
        internal static string Label_Footer_Text {
            get {
                return ResourceManager.GetString("Label.Footer.Text", resourceCulture);
            }
        }
        
        internal static string Label_Initial_Text {
            get {
                return ResourceManager.GetString("Label.Initial.Text", resourceCulture);
            }
        }
        
        internal static string Label_Line_Text {
            get {
                return ResourceManager.GetString("Label.Line.Text", resourceCulture);
            }
        }
        
        internal static string Label_Line1_Text {
            get {
                return ResourceManager.GetString("Label.Line1.Text", resourceCulture);
            }
        }
        
        internal static string Label_Line2_Text {
            get {
                return ResourceManager.GetString("Label.Line2.Text", resourceCulture);
            }
        }
        
        internal static string Label_Line3_Text {
            get {
                return ResourceManager.GetString("Label.Line3.Text", resourceCulture);
            }
        }
        
        internal static string Label_Loading_Text {
            get {
                return ResourceManager.GetString("Label.Loading.Text", resourceCulture);
            }
        }
        
        internal static string Label_MemoryUsage_Text {
            get {
                return ResourceManager.GetString("Label.MemoryUsage.Text", resourceCulture);
            }
        }
        
        internal static string Label_MemoryUsed_Text {
            get {
                return ResourceManager.GetString("Label.MemoryUsed.Text", resourceCulture);
            }
        }
        
        internal static string Label_NewRefrigerant_Text {
            get {
                return ResourceManager.GetString("Label.NewRefrigerant.Text", resourceCulture);
            }
        }
        
        internal static string Label_Recipient_Text {
            get {
                return ResourceManager.GetString("Label.Recipient.Text", resourceCulture);
            }
        }
        
        internal static string Label_Seconds_Text {
            get {
                return ResourceManager.GetString("Label.Seconds.Text", resourceCulture);
            }
        }
        
        internal static string Label_SerialNumber_Text {
            get {
                return ResourceManager.GetString("Label.SerialNumber.Text", resourceCulture);
            }
        }
        
        internal static string Label_ShortName_Text {
            get {
                return ResourceManager.GetString("Label.ShortName.Text", resourceCulture);
            }
        }
        
        internal static string Label_ShortNameShort_Text {
            get {
                return ResourceManager.GetString("Label.ShortNameShort.Text", resourceCulture);
            }
        }
        
        internal static string Label_StartDate_Text {
            get {
                return ResourceManager.GetString("Label.StartDate.Text", resourceCulture);
            }
        }
        
        internal static string Label_Unknown_Text {
            get {
                return ResourceManager.GetString("Label.Unknown.Text", resourceCulture);
            }
        }
        
        internal static string Label_Unloading_Text {
            get {
                return ResourceManager.GetString("Label.Unloading.Text", resourceCulture);
            }
        }
        
        internal static string MNE_Button_Add_Text {
            get {
                return ResourceManager.GetString("MNE.Button.Add.Text", resourceCulture);
            }
        }
        
        internal static string MNE_Button_AddAll_Help {
            get {
                return ResourceManager.GetString("MNE.Button.AddAll.Help", resourceCulture);
            }
        }
        
        internal static string MNE_Button_AddAll_Text {
            get {
                return ResourceManager.GetString("MNE.Button.AddAll.Text", resourceCulture);
            }
        }
        
        internal static string MNE_Button_AddOne_Help {
            get {
                return ResourceManager.GetString("MNE.Button.AddOne.Help", resourceCulture);
            }
        }
        
        internal static string MNE_Button_AddOne_Text {
            get {
                return ResourceManager.GetString("MNE.Button.AddOne.Text", resourceCulture);
            }
        }
        
        internal static string MNE_Button_Apply_Help {
            get {
                return ResourceManager.GetString("MNE.Button.Apply.Help", resourceCulture);
            }
        }
        
        internal static string MNE_Button_Apply_Text {
            get {
                return ResourceManager.GetString("MNE.Button.Apply.Text", resourceCulture);
            }
        }
        
        internal static string MNE_Button_Delete_Text {
            get {
                return ResourceManager.GetString("MNE.Button.Delete.Text", resourceCulture);
            }
        }
        
        internal static string MNE_Button_DeleteAll_Help {
            get {
                return ResourceManager.GetString("MNE.Button.DeleteAll.Help", resourceCulture);
            }
        }
        
        internal static string MNE_Button_DeleteAll_Text {
            get {
                return ResourceManager.GetString("MNE.Button.DeleteAll.Text", resourceCulture);
            }
        }
        
        internal static string MNE_Button_DeleteOne_Help {
            get {
                return ResourceManager.GetString("MNE.Button.DeleteOne.Help", resourceCulture);
            }
        }
        
        internal static string MNE_Button_DeleteOne_Text {
            get {
                return ResourceManager.GetString("MNE.Button.DeleteOne.Text", resourceCulture);
            }
        }
        
        internal static string MNE_Button_Down_Help {
            get {
                return ResourceManager.GetString("MNE.Button.Down.Help", resourceCulture);
            }
        }
        
        internal static string MNE_Button_Down_Text {
            get {
                return ResourceManager.GetString("MNE.Button.Down.Text", resourceCulture);
            }
        }
        
        internal static string MNE_Button_Export_Text {
            get {
                return ResourceManager.GetString("MNE.Button.Export.Text", resourceCulture);
            }
        }
        
        internal static string MNE_Button_ExportMemory_Text {
            get {
                return ResourceManager.GetString("MNE.Button.ExportMemory.Text", resourceCulture);
            }
        }
        
        internal static string MNE_Button_FactoryReset_Help {
            get {
                return ResourceManager.GetString("MNE.Button.FactoryReset.Help", resourceCulture);
            }
        }
        
        internal static string MNE_Button_FactoryReset_Text {
            get {
                return ResourceManager.GetString("MNE.Button.FactoryReset.Text", resourceCulture);
            }
        }
        
        internal static string MNE_Button_ImportMemory_Text {
            get {
                return ResourceManager.GetString("MNE.Button.ImportMemory.Text", resourceCulture);
            }
        }
        
        internal static string MNE_Button_Location_Text {
            get {
                return ResourceManager.GetString("MNE.Button.Location.Text", resourceCulture);
            }
        }
        
        internal static string MNE_Button_OK_Text {
            get {
                return ResourceManager.GetString("MNE.Button.OK.Text", resourceCulture);
            }
        }
        
        internal static string MNE_Button_Owner_Help {
            get {
                return ResourceManager.GetString("MNE.Button.Owner.Help", resourceCulture);
            }
        }
        
        internal static string MNE_Button_Owner_Text {
            get {
                return ResourceManager.GetString("MNE.Button.Owner.Text", resourceCulture);
            }
        }
        
        internal static string MNE_Button_Print_Text {
            get {
                return ResourceManager.GetString("MNE.Button.Print.Text", resourceCulture);
            }
        }
        
        internal static string MNE_Button_Save_Text {
            get {
                return ResourceManager.GetString("MNE.Button.Save.Text", resourceCulture);
            }
        }
        
        internal static string MNE_Button_Search_Text {
            get {
                return ResourceManager.GetString("MNE.Button.Search.Text", resourceCulture);
            }
        }
        
        internal static string MNE_Button_Synchronize_Help {
            get {
                return ResourceManager.GetString("MNE.Button.Synchronize.Help", resourceCulture);
            }
        }
        
        internal static string MNE_Button_Synchronize_Text {
            get {
                return ResourceManager.GetString("MNE.Button.Synchronize.Text", resourceCulture);
            }
        }
        
        internal static string MNE_Button_Up_Help {
            get {
                return ResourceManager.GetString("MNE.Button.Up.Help", resourceCulture);
            }
        }
        
        internal static string MNE_Button_Up_Text {
            get {
                return ResourceManager.GetString("MNE.Button.Up.Text", resourceCulture);
            }
        }
        
        internal static string MNE_Button_UpdateDeviceUnits_Help {
            get {
                return ResourceManager.GetString("MNE.Button.UpdateDeviceUnits.Help", resourceCulture);
            }
        }
        
        internal static string MNE_Button_UpdateDeviceUnits_Text {
            get {
                return ResourceManager.GetString("MNE.Button.UpdateDeviceUnits.Text", resourceCulture);
            }
        }
        
        internal static string MNE_Check_Customer_Text {
            get {
                return ResourceManager.GetString("MNE.Check.Customer.Text", resourceCulture);
            }
        }
        
        internal static string MNE_Check_Location_Text {
            get {
                return ResourceManager.GetString("MNE.Check.Location.Text", resourceCulture);
            }
        }
        
        internal static string MNE_Column_Amount_Text {
            get {
                return ResourceManager.GetString("MNE.Column.Amount.Text", resourceCulture);
            }
        }
        
        internal static string MNE_Column_ExecutionDate_Text {
            get {
                return ResourceManager.GetString("MNE.Column.ExecutionDate.Text", resourceCulture);
            }
        }
        
        internal static string MNE_Column_Recipient_Text {
            get {
                return ResourceManager.GetString("MNE.Column.Recipient.Text", resourceCulture);
            }
        }
        
        internal static string MNE_Column_ShortName_Text {
            get {
                return ResourceManager.GetString("MNE.Column.ShortName.Text", resourceCulture);
            }
        }
        
        internal static string MNE_Column_StockAfter_Text {
            get {
                return ResourceManager.GetString("MNE.Column.StockAfter.Text", resourceCulture);
            }
        }
        
        internal static string MNE_Column_StockBefore_Text {
            get {
                return ResourceManager.GetString("MNE.Column.StockBefore.Text", resourceCulture);
            }
        }
        
        internal static string MNE_Column_Type_Text {
            get {
                return ResourceManager.GetString("MNE.Column.Type.Text", resourceCulture);
            }
        }
        
        internal static string MNE_Error_24000 {
            get {
                return ResourceManager.GetString("MNE.Error.24000", resourceCulture);
            }
        }
        
        internal static string MNE_Error_24001 {
            get {
                return ResourceManager.GetString("MNE.Error.24001", resourceCulture);
            }
        }
        
        internal static string MNE_Error_24002 {
            get {
                return ResourceManager.GetString("MNE.Error.24002", resourceCulture);
            }
        }
        
        internal static string MNE_Error_24003 {
            get {
                return ResourceManager.GetString("MNE.Error.24003", resourceCulture);
            }
        }
        
        internal static string MNE_Error_24005 {
            get {
                return ResourceManager.GetString("MNE.Error.24005", resourceCulture);
            }
        }
        
        internal static string MNE_Error_24006 {
            get {
                return ResourceManager.GetString("MNE.Error.24006", resourceCulture);
            }
        }
        
        internal static string MNE_Error_24010 {
            get {
                return ResourceManager.GetString("MNE.Error.24010", resourceCulture);
            }
        }
        
        internal static string MNE_Error_24011 {
            get {
                return ResourceManager.GetString("MNE.Error.24011", resourceCulture);
            }
        }
        
        internal static string MNE_Error_24012 {
            get {
                return ResourceManager.GetString("MNE.Error.24012", resourceCulture);
            }
        }
        
        internal static string MNE_Error_24014 {
            get {
                return ResourceManager.GetString("MNE.Error.24014", resourceCulture);
            }
        }
        
        internal static string MNE_Error_24015 {
            get {
                return ResourceManager.GetString("MNE.Error.24015", resourceCulture);
            }
        }
        
        internal static string MNE_Error_24016 {
            get {
                return ResourceManager.GetString("MNE.Error.24016", resourceCulture);
            }
        }
        
        internal static string MNE_Error_24017 {
            get {
                return ResourceManager.GetString("MNE.Error.24017", resourceCulture);
            }
        }
        
        internal static string MNE_Error_24018 {
            get {
                return ResourceManager.GetString("MNE.Error.24018", resourceCulture);
            }
        }
        
        internal static string MNE_File_BinaryFile_Text {
            get {
                return ResourceManager.GetString("MNE.File.BinaryFile.Text", resourceCulture);
            }
        }
        
        internal static string MNE_Group_Informations_Text {
            get {
                return ResourceManager.GetString("MNE.Group.Informations.Text", resourceCulture);
            }
        }
        
        internal static string MNE_Group_Service_Text {
            get {
                return ResourceManager.GetString("MNE.Group.Service.Text", resourceCulture);
            }
        }
        
        internal static string MNE_Group_Units_Text {
            get {
                return ResourceManager.GetString("MNE.Group.Units.Text", resourceCulture);
            }
        }
        
        internal static string MNE_Info_ClockFail_Text {
            get {
                return ResourceManager.GetString("MNE.Info.ClockFail.Text", resourceCulture);
            }
        }
        
        internal static string MNE_Info_ClockOK_Text {
            get {
                return ResourceManager.GetString("MNE.Info.ClockOK.Text", resourceCulture);
            }
        }
        
        internal static string MNE_Info_PrintText_Text {
            get {
                return ResourceManager.GetString("MNE.Info.PrintText.Text", resourceCulture);
            }
        }
        
        internal static string MNE_Info_ReadingData_Text {
            get {
                return ResourceManager.GetString("MNE.Info.ReadingData.Text", resourceCulture);
            }
        }
        
        internal static string MNE_Label_After_Text {
            get {
                return ResourceManager.GetString("MNE.Label.After.Text", resourceCulture);
            }
        }
        
        internal static string MNE_Label_Amount_Text {
            get {
                return ResourceManager.GetString("MNE.Label.Amount.Text", resourceCulture);
            }
        }
        
        internal static string MNE_Label_BatteryLevel_Text {
            get {
                return ResourceManager.GetString("MNE.Label.BatteryLevel.Text", resourceCulture);
            }
        }
        
        internal static string MNE_Label_Before_Text {
            get {
                return ResourceManager.GetString("MNE.Label.Before.Text", resourceCulture);
            }
        }
        
        internal static string MNE_Label_Correction_Text {
            get {
                return ResourceManager.GetString("MNE.Label.Correction.Text", resourceCulture);
            }
        }
        
        internal static string MNE_Label_Date_Text {
            get {
                return ResourceManager.GetString("MNE.Label.Date.Text", resourceCulture);
            }
        }
        
        internal static string MNE_Label_DateTime_Text {
            get {
                return ResourceManager.GetString("MNE.Label.DateTime.Text", resourceCulture);
            }
        }
        
        internal static string MNE_Label_DeviceDateTime_Text {
            get {
                return ResourceManager.GetString("MNE.Label.DeviceDateTime.Text", resourceCulture);
            }
        }
        
        internal static string MNE_Label_DeviceType_Text {
            get {
                return ResourceManager.GetString("MNE.Label.DeviceType.Text", resourceCulture);
            }
        }
        
        internal static string MNE_Label_DifferentUnits_Text {
            get {
                return ResourceManager.GetString("MNE.Label.DifferentUnits.Text", resourceCulture);
            }
        }
        
        internal static string MNE_Label_EndDate_Text {
            get {
                return ResourceManager.GetString("MNE.Label.EndDate.Text", resourceCulture);
            }
        }
        
        internal static string MNE_Label_FirmwareDate_Text {
            get {
                return ResourceManager.GetString("MNE.Label.FirmwareDate.Text", resourceCulture);
            }
        }
        
        internal static string MNE_Label_FirmwareVersion_Text {
            get {
                return ResourceManager.GetString("MNE.Label.FirmwareVersion.Text", resourceCulture);
            }
        }
        
        internal static string MNE_Label_Footer_Text {
            get {
                return ResourceManager.GetString("MNE.Label.Footer.Text", resourceCulture);
            }
        }
        
        internal static string MNE_Label_Initial_Text {
            get {
                return ResourceManager.GetString("MNE.Label.Initial.Text", resourceCulture);
            }
        }
        
        internal static string MNE_Label_Line_Text {
            get {
                return ResourceManager.GetString("MNE.Label.Line.Text", resourceCulture);
            }
        }
        
        internal static string MNE_Label_Line1_Text {
            get {
                return ResourceManager.GetString("MNE.Label.Line1.Text", resourceCulture);
            }
        }
        
        internal static string MNE_Label_Line2_Text {
            get {
                return ResourceManager.GetString("MNE.Label.Line2.Text", resourceCulture);
            }
        }
        
        internal static string MNE_Label_Line3_Text {
            get {
                return ResourceManager.GetString("MNE.Label.Line3.Text", resourceCulture);
            }
        }
        
        internal static string MNE_Label_Loading_Text {
            get {
                return ResourceManager.GetString("MNE.Label.Loading.Text", resourceCulture);
            }
        }
        
        internal static string MNE_Label_MemoryUsage_Text {
            get {
                return ResourceManager.GetString("MNE.Label.MemoryUsage.Text", resourceCulture);
            }
        }
        
        internal static string MNE_Label_MemoryUsed_Text {
            get {
                return ResourceManager.GetString("MNE.Label.MemoryUsed.Text", resourceCulture);
            }
        }
        
        internal static string MNE_Label_NewRefrigerant_Text {
            get {
                return ResourceManager.GetString("MNE.Label.NewRefrigerant.Text", resourceCulture);
            }
        }
        
        internal static string MNE_Label_Recipient_Text {
            get {
                return ResourceManager.GetString("MNE.Label.Recipient.Text", resourceCulture);
            }
        }
        
        internal static string MNE_Label_Seconds_Text {
            get {
                return ResourceManager.GetString("MNE.Label.Seconds.Text", resourceCulture);
            }
        }
        
        internal static string MNE_Label_SerialNumber_Text {
            get {
                return ResourceManager.GetString("MNE.Label.SerialNumber.Text", resourceCulture);
            }
        }
        
        internal static string MNE_Label_ShortName_Text {
            get {
                return ResourceManager.GetString("MNE.Label.ShortName.Text", resourceCulture);
            }
        }
        
        internal static string MNE_Label_ShortNameShort_Text {
            get {
                return ResourceManager.GetString("MNE.Label.ShortNameShort.Text", resourceCulture);
            }
        }
        
        internal static string MNE_Label_StartDate_Text {
            get {
                return ResourceManager.GetString("MNE.Label.StartDate.Text", resourceCulture);
            }
        }
        
        internal static string MNE_Label_Unknown_Text {
            get {
                return ResourceManager.GetString("MNE.Label.Unknown.Text", resourceCulture);
            }
        }
        
        internal static string MNE_Label_Unloading_Text {
            get {
                return ResourceManager.GetString("MNE.Label.Unloading.Text", resourceCulture);
            }
        }
        
        internal static string MNE_Name_ConfigurationVellevia_Text {
            get {
                return ResourceManager.GetString("MNE.Name.ConfigurationVellevia.Text", resourceCulture);
            }
        }
        
        internal static string MNE_Print_Email_Text {
            get {
                return ResourceManager.GetString("MNE.Print.Email.Text", resourceCulture);
            }
        }
        
        internal static string MNE_Print_EndDate_Text {
            get {
                return ResourceManager.GetString("MNE.Print.EndDate.Text", resourceCulture);
            }
        }
        
        internal static string MNE_Print_Fax_Text {
            get {
                return ResourceManager.GetString("MNE.Print.Fax.Text", resourceCulture);
            }
        }
        
        internal static string MNE_Print_Homepage_Text {
            get {
                return ResourceManager.GetString("MNE.Print.Homepage.Text", resourceCulture);
            }
        }
        
        internal static string MNE_Print_Mobile_Text {
            get {
                return ResourceManager.GetString("MNE.Print.Mobile.Text", resourceCulture);
            }
        }
        
        internal static string MNE_Print_Phone_Text {
            get {
                return ResourceManager.GetString("MNE.Print.Phone.Text", resourceCulture);
            }
        }
        
        internal static string MNE_Print_StartDate_Text {
            get {
                return ResourceManager.GetString("MNE.Print.StartDate.Text", resourceCulture);
            }
        }
        
        internal static string MNE_State_Connected {
            get {
                return ResourceManager.GetString("MNE.State.Connected", resourceCulture);
            }
        }
        
        internal static string MNE_State_NoPCCommands {
            get {
                return ResourceManager.GetString("MNE.State.NoPCCommands", resourceCulture);
            }
        }
        
        internal static string MNE_State_NotConnected {
            get {
                return ResourceManager.GetString("MNE.State.NotConnected", resourceCulture);
            }
        }
        
        internal static string MNE_State_PowerOff {
            get {
                return ResourceManager.GetString("MNE.State.PowerOff", resourceCulture);
            }
        }
        
        internal static string MNE_State_SearchingDevice {
            get {
                return ResourceManager.GetString("MNE.State.SearchingDevice", resourceCulture);
            }
        }
        
        internal static string MNE_Tab_Device_Text {
            get {
                return ResourceManager.GetString("MNE.Tab.Device.Text", resourceCulture);
            }
        }
        
        internal static string MNE_Tab_Memory_Text {
            get {
                return ResourceManager.GetString("MNE.Tab.Memory.Text", resourceCulture);
            }
        }
        
        internal static string MNE_Tab_PrintText_Text {
            get {
                return ResourceManager.GetString("MNE.Tab.PrintText.Text", resourceCulture);
            }
        }
        
        internal static string MNE_TxtFile {
            get {
                return ResourceManager.GetString("MNE.TxtFile", resourceCulture);
            }
        }
        
        internal static string MNE_ZIPFile {
            get {
                return ResourceManager.GetString("MNE.ZIPFile", resourceCulture);
            }
        }
        
        internal static string Name_ConfigurationVellevia_Text {
            get {
                return ResourceManager.GetString("Name.ConfigurationVellevia.Text", resourceCulture);
            }
        }
        
        internal static string NL_BE_Button_Add_Text {
            get {
                return ResourceManager.GetString("NL_BE.Button.Add.Text", resourceCulture);
            }
        }
        
        internal static string NL_BE_Button_AddAll_Help {
            get {
                return ResourceManager.GetString("NL_BE.Button.AddAll.Help", resourceCulture);
            }
        }
        
        internal static string NL_BE_Button_AddAll_Text {
            get {
                return ResourceManager.GetString("NL_BE.Button.AddAll.Text", resourceCulture);
            }
        }
        
        internal static string NL_BE_Button_AddOne_Help {
            get {
                return ResourceManager.GetString("NL_BE.Button.AddOne.Help", resourceCulture);
            }
        }
        
        internal static string NL_BE_Button_AddOne_Text {
            get {
                return ResourceManager.GetString("NL_BE.Button.AddOne.Text", resourceCulture);
            }
        }
        
        internal static string NL_BE_Button_Apply_Help {
            get {
                return ResourceManager.GetString("NL_BE.Button.Apply.Help", resourceCulture);
            }
        }
        
        internal static string NL_BE_Button_Apply_Text {
            get {
                return ResourceManager.GetString("NL_BE.Button.Apply.Text", resourceCulture);
            }
        }
        
        internal static string NL_BE_Button_Delete_Text {
            get {
                return ResourceManager.GetString("NL_BE.Button.Delete.Text", resourceCulture);
            }
        }
        
        internal static string NL_BE_Button_DeleteAll_Help {
            get {
                return ResourceManager.GetString("NL_BE.Button.DeleteAll.Help", resourceCulture);
            }
        }
        
        internal static string NL_BE_Button_DeleteAll_Text {
            get {
                return ResourceManager.GetString("NL_BE.Button.DeleteAll.Text", resourceCulture);
            }
        }
        
        internal static string NL_BE_Button_DeleteOne_Help {
            get {
                return ResourceManager.GetString("NL_BE.Button.DeleteOne.Help", resourceCulture);
            }
        }
        
        internal static string NL_BE_Button_DeleteOne_Text {
            get {
                return ResourceManager.GetString("NL_BE.Button.DeleteOne.Text", resourceCulture);
            }
        }
        
        internal static string NL_BE_Button_Down_Help {
            get {
                return ResourceManager.GetString("NL_BE.Button.Down.Help", resourceCulture);
            }
        }
        
        internal static string NL_BE_Button_Down_Text {
            get {
                return ResourceManager.GetString("NL_BE.Button.Down.Text", resourceCulture);
            }
        }
        
        internal static string NL_BE_Button_Export_Text {
            get {
                return ResourceManager.GetString("NL_BE.Button.Export.Text", resourceCulture);
            }
        }
        
        internal static string NL_BE_Button_ExportMemory_Text {
            get {
                return ResourceManager.GetString("NL_BE.Button.ExportMemory.Text", resourceCulture);
            }
        }
        
        internal static string NL_BE_Button_FactoryReset_Help {
            get {
                return ResourceManager.GetString("NL_BE.Button.FactoryReset.Help", resourceCulture);
            }
        }
        
        internal static string NL_BE_Button_FactoryReset_Text {
            get {
                return ResourceManager.GetString("NL_BE.Button.FactoryReset.Text", resourceCulture);
            }
        }
        
        internal static string NL_BE_Button_ImportMemory_Text {
            get {
                return ResourceManager.GetString("NL_BE.Button.ImportMemory.Text", resourceCulture);
            }
        }
        
        internal static string NL_BE_Button_Location_Text {
            get {
                return ResourceManager.GetString("NL_BE.Button.Location.Text", resourceCulture);
            }
        }
        
        internal static string NL_BE_Button_OK_Text {
            get {
                return ResourceManager.GetString("NL_BE.Button.OK.Text", resourceCulture);
            }
        }
        
        internal static string NL_BE_Button_Owner_Help {
            get {
                return ResourceManager.GetString("NL_BE.Button.Owner.Help", resourceCulture);
            }
        }
        
        internal static string NL_BE_Button_Owner_Text {
            get {
                return ResourceManager.GetString("NL_BE.Button.Owner.Text", resourceCulture);
            }
        }
        
        internal static string NL_BE_Button_Print_Text {
            get {
                return ResourceManager.GetString("NL_BE.Button.Print.Text", resourceCulture);
            }
        }
        
        internal static string NL_BE_Button_Save_Text {
            get {
                return ResourceManager.GetString("NL_BE.Button.Save.Text", resourceCulture);
            }
        }
        
        internal static string NL_BE_Button_Search_Text {
            get {
                return ResourceManager.GetString("NL_BE.Button.Search.Text", resourceCulture);
            }
        }
        
        internal static string NL_BE_Button_Synchronize_Help {
            get {
                return ResourceManager.GetString("NL_BE.Button.Synchronize.Help", resourceCulture);
            }
        }
        
        internal static string NL_BE_Button_Synchronize_Text {
            get {
                return ResourceManager.GetString("NL_BE.Button.Synchronize.Text", resourceCulture);
            }
        }
        
        internal static string NL_BE_Button_Up_Help {
            get {
                return ResourceManager.GetString("NL_BE.Button.Up.Help", resourceCulture);
            }
        }
        
        internal static string NL_BE_Button_Up_Text {
            get {
                return ResourceManager.GetString("NL_BE.Button.Up.Text", resourceCulture);
            }
        }
        
        internal static string NL_BE_Button_UpdateDeviceUnits_Help {
            get {
                return ResourceManager.GetString("NL_BE.Button.UpdateDeviceUnits.Help", resourceCulture);
            }
        }
        
        internal static string NL_BE_Button_UpdateDeviceUnits_Text {
            get {
                return ResourceManager.GetString("NL_BE.Button.UpdateDeviceUnits.Text", resourceCulture);
            }
        }
        
        internal static string NL_BE_Check_Customer_Text {
            get {
                return ResourceManager.GetString("NL_BE.Check.Customer.Text", resourceCulture);
            }
        }
        
        internal static string NL_BE_Check_Location_Text {
            get {
                return ResourceManager.GetString("NL_BE.Check.Location.Text", resourceCulture);
            }
        }
        
        internal static string NL_BE_Column_Amount_Text {
            get {
                return ResourceManager.GetString("NL_BE.Column.Amount.Text", resourceCulture);
            }
        }
        
        internal static string NL_BE_Column_ExecutionDate_Text {
            get {
                return ResourceManager.GetString("NL_BE.Column.ExecutionDate.Text", resourceCulture);
            }
        }
        
        internal static string NL_BE_Column_Recipient_Text {
            get {
                return ResourceManager.GetString("NL_BE.Column.Recipient.Text", resourceCulture);
            }
        }
        
        internal static string NL_BE_Column_ShortName_Text {
            get {
                return ResourceManager.GetString("NL_BE.Column.ShortName.Text", resourceCulture);
            }
        }
        
        internal static string NL_BE_Column_StockAfter_Text {
            get {
                return ResourceManager.GetString("NL_BE.Column.StockAfter.Text", resourceCulture);
            }
        }
        
        internal static string NL_BE_Column_StockBefore_Text {
            get {
                return ResourceManager.GetString("NL_BE.Column.StockBefore.Text", resourceCulture);
            }
        }
        
        internal static string NL_BE_Column_Type_Text {
            get {
                return ResourceManager.GetString("NL_BE.Column.Type.Text", resourceCulture);
            }
        }
        
        internal static string NL_BE_Error_24000 {
            get {
                return ResourceManager.GetString("NL_BE.Error.24000", resourceCulture);
            }
        }
        
        internal static string NL_BE_Error_24001 {
            get {
                return ResourceManager.GetString("NL_BE.Error.24001", resourceCulture);
            }
        }
        
        internal static string NL_BE_Error_24002 {
            get {
                return ResourceManager.GetString("NL_BE.Error.24002", resourceCulture);
            }
        }
        
        internal static string NL_BE_Error_24003 {
            get {
                return ResourceManager.GetString("NL_BE.Error.24003", resourceCulture);
            }
        }
    }
}
