namespace Obbera.Modules.Instrument.Soldalin
{
    using System;
    
    
    internal partial class Obbera_Modules_Instrument_Soldalin {
        
        internal static string FR_BE_Label_FirmwareVersion_Text {
            get {
                return ResourceManager.GetString("FR_BE.Label.FirmwareVersion.Text", resourceCulture);
            }
        }
        
        internal static string FR_BE_Label_Footer_Text {
            get {
                return ResourceManager.GetString("FR_BE.Label.Footer.Text", resourceCulture);
            }
        }
        
        internal static string FR_BE_Label_Initial_Text {
            get {
                return ResourceManager.GetString("FR_BE.Label.Initial.Text", resourceCulture);
            }
        }
        
        internal static string FR_BE_Label_Line_Text {
            get {
                return ResourceManager.GetString("FR_BE.Label.Line.Text", resourceCulture);
            }
        }
        
        internal static string FR_BE_Label_Line1_Text {
            get {
                return ResourceManager.GetString("FR_BE.Label.Line1.Text", resourceCulture);
            }
        }
        
        internal static string FR_BE_Label_Line2_Text {
            get {
                return ResourceManager.GetString("FR_BE.Label.Line2.Text", resourceCulture);
            }
        }
        
        internal static string FR_BE_Label_Line3_Text {
            get {
                return ResourceManager.GetString("FR_BE.Label.Line3.Text", resourceCulture);
            }
        }
        
        internal static string FR_BE_Label_Loading_Text {
            get {
                return ResourceManager.GetString("FR_BE.Label.Loading.Text", resourceCulture);
            }
        }
        
        internal static string FR_BE_Label_MemoryUsage_Text {
            get {
                return ResourceManager.GetString("FR_BE.Label.MemoryUsage.Text", resourceCulture);
            }
        }
        
        internal static string FR_BE_Label_MemoryUsed_Text {
            get {
                return ResourceManager.GetString("FR_BE.Label.MemoryUsed.Text", resourceCulture);
            }
        }
        
        internal static string FR_BE_Label_NewRefrigerant_Text {
            get {
                return ResourceManager.GetString("FR_BE.Label.NewRefrigerant.Text", resourceCulture);
            }
        }
        
        internal static string FR_BE_Label_Recipient_Text {
            get {
                return ResourceManager.GetString("FR_BE.Label.Recipient.Text", resourceCulture);
            }
        }
        
        internal static string FR_BE_Label_Seconds_Text {
            get {
                return ResourceManager.GetString("FR_BE.Label.Seconds.Text", resourceCulture);
            }
        }
        
        internal static string FR_BE_Label_SerialNumber_Text {
            get {
                return ResourceManager.GetString("FR_BE.Label.SerialNumber.Text", resourceCulture);
            }
        }
        
        internal static string FR_BE_Label_ShortName_Text {
            get {
                return ResourceManager.GetString("FR_BE.Label.ShortName.Text", resourceCulture);
            }
        }
        
        internal static string FR_BE_Label_ShortNameShort_Text {
            get {
                return ResourceManager.GetString("FR_BE.Label.ShortNameShort.Text", resourceCulture);
            }
        }
        
        internal static string FR_BE_Label_StartDate_Text {
            get {
                return ResourceManager.GetString("FR_BE.Label.StartDate.Text", resourceCulture);
            }
        }
        
        internal static string FR_BE_Label_Unknown_Text {
            get {
                return ResourceManager.GetString("FR_BE.Label.Unknown.Text", resourceCulture);
            }
        }
        
        internal static string FR_BE_Label_Unloading_Text {
            get {
                return ResourceManager.GetString("FR_BE.Label.Unloading.Text", resourceCulture);
            }
        }
        
        internal static string FR_BE_Name_ConfigurationVellevia_Text {
            get {
                return ResourceManager.GetString("FR_BE.Name.ConfigurationVellevia.Text", resourceCulture);
            }
        }
        
        internal static string FR_BE_Print_Email_Text {
            get {
                return ResourceManager.GetString("FR_BE.Print.Email.Text", resourceCulture);
            }
        }
        
        internal static string FR_BE_Print_EndDate_Text {
            get {
                return ResourceManager.GetString("FR_BE.Print.EndDate.Text", resourceCulture);
            }
        }
        
        internal static string FR_BE_Print_Fax_Text {
            get {
                return ResourceManager.GetString("FR_BE.Print.Fax.Text", resourceCulture);
            }
        }
        
        internal static string FR_BE_Print_Homepage_Text {
            get {
                return ResourceManager.GetString("FR_BE.Print.Homepage.Text", resourceCulture);
            }
        }
        
        internal static string FR_BE_Print_Mobile_Text {
            get {
                return ResourceManager.GetString("FR_BE.Print.Mobile.Text", resourceCulture);
            }
        }
        
        internal static string FR_BE_Print_Phone_Text {
            get {
                return ResourceManager.GetString("FR_BE.Print.Phone.Text", resourceCulture);
            }
        }
        
        internal static string FR_BE_Print_StartDate_Text {
            get {
                return ResourceManager.GetString("FR_BE.Print.StartDate.Text", resourceCulture);
            }
        }
        
        internal static string FR_BE_State_Connected {
            get {
                return ResourceManager.GetString("FR_BE.State.Connected", resourceCulture);
            }
        }
        
        internal static string FR_BE_State_NoPCCommands {
            get {
                return ResourceManager.GetString("FR_BE.State.NoPCCommands", resourceCulture);
            }
        }
        
        internal static string FR_BE_State_NotConnected {
            get {
                return ResourceManager.GetString("FR_BE.State.NotConnected", resourceCulture);
            }
        }
        
        internal static string FR_BE_State_PowerOff {
            get {
                return ResourceManager.GetString("FR_BE.State.PowerOff", resourceCulture);
            }
        }
        
        internal static string FR_BE_State_SearchingDevice {
            get {
                return ResourceManager.GetString("FR_BE.State.SearchingDevice", resourceCulture);
            }
        }
        
        internal static string FR_BE_Tab_Device_Text {
            get {
                return ResourceManager.GetString("FR_BE.Tab.Device.Text", resourceCulture);
            }
        }
        
        internal static string FR_BE_Tab_Memory_Text {
            get {
                return ResourceManager.GetString("FR_BE.Tab.Memory.Text", resourceCulture);
            }
        }
        
        internal static string FR_BE_Tab_PrintText_Text {
            get {
                return ResourceManager.GetString("FR_BE.Tab.PrintText.Text", resourceCulture);
            }
        }
        
        internal static string FR_BE_TxtFile {
            get {
                return ResourceManager.GetString("FR_BE.TxtFile", resourceCulture);
            }
        }
        
        internal static string FR_BE_ZIPFile {
            get {
                return ResourceManager.GetString("FR_BE.ZIPFile", resourceCulture);
            }
        }
        
        internal static string FR_Button_Add_Text {
            get {
                return ResourceManager.GetString("FR.Button.Add.Text", resourceCulture);
            }
        }
        
        internal static string FR_Button_AddAll_Help {
            get {
                return ResourceManager.GetString("FR.Button.AddAll.Help", resourceCulture);
            }
        }
        
        internal static string FR_Button_AddAll_Text {
            get {
                return ResourceManager.GetString("FR.Button.AddAll.Text", resourceCulture);
            }
        }
        
        internal static string FR_Button_AddOne_Help {
            get {
                return ResourceManager.GetString("FR.Button.AddOne.Help", resourceCulture);
            }
        }
        
        internal static string FR_Button_AddOne_Text {
            get {
                return ResourceManager.GetString("FR.Button.AddOne.Text", resourceCulture);
            }
        }
        
        internal static string FR_Button_Apply_Help {
            get {
                return ResourceManager.GetString("FR.Button.Apply.Help", resourceCulture);
            }
        }
        
        internal static string FR_Button_Apply_Text {
            get {
                return ResourceManager.GetString("FR.Button.Apply.Text", resourceCulture);
            }
        }
        
        internal static string FR_Button_Delete_Text {
            get {
                return ResourceManager.GetString("FR.Button.Delete.Text", resourceCulture);
            }
        }
        
        internal static string FR_Button_DeleteAll_Help {
            get {
                return ResourceManager.GetString("FR.Button.DeleteAll.Help", resourceCulture);
            }
        }
        
        internal static string FR_Button_DeleteAll_Text {
            get {
                return ResourceManager.GetString("FR.Button.DeleteAll.Text", resourceCulture);
            }
        }
        
        internal static string FR_Button_DeleteOne_Help {
            get {
                return ResourceManager.GetString("FR.Button.DeleteOne.Help", resourceCulture);
            }
        }
        
        internal static string FR_Button_DeleteOne_Text {
            get {
                return ResourceManager.GetString("FR.Button.DeleteOne.Text", resourceCulture);
            }
        }
        
        internal static string FR_Button_Down_Help {
            get {
                return ResourceManager.GetString("FR.Button.Down.Help", resourceCulture);
            }
        }
        
        internal static string FR_Button_Down_Text {
            get {
                return ResourceManager.GetString("FR.Button.Down.Text", resourceCulture);
            }
        }
        
        internal static string FR_Button_Export_Text {
            get {
                return ResourceManager.GetString("FR.Button.Export.Text", resourceCulture);
            }
        }
        
        internal static string FR_Button_ExportMemory_Text {
            get {
                return ResourceManager.GetString("FR.Button.ExportMemory.Text", resourceCulture);
            }
        }
        
        internal static string FR_Button_FactoryReset_Help {
            get {
                return ResourceManager.GetString("FR.Button.FactoryReset.Help", resourceCulture);
            }
        }
        
        internal static string FR_Button_FactoryReset_Text {
            get {
                return ResourceManager.GetString("FR.Button.FactoryReset.Text", resourceCulture);
            }
        }
        
        internal static string FR_Button_ImportMemory_Text {
            get {
                return ResourceManager.GetString("FR.Button.ImportMemory.Text", resourceCulture);
            }
        }
        
        internal static string FR_Button_Location_Text {
            get {
                return ResourceManager.GetString("FR.Button.Location.Text", resourceCulture);
            }
        }
        
        internal static string FR_Button_OK_Text {
            get {
                return ResourceManager.GetString("FR.Button.OK.Text", resourceCulture);
            }
        }
        
        internal static string FR_Button_Owner_Help {
            get {
                return ResourceManager.GetString("FR.Button.Owner.Help", resourceCulture);
            }
        }
        
        internal static string FR_Button_Owner_Text {
            get {
                return ResourceManager.GetString("FR.Button.Owner.Text", resourceCulture);
            }
        }
        
        internal static string FR_Button_Print_Text {
            get {
                return ResourceManager.GetString("FR.Button.Print.Text", resourceCulture);
            }
        }
        
        internal static string FR_Button_Save_Text {
            get {
                return ResourceManager.GetString("FR.Button.Save.Text", resourceCulture);
            }
        }
        
        internal static string FR_Button_Search_Text {
            get {
                return ResourceManager.GetString("FR.Button.Search.Text", resourceCulture);
            }
        }
        
        internal static string FR_Button_Synchronize_Help {
            get {
                return ResourceManager.GetString("FR.Button.Synchronize.Help", resourceCulture);
            }
        }
        
        internal static string FR_Button_Synchronize_Text {
            get {
                return ResourceManager.GetString("FR.Button.Synchronize.Text", resourceCulture);
            }
        }
        
        internal static string FR_Button_Up_Help {
            get {
                return ResourceManager.GetString("FR.Button.Up.Help", resourceCulture);
            }
        }
        
        internal static string FR_Button_Up_Text {
            get {
                return ResourceManager.GetString("FR.Button.Up.Text", resourceCulture);
            }
        }
        
        internal static string FR_Button_UpdateDeviceUnits_Help {
            get {
                return ResourceManager.GetString("FR.Button.UpdateDeviceUnits.Help", resourceCulture);
            }
        }
        
        internal static string FR_Button_UpdateDeviceUnits_Text {
            get {
                return ResourceManager.GetString("FR.Button.UpdateDeviceUnits.Text", resourceCulture);
            }
        }
        
        internal static string FR_Check_Customer_Text {
            get {
                return ResourceManager.GetString("FR.Check.Customer.Text", resourceCulture);
            }
        }
        
        internal static string FR_Check_Location_Text {
            get {
                return ResourceManager.GetString("FR.Check.Location.Text", resourceCulture);
            }
        }
        
        internal static string FR_Column_Amount_Text {
            get {
                return ResourceManager.GetString("FR.Column.Amount.Text", resourceCulture);
            }
        }
        
        internal static string FR_Column_ExecutionDate_Text {
            get {
                return ResourceManager.GetString("FR.Column.ExecutionDate.Text", resourceCulture);
            }
        }
        
        internal static string FR_Column_Recipient_Text {
            get {
                return ResourceManager.GetString("FR.Column.Recipient.Text", resourceCulture);
            }
        }
        
        internal static string FR_Column_ShortName_Text {
            get {
                return ResourceManager.GetString("FR.Column.ShortName.Text", resourceCulture);
            }
        }
        
        internal static string FR_Column_StockAfter_Text {
            get {
                return ResourceManager.GetString("FR.Column.StockAfter.Text", resourceCulture);
            }
        }
        
        internal static string FR_Column_StockBefore_Text {
            get {
                return ResourceManager.GetString("FR.Column.StockBefore.Text", resourceCulture);
            }
        }
        
        internal static string FR_Column_Type_Text {
            get {
                return ResourceManager.GetString("FR.Column.Type.Text", resourceCulture);
            }
        }
        
        internal static string FR_Error_24000 {
            get {
                return ResourceManager.GetString("FR.Error.24000", resourceCulture);
            }
        }
        
        internal static string FR_Error_24001 {
            get {
                return ResourceManager.GetString("FR.Error.24001", resourceCulture);
            }
        }
        
        internal static string FR_Error_24002 {
            get {
                return ResourceManager.GetString("FR.Error.24002", resourceCulture);
            }
        }
        
        internal static string FR_Error_24003 {
            get {
                return ResourceManager.GetString("FR.Error.24003", resourceCulture);
            }
        }
        
        internal static string FR_Error_24005 {
            get {
                return ResourceManager.GetString("FR.Error.24005", resourceCulture);
            }
        }
        
        internal static string FR_Error_24006 {
            get {
                return ResourceManager.GetString("FR.Error.24006", resourceCulture);
            }
        }
        
        internal static string FR_Error_24010 {
            get {
                return ResourceManager.GetString("FR.Error.24010", resourceCulture);
            }
        }
        
        internal static string FR_Error_24011 {
            get {
                return ResourceManager.GetString("FR.Error.24011", resourceCulture);
            }
        }
        
        internal static string FR_Error_24012 {
            get {
                return ResourceManager.GetString("FR.Error.24012", resourceCulture);
            }
        }
        
        internal static string FR_Error_24014 {
            get {
                return ResourceManager.GetString("FR.Error.24014", resourceCulture);
            }
        }
        
        internal static string FR_Error_24015 {
            get {
                return ResourceManager.GetString("FR.Error.24015", resourceCulture);
            }
        }
        
        internal static string FR_Error_24016 {
            get {
                return ResourceManager.GetString("FR.Error.24016", resourceCulture);
            }
        }
        
        internal static string FR_Error_24017 {
            get {
                return ResourceManager.GetString("FR.Error.24017", resourceCulture);
            }
        }
        
        internal static string FR_Error_24018 {
            get {
                return ResourceManager.GetString("FR.Error.24018", resourceCulture);
            }
        }
        
        internal static string FR_File_BinaryFile_Text {
            get {
                return ResourceManager.GetString("FR.File.BinaryFile.Text", resourceCulture);
            }
        }
        
        internal static string FR_Group_Informations_Text {
            get {
                return ResourceManager.GetString("FR.Group.Informations.Text", resourceCulture);
            }
        }
        
        internal static string FR_Group_Service_Text {
            get {
                return ResourceManager.GetString("FR.Group.Service.Text", resourceCulture);
            }
        }
        
        internal static string FR_Group_Units_Text {
            get {
                return ResourceManager.GetString("FR.Group.Units.Text", resourceCulture);
            }
        }
        
        internal static string FR_Info_ClockFail_Text {
            get {
                return ResourceManager.GetString("FR.Info.ClockFail.Text", resourceCulture);
            }
        }
        
        internal static string FR_Info_ClockOK_Text {
            get {
                return ResourceManager.GetString("FR.Info.ClockOK.Text", resourceCulture);
            }
        }
        
        internal static string FR_Info_PrintText_Text {
            get {
                return ResourceManager.GetString("FR.Info.PrintText.Text", resourceCulture);
            }
        }
        
        internal static string FR_Info_ReadingData_Text {
            get {
                return ResourceManager.GetString("FR.Info.ReadingData.Text", resourceCulture);
            }
        }
        
        internal static string FR_Label_After_Text {
            get {
                return ResourceManager.GetString("FR.Label.After.Text", resourceCulture);
            }
        }
        
        internal static string FR_Label_Amount_Text {
            get {
                return ResourceManager.GetString("FR.Label.Amount.Text", resourceCulture);
            }
        }
        
        internal static string FR_Label_BatteryLevel_Text {
            get {
                return ResourceManager.GetString("FR.Label.BatteryLevel.Text", resourceCulture);
            }
        }
        
        internal static string FR_Label_Before_Text {
            get {
                return ResourceManager.GetString("FR.Label.Before.Text", resourceCulture);
            }
        }
        
        internal static string FR_Label_Correction_Text {
            get {
                return ResourceManager.GetString("FR.Label.Correction.Text", resourceCulture);
            }
        }
        
        internal static string FR_Label_Date_Text {
            get {
                return ResourceManager.GetString("FR.Label.Date.Text", resourceCulture);
            }
        }
        
        internal static string FR_Label_DateTime_Text {
            get {
                return ResourceManager.GetString("FR.Label.DateTime.Text", resourceCulture);
            }
        }
        
        internal static string FR_Label_DeviceDateTime_Text {
            get {
                return ResourceManager.GetString("FR.Label.DeviceDateTime.Text", resourceCulture);
            }
        }
        
        internal static string FR_Label_DeviceType_Text {
            get {
                return ResourceManager.GetString("FR.Label.DeviceType.Text", resourceCulture);
            }
        }
        
        internal static string FR_Label_DifferentUnits_Text {
            get {
                return ResourceManager.GetString("FR.Label.DifferentUnits.Text", resourceCulture);
            }
        }
        
        internal static string FR_Label_EndDate_Text {
            get {
                return ResourceManager.GetString("FR.Label.EndDate.Text", resourceCulture);
            }
        }
        
        internal static string FR_Label_FirmwareDate_Text {
            get {
                return ResourceManager.GetString("FR.Label.FirmwareDate.Text", resourceCulture);
            }
        }
        
        internal static string FR_Label_FirmwareVersion_Text {
            get {
                return ResourceManager.GetString("FR.Label.FirmwareVersion.Text", resourceCulture);
            }
        }
        
        internal static string FR_Label_Footer_Text {
            get {
                return ResourceManager.GetString("FR.Label.Footer.Text", resourceCulture);
            }
        }
        
        internal static string FR_Label_Initial_Text {
            get {
                return ResourceManager.GetString("FR.Label.Initial.Text", resourceCulture);
            }
        }
        
        internal static string FR_Label_Line_Text {
            get {
                return ResourceManager.GetString("FR.Label.Line.Text", resourceCulture);
            }
        }
        
        internal static string FR_Label_Line1_Text {
            get {
                return ResourceManager.GetString("FR.Label.Line1.Text", resourceCulture);
            }
        }
        
        internal static string FR_Label_Line2_Text {
            get {
                return ResourceManager.GetString("FR.Label.Line2.Text", resourceCulture);
            }
        }
        
        internal static string FR_Label_Line3_Text {
            get {
                return ResourceManager.GetString("FR.Label.Line3.Text", resourceCulture);
            }
        }
        
        internal static string FR_Label_Loading_Text {
            get {
                return ResourceManager.GetString("FR.Label.Loading.Text", resourceCulture);
            }
        }
        
        internal static string FR_Label_MemoryUsage_Text {
            get {
                return ResourceManager.GetString("FR.Label.MemoryUsage.Text", resourceCulture);
            }
        }
        
        internal static string FR_Label_MemoryUsed_Text {
            get {
                return ResourceManager.GetString("FR.Label.MemoryUsed.Text", resourceCulture);
            }
        }
        
        internal static string FR_Label_NewRefrigerant_Text {
            get {
                return ResourceManager.GetString("FR.Label.NewRefrigerant.Text", resourceCulture);
            }
        }
        
        internal static string FR_Label_Recipient_Text {
            get {
                return ResourceManager.GetString("FR.Label.Recipient.Text", resourceCulture);
            }
        }
        
        internal static string FR_Label_Seconds_Text {
            get {
                return ResourceManager.GetString("FR.Label.Seconds.Text", resourceCulture);
            }
        }
        
        internal static string FR_Label_SerialNumber_Text {
            get {
                return ResourceManager.GetString("FR.Label.SerialNumber.Text", resourceCulture);
            }
        }
        
        internal static string FR_Label_ShortName_Text {
            get {
                return ResourceManager.GetString("FR.Label.ShortName.Text", resourceCulture);
            }
        }
        
        internal static string FR_Label_ShortNameShort_Text {
            get {
                return ResourceManager.GetString("FR.Label.ShortNameShort.Text", resourceCulture);
            }
        }
        
        internal static string FR_Label_StartDate_Text {
            get {
                return ResourceManager.GetString("FR.Label.StartDate.Text", resourceCulture);
            }
        }
        
        internal static string FR_Label_Unknown_Text {
            get {
                return ResourceManager.GetString("FR.Label.Unknown.Text", resourceCulture);
            }
        }
        
        internal static string FR_Label_Unloading_Text {
            get {
                return ResourceManager.GetString("FR.Label.Unloading.Text", resourceCulture);
            }
        }
        
        internal static string FR_Name_ConfigurationVellevia_Text {
            get {
                return ResourceManager.GetString("FR.Name.ConfigurationVellevia.Text", resourceCulture);
            }
        }
        
        internal static string FR_Print_Email_Text {
            get {
                return ResourceManager.GetString("FR.Print.Email.Text", resourceCulture);
            }
        }
        
        internal static string FR_Print_EndDate_Text {
            get {
                return ResourceManager.GetString("FR.Print.EndDate.Text", resourceCulture);
            }
        }
        
        internal static string FR_Print_Fax_Text {
            get {
                return ResourceManager.GetString("FR.Print.Fax.Text", resourceCulture);
            }
        }
        
        internal static string FR_Print_Homepage_Text {
            get {
                return ResourceManager.GetString("FR.Print.Homepage.Text", resourceCulture);
            }
        }
        
        internal static string FR_Print_Mobile_Text {
            get {
                return ResourceManager.GetString("FR.Print.Mobile.Text", resourceCulture);
            }
        }
        
        internal static string FR_Print_Phone_Text {
            get {
                return ResourceManager.GetString("FR.Print.Phone.Text", resourceCulture);
            }
        }
        
        internal static string FR_Print_StartDate_Text {
            get {
                return ResourceManager.GetString("FR.Print.StartDate.Text", resourceCulture);
            }
        }
        
        internal static string FR_State_Connected {
            get {
                return ResourceManager.GetString("FR.State.Connected", resourceCulture);
            }
        }
        
        internal static string FR_State_NoPCCommands {
            get {
                return ResourceManager.GetString("FR.State.NoPCCommands", resourceCulture);
            }
        }
        
        internal static string FR_State_NotConnected {
            get {
                return ResourceManager.GetString("FR.State.NotConnected", resourceCulture);
            }
        }
        
        internal static string FR_State_PowerOff {
            get {
                return ResourceManager.GetString("FR.State.PowerOff", resourceCulture);
            }
        }
        
        internal static string FR_State_SearchingDevice {
            get {
                return ResourceManager.GetString("FR.State.SearchingDevice", resourceCulture);
            }
        }
        
        internal static string FR_Tab_Device_Text {
            get {
                return ResourceManager.GetString("FR.Tab.Device.Text", resourceCulture);
            }
        }
        
        internal static string FR_Tab_Memory_Text {
            get {
                return ResourceManager.GetString("FR.Tab.Memory.Text", resourceCulture);
            }
        }
        
        internal static string FR_Tab_PrintText_Text {
            get {
                return ResourceManager.GetString("FR.Tab.PrintText.Text", resourceCulture);
            }
        }
        
        internal static string FR_TxtFile {
            get {
                return ResourceManager.GetString("FR.TxtFile", resourceCulture);
            }
        }
        
        internal static string FR_ZIPFile {
            get {
                return ResourceManager.GetString("FR.ZIPFile", resourceCulture);
            }
        }
        
        internal static string Group_Informations_Text {
            get {
                return ResourceManager.GetString("Group.Informations.Text", resourceCulture);
            }
        }
        
        internal static string Group_Service_Text {
            get {
                return ResourceManager.GetString("Group.Service.Text", resourceCulture);
            }
        }
        
        internal static string Group_Units_Text {
            get {
                return ResourceManager.GetString("Group.Units.Text", resourceCulture);
            }
        }
        
        internal static string HI_Button_Add_Text {
            get {
                return ResourceManager.GetString("HI.Button.Add.Text", resourceCulture);
            }
        }
        
        internal static string HI_Button_AddAll_Help {
            get {
                return ResourceManager.GetString("HI.Button.AddAll.Help", resourceCulture);
            }
        }
        
        internal static string HI_Button_AddAll_Text {
            get {
                return ResourceManager.GetString("HI.Button.AddAll.Text", resourceCulture);
            }
        }
        
        internal static string HI_Button_AddOne_Help {
            get {
                return ResourceManager.GetString("HI.Button.AddOne.Help", resourceCulture);
            }
        }
        
        internal static string HI_Button_AddOne_Text {
            get {
                return ResourceManager.GetString("HI.Button.AddOne.Text", resourceCulture);
            }
        }
        
        internal static string HI_Button_Apply_Help {
            get {
                return ResourceManager.GetString("HI.Button.Apply.Help", resourceCulture);
            }
        }
        
        internal static string HI_Button_Apply_Text {
            get {
                return ResourceManager.GetString("HI.Button.Apply.Text", resourceCulture);
            }
        }
        
        internal static string HI_Button_Delete_Text {
            get {
                return ResourceManager.GetString("HI.Button.Delete.Text", resourceCulture);
            }
        }
        
        internal static string HI_Button_DeleteAll_Help {
            get {
                return ResourceManager.GetString("HI.Button.DeleteAll.Help", resourceCulture);
            }
        }
        
        internal static string HI_Button_DeleteAll_Text {
            get {
                return ResourceManager.GetString("HI.Button.DeleteAll.Text", resourceCulture);
            }
        }
        
        internal static string HI_Button_DeleteOne_Help {
            get {
                return ResourceManager.GetString("HI.Button.DeleteOne.Help", resourceCulture);
            }
        }
        
        internal static string HI_Button_DeleteOne_Text {
            get {
                return ResourceManager.GetString("HI.Button.DeleteOne.Text", resourceCulture);
            }
        }
        
        internal static string HI_Button_Down_Help {
            get {
                return ResourceManager.GetString("HI.Button.Down.Help", resourceCulture);
            }
        }
        
        internal static string HI_Button_Down_Text {
            get {
                return ResourceManager.GetString("HI.Button.Down.Text", resourceCulture);
            }
        }
        
        internal static string HI_Button_Export_Text {
            get {
                return ResourceManager.GetString("HI.Button.Export.Text", resourceCulture);
            }
        }
        
        internal static string HI_Button_ExportMemory_Text {
            get {
                return ResourceManager.GetString("HI.Button.ExportMemory.Text", resourceCulture);
            }
        }
        
        internal static string HI_Button_FactoryReset_Help {
            get {
                return ResourceManager.GetString("HI.Button.FactoryReset.Help", resourceCulture);
            }
        }
        
        internal static string HI_Button_FactoryReset_Text {
            get {
                return ResourceManager.GetString("HI.Button.FactoryReset.Text", resourceCulture);
            }
        }
        
        internal static string HI_Button_ImportMemory_Text {
            get {
                return ResourceManager.GetString("HI.Button.ImportMemory.Text", resourceCulture);
            }
        }
        
        internal static string HI_Button_Location_Text {
            get {
                return ResourceManager.GetString("HI.Button.Location.Text", resourceCulture);
            }
        }
        
        internal static string HI_Button_OK_Text {
            get {
                return ResourceManager.GetString("HI.Button.OK.Text", resourceCulture);
            }
        }
        
        internal static string HI_Button_Owner_Help {
            get {
                return ResourceManager.GetString("HI.Button.Owner.Help", resourceCulture);
            }
        }
        
        internal static string HI_Button_Owner_Text {
            get {
                return ResourceManager.GetString("HI.Button.Owner.Text", resourceCulture);
            }
        }
        
        internal static string HI_Button_Print_Text {
            get {
                return ResourceManager.GetString("HI.Button.Print.Text", resourceCulture);
            }
        }
        
        internal static string HI_Button_Save_Text {
            get {
                return ResourceManager.GetString("HI.Button.Save.Text", resourceCulture);
            }
        }
        
        internal static string HI_Button_Search_Text {
            get {
                return ResourceManager.GetString("HI.Button.Search.Text", resourceCulture);
            }
        }
        
        internal static string HI_Button_Synchronize_Help {
            get {
                return ResourceManager.GetString("HI.Button.Synchronize.Help", resourceCulture);
            }
        }
        
        internal static string HI_Button_Synchronize_Text {
            get {
                return ResourceManager.GetString("HI.Button.Synchronize.Text", resourceCulture);
            }
        }
        
        internal static string HI_Button_Up_Help {
            get {
                return ResourceManager.GetString("HI.Button.Up.Help", resourceCulture);
            }
        }
        
        internal static string HI_Button_Up_Text {
            get {
                return ResourceManager.GetString("HI.Button.Up.Text", resourceCulture);
            }
        }
        
        internal static string HI_Button_UpdateDeviceUnits_Help {
            get {
                return ResourceManager.GetString("HI.Button.UpdateDeviceUnits.Help", resourceCulture);
            }
        }
        
        internal static string HI_Button_UpdateDeviceUnits_Text {
            get {
                return ResourceManager.GetString("HI.Button.UpdateDeviceUnits.Text", resourceCulture);
            }
        }
        
        internal static string HI_Check_Customer_Text {
            get {
                return ResourceManager.GetString("HI.Check.Customer.Text", resourceCulture);
            }
        }
        
        internal static string HI_Check_Location_Text {
            get {
                return ResourceManager.GetString("HI.Check.Location.Text", resourceCulture);
            }
        }
        
        internal static string HI_Column_Amount_Text {
            get {
                return ResourceManager.GetString("HI.Column.Amount.Text", resourceCulture);
            }
        }
        
        internal static string HI_Column_ExecutionDate_Text {
            get {
                return ResourceManager.GetString("HI.Column.ExecutionDate.Text", resourceCulture);
            }
        }
        
        internal static string HI_Column_Recipient_Text {
            get {
                return ResourceManager.GetString("HI.Column.Recipient.Text", resourceCulture);
            }
        }
        
        internal static string HI_Column_ShortName_Text {
            get {
                return ResourceManager.GetString("HI.Column.ShortName.Text", resourceCulture);
            }
        }
        
        internal static string HI_Column_StockAfter_Text {
            get {
                return ResourceManager.GetString("HI.Column.StockAfter.Text", resourceCulture);
            }
        }
        
        internal static string HI_Column_StockBefore_Text {
            get {
                return ResourceManager.GetString("HI.Column.StockBefore.Text", resourceCulture);
            }
        }
        
        internal static string HI_Column_Type_Text {
            get {
                return ResourceManager.GetString("HI.Column.Type.Text", resourceCulture);
            }
        }
        
        internal static string HI_Error_24000 {
            get {
                return ResourceManager.GetString("HI.Error.24000", resourceCulture);
            }
        }
        
        internal static string HI_Error_24001 {
            get {
                return ResourceManager.GetString("HI.Error.24001", resourceCulture);
            }
        }
        
        internal static string HI_Error_24002 {
            get {
                return ResourceManager.GetString("HI.Error.24002", resourceCulture);
            }
        }
        
        internal static string HI_Error_24003 {
            get {
                return ResourceManager.GetString("HI.Error.24003", resourceCulture);
            }
        }
        
        internal static string HI_Error_24005 {
            get {
                return ResourceManager.GetString("HI.Error.24005", resourceCulture);
            }
        }
        
        internal static string HI_Error_24006 {
            get {
                return ResourceManager.GetString("HI.Error.24006", resourceCulture);
            }
        }
        
        internal static string HI_Error_24010 {
            get {
                return ResourceManager.GetString("HI.Error.24010", resourceCulture);
            }
        }
        
        internal static string HI_Error_24011 {
            get {
                return ResourceManager.GetString("HI.Error.24011", resourceCulture);
            }
        }
        
        internal static string HI_Error_24012 {
            get {
                return ResourceManager.GetString("HI.Error.24012", resourceCulture);
            }
        }
    }
}
