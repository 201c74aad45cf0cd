namespace Obbera.Modules.Instrument.Soldalin {
    using System;
    
    
    internal partial class Obbera_Modules_Instrument_Soldalin {
        
        internal static string TR_Label_After_Text {
            get {
                return ResourceManager.GetString("TR.Label.After.Text", resourceCulture);
            }
        }
        
        internal static string TR_Label_Amount_Text {
            get {
                return ResourceManager.GetString("TR.Label.Amount.Text", resourceCulture);
            }
        }
        
        internal static string TR_Label_BatteryLevel_Text {
            get {
                return ResourceManager.GetString("TR.Label.BatteryLevel.Text", resourceCulture);
            }
        }
        
        internal static string TR_Label_Before_Text {
            get {
                return ResourceManager.GetString("TR.Label.Before.Text", resourceCulture);
            }
        }
        
        internal static string TR_Label_Correction_Text {
            get {
                return ResourceManager.GetString("TR.Label.Correction.Text", resourceCulture);
            }
        }
        
        internal static string TR_Label_Date_Text {
            get {
                return ResourceManager.GetString("TR.Label.Date.Text", resourceCulture);
            }
        }
        
        internal static string TR_Label_DateTime_Text {
            get {
                return ResourceManager.GetString("TR.Label.DateTime.Text", resourceCulture);
            }
        }
        
        internal static string TR_Label_DeviceDateTime_Text {
            get {
                return ResourceManager.GetString("TR.Label.DeviceDateTime.Text", resourceCulture);
            }
        }
        
        internal static string TR_Label_DeviceType_Text {
            get {
                return ResourceManager.GetString("TR.Label.DeviceType.Text", resourceCulture);
            }
        }
        
        internal static string TR_Label_DifferentUnits_Text {
            get {
                return ResourceManager.GetString("TR.Label.DifferentUnits.Text", resourceCulture);
            }
        }
        
        internal static string TR_Label_EndDate_Text {
            get {
                return ResourceManager.GetString("TR.Label.EndDate.Text", resourceCulture);
            }
        }
        
        internal static string TR_Label_FirmwareDate_Text {
            get {
                return ResourceManager.GetString("TR.Label.FirmwareDate.Text", resourceCulture);
            }
        }
        
        internal static string TR_Label_FirmwareVersion_Text {
            get {
                return ResourceManager.GetString("TR.Label.FirmwareVersion.Text", resourceCulture);
            }
        }
        
        internal static string TR_Label_Footer_Text {
            get {
                return ResourceManager.GetString("TR.Label.Footer.Text", resourceCulture);
            }
        }
        
        internal static string TR_Label_Initial_Text {
            get {
                return ResourceManager.GetString("TR.Label.Initial.Text", resourceCulture);
            }
        }
        
        internal static string TR_Label_Line_Text {
            get {
                return ResourceManager.GetString("TR.Label.Line.Text", resourceCulture);
            }
        }
        
        internal static string TR_Label_Line1_Text {
            get {
                return ResourceManager.GetString("TR.Label.Line1.Text", resourceCulture);
            }
        }
        
        internal static string TR_Label_Line2_Text {
            get {
                return ResourceManager.GetString("TR.Label.Line2.Text", resourceCulture);
            }
        }
        
        internal static string TR_Label_Line3_Text {
            get {
                return ResourceManager.GetString("TR.Label.Line3.Text", resourceCulture);
            }
        }
        
        internal static string TR_Label_Loading_Text {
            get {
                return ResourceManager.GetString("TR.Label.Loading.Text", resourceCulture);
            }
        }
        
        internal static string TR_Label_MemoryUsage_Text {
            get {
                return ResourceManager.GetString("TR.Label.MemoryUsage.Text", resourceCulture);
            }
        }
        
        internal static string TR_Label_MemoryUsed_Text {
            get {
                return ResourceManager.GetString("TR.Label.MemoryUsed.Text", resourceCulture);
            }
        }
        
        internal static string TR_Label_NewRefrigerant_Text {
            get {
                return ResourceManager.GetString("TR.Label.NewRefrigerant.Text", resourceCulture);
            }
        }
        
        internal static string TR_Label_Recipient_Text {
            get {
                return ResourceManager.GetString("TR.Label.Recipient.Text", resourceCulture);
            }
        }
        
        internal static string TR_Label_Seconds_Text {
            get {
                return ResourceManager.GetString("TR.Label.Seconds.Text", resourceCulture);
            }
        }
        
        internal static string TR_Label_SerialNumber_Text {
            get {
                return ResourceManager.GetString("TR.Label.SerialNumber.Text", resourceCulture);
            }
        }
        
        internal static string TR_Label_ShortName_Text {
            get {
                return ResourceManager.GetString("TR.Label.ShortName.Text", resourceCulture);
            }
        }
        
        internal static string TR_Label_ShortNameShort_Text {
            get {
                return ResourceManager.GetString("TR.Label.ShortNameShort.Text", resourceCulture);
            }
        }
        
        internal static string TR_Label_StartDate_Text {
            get {
                return ResourceManager.GetString("TR.Label.StartDate.Text", resourceCulture);
            }
        }
        
        internal static string TR_Label_Unknown_Text {
            get {
                return ResourceManager.GetString("TR.Label.Unknown.Text", resourceCulture);
            }
        }
        
        internal static string TR_Label_Unloading_Text {
            get {
                return ResourceManager.GetString("TR.Label.Unloading.Text", resourceCulture);
            }
        }
        
        internal static string TR_Name_ConfigurationVellevia_Text {
            get {
                return ResourceManager.GetString("TR.Name.ConfigurationVellevia.Text", resourceCulture);
            }
        }
        
        internal static string TR_Print_Email_Text {
            get {
                return ResourceManager.GetString("TR.Print.Email.Text", resourceCulture);
            }
        }
        
        internal static string TR_Print_EndDate_Text {
            get {
                return ResourceManager.GetString("TR.Print.EndDate.Text", resourceCulture);
            }
        }
        
        internal static string TR_Print_Fax_Text {
            get {
                return ResourceManager.GetString("TR.Print.Fax.Text", resourceCulture);
            }
        }
        
        internal static string TR_Print_Homepage_Text {
            get {
                return ResourceManager.GetString("TR.Print.Homepage.Text", resourceCulture);
            }
        }
        
        internal static string TR_Print_Mobile_Text {
            get {
                return ResourceManager.GetString("TR.Print.Mobile.Text", resourceCulture);
            }
        }
        
        internal static string TR_Print_Phone_Text {
            get {
                return ResourceManager.GetString("TR.Print.Phone.Text", resourceCulture);
            }
        }
        
        internal static string TR_Print_StartDate_Text {
            get {
                return ResourceManager.GetString("TR.Print.StartDate.Text", resourceCulture);
            }
        }
        
        internal static string TR_State_Connected {
            get {
                return ResourceManager.GetString("TR.State.Connected", resourceCulture);
            }
        }
        
        internal static string TR_State_NoPCCommands {
            get {
                return ResourceManager.GetString("TR.State.NoPCCommands", resourceCulture);
            }
        }
        
        internal static string TR_State_NotConnected {
            get {
                return ResourceManager.GetString("TR.State.NotConnected", resourceCulture);
            }
        }
        
        internal static string TR_State_PowerOff {
            get {
                return ResourceManager.GetString("TR.State.PowerOff", resourceCulture);
            }
        }
        
        internal static string TR_State_SearchingDevice {
            get {
                return ResourceManager.GetString("TR.State.SearchingDevice", resourceCulture);
            }
        }
        
        internal static string TR_Tab_Device_Text {
            get {
                return ResourceManager.GetString("TR.Tab.Device.Text", resourceCulture);
            }
        }
        
        internal static string TR_Tab_Memory_Text {
            get {
                return ResourceManager.GetString("TR.Tab.Memory.Text", resourceCulture);
            }
        }
        
        internal static string TR_Tab_PrintText_Text {
            get {
                return ResourceManager.GetString("TR.Tab.PrintText.Text", resourceCulture);
            }
        }
        
        internal static string TR_TxtFile {
            get {
                return ResourceManager.GetString("TR.TxtFile", resourceCulture);
            }
        }
        
        internal static string TR_ZIPFile {
            get {
                return ResourceManager.GetString("TR.ZIPFile", resourceCulture);
            }
        }
        
        internal static string TxtFile {
            get {
                return ResourceManager.GetString("TxtFile", resourceCulture);
            }
        }
        
        internal static string ZH_Button_Add_Text {
            get {
                return ResourceManager.GetString("ZH.Button.Add.Text", resourceCulture);
            }
        }
        
        internal static string ZH_Button_AddAll_Help {
            get {
                return ResourceManager.GetString("ZH.Button.AddAll.Help", resourceCulture);
            }
        }
        
        internal static string ZH_Button_AddAll_Text {
            get {
                return ResourceManager.GetString("ZH.Button.AddAll.Text", resourceCulture);
            }
        }
        
        internal static string ZH_Button_AddOne_Help {
            get {
                return ResourceManager.GetString("ZH.Button.AddOne.Help", resourceCulture);
            }
        }
        
        internal static string ZH_Button_AddOne_Text {
            get {
                return ResourceManager.GetString("ZH.Button.AddOne.Text", resourceCulture);
            }
        }
        
        internal static string ZH_Button_Apply_Help {
            get {
                return ResourceManager.GetString("ZH.Button.Apply.Help", resourceCulture);
            }
        }
        
        internal static string ZH_Button_Apply_Text {
            get {
                return ResourceManager.GetString("ZH.Button.Apply.Text", resourceCulture);
            }
        }
        
        internal static string ZH_Button_Delete_Text {
            get {
                return ResourceManager.GetString("ZH.Button.Delete.Text", resourceCulture);
            }
        }
        
        internal static string ZH_Button_DeleteAll_Help {
            get {
                return ResourceManager.GetString("ZH.Button.DeleteAll.Help", resourceCulture);
            }
        }
        
        internal static string ZH_Button_DeleteAll_Text {
            get {
                return ResourceManager.GetString("ZH.Button.DeleteAll.Text", resourceCulture);
            }
        }
        
        internal static string ZH_Button_DeleteOne_Help {
            get {
                return ResourceManager.GetString("ZH.Button.DeleteOne.Help", resourceCulture);
            }
        }
        
        internal static string ZH_Button_DeleteOne_Text {
            get {
                return ResourceManager.GetString("ZH.Button.DeleteOne.Text", resourceCulture);
            }
        }
        
        internal static string ZH_Button_Down_Help {
            get {
                return ResourceManager.GetString("ZH.Button.Down.Help", resourceCulture);
            }
        }
        
        internal static string ZH_Button_Down_Text {
            get {
                return ResourceManager.GetString("ZH.Button.Down.Text", resourceCulture);
            }
        }
        
        internal static string ZH_Button_Export_Text {
            get {
                return ResourceManager.GetString("ZH.Button.Export.Text", resourceCulture);
            }
        }
        
        internal static string ZH_Button_ExportMemory_Text {
            get {
                return ResourceManager.GetString("ZH.Button.ExportMemory.Text", resourceCulture);
            }
        }
        
        internal static string ZH_Button_FactoryReset_Help {
            get {
                return ResourceManager.GetString("ZH.Button.FactoryReset.Help", resourceCulture);
            }
        }
        
        internal static string ZH_Button_FactoryReset_Text {
            get {
                return ResourceManager.GetString("ZH.Button.FactoryReset.Text", resourceCulture);
            }
        }
        
        internal static string ZH_Button_ImportMemory_Text {
            get {
                return ResourceManager.GetString("ZH.Button.ImportMemory.Text", resourceCulture);
            }
        }
        
        internal static string ZH_Button_Location_Text {
            get {
                return ResourceManager.GetString("ZH.Button.Location.Text", resourceCulture);
            }
        }
        
        internal static string ZH_Button_OK_Text {
            get {
                return ResourceManager.GetString("ZH.Button.OK.Text", resourceCulture);
            }
        }
        
        internal static string ZH_Button_Owner_Help {
            get {
                return ResourceManager.GetString("ZH.Button.Owner.Help", resourceCulture);
            }
        }
        
        internal static string ZH_Button_Owner_Text {
            get {
                return ResourceManager.GetString("ZH.Button.Owner.Text", resourceCulture);
            }
        }
        
        internal static string ZH_Button_Print_Text {
            get {
                return ResourceManager.GetString("ZH.Button.Print.Text", resourceCulture);
            }
        }
        
        internal static string ZH_Button_Save_Text {
            get {
                return ResourceManager.GetString("ZH.Button.Save.Text", resourceCulture);
            }
        }
        
        internal static string ZH_Button_Search_Text {
            get {
                return ResourceManager.GetString("ZH.Button.Search.Text", resourceCulture);
            }
        }
        
        internal static string ZH_Button_Synchronize_Help {
            get {
                return ResourceManager.GetString("ZH.Button.Synchronize.Help", resourceCulture);
            }
        }
        
        internal static string ZH_Button_Synchronize_Text {
            get {
                return ResourceManager.GetString("ZH.Button.Synchronize.Text", resourceCulture);
            }
        }
        
        internal static string ZH_Button_Up_Help {
            get {
                return ResourceManager.GetString("ZH.Button.Up.Help", resourceCulture);
            }
        }
        
        internal static string ZH_Button_Up_Text {
            get {
                return ResourceManager.GetString("ZH.Button.Up.Text", resourceCulture);
            }
        }
        
        internal static string ZH_Button_UpdateDeviceUnits_Help {
            get {
                return ResourceManager.GetString("ZH.Button.UpdateDeviceUnits.Help", resourceCulture);
            }
        }
        
        internal static string ZH_Button_UpdateDeviceUnits_Text {
            get {
                return ResourceManager.GetString("ZH.Button.UpdateDeviceUnits.Text", resourceCulture);
            }
        }
        
        internal static string ZH_Check_Customer_Text {
            get {
                return ResourceManager.GetString("ZH.Check.Customer.Text", resourceCulture);
            }
        }
        
        internal static string ZH_Check_Location_Text {
            get {
                return ResourceManager.GetString("ZH.Check.Location.Text", resourceCulture);
            }
        }
        
        internal static string ZH_Column_Amount_Text {
            get {
                return ResourceManager.GetString("ZH.Column.Amount.Text", resourceCulture);
            }
        }
        
        internal static string ZH_Column_ExecutionDate_Text {
            get {
                return ResourceManager.GetString("ZH.Column.ExecutionDate.Text", resourceCulture);
            }
        }
        
        internal static string ZH_Column_Recipient_Text {
            get {
                return ResourceManager.GetString("ZH.Column.Recipient.Text", resourceCulture);
            }
        }
        
        internal static string ZH_Column_ShortName_Text {
            get {
                return ResourceManager.GetString("ZH.Column.ShortName.Text", resourceCulture);
            }
        }
        
        internal static string ZH_Column_StockAfter_Text {
            get {
                return ResourceManager.GetString("ZH.Column.StockAfter.Text", resourceCulture);
            }
        }
        
        internal static string ZH_Column_StockBefore_Text {
            get {
                return ResourceManager.GetString("ZH.Column.StockBefore.Text", resourceCulture);
            }
        }
        
        internal static string ZH_Column_Type_Text {
            get {
                return ResourceManager.GetString("ZH.Column.Type.Text", resourceCulture);
            }
        }
        
        internal static string ZH_Error_24000 {
            get {
                return ResourceManager.GetString("ZH.Error.24000", resourceCulture);
            }
        }
        
        internal static string ZH_Error_24001 {
            get {
                return ResourceManager.GetString("ZH.Error.24001", resourceCulture);
            }
        }
        
        internal static string ZH_Error_24002 {
            get {
                return ResourceManager.GetString("ZH.Error.24002", resourceCulture);
            }
        }
        
        internal static string ZH_Error_24003 {
            get {
                return ResourceManager.GetString("ZH.Error.24003", resourceCulture);
            }
        }
        
        internal static string ZH_Error_24005 {
            get {
                return ResourceManager.GetString("ZH.Error.24005", resourceCulture);
            }
        }
        
        internal static string ZH_Error_24006 {
            get {
                return ResourceManager.GetString("ZH.Error.24006", resourceCulture);
            }
        }
        
        internal static string ZH_Error_24010 {
            get {
                return ResourceManager.GetString("ZH.Error.24010", resourceCulture);
            }
        }
        
        internal static string ZH_Error_24011 {
            get {
                return ResourceManager.GetString("ZH.Error.24011", resourceCulture);
            }
        }
        
        internal static string ZH_Error_24012 {
            get {
                return ResourceManager.GetString("ZH.Error.24012", resourceCulture);
            }
        }
        
        internal static string ZH_Error_24014 {
            get {
                return ResourceManager.GetString("ZH.Error.24014", resourceCulture);
            }
        }
        
        internal static string ZH_Error_24015 {
            get {
                return ResourceManager.GetString("ZH.Error.24015", resourceCulture);
            }
        }
        
        internal static string ZH_Error_24016 {
            get {
                return ResourceManager.GetString("ZH.Error.24016", resourceCulture);
            }
        }
        
        internal static string ZH_Error_24017 {
            get {
                return ResourceManager.GetString("ZH.Error.24017", resourceCulture);
            }
        }
        
        internal static string ZH_Error_24018 {
            get {
                return ResourceManager.GetString("ZH.Error.24018", resourceCulture);
            }
        }
        
        internal static string ZH_File_BinaryFile_Text {
            get {
                return ResourceManager.GetString("ZH.File.BinaryFile.Text", resourceCulture);
            }
        }
        
        internal static string ZH_Group_Informations_Text {
            get {
                return ResourceManager.GetString("ZH.Group.Informations.Text", resourceCulture);
            }
        }
        
        internal static string ZH_Group_Service_Text {
            get {
                return ResourceManager.GetString("ZH.Group.Service.Text", resourceCulture);
            }
        }
        
        internal static string ZH_Group_Units_Text {
            get {
                return ResourceManager.GetString("ZH.Group.Units.Text", resourceCulture);
            }
        }
        
        internal static string ZH_Info_ClockFail_Text {
            get {
                return ResourceManager.GetString("ZH.Info.ClockFail.Text", resourceCulture);
            }
        }
        
        internal static string ZH_Info_ClockOK_Text {
            get {
                return ResourceManager.GetString("ZH.Info.ClockOK.Text", resourceCulture);
            }
        }
        
        internal static string ZH_Info_PrintText_Text {
            get {
                return ResourceManager.GetString("ZH.Info.PrintText.Text", resourceCulture);
            }
        }
        
        internal static string ZH_Info_ReadingData_Text {
            get {
                return ResourceManager.GetString("ZH.Info.ReadingData.Text", resourceCulture);
            }
        }
        
        internal static string ZH_Label_After_Text {
            get {
                return ResourceManager.GetString("ZH.Label.After.Text", resourceCulture);
            }
        }
        
        internal static string ZH_Label_Amount_Text {
            get {
                return ResourceManager.GetString("ZH.Label.Amount.Text", resourceCulture);
            }
        }
        
        internal static string ZH_Label_BatteryLevel_Text {
            get {
                return ResourceManager.GetString("ZH.Label.BatteryLevel.Text", resourceCulture);
            }
        }
        
        internal static string ZH_Label_Before_Text {
            get {
                return ResourceManager.GetString("ZH.Label.Before.Text", resourceCulture);
            }
        }
        
        internal static string ZH_Label_Correction_Text {
            get {
                return ResourceManager.GetString("ZH.Label.Correction.Text", resourceCulture);
            }
        }
        
        internal static string ZH_Label_Date_Text {
            get {
                return ResourceManager.GetString("ZH.Label.Date.Text", resourceCulture);
            }
        }
        
        internal static string ZH_Label_DateTime_Text {
            get {
                return ResourceManager.GetString("ZH.Label.DateTime.Text", resourceCulture);
            }
        }
        
        internal static string ZH_Label_DeviceDateTime_Text {
            get {
                return ResourceManager.GetString("ZH.Label.DeviceDateTime.Text", resourceCulture);
            }
        }
        
        internal static string ZH_Label_DeviceType_Text {
            get {
                return ResourceManager.GetString("ZH.Label.DeviceType.Text", resourceCulture);
            }
        }
        
        internal static string ZH_Label_DifferentUnits_Text {
            get {
                return ResourceManager.GetString("ZH.Label.DifferentUnits.Text", resourceCulture);
            }
        }
        
        internal static string ZH_Label_EndDate_Text {
            get {
                return ResourceManager.GetString("ZH.Label.EndDate.Text", resourceCulture);
            }
        }
        
        internal static string ZH_Label_FirmwareDate_Text {
            get {
                return ResourceManager.GetString("ZH.Label.FirmwareDate.Text", resourceCulture);
            }
        }
        
        internal static string ZH_Label_FirmwareVersion_Text {
            get {
                return ResourceManager.GetString("ZH.Label.FirmwareVersion.Text", resourceCulture);
            }
        }
        
        internal static string ZH_Label_Footer_Text {
            get {
                return ResourceManager.GetString("ZH.Label.Footer.Text", resourceCulture);
            }
        }
        
        internal static string ZH_Label_Initial_Text {
            get {
                return ResourceManager.GetString("ZH.Label.Initial.Text", resourceCulture);
            }
        }
        
        internal static string ZH_Label_Line_Text {
            get {
                return ResourceManager.GetString("ZH.Label.Line.Text", resourceCulture);
            }
        }
        
        internal static string ZH_Label_Line1_Text {
            get {
                return ResourceManager.GetString("ZH.Label.Line1.Text", resourceCulture);
            }
        }
        
        internal static string ZH_Label_Line2_Text {
            get {
                return ResourceManager.GetString("ZH.Label.Line2.Text", resourceCulture);
            }
        }
        
        internal static string ZH_Label_Line3_Text {
            get {
                return ResourceManager.GetString("ZH.Label.Line3.Text", resourceCulture);
            }
        }
        
        internal static string ZH_Label_Loading_Text {
            get {
                return ResourceManager.GetString("ZH.Label.Loading.Text", resourceCulture);
            }
        }
        
        internal static string ZH_Label_MemoryUsage_Text {
            get {
                return ResourceManager.GetString("ZH.Label.MemoryUsage.Text", resourceCulture);
            }
        }
        
        internal static string ZH_Label_MemoryUsed_Text {
            get {
                return ResourceManager.GetString("ZH.Label.MemoryUsed.Text", resourceCulture);
            }
        }
        
        internal static string ZH_Label_NewRefrigerant_Text {
            get {
                return ResourceManager.GetString("ZH.Label.NewRefrigerant.Text", resourceCulture);
            }
        }
        
        internal static string ZH_Label_Recipient_Text {
            get {
                return ResourceManager.GetString("ZH.Label.Recipient.Text", resourceCulture);
            }
        }
        
        internal static string ZH_Label_Seconds_Text {
            get {
                return ResourceManager.GetString("ZH.Label.Seconds.Text", resourceCulture);
            }
        }
        
        internal static string ZH_Label_SerialNumber_Text {
            get {
                return ResourceManager.GetString("ZH.Label.SerialNumber.Text", resourceCulture);
            }
        }
        
        internal static string ZH_Label_ShortName_Text {
            get {
                return ResourceManager.GetString("ZH.Label.ShortName.Text", resourceCulture);
            }
        }
        
        internal static string ZH_Label_ShortNameShort_Text {
            get {
                return ResourceManager.GetString("ZH.Label.ShortNameShort.Text", resourceCulture);
            }
        }
        
        internal static string ZH_Label_StartDate_Text {
            get {
                return ResourceManager.GetString("ZH.Label.StartDate.Text", resourceCulture);
            }
        }
        
        internal static string ZH_Label_Unknown_Text {
            get {
                return ResourceManager.GetString("ZH.Label.Unknown.Text", resourceCulture);
            }
        }
        
        internal static string ZH_Label_Unloading_Text {
            get {
                return ResourceManager.GetString("ZH.Label.Unloading.Text", resourceCulture);
            }
        }
        
        internal static string ZH_Name_ConfigurationVellevia_Text {
            get {
                return ResourceManager.GetString("ZH.Name.ConfigurationVellevia.Text", resourceCulture);
            }
        }
        
        internal static string ZH_Print_Email_Text {
            get {
                return ResourceManager.GetString("ZH.Print.Email.Text", resourceCulture);
            }
        }
        
        internal static string ZH_Print_EndDate_Text {
            get {
                return ResourceManager.GetString("ZH.Print.EndDate.Text", resourceCulture);
            }
        }
        
        internal static string ZH_Print_Fax_Text {
            get {
                return ResourceManager.GetString("ZH.Print.Fax.Text", resourceCulture);
            }
        }
        
        internal static string ZH_Print_Homepage_Text {
            get {
                return ResourceManager.GetString("ZH.Print.Homepage.Text", resourceCulture);
            }
        }
        
        internal static string ZH_Print_Mobile_Text {
            get {
                return ResourceManager.GetString("ZH.Print.Mobile.Text", resourceCulture);
            }
        }
        
        internal static string ZH_Print_Phone_Text {
            get {
                return ResourceManager.GetString("ZH.Print.Phone.Text", resourceCulture);
            }
        }
        
        internal static string ZH_Print_StartDate_Text {
            get {
                return ResourceManager.GetString("ZH.Print.StartDate.Text", resourceCulture);
            }
        }
        
        internal static string ZH_State_Connected {
            get {
                return ResourceManager.GetString("ZH.State.Connected", resourceCulture);
            }
        }
        
        internal static string ZH_State_NoPCCommands {
            get {
                return ResourceManager.GetString("ZH.State.NoPCCommands", resourceCulture);
            }
        }
        
        internal static string ZH_State_NotConnected {
            get {
                return ResourceManager.GetString("ZH.State.NotConnected", resourceCulture);
            }
        }
        
        internal static string ZH_State_PowerOff {
            get {
                return ResourceManager.GetString("ZH.State.PowerOff", resourceCulture);
            }
        }
        
        internal static string ZH_State_SearchingDevice {
            get {
                return ResourceManager.GetString("ZH.State.SearchingDevice", resourceCulture);
            }
        }
        
        internal static string ZH_Tab_Device_Text {
            get {
                return ResourceManager.GetString("ZH.Tab.Device.Text", resourceCulture);
            }
        }
        
        internal static string ZH_Tab_Memory_Text {
            get {
                return ResourceManager.GetString("ZH.Tab.Memory.Text", resourceCulture);
            }
        }
        
        internal static string ZH_Tab_PrintText_Text {
            get {
                return ResourceManager.GetString("ZH.Tab.PrintText.Text", resourceCulture);
            }
        }
        
        internal static string ZH_TxtFile {
            get {
                return ResourceManager.GetString("ZH.TxtFile", resourceCulture);
            }
        }
        
        internal static string ZH_ZIPFile {
            get {
                return ResourceManager.GetString("ZH.ZIPFile", resourceCulture);
            }
        }
        
        internal static string ZIPFile {
            get {
                return ResourceManager.GetString("ZIPFile", resourceCulture);
            }
        }
    }
}
