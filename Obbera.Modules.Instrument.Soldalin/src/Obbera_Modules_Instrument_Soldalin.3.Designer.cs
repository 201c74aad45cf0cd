namespace Obbera.Modules.Instrument.Soldalin {
    using System;
    
    
    internal partial class Obbera_Modules_Instrument_Soldalin {
        
        internal static string JA_Button_DeleteAll_Text {
            get {
                return ResourceManager.GetString("JA.Button.DeleteAll.Text", resourceCulture);
            }
        }
        
        internal static string JA_Button_DeleteOne_Help {
            get {
                return ResourceManager.GetString("JA.Button.DeleteOne.Help", resourceCulture);
            }
        }
        
        internal static string JA_Button_DeleteOne_Text {
            get {
                return ResourceManager.GetString("JA.Button.DeleteOne.Text", resourceCulture);
            }
        }
        
        internal static string JA_Button_Down_Help {
            get {
                return ResourceManager.GetString("JA.Button.Down.Help", resourceCulture);
            }
        }
        
        internal static string JA_Button_Down_Text {
            get {
                return ResourceManager.GetString("JA.Button.Down.Text", resourceCulture);
            }
        }
        
        internal static string JA_Button_Export_Text {
            get {
                return ResourceManager.GetString("JA.Button.Export.Text", resourceCulture);
            }
        }
        
        internal static string JA_Button_ExportMemory_Text {
            get {
                return ResourceManager.GetString("JA.Button.ExportMemory.Text", resourceCulture);
            }
        }
        
        internal static string JA_Button_FactoryReset_Help {
            get {
                return ResourceManager.GetString("JA.Button.FactoryReset.Help", resourceCulture);
            }
        }
        
        internal static string JA_Button_FactoryReset_Text {
            get {
                return ResourceManager.GetString("JA.Button.FactoryReset.Text", resourceCulture);
            }
        }
        
        internal static string JA_Button_ImportMemory_Text {
            get {
                return ResourceManager.GetString("JA.Button.ImportMemory.Text", resourceCulture);
            }
        }
        
        internal static string JA_Button_Location_Text {
            get {
                return ResourceManager.GetString("JA.Button.Location.Text", resourceCulture);
            }
        }
        
        internal static string JA_Button_OK_Text {
            get {
                return ResourceManager.GetString("JA.Button.OK.Text", resourceCulture);
            }
        }
        
        internal static string JA_Button_Owner_Help {
            get {
                return ResourceManager.GetString("JA.Button.Owner.Help", resourceCulture);
            }
        }
        
        internal static string JA_Button_Owner_Text {
            get {
                return ResourceManager.GetString("JA.Button.Owner.Text", resourceCulture);
            }
        }
        
        internal static string JA_Button_Print_Text {
            get {
                return ResourceManager.GetString("JA.Button.Print.Text", resourceCulture);
            }
        }
        
        internal static string JA_Button_Save_Text {
            get {
                return ResourceManager.GetString("JA.Button.Save.Text", resourceCulture);
            }
        }
        
        internal static string JA_Button_Search_Text {
            get {
                return ResourceManager.GetString("JA.Button.Search.Text", resourceCulture);
            }
        }
        
        internal static string JA_Button_Synchronize_Help {
            get {
                return ResourceManager.GetString("JA.Button.Synchronize.Help", resourceCulture);
            }
        }
        
        internal static string JA_Button_Synchronize_Text {
            get {
                return ResourceManager.GetString("JA.Button.Synchronize.Text", resourceCulture);
            }
        }
        
        internal static string JA_Button_Up_Help {
            get {
                return ResourceManager.GetString("JA.Button.Up.Help", resourceCulture);
            }
        }
        
        internal static string JA_Button_Up_Text {
            get {
                return ResourceManager.GetString("JA.Button.Up.Text", resourceCulture);
            }
        }
        
        internal static string JA_Button_UpdateDeviceUnits_Help {
            get {
                return ResourceManager.GetString("JA.Button.UpdateDeviceUnits.Help", resourceCulture);
            }
        }
        
        internal static string JA_Button_UpdateDeviceUnits_Text {
            get {
                return ResourceManager.GetString("JA.Button.UpdateDeviceUnits.Text", resourceCulture);
            }
        }
        
        internal static string JA_Check_Customer_Text {
            get {
                return ResourceManager.GetString("JA.Check.Customer.Text", resourceCulture);
            }
        }
        
        internal static string JA_Check_Location_Text {
            get {
                return ResourceManager.GetString("JA.Check.Location.Text", resourceCulture);
            }
        }
        
        internal static string JA_Column_Amount_Text {
            get {
                return ResourceManager.GetString("JA.Column.Amount.Text", resourceCulture);
            }
        }
        
        internal static string JA_Column_ExecutionDate_Text {
            get {
                return ResourceManager.GetString("JA.Column.ExecutionDate.Text", resourceCulture);
            }
        }
        
        internal static string JA_Column_Recipient_Text {
            get {
                return ResourceManager.GetString("JA.Column.Recipient.Text", resourceCulture);
            }
        }
        
        internal static string JA_Column_ShortName_Text {
            get {
                return ResourceManager.GetString("JA.Column.ShortName.Text", resourceCulture);
            }
        }
        
        internal static string JA_Column_StockAfter_Text {
            get {
                return ResourceManager.GetString("JA.Column.StockAfter.Text", resourceCulture);
            }
        }
        
        internal static string JA_Column_StockBefore_Text {
            get {
                return ResourceManager.GetString("JA.Column.StockBefore.Text", resourceCulture);
            }
        }
        
        internal static string JA_Column_Type_Text {
            get {
                return ResourceManager.GetString("JA.Column.Type.Text", resourceCulture);
            }
        }
        
        internal static string JA_Error_24000 {
            get {
                return ResourceManager.GetString("JA.Error.24000", resourceCulture);
            }
        }
        
        internal static string JA_Error_24001 {
            get {
                return ResourceManager.GetString("JA.Error.24001", resourceCulture);
            }
        }
        
        internal static string JA_Error_24002 {
            get {
                return ResourceManager.GetString("JA.Error.24002", resourceCulture);
            }
        }
        
        internal static string JA_Error_24003 {
            get {
                return ResourceManager.GetString("JA.Error.24003", resourceCulture);
            }
        }
        
        internal static string JA_Error_24005 {
            get {
                return ResourceManager.GetString("JA.Error.24005", resourceCulture);
            }
        }
        
        internal static string JA_Error_24006 {
            get {
                return ResourceManager.GetString("JA.Error.24006", resourceCulture);
            }
        }
        
        internal static string JA_Error_24010 {
            get {
                return ResourceManager.GetString("JA.Error.24010", resourceCulture);
            }
        }
        
        internal static string JA_Error_24011 {
            get {
                return ResourceManager.GetString("JA.Error.24011", resourceCulture);
            }
        }
        
        internal static string JA_Error_24012 {
            get {
                return ResourceManager.GetString("JA.Error.24012", resourceCulture);
            }
        }
        
        internal static string JA_Error_24014 {
            get {
                return ResourceManager.GetString("JA.Error.24014", resourceCulture);
            }
        }
        
        internal static string JA_Error_24015 {
            get {
                return ResourceManager.GetString("JA.Error.24015", resourceCulture);
            }
        }
        
        internal static string JA_Error_24016 {
            get {
                return ResourceManager.GetString("JA.Error.24016", resourceCulture);
            }
        }
        
        internal static string JA_Error_24017 {
            get {
                return ResourceManager.GetString("JA.Error.24017", resourceCulture);
            }
        }
        
        internal static string JA_Error_24018 {
            get {
                return ResourceManager.GetString("JA.Error.24018", resourceCulture);
            }
        }
        
        internal static string JA_File_BinaryFile_Text {
            get {
                return ResourceManager.GetString("JA.File.BinaryFile.Text", resourceCulture);
            }
        }
        
        internal static string JA_Group_Informations_Text {
            get {
                return ResourceManager.GetString("JA.Group.Informations.Text", resourceCulture);
            }
        }
        
        internal static string JA_Group_Service_Text {
            get {
                return ResourceManager.GetString("JA.Group.Service.Text", resourceCulture);
            }
        }
        
        internal static string JA_Group_Units_Text {
            get {
                return ResourceManager.GetString("JA.Group.Units.Text", resourceCulture);
            }
        }
        
        internal static string JA_Info_ClockFail_Text {
            get {
                return ResourceManager.GetString("JA.Info.ClockFail.Text", resourceCulture);
            }
        }
        
        internal static string JA_Info_ClockOK_Text {
            get {
                return ResourceManager.GetString("JA.Info.ClockOK.Text", resourceCulture);
            }
        }
        
        internal static string JA_Info_PrintText_Text {
            get {
                return ResourceManager.GetString("JA.Info.PrintText.Text", resourceCulture);
            }
        }
        
        internal static string JA_Info_ReadingData_Text {
            get {
                return ResourceManager.GetString("JA.Info.ReadingData.Text", resourceCulture);
            }
        }
        
        internal static string JA_Label_After_Text {
            get {
                return ResourceManager.GetString("JA.Label.After.Text", resourceCulture);
            }
        }
        
        internal static string JA_Label_Amount_Text {
            get {
                return ResourceManager.GetString("JA.Label.Amount.Text", resourceCulture);
            }
        }
        
        internal static string JA_Label_BatteryLevel_Text {
            get {
                return ResourceManager.GetString("JA.Label.BatteryLevel.Text", resourceCulture);
            }
        }
        
        internal static string JA_Label_Before_Text {
            get {
                return ResourceManager.GetString("JA.Label.Before.Text", resourceCulture);
            }
        }
        
        internal static string JA_Label_Correction_Text {
            get {
                return ResourceManager.GetString("JA.Label.Correction.Text", resourceCulture);
            }
        }
        
        internal static string JA_Label_Date_Text {
            get {
                return ResourceManager.GetString("JA.Label.Date.Text", resourceCulture);
            }
        }
        
        internal static string JA_Label_DateTime_Text {
            get {
                return ResourceManager.GetString("JA.Label.DateTime.Text", resourceCulture);
            }
        }
        
        internal static string JA_Label_DeviceDateTime_Text {
            get {
                return ResourceManager.GetString("JA.Label.DeviceDateTime.Text", resourceCulture);
            }
        }
        
        internal static string JA_Label_DeviceType_Text {
            get {
                return ResourceManager.GetString("JA.Label.DeviceType.Text", resourceCulture);
            }
        }
        
        internal static string JA_Label_DifferentUnits_Text {
            get {
                return ResourceManager.GetString("JA.Label.DifferentUnits.Text", resourceCulture);
            }
        }
        
        internal static string JA_Label_EndDate_Text {
            get {
                return ResourceManager.GetString("JA.Label.EndDate.Text", resourceCulture);
            }
        }
        
        internal static string JA_Label_FirmwareDate_Text {
            get {
                return ResourceManager.GetString("JA.Label.FirmwareDate.Text", resourceCulture);
            }
        }
        
        internal static string JA_Label_FirmwareVersion_Text {
            get {
                return ResourceManager.GetString("JA.Label.FirmwareVersion.Text", resourceCulture);
            }
        }
        
        internal static string JA_Label_Footer_Text {
            get {
                return ResourceManager.GetString("JA.Label.Footer.Text", resourceCulture);
            }
        }
        
        internal static string JA_Label_Initial_Text {
            get {
                return ResourceManager.GetString("JA.Label.Initial.Text", resourceCulture);
            }
        }
        
        internal static string JA_Label_Line_Text {
            get {
                return ResourceManager.GetString("JA.Label.Line.Text", resourceCulture);
            }
        }
        
        internal static string JA_Label_Line1_Text {
            get {
                return ResourceManager.GetString("JA.Label.Line1.Text", resourceCulture);
            }
        }
        
        internal static string JA_Label_Line2_Text {
            get {
                return ResourceManager.GetString("JA.Label.Line2.Text", resourceCulture);
            }
        }
        
        internal static string JA_Label_Line3_Text {
            get {
                return ResourceManager.GetString("JA.Label.Line3.Text", resourceCulture);
            }
        }
        
        internal static string JA_Label_Loading_Text {
            get {
                return ResourceManager.GetString("JA.Label.Loading.Text", resourceCulture);
            }
        }
        
        internal static string JA_Label_MemoryUsage_Text {
            get {
                return ResourceManager.GetString("JA.Label.MemoryUsage.Text", resourceCulture);
            }
        }
        
        internal static string JA_Label_MemoryUsed_Text {
            get {
                return ResourceManager.GetString("JA.Label.MemoryUsed.Text", resourceCulture);
            }
        }
        
        internal static string JA_Label_NewRefrigerant_Text {
            get {
                return ResourceManager.GetString("JA.Label.NewRefrigerant.Text", resourceCulture);
            }
        }
        
        internal static string JA_Label_Recipient_Text {
            get {
                return ResourceManager.GetString("JA.Label.Recipient.Text", resourceCulture);
            }
        }
        
        internal static string JA_Label_Seconds_Text {
            get {
                return ResourceManager.GetString("JA.Label.Seconds.Text", resourceCulture);
            }
        }
        
        internal static string JA_Label_SerialNumber_Text {
            get {
                return ResourceManager.GetString("JA.Label.SerialNumber.Text", resourceCulture);
            }
        }
        
        internal static string JA_Label_ShortName_Text {
            get {
                return ResourceManager.GetString("JA.Label.ShortName.Text", resourceCulture);
            }
        }
        
        internal static string JA_Label_ShortNameShort_Text {
            get {
                return ResourceManager.GetString("JA.Label.ShortNameShort.Text", resourceCulture);
            }
        }
        
        internal static string JA_Label_StartDate_Text {
            get {
                return ResourceManager.GetString("JA.Label.StartDate.Text", resourceCulture);
            }
        }
        
        internal static string JA_Label_Unknown_Text {
            get {
                return ResourceManager.GetString("JA.Label.Unknown.Text", resourceCulture);
            }
        }
        
        internal static string JA_Label_Unloading_Text {
            get {
                return ResourceManager.GetString("JA.Label.Unloading.Text", resourceCulture);
            }
        }
        
        internal static string JA_Name_ConfigurationVellevia_Text {
            get {
                return ResourceManager.GetString("JA.Name.ConfigurationVellevia.Text", resourceCulture);
            }
        }
        
        internal static string JA_Print_Email_Text {
            get {
                return ResourceManager.GetString("JA.Print.Email.Text", resourceCulture);
            }
        }
        
        internal static string JA_Print_EndDate_Text {
            get {
                return ResourceManager.GetString("JA.Print.EndDate.Text", resourceCulture);
            }
        }
        
        internal static string JA_Print_Fax_Text {
            get {
                return ResourceManager.GetString("JA.Print.Fax.Text", resourceCulture);
            }
        }
        
        internal static string JA_Print_Homepage_Text {
            get {
                return ResourceManager.GetString("JA.Print.Homepage.Text", resourceCulture);
            }
        }
        
        internal static string JA_Print_Mobile_Text {
            get {
                return ResourceManager.GetString("JA.Print.Mobile.Text", resourceCulture);
            }
        }
        
        internal static string JA_Print_Phone_Text {
            get {
                return ResourceManager.GetString("JA.Print.Phone.Text", resourceCulture);
            }
        }
        
        internal static string JA_Print_StartDate_Text {
            get {
                return ResourceManager.GetString("JA.Print.StartDate.Text", resourceCulture);
            }
        }
        
        internal static string JA_State_Connected {
            get {
                return ResourceManager.GetString("JA.State.Connected", resourceCulture);
            }
        }
        
        internal static string JA_State_NoPCCommands {
            get {
                return ResourceManager.GetString("JA.State.NoPCCommands", resourceCulture);
            }
        }
        
        internal static string JA_State_NotConnected {
            get {
                return ResourceManager.GetString("JA.State.NotConnected", resourceCulture);
            }
        }
        
        internal static string JA_State_PowerOff {
            get {
                return ResourceManager.GetString("JA.State.PowerOff", resourceCulture);
            }
        }
        
        internal static string JA_State_SearchingDevice {
            get {
                return ResourceManager.GetString("JA.State.SearchingDevice", resourceCulture);
            }
        }
        
        internal static string JA_Tab_Device_Text {
            get {
                return ResourceManager.GetString("JA.Tab.Device.Text", resourceCulture);
            }
        }
        
        internal static string JA_Tab_Memory_Text {
            get {
                return ResourceManager.GetString("JA.Tab.Memory.Text", resourceCulture);
            }
        }
        
        internal static string JA_Tab_PrintText_Text {
            get {
                return ResourceManager.GetString("JA.Tab.PrintText.Text", resourceCulture);
            }
        }
        
        internal static string JA_TxtFile {
            get {
                return ResourceManager.GetString("JA.TxtFile", resourceCulture);
            }
        }
        
        internal static string JA_ZIPFile {
            get {
                return ResourceManager.GetString("JA.ZIPFile", resourceCulture);
            }
        }
        
        internal static string KO_Button_Add_Text {
            get {
                return ResourceManager.GetString("KO.Button.Add.Text", resourceCulture);
            }
        }
        
        internal static string KO_Button_AddAll_Help {
            get {
                return ResourceManager.GetString("KO.Button.AddAll.Help", resourceCulture);
            }
        }
        
        internal static string KO_Button_AddAll_Text {
            get {
                return ResourceManager.GetString("KO.Button.AddAll.Text", resourceCulture);
            }
        }
        
        internal static string KO_Button_AddOne_Help {
            get {
                return ResourceManager.GetString("KO.Button.AddOne.Help", resourceCulture);
            }
        }
        
        internal static string KO_Button_AddOne_Text {
            get {
                return ResourceManager.GetString("KO.Button.AddOne.Text", resourceCulture);
            }
        }
        
        internal static string KO_Button_Apply_Help {
            get {
                return ResourceManager.GetString("KO.Button.Apply.Help", resourceCulture);
            }
        }
        
        internal static string KO_Button_Apply_Text {
            get {
                return ResourceManager.GetString("KO.Button.Apply.Text", resourceCulture);
            }
        }
        
        internal static string KO_Button_Delete_Text {
            get {
                return ResourceManager.GetString("KO.Button.Delete.Text", resourceCulture);
            }
        }
        
        internal static string KO_Button_DeleteAll_Help {
            get {
                return ResourceManager.GetString("KO.Button.DeleteAll.Help", resourceCulture);
            }
        }
        
        internal static string KO_Button_DeleteAll_Text {
            get {
                return ResourceManager.GetString("KO.Button.DeleteAll.Text", resourceCulture);
            }
        }
        
        internal static string KO_Button_DeleteOne_Help {
            get {
                return ResourceManager.GetString("KO.Button.DeleteOne.Help", resourceCulture);
            }
        }
        
        internal static string KO_Button_DeleteOne_Text {
            get {
                return ResourceManager.GetString("KO.Button.DeleteOne.Text", resourceCulture);
            }
        }
        
        internal static string KO_Button_Down_Help {
            get {
                return ResourceManager.GetString("KO.Button.Down.Help", resourceCulture);
            }
        }
        
        internal static string KO_Button_Down_Text {
            get {
                return ResourceManager.GetString("KO.Button.Down.Text", resourceCulture);
            }
        }
        
        internal static string KO_Button_Export_Text {
            get {
                return ResourceManager.GetString("KO.Button.Export.Text", resourceCulture);
            }
        }
        
        internal static string KO_Button_ExportMemory_Text {
            get {
                return ResourceManager.GetString("KO.Button.ExportMemory.Text", resourceCulture);
            }
        }
        
        internal static string KO_Button_FactoryReset_Help {
            get {
                return ResourceManager.GetString("KO.Button.FactoryReset.Help", resourceCulture);
            }
        }
        
        internal static string KO_Button_FactoryReset_Text {
            get {
                return ResourceManager.GetString("KO.Button.FactoryReset.Text", resourceCulture);
            }
        }
        
        internal static string KO_Button_ImportMemory_Text {
            get {
                return ResourceManager.GetString("KO.Button.ImportMemory.Text", resourceCulture);
            }
        }
        
        internal static string KO_Button_Location_Text {
            get {
                return ResourceManager.GetString("KO.Button.Location.Text", resourceCulture);
            }
        }
        
        internal static string KO_Button_OK_Text {
            get {
                return ResourceManager.GetString("KO.Button.OK.Text", resourceCulture);
            }
        }
        
        internal static string KO_Button_Owner_Help {
            get {
                return ResourceManager.GetString("KO.Button.Owner.Help", resourceCulture);
            }
        }
        
        internal static string KO_Button_Owner_Text {
            get {
                return ResourceManager.GetString("KO.Button.Owner.Text", resourceCulture);
            }
        }
        
        internal static string KO_Button_Print_Text {
            get {
                return ResourceManager.GetString("KO.Button.Print.Text", resourceCulture);
            }
        }
        
        internal static string KO_Button_Save_Text {
            get {
                return ResourceManager.GetString("KO.Button.Save.Text", resourceCulture);
            }
        }
        
        internal static string KO_Button_Search_Text {
            get {
                return ResourceManager.GetString("KO.Button.Search.Text", resourceCulture);
            }
        }
        
        internal static string KO_Button_Synchronize_Help {
            get {
                return ResourceManager.GetString("KO.Button.Synchronize.Help", resourceCulture);
            }
        }
        
        internal static string KO_Button_Synchronize_Text {
            get {
                return ResourceManager.GetString("KO.Button.Synchronize.Text", resourceCulture);
            }
        }
        
        internal static string KO_Button_Up_Help {
            get {
                return ResourceManager.GetString("KO.Button.Up.Help", resourceCulture);
            }
        }
        
        internal static string KO_Button_Up_Text {
            get {
                return ResourceManager.GetString("KO.Button.Up.Text", resourceCulture);
            }
        }
        
        internal static string KO_Button_UpdateDeviceUnits_Help {
            get {
                return ResourceManager.GetString("KO.Button.UpdateDeviceUnits.Help", resourceCulture);
            }
        }
        
        internal static string KO_Button_UpdateDeviceUnits_Text {
            get {
                return ResourceManager.GetString("KO.Button.UpdateDeviceUnits.Text", resourceCulture);
            }
        }
        
        internal static string KO_Check_Customer_Text {
            get {
                return ResourceManager.GetString("KO.Check.Customer.Text", resourceCulture);
            }
        }
        
        internal static string KO_Check_Location_Text {
            get {
                return ResourceManager.GetString("KO.Check.Location.Text", resourceCulture);
            }
        }
        
        internal static string KO_Column_Amount_Text {
            get {
                return ResourceManager.GetString("KO.Column.Amount.Text", resourceCulture);
            }
        }
        
        internal static string KO_Column_ExecutionDate_Text {
            get {
                return ResourceManager.GetString("KO.Column.ExecutionDate.Text", resourceCulture);
            }
        }
        
        internal static string KO_Column_Recipient_Text {
            get {
                return ResourceManager.GetString("KO.Column.Recipient.Text", resourceCulture);
            }
        }
        
        internal static string KO_Column_ShortName_Text {
            get {
                return ResourceManager.GetString("KO.Column.ShortName.Text", resourceCulture);
            }
        }
        
        internal static string KO_Column_StockAfter_Text {
            get {
                return ResourceManager.GetString("KO.Column.StockAfter.Text", resourceCulture);
            }
        }
        
        internal static string KO_Column_StockBefore_Text {
            get {
                return ResourceManager.GetString("KO.Column.StockBefore.Text", resourceCulture);
            }
        }
        
        internal static string KO_Column_Type_Text {
            get {
                return ResourceManager.GetString("KO.Column.Type.Text", resourceCulture);
            }
        }
        
        internal static string KO_Error_24000 {
            get {
                return ResourceManager.GetString("KO.Error.24000", resourceCulture);
            }
        }
        
        internal static string KO_Error_24001 {
            get {
                return ResourceManager.GetString("KO.Error.24001", resourceCulture);
            }
        }
        
        internal static string KO_Error_24002 {
            get {
                return ResourceManager.GetString("KO.Error.24002", resourceCulture);
            }
        }
        
        internal static string KO_Error_24003 {
            get {
                return ResourceManager.GetString("KO.Error.24003", resourceCulture);
            }
        }
        
        internal static string KO_Error_24005 {
            get {
                return ResourceManager.GetString("KO.Error.24005", resourceCulture);
            }
        }
        
        internal static string KO_Error_24006 {
            get {
                return ResourceManager.GetString("KO.Error.24006", resourceCulture);
            }
        }
        
        internal static string KO_Error_24010 {
            get {
                return ResourceManager.GetString("KO.Error.24010", resourceCulture);
            }
        }
        
        internal static string KO_Error_24011 {
            get {
                return ResourceManager.GetString("KO.Error.24011", resourceCulture);
            }
        }
        
        internal static string KO_Error_24012 {
            get {
                return ResourceManager.GetString("KO.Error.24012", resourceCulture);
            }
        }
        
        internal static string KO_Error_24014 {
            get {
                return ResourceManager.GetString("KO.Error.24014", resourceCulture);
            }
        }
        
        internal static string KO_Error_24015 {
            get {
                return ResourceManager.GetString("KO.Error.24015", resourceCulture);
            }
        }
        
        internal static string KO_Error_24016 {
            get {
                return ResourceManager.GetString("KO.Error.24016", resourceCulture);
            }
        }
        
        internal static string KO_Error_24017 {
            get {
                return ResourceManager.GetString("KO.Error.24017", resourceCulture);
            }
        }
        
        internal static string KO_Error_24018 {
            get {
                return ResourceManager.GetString("KO.Error.24018", resourceCulture);
            }
        }
        
        internal static string KO_File_BinaryFile_Text {
            get {
                return ResourceManager.GetString("KO.File.BinaryFile.Text", resourceCulture);
            }
        }
        
        internal static string KO_Group_Informations_Text {
            get {
                return ResourceManager.GetString("KO.Group.Informations.Text", resourceCulture);
            }
        }
        
        internal static string KO_Group_Service_Text {
            get {
                return ResourceManager.GetString("KO.Group.Service.Text", resourceCulture);
            }
        }
        
        internal static string KO_Group_Units_Text {
            get {
                return ResourceManager.GetString("KO.Group.Units.Text", resourceCulture);
            }
        }
        
        internal static string KO_Info_ClockFail_Text {
            get {
                return ResourceManager.GetString("KO.Info.ClockFail.Text", resourceCulture);
            }
        }
        
        internal static string KO_Info_ClockOK_Text {
            get {
                return ResourceManager.GetString("KO.Info.ClockOK.Text", resourceCulture);
            }
        }
        
        internal static string KO_Info_PrintText_Text {
            get {
                return ResourceManager.GetString("KO.Info.PrintText.Text", resourceCulture);
            }
        }
        
        internal static string KO_Info_ReadingData_Text {
            get {
                return ResourceManager.GetString("KO.Info.ReadingData.Text", resourceCulture);
            }
        }
        
        internal static string KO_Label_After_Text {
            get {
                return ResourceManager.GetString("KO.Label.After.Text", resourceCulture);
            }
        }
        
        internal static string KO_Label_Amount_Text {
            get {
                return ResourceManager.GetString("KO.Label.Amount.Text", resourceCulture);
            }
        }
        
        internal static string KO_Label_BatteryLevel_Text {
            get {
                return ResourceManager.GetString("KO.Label.BatteryLevel.Text", resourceCulture);
            }
        }
        
        internal static string KO_Label_Before_Text {
            get {
                return ResourceManager.GetString("KO.Label.Before.Text", resourceCulture);
            }
        }
        
        internal static string KO_Label_Correction_Text {
            get {
                return ResourceManager.GetString("KO.Label.Correction.Text", resourceCulture);
            }
        }
        
        internal static string KO_Label_Date_Text {
            get {
                return ResourceManager.GetString("KO.Label.Date.Text", resourceCulture);
            }
        }
        
        internal static string KO_Label_DateTime_Text {
            get {
                return ResourceManager.GetString("KO.Label.DateTime.Text", resourceCulture);
            }
        }
        
        internal static string KO_Label_DeviceDateTime_Text {
            get {
                return ResourceManager.GetString("KO.Label.DeviceDateTime.Text", resourceCulture);
            }
        }
        
        internal static string KO_Label_DeviceType_Text {
            get {
                return ResourceManager.GetString("KO.Label.DeviceType.Text", resourceCulture);
            }
        }
        
        internal static string KO_Label_DifferentUnits_Text {
            get {
                return ResourceManager.GetString("KO.Label.DifferentUnits.Text", resourceCulture);
            }
        }
        
        internal static string KO_Label_EndDate_Text {
            get {
                return ResourceManager.GetString("KO.Label.EndDate.Text", resourceCulture);
            }
        }
        
        internal static string KO_Label_FirmwareDate_Text {
            get {
                return ResourceManager.GetString("KO.Label.FirmwareDate.Text", resourceCulture);
            }
        }
        
        internal static string KO_Label_FirmwareVersion_Text {
            get {
                return ResourceManager.GetString("KO.Label.FirmwareVersion.Text", resourceCulture);
            }
        }
        
        internal static string KO_Label_Footer_Text {
            get {
                return ResourceManager.GetString("KO.Label.Footer.Text", resourceCulture);
            }
        }
        
        internal static string KO_Label_Initial_Text {
            get {
                return ResourceManager.GetString("KO.Label.Initial.Text", resourceCulture);
            }
        }
        
        internal static string KO_Label_Line_Text {
            get {
                return ResourceManager.GetString("KO.Label.Line.Text", resourceCulture);
            }
        }
        
        internal static string KO_Label_Line1_Text {
            get {
                return ResourceManager.GetString("KO.Label.Line1.Text", resourceCulture);
            }
        }
        
        internal static string KO_Label_Line2_Text {
            get {
                return ResourceManager.GetString("KO.Label.Line2.Text", resourceCulture);
            }
        }
        
        internal static string KO_Label_Line3_Text {
            get {
                return ResourceManager.GetString("KO.Label.Line3.Text", resourceCulture);
            }
        }
        
        internal static string KO_Label_Loading_Text {
            get {
                return ResourceManager.GetString("KO.Label.Loading.Text", resourceCulture);
            }
        }
        
        internal static string KO_Label_MemoryUsage_Text {
            get {
                return ResourceManager.GetString("KO.Label.MemoryUsage.Text", resourceCulture);
            }
        }
        
        internal static string KO_Label_MemoryUsed_Text {
            get {
                return ResourceManager.GetString("KO.Label.MemoryUsed.Text", resourceCulture);
            }
        }
        
        internal static string KO_Label_NewRefrigerant_Text {
            get {
                return ResourceManager.GetString("KO.Label.NewRefrigerant.Text", resourceCulture);
            }
        }
        
        internal static string KO_Label_Recipient_Text {
            get {
                return ResourceManager.GetString("KO.Label.Recipient.Text", resourceCulture);
            }
        }
        
        internal static string KO_Label_Seconds_Text {
            get {
                return ResourceManager.GetString("KO.Label.Seconds.Text", resourceCulture);
            }
        }
        
        internal static string KO_Label_SerialNumber_Text {
            get {
                return ResourceManager.GetString("KO.Label.SerialNumber.Text", resourceCulture);
            }
        }
        
        internal static string KO_Label_ShortName_Text {
            get {
                return ResourceManager.GetString("KO.Label.ShortName.Text", resourceCulture);
            }
        }
        
        internal static string KO_Label_ShortNameShort_Text {
            get {
                return ResourceManager.GetString("KO.Label.ShortNameShort.Text", resourceCulture);
            }
        }
        
        internal static string KO_Label_StartDate_Text {
            get {
                return ResourceManager.GetString("KO.Label.StartDate.Text", resourceCulture);
            }
        }
        
        internal static string KO_Label_Unknown_Text {
            get {
                return ResourceManager.GetString("KO.Label.Unknown.Text", resourceCulture);
            }
        }
        
        internal static string KO_Label_Unloading_Text {
            get {
                return ResourceManager.GetString("KO.Label.Unloading.Text", resourceCulture);
            }
        }
        
        internal static string KO_Name_ConfigurationVellevia_Text {
            get {
                return ResourceManager.GetString("KO.Name.ConfigurationVellevia.Text", resourceCulture);
            }
        }
        
        internal static string KO_Print_Email_Text {
            get {
                return ResourceManager.GetString("KO.Print.Email.Text", resourceCulture);
            }
        }
        
        internal static string KO_Print_EndDate_Text {
            get {
                return ResourceManager.GetString("KO.Print.EndDate.Text", resourceCulture);
            }
        }
        
        internal static string KO_Print_Fax_Text {
            get {
                return ResourceManager.GetString("KO.Print.Fax.Text", resourceCulture);
            }
        }
        
        internal static string KO_Print_Homepage_Text {
            get {
                return ResourceManager.GetString("KO.Print.Homepage.Text", resourceCulture);
            }
        }
        
        internal static string KO_Print_Mobile_Text {
            get {
                return ResourceManager.GetString("KO.Print.Mobile.Text", resourceCulture);
            }
        }
        
        internal static string KO_Print_Phone_Text {
            get {
                return ResourceManager.GetString("KO.Print.Phone.Text", resourceCulture);
            }
        }
        
        internal static string KO_Print_StartDate_Text {
            get {
                return ResourceManager.GetString("KO.Print.StartDate.Text", resourceCulture);
            }
        }
    }
}
