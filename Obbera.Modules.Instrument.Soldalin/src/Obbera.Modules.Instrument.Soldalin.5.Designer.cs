namespace Obbera.Modules.Instrument.Soldalin {
    using System;
    
    
    internal partial class Obbera_Modules_Instrument_Soldalin {
        
        internal static string RU_Label_SerialNumber_Text {
            get {
                return ResourceManager.GetString("RU.Label.SerialNumber.Text", resourceCulture);
            }
        }
        
        internal static string RU_Label_ShortName_Text {
            get {
                return ResourceManager.GetString("RU.Label.ShortName.Text", resourceCulture);
            }
        }
        
        internal static string RU_Label_ShortNameShort_Text {
            get {
                return ResourceManager.GetString("RU.Label.ShortNameShort.Text", resourceCulture);
            }
        }
        
        internal static string RU_Label_StartDate_Text {
            get {
                return ResourceManager.GetString("RU.Label.StartDate.Text", resourceCulture);
            }
        }
        
        internal static string RU_Label_Unknown_Text {
            get {
                return ResourceManager.GetString("RU.Label.Unknown.Text", resourceCulture);
            }
        }
        
        internal static string RU_Label_Unloading_Text {
            get {
                return ResourceManager.GetString("RU.Label.Unloading.Text", resourceCulture);
            }
        }
        
        internal static string RU_Name_ConfigurationVellevia_Text {
            get {
                return ResourceManager.GetString("RU.Name.ConfigurationVellevia.Text", resourceCulture);
            }
        }
        
        internal static string RU_Print_Email_Text {
            get {
                return ResourceManager.GetString("RU.Print.Email.Text", resourceCulture);
            }
        }
        
        internal static string RU_Print_EndDate_Text {
            get {
                return ResourceManager.GetString("RU.Print.EndDate.Text", resourceCulture);
            }
        }
        
        internal static string RU_Print_Fax_Text {
            get {
                return ResourceManager.GetString("RU.Print.Fax.Text", resourceCulture);
            }
        }
        
        internal static string RU_Print_Homepage_Text {
            get {
                return ResourceManager.GetString("RU.Print.Homepage.Text", resourceCulture);
            }
        }
        
        internal static string RU_Print_Mobile_Text {
            get {
                return ResourceManager.GetString("RU.Print.Mobile.Text", resourceCulture);
            }
        }
        
        internal static string RU_Print_Phone_Text {
            get {
                return ResourceManager.GetString("RU.Print.Phone.Text", resourceCulture);
            }
        }
        
        internal static string RU_Print_StartDate_Text {
            get {
                return ResourceManager.GetString("RU.Print.StartDate.Text", resourceCulture);
            }
        }
        
        internal static string RU_State_Connected {
            get {
                return ResourceManager.GetString("RU.State.Connected", resourceCulture);
            }
        }
        
        internal static string RU_State_NoPCCommands {
            get {
                return ResourceManager.GetString("RU.State.NoPCCommands", resourceCulture);
            }
        }
        
        internal static string RU_State_NotConnected {
            get {
                return ResourceManager.GetString("RU.State.NotConnected", resourceCulture);
            }
        }
        
        internal static string RU_State_PowerOff {
            get {
                return ResourceManager.GetString("RU.State.PowerOff", resourceCulture);
            }
        }
        
        internal static string RU_State_SearchingDevice {
            get {
                return ResourceManager.GetString("RU.State.SearchingDevice", resourceCulture);
            }
        }
        
        internal static string RU_Tab_Device_Text {
            get {
                return ResourceManager.GetString("RU.Tab.Device.Text", resourceCulture);
            }
        }
        
        internal static string RU_Tab_Memory_Text {
            get {
                return ResourceManager.GetString("RU.Tab.Memory.Text", resourceCulture);
            }
        }
        
        internal static string RU_Tab_PrintText_Text {
            get {
                return ResourceManager.GetString("RU.Tab.PrintText.Text", resourceCulture);
            }
        }
        
        internal static string RU_TxtFile {
            get {
                return ResourceManager.GetString("RU.TxtFile", resourceCulture);
            }
        }
        
        internal static string RU_ZIPFile {
            get {
                return ResourceManager.GetString("RU.ZIPFile", resourceCulture);
            }
        }
        
        internal static string State_Connected {
            get {
                return ResourceManager.GetString("State.Connected", resourceCulture);
            }
        }
        
        internal static string State_NoPCCommands {
            get {
                return ResourceManager.GetString("State.NoPCCommands", resourceCulture);
            }
        }
        
        internal static string State_NotConnected {
            get {
                return ResourceManager.GetString("State.NotConnected", resourceCulture);
            }
        }
        
        internal static string State_PowerOff {
            get {
                return ResourceManager.GetString("State.PowerOff", resourceCulture);
            }
        }
        
        internal static string State_SearchingDevice {
            get {
                return ResourceManager.GetString("State.SearchingDevice", resourceCulture);
            }
        }
        
        internal static string SV_Button_Add_Text {
            get {
                return ResourceManager.GetString("SV.Button.Add.Text", resourceCulture);
            }
        }
        
        internal static string SV_Button_AddAll_Help {
            get {
                return ResourceManager.GetString("SV.Button.AddAll.Help", resourceCulture);
            }
        }
        
        internal static string SV_Button_AddAll_Text {
            get {
                return ResourceManager.GetString("SV.Button.AddAll.Text", resourceCulture);
            }
        }
        
        internal static string SV_Button_AddOne_Help {
            get {
                return ResourceManager.GetString("SV.Button.AddOne.Help", resourceCulture);
            }
        }
        
        internal static string SV_Button_AddOne_Text {
            get {
                return ResourceManager.GetString("SV.Button.AddOne.Text", resourceCulture);
            }
        }
        
        internal static string SV_Button_Apply_Help {
            get {
                return ResourceManager.GetString("SV.Button.Apply.Help", resourceCulture);
            }
        }
        
        internal static string SV_Button_Apply_Text {
            get {
                return ResourceManager.GetString("SV.Button.Apply.Text", resourceCulture);
            }
        }
        
        internal static string SV_Button_Delete_Text {
            get {
                return ResourceManager.GetString("SV.Button.Delete.Text", resourceCulture);
            }
        }
        
        internal static string SV_Button_DeleteAll_Help {
            get {
                return ResourceManager.GetString("SV.Button.DeleteAll.Help", resourceCulture);
            }
        }
        
        internal static string SV_Button_DeleteAll_Text {
            get {
                return ResourceManager.GetString("SV.Button.DeleteAll.Text", resourceCulture);
            }
        }
        
        internal static string SV_Button_DeleteOne_Help {
            get {
                return ResourceManager.GetString("SV.Button.DeleteOne.Help", resourceCulture);
            }
        }
        
        internal static string SV_Button_DeleteOne_Text {
            get {
                return ResourceManager.GetString("SV.Button.DeleteOne.Text", resourceCulture);
            }
        }
        
        internal static string SV_Button_Down_Help {
            get {
                return ResourceManager.GetString("SV.Button.Down.Help", resourceCulture);
            }
        }
        
        internal static string SV_Button_Down_Text {
            get {
                return ResourceManager.GetString("SV.Button.Down.Text", resourceCulture);
            }
        }
        
        internal static string SV_Button_Export_Text {
            get {
                return ResourceManager.GetString("SV.Button.Export.Text", resourceCulture);
            }
        }
        
        internal static string SV_Button_ExportMemory_Text {
            get {
                return ResourceManager.GetString("SV.Button.ExportMemory.Text", resourceCulture);
            }
        }
        
        internal static string SV_Button_FactoryReset_Help {
            get {
                return ResourceManager.GetString("SV.Button.FactoryReset.Help", resourceCulture);
            }
        }
        
        internal static string SV_Button_FactoryReset_Text {
            get {
                return ResourceManager.GetString("SV.Button.FactoryReset.Text", resourceCulture);
            }
        }
        
        internal static string SV_Button_ImportMemory_Text {
            get {
                return ResourceManager.GetString("SV.Button.ImportMemory.Text", resourceCulture);
            }
        }
        
        internal static string SV_Button_Location_Text {
            get {
                return ResourceManager.GetString("SV.Button.Location.Text", resourceCulture);
            }
        }
        
        internal static string SV_Button_OK_Text {
            get {
                return ResourceManager.GetString("SV.Button.OK.Text", resourceCulture);
            }
        }
        
        internal static string SV_Button_Owner_Help {
            get {
                return ResourceManager.GetString("SV.Button.Owner.Help", resourceCulture);
            }
        }
        
        internal static string SV_Button_Owner_Text {
            get {
                return ResourceManager.GetString("SV.Button.Owner.Text", resourceCulture);
            }
        }
        
        internal static string SV_Button_Print_Text {
            get {
                return ResourceManager.GetString("SV.Button.Print.Text", resourceCulture);
            }
        }
        
        internal static string SV_Button_Save_Text {
            get {
                return ResourceManager.GetString("SV.Button.Save.Text", resourceCulture);
            }
        }
        
        internal static string SV_Button_Search_Text {
            get {
                return ResourceManager.GetString("SV.Button.Search.Text", resourceCulture);
            }
        }
        
        internal static string SV_Button_Synchronize_Help {
            get {
                return ResourceManager.GetString("SV.Button.Synchronize.Help", resourceCulture);
            }
        }
        
        internal static string SV_Button_Synchronize_Text {
            get {
                return ResourceManager.GetString("SV.Button.Synchronize.Text", resourceCulture);
            }
        }
        
        internal static string SV_Button_Up_Help {
            get {
                return ResourceManager.GetString("SV.Button.Up.Help", resourceCulture);
            }
        }
        
        internal static string SV_Button_Up_Text {
            get {
                return ResourceManager.GetString("SV.Button.Up.Text", resourceCulture);
            }
        }
        
        internal static string SV_Button_UpdateDeviceUnits_Help {
            get {
                return ResourceManager.GetString("SV.Button.UpdateDeviceUnits.Help", resourceCulture);
            }
        }
        
        internal static string SV_Button_UpdateDeviceUnits_Text {
            get {
                return ResourceManager.GetString("SV.Button.UpdateDeviceUnits.Text", resourceCulture);
            }
        }
        
        internal static string SV_Check_Customer_Text {
            get {
                return ResourceManager.GetString("SV.Check.Customer.Text", resourceCulture);
            }
        }
        
        internal static string SV_Check_Location_Text {
            get {
                return ResourceManager.GetString("SV.Check.Location.Text", resourceCulture);
            }
        }
        
        internal static string SV_Column_Amount_Text {
            get {
                return ResourceManager.GetString("SV.Column.Amount.Text", resourceCulture);
            }
        }
        
        internal static string SV_Column_ExecutionDate_Text {
            get {
                return ResourceManager.GetString("SV.Column.ExecutionDate.Text", resourceCulture);
            }
        }
        
        internal static string SV_Column_Recipient_Text {
            get {
                return ResourceManager.GetString("SV.Column.Recipient.Text", resourceCulture);
            }
        }
        
        internal static string SV_Column_ShortName_Text {
            get {
                return ResourceManager.GetString("SV.Column.ShortName.Text", resourceCulture);
            }
        }
        
        internal static string SV_Column_StockAfter_Text {
            get {
                return ResourceManager.GetString("SV.Column.StockAfter.Text", resourceCulture);
            }
        }
        
        internal static string SV_Column_StockBefore_Text {
            get {
                return ResourceManager.GetString("SV.Column.StockBefore.Text", resourceCulture);
            }
        }
        
        internal static string SV_Column_Type_Text {
            get {
                return ResourceManager.GetString("SV.Column.Type.Text", resourceCulture);
            }
        }
        
        internal static string SV_Error_24000 {
            get {
                return ResourceManager.GetString("SV.Error.24000", resourceCulture);
            }
        }
        
        internal static string SV_Error_24001 {
            get {
                return ResourceManager.GetString("SV.Error.24001", resourceCulture);
            }
        }
        
        internal static string SV_Error_24002 {
            get {
                return ResourceManager.GetString("SV.Error.24002", resourceCulture);
            }
        }
        
        internal static string SV_Error_24003 {
            get {
                return ResourceManager.GetString("SV.Error.24003", resourceCulture);
            }
        }
        
        internal static string SV_Error_24005 {
            get {
                return ResourceManager.GetString("SV.Error.24005", resourceCulture);
            }
        }
        
        internal static string SV_Error_24006 {
            get {
                return ResourceManager.GetString("SV.Error.24006", resourceCulture);
            }
        }
        
        internal static string SV_Error_24010 {
            get {
                return ResourceManager.GetString("SV.Error.24010", resourceCulture);
            }
        }
        
        internal static string SV_Error_24011 {
            get {
                return ResourceManager.GetString("SV.Error.24011", resourceCulture);
            }
        }
        
        internal static string SV_Error_24012 {
            get {
                return ResourceManager.GetString("SV.Error.24012", resourceCulture);
            }
        }
        
        internal static string SV_Error_24014 {
            get {
                return ResourceManager.GetString("SV.Error.24014", resourceCulture);
            }
        }
        
        internal static string SV_Error_24015 {
            get {
                return ResourceManager.GetString("SV.Error.24015", resourceCulture);
            }
        }
        
        internal static string SV_Error_24016 {
            get {
                return ResourceManager.GetString("SV.Error.24016", resourceCulture);
            }
        }
        
        internal static string SV_Error_24017 {
            get {
                return ResourceManager.GetString("SV.Error.24017", resourceCulture);
            }
        }
        
        internal static string SV_Error_24018 {
            get {
                return ResourceManager.GetString("SV.Error.24018", resourceCulture);
            }
        }
        
        internal static string SV_File_BinaryFile_Text {
            get {
                return ResourceManager.GetString("SV.File.BinaryFile.Text", resourceCulture);
            }
        }
        
        internal static string SV_Group_Informations_Text {
            get {
                return ResourceManager.GetString("SV.Group.Informations.Text", resourceCulture);
            }
        }
        
        internal static string SV_Group_Service_Text {
            get {
                return ResourceManager.GetString("SV.Group.Service.Text", resourceCulture);
            }
        }
        
        internal static string SV_Group_Units_Text {
            get {
                return ResourceManager.GetString("SV.Group.Units.Text", resourceCulture);
            }
        }
        
        internal static string SV_Info_ClockFail_Text {
            get {
                return ResourceManager.GetString("SV.Info.ClockFail.Text", resourceCulture);
            }
        }
        
        internal static string SV_Info_ClockOK_Text {
            get {
                return ResourceManager.GetString("SV.Info.ClockOK.Text", resourceCulture);
            }
        }
        
        internal static string SV_Info_PrintText_Text {
            get {
                return ResourceManager.GetString("SV.Info.PrintText.Text", resourceCulture);
            }
        }
        
        internal static string SV_Info_ReadingData_Text {
            get {
                return ResourceManager.GetString("SV.Info.ReadingData.Text", resourceCulture);
            }
        }
        
        internal static string SV_Label_After_Text {
            get {
                return ResourceManager.GetString("SV.Label.After.Text", resourceCulture);
            }
        }
        
        internal static string SV_Label_Amount_Text {
            get {
                return ResourceManager.GetString("SV.Label.Amount.Text", resourceCulture);
            }
        }
        
        internal static string SV_Label_BatteryLevel_Text {
            get {
                return ResourceManager.GetString("SV.Label.BatteryLevel.Text", resourceCulture);
            }
        }
        
        internal static string SV_Label_Before_Text {
            get {
                return ResourceManager.GetString("SV.Label.Before.Text", resourceCulture);
            }
        }
        
        internal static string SV_Label_Correction_Text {
            get {
                return ResourceManager.GetString("SV.Label.Correction.Text", resourceCulture);
            }
        }
        
        internal static string SV_Label_Date_Text {
            get {
                return ResourceManager.GetString("SV.Label.Date.Text", resourceCulture);
            }
        }
        
        internal static string SV_Label_DateTime_Text {
            get {
                return ResourceManager.GetString("SV.Label.DateTime.Text", resourceCulture);
            }
        }
        
        internal static string SV_Label_DeviceDateTime_Text {
            get {
                return ResourceManager.GetString("SV.Label.DeviceDateTime.Text", resourceCulture);
            }
        }
        
        internal static string SV_Label_DeviceType_Text {
            get {
                return ResourceManager.GetString("SV.Label.DeviceType.Text", resourceCulture);
            }
        }
        
        internal static string SV_Label_DifferentUnits_Text {
            get {
                return ResourceManager.GetString("SV.Label.DifferentUnits.Text", resourceCulture);
            }
        }
        
        internal static string SV_Label_EndDate_Text {
            get {
                return ResourceManager.GetString("SV.Label.EndDate.Text", resourceCulture);
            }
        }
        
        internal static string SV_Label_FirmwareDate_Text {
            get {
                return ResourceManager.GetString("SV.Label.FirmwareDate.Text", resourceCulture);
            }
        }
        
        internal static string SV_Label_FirmwareVersion_Text {
            get {
                return ResourceManager.GetString("SV.Label.FirmwareVersion.Text", resourceCulture);
            }
        }
        
        internal static string SV_Label_Footer_Text {
            get {
                return ResourceManager.GetString("SV.Label.Footer.Text", resourceCulture);
            }
        }
        
        internal static string SV_Label_Initial_Text {
            get {
                return ResourceManager.GetString("SV.Label.Initial.Text", resourceCulture);
            }
        }
        
        internal static string SV_Label_Line_Text {
            get {
                return ResourceManager.GetString("SV.Label.Line.Text", resourceCulture);
            }
        }
        
        internal static string SV_Label_Line1_Text {
            get {
                return ResourceManager.GetString("SV.Label.Line1.Text", resourceCulture);
            }
        }
        
        internal static string SV_Label_Line2_Text {
            get {
                return ResourceManager.GetString("SV.Label.Line2.Text", resourceCulture);
            }
        }
        
        internal static string SV_Label_Line3_Text {
            get {
                return ResourceManager.GetString("SV.Label.Line3.Text", resourceCulture);
            }
        }
        
        internal static string SV_Label_Loading_Text {
            get {
                return ResourceManager.GetString("SV.Label.Loading.Text", resourceCulture);
            }
        }
        
        internal static string SV_Label_MemoryUsage_Text {
            get {
                return ResourceManager.GetString("SV.Label.MemoryUsage.Text", resourceCulture);
            }
        }
        
        internal static string SV_Label_MemoryUsed_Text {
            get {
                return ResourceManager.GetString("SV.Label.MemoryUsed.Text", resourceCulture);
            }
        }
        
        internal static string SV_Label_NewRefrigerant_Text {
            get {
                return ResourceManager.GetString("SV.Label.NewRefrigerant.Text", resourceCulture);
            }
        }
        
        internal static string SV_Label_Recipient_Text {
            get {
                return ResourceManager.GetString("SV.Label.Recipient.Text", resourceCulture);
            }
        }
        
        internal static string SV_Label_Seconds_Text {
            get {
                return ResourceManager.GetString("SV.Label.Seconds.Text", resourceCulture);
            }
        }
        
        internal static string SV_Label_SerialNumber_Text {
            get {
                return ResourceManager.GetString("SV.Label.SerialNumber.Text", resourceCulture);
            }
        }
        
        internal static string SV_Label_ShortName_Text {
            get {
                return ResourceManager.GetString("SV.Label.ShortName.Text", resourceCulture);
            }
        }
        
        internal static string SV_Label_ShortNameShort_Text {
            get {
                return ResourceManager.GetString("SV.Label.ShortNameShort.Text", resourceCulture);
            }
        }
        
        internal static string SV_Label_StartDate_Text {
            get {
                return ResourceManager.GetString("SV.Label.StartDate.Text", resourceCulture);
            }
        }
        
        internal static string SV_Label_Unknown_Text {
            get {
                return ResourceManager.GetString("SV.Label.Unknown.Text", resourceCulture);
            }
        }
        
        internal static string SV_Label_Unloading_Text {
            get {
                return ResourceManager.GetString("SV.Label.Unloading.Text", resourceCulture);
            }
        }
        
        internal static string SV_Name_ConfigurationVellevia_Text {
            get {
                return ResourceManager.GetString("SV.Name.ConfigurationVellevia.Text", resourceCulture);
            }
        }
        
        internal static string SV_Print_Email_Text {
            get {
                return ResourceManager.GetString("SV.Print.Email.Text", resourceCulture);
            }
        }
        
        internal static string SV_Print_EndDate_Text {
            get {
                return ResourceManager.GetString("SV.Print.EndDate.Text", resourceCulture);
            }
        }
        
        internal static string SV_Print_Fax_Text {
            get {
                return ResourceManager.GetString("SV.Print.Fax.Text", resourceCulture);
            }
        }
        
        internal static string SV_Print_Homepage_Text {
            get {
                return ResourceManager.GetString("SV.Print.Homepage.Text", resourceCulture);
            }
        }
        
        internal static string SV_Print_Mobile_Text {
            get {
                return ResourceManager.GetString("SV.Print.Mobile.Text", resourceCulture);
            }
        }
        
        internal static string SV_Print_Phone_Text {
            get {
                return ResourceManager.GetString("SV.Print.Phone.Text", resourceCulture);
            }
        }
        
        internal static string SV_Print_StartDate_Text {
            get {
                return ResourceManager.GetString("SV.Print.StartDate.Text", resourceCulture);
            }
        }
        
        internal static string SV_State_Connected {
            get {
                return ResourceManager.GetString("SV.State.Connected", resourceCulture);
            }
        }
        
        internal static string SV_State_NoPCCommands {
            get {
                return ResourceManager.GetString("SV.State.NoPCCommands", resourceCulture);
            }
        }
        
        internal static string SV_State_NotConnected {
            get {
                return ResourceManager.GetString("SV.State.NotConnected", resourceCulture);
            }
        }
        
        internal static string SV_State_PowerOff {
            get {
                return ResourceManager.GetString("SV.State.PowerOff", resourceCulture);
            }
        }
        
        internal static string SV_State_SearchingDevice {
            get {
                return ResourceManager.GetString("SV.State.SearchingDevice", resourceCulture);
            }
        }
        
        internal static string SV_Tab_Device_Text {
            get {
                return ResourceManager.GetString("SV.Tab.Device.Text", resourceCulture);
            }
        }
        
        internal static string SV_Tab_Memory_Text {
            get {
                return ResourceManager.GetString("SV.Tab.Memory.Text", resourceCulture);
            }
        }
        
        internal static string SV_Tab_PrintText_Text {
            get {
                return ResourceManager.GetString("SV.Tab.PrintText.Text", resourceCulture);
            }
        }
        
        internal static string SV_TxtFile {
            get {
                return ResourceManager.GetString("SV.TxtFile", resourceCulture);
            }
        }
        
        internal static string SV_ZIPFile {
            get {
                return ResourceManager.GetString("SV.ZIPFile", resourceCulture);
            }
        }
        
        internal static string Tab_Device_Text {
            get {
                return ResourceManager.GetString("Tab.Device.Text", resourceCulture);
            }
        }
        
        internal static string Tab_Memory_Text {
            get {
                return ResourceManager.GetString("Tab.Memory.Text", resourceCulture);
            }
        }
        
        internal static string Tab_PrintText_Text {
            get {
                return ResourceManager.GetString("Tab.PrintText.Text", resourceCulture);
            }
        }
        
        internal static string TR_Button_Add_Text {
            get {
                return ResourceManager.GetString("TR.Button.Add.Text", resourceCulture);
            }
        }
        
        internal static string TR_Button_AddAll_Help {
            get {
                return ResourceManager.GetString("TR.Button.AddAll.Help", resourceCulture);
            }
        }
        
        internal static string TR_Button_AddAll_Text {
            get {
                return ResourceManager.GetString("TR.Button.AddAll.Text", resourceCulture);
            }
        }
        
        internal static string TR_Button_AddOne_Help {
            get {
                return ResourceManager.GetString("TR.Button.AddOne.Help", resourceCulture);
            }
        }
        
        internal static string TR_Button_AddOne_Text {
            get {
                return ResourceManager.GetString("TR.Button.AddOne.Text", resourceCulture);
            }
        }
        
        internal static string TR_Button_Apply_Help {
            get {
                return ResourceManager.GetString("TR.Button.Apply.Help", resourceCulture);
            }
        }
        
        internal static string TR_Button_Apply_Text {
            get {
                return ResourceManager.GetString("TR.Button.Apply.Text", resourceCulture);
            }
        }
        
        internal static string TR_Button_Delete_Text {
            get {
                return ResourceManager.GetString("TR.Button.Delete.Text", resourceCulture);
            }
        }
        
        internal static string TR_Button_DeleteAll_Help {
            get {
                return ResourceManager.GetString("TR.Button.DeleteAll.Help", resourceCulture);
            }
        }
        
        internal static string TR_Button_DeleteAll_Text {
            get {
                return ResourceManager.GetString("TR.Button.DeleteAll.Text", resourceCulture);
            }
        }
        
        internal static string TR_Button_DeleteOne_Help {
            get {
                return ResourceManager.GetString("TR.Button.DeleteOne.Help", resourceCulture);
            }
        }
        
        internal static string TR_Button_DeleteOne_Text {
            get {
                return ResourceManager.GetString("TR.Button.DeleteOne.Text", resourceCulture);
            }
        }
        
        internal static string TR_Button_Down_Help {
            get {
                return ResourceManager.GetString("TR.Button.Down.Help", resourceCulture);
            }
        }
        
        internal static string TR_Button_Down_Text {
            get {
                return ResourceManager.GetString("TR.Button.Down.Text", resourceCulture);
            }
        }
        
        internal static string TR_Button_Export_Text {
            get {
                return ResourceManager.GetString("TR.Button.Export.Text", resourceCulture);
            }
        }
        
        internal static string TR_Button_ExportMemory_Text {
            get {
                return ResourceManager.GetString("TR.Button.ExportMemory.Text", resourceCulture);
            }
        }
        
        internal static string TR_Button_FactoryReset_Help {
            get {
                return ResourceManager.GetString("TR.Button.FactoryReset.Help", resourceCulture);
            }
        }
        
        internal static string TR_Button_FactoryReset_Text {
            get {
                return ResourceManager.GetString("TR.Button.FactoryReset.Text", resourceCulture);
            }
        }
        
        internal static string TR_Button_ImportMemory_Text {
            get {
                return ResourceManager.GetString("TR.Button.ImportMemory.Text", resourceCulture);
            }
        }
        
        internal static string TR_Button_Location_Text {
            get {
                return ResourceManager.GetString("TR.Button.Location.Text", resourceCulture);
            }
        }
        
        internal static string TR_Button_OK_Text {
            get {
                return ResourceManager.GetString("TR.Button.OK.Text", resourceCulture);
            }
        }
        
        internal static string TR_Button_Owner_Help {
            get {
                return ResourceManager.GetString("TR.Button.Owner.Help", resourceCulture);
            }
        }
        
        internal static string TR_Button_Owner_Text {
            get {
                return ResourceManager.GetString("TR.Button.Owner.Text", resourceCulture);
            }
        }
        
        internal static string TR_Button_Print_Text {
            get {
                return ResourceManager.GetString("TR.Button.Print.Text", resourceCulture);
            }
        }
        
        internal static string TR_Button_Save_Text {
            get {
                return ResourceManager.GetString("TR.Button.Save.Text", resourceCulture);
            }
        }
        
        internal static string TR_Button_Search_Text {
            get {
                return ResourceManager.GetString("TR.Button.Search.Text", resourceCulture);
            }
        }
        
        internal static string TR_Button_Synchronize_Help {
            get {
                return ResourceManager.GetString("TR.Button.Synchronize.Help", resourceCulture);
            }
        }
        
        internal static string TR_Button_Synchronize_Text {
            get {
                return ResourceManager.GetString("TR.Button.Synchronize.Text", resourceCulture);
            }
        }
        
        internal static string TR_Button_Up_Help {
            get {
                return ResourceManager.GetString("TR.Button.Up.Help", resourceCulture);
            }
        }
        
        internal static string TR_Button_Up_Text {
            get {
                return ResourceManager.GetString("TR.Button.Up.Text", resourceCulture);
            }
        }
        
        internal static string TR_Button_UpdateDeviceUnits_Help {
            get {
                return ResourceManager.GetString("TR.Button.UpdateDeviceUnits.Help", resourceCulture);
            }
        }
        
        internal static string TR_Button_UpdateDeviceUnits_Text {
            get {
                return ResourceManager.GetString("TR.Button.UpdateDeviceUnits.Text", resourceCulture);
            }
        }
        
        internal static string TR_Check_Customer_Text {
            get {
                return ResourceManager.GetString("TR.Check.Customer.Text", resourceCulture);
            }
        }
        
        internal static string TR_Check_Location_Text {
            get {
                return ResourceManager.GetString("TR.Check.Location.Text", resourceCulture);
            }
        }
        
        internal static string TR_Column_Amount_Text {
            get {
                return ResourceManager.GetString("TR.Column.Amount.Text", resourceCulture);
            }
        }
        
        internal static string TR_Column_ExecutionDate_Text {
            get {
                return ResourceManager.GetString("TR.Column.ExecutionDate.Text", resourceCulture);
            }
        }
        
        internal static string TR_Column_Recipient_Text {
            get {
                return ResourceManager.GetString("TR.Column.Recipient.Text", resourceCulture);
            }
        }
        
        internal static string TR_Column_ShortName_Text {
            get {
                return ResourceManager.GetString("TR.Column.ShortName.Text", resourceCulture);
            }
        }
        
        internal static string TR_Column_StockAfter_Text {
            get {
                return ResourceManager.GetString("TR.Column.StockAfter.Text", resourceCulture);
            }
        }
        
        internal static string TR_Column_StockBefore_Text {
            get {
                return ResourceManager.GetString("TR.Column.StockBefore.Text", resourceCulture);
            }
        }
        
        internal static string TR_Column_Type_Text {
            get {
                return ResourceManager.GetString("TR.Column.Type.Text", resourceCulture);
            }
        }
        
        internal static string TR_Error_24000 {
            get {
                return ResourceManager.GetString("TR.Error.24000", resourceCulture);
            }
        }
        
        internal static string TR_Error_24001 {
            get {
                return ResourceManager.GetString("TR.Error.24001", resourceCulture);
            }
        }
        
        internal static string TR_Error_24002 {
            get {
                return ResourceManager.GetString("TR.Error.24002", resourceCulture);
            }
        }
        
        internal static string TR_Error_24003 {
            get {
                return ResourceManager.GetString("TR.Error.24003", resourceCulture);
            }
        }
        
        internal static string TR_Error_24005 {
            get {
                return ResourceManager.GetString("TR.Error.24005", resourceCulture);
            }
        }
        
        internal static string TR_Error_24006 {
            get {
                return ResourceManager.GetString("TR.Error.24006", resourceCulture);
            }
        }
        
        internal static string TR_Error_24010 {
            get {
                return ResourceManager.GetString("TR.Error.24010", resourceCulture);
            }
        }
        
        internal static string TR_Error_24011 {
            get {
                return ResourceManager.GetString("TR.Error.24011", resourceCulture);
            }
        }
        
        internal static string TR_Error_24012 {
            get {
                return ResourceManager.GetString("TR.Error.24012", resourceCulture);
            }
        }
        
        internal static string TR_Error_24014 {
            get {
                return ResourceManager.GetString("TR.Error.24014", resourceCulture);
            }
        }
        
        internal static string TR_Error_24015 {
            get {
                return ResourceManager.GetString("TR.Error.24015", resourceCulture);
            }
        }
        
        internal static string TR_Error_24016 {
            get {
                return ResourceManager.GetString("TR.Error.24016", resourceCulture);
            }
        }
        
        internal static string TR_Error_24017 {
            get {
                return ResourceManager.GetString("TR.Error.24017", resourceCulture);
            }
        }
        
        internal static string TR_Error_24018 {
            get {
                return ResourceManager.GetString("TR.Error.24018", resourceCulture);
            }
        }
        
        internal static string TR_File_BinaryFile_Text {
            get {
                return ResourceManager.GetString("TR.File.BinaryFile.Text", resourceCulture);
            }
        }
        
        internal static string TR_Group_Informations_Text {
            get {
                return ResourceManager.GetString("TR.Group.Informations.Text", resourceCulture);
            }
        }
        
        internal static string TR_Group_Service_Text {
            get {
                return ResourceManager.GetString("TR.Group.Service.Text", resourceCulture);
            }
        }
        
        internal static string TR_Group_Units_Text {
            get {
                return ResourceManager.GetString("TR.Group.Units.Text", resourceCulture);
            }
        }
        
        internal static string TR_Info_ClockFail_Text {
            get {
                return ResourceManager.GetString("TR.Info.ClockFail.Text", resourceCulture);
            }
        }
        
        internal static string TR_Info_ClockOK_Text {
            get {
                return ResourceManager.GetString("TR.Info.ClockOK.Text", resourceCulture);
            }
        }
        
        internal static string TR_Info_PrintText_Text {
            get {
                return ResourceManager.GetString("TR.Info.PrintText.Text", resourceCulture);
            }
        }
        
        internal static string TR_Info_ReadingData_Text {
            get {
                return ResourceManager.GetString("TR.Info.ReadingData.Text", resourceCulture);
            }
        }
    }
}
