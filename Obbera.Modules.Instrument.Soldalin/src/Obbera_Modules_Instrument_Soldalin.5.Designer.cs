namespace Obbera.Modules.Instrument.Soldalin {
    using System;
    
    
    internal partial class Obbera_Modules_Instrument_Soldalin {
        
        internal static string PL_Button_OK_Text {
            get {
                return ResourceManager.GetString("PL.Button.OK.Text", resourceCulture);
            }
        }

        internal static string PL_Button_Owner_Help {
            get {
                return ResourceManager.GetString("PL.Button.Owner.Help", resourceCulture);
            }
        }

        internal static string PL_Button_Owner_Text {
            get {
                return ResourceManager.GetString("PL.Button.Owner.Text", resourceCulture);
            }
        }

        internal static string PL_Button_Print_Text {
            get {
                return ResourceManager.GetString("PL.Button.Print.Text", resourceCulture);
            }
        }

        internal static string PL_Button_Save_Text {
            get {
                return ResourceManager.GetString("PL.Button.Save.Text", resourceCulture);
            }
        }

        internal static string PL_Button_Search_Text {
            get {
                return ResourceManager.GetString("PL.Button.Search.Text", resourceCulture);
            }
        }

        internal static string PL_Button_Synchronize_Help {
            get {
                return ResourceManager.GetString("PL.Button.Synchronize.Help", resourceCulture);
            }
        }
        
        internal static string PL_Button_Synchronize_Text {
            get {
                return ResourceManager.GetString("PL.Button.Synchronize.Text", resourceCulture);
            }
        }
        
        internal static string PL_Button_Up_Help {
            get {
                return ResourceManager.GetString("PL.Button.Up.Help", resourceCulture);
            }
        }
        
        internal static string PL_Button_Up_Text {
            get {
                return ResourceManager.GetString("PL.Button.Up.Text", resourceCulture);
            }
        }
        
        internal static string PL_Button_UpdateDeviceUnits_Help {
            get {
                return ResourceManager.GetString("PL.Button.UpdateDeviceUnits.Help", resourceCulture);
            }
        }
        
        internal static string PL_Button_UpdateDeviceUnits_Text {
            get {
                return ResourceManager.GetString("PL.Button.UpdateDeviceUnits.Text", resourceCulture);
            }
        }
        
        internal static string PL_Check_Customer_Text {
            get {
                return ResourceManager.GetString("PL.Check.Customer.Text", resourceCulture);
            }
        }
        
        internal static string PL_Check_Location_Text {
            get {
                return ResourceManager.GetString("PL.Check.Location.Text", resourceCulture);
            }
        }
        
        internal static string PL_Column_Amount_Text {
            get {
                return ResourceManager.GetString("PL.Column.Amount.Text", resourceCulture);
            }
        }
        
        internal static string PL_Column_ExecutionDate_Text {
            get {
                return ResourceManager.GetString("PL.Column.ExecutionDate.Text", resourceCulture);
            }
        }
        
        internal static string PL_Column_Recipient_Text {
            get {
                return ResourceManager.GetString("PL.Column.Recipient.Text", resourceCulture);
            }
        }

        internal static string PL_Column_ShortName_Text {
            get {
                return ResourceManager.GetString("PL.Column.ShortName.Text", resourceCulture);
            }
        }
        
        internal static string PL_Column_StockAfter_Text {
            get {
                return ResourceManager.GetString("PL.Column.StockAfter.Text", resourceCulture);
            }
        }
        
        internal static string PL_Column_StockBefore_Text {
            get {
                return ResourceManager.GetString("PL.Column.StockBefore.Text", resourceCulture);
            }
        }

        internal static string PL_Column_Type_Text {
            get {
                return ResourceManager.GetString("PL.Column.Type.Text", resourceCulture);
            }
        }

        internal static string PL_Error_24000 {
            get {
                return ResourceManager.GetString("PL.Error.24000", resourceCulture);
            }
        }
        
        internal static string PL_Error_24001 {
            get {
                return ResourceManager.GetString("PL.Error.24001", resourceCulture);
            }
        }
        
        internal static string PL_Error_24002 {
            get {
                return ResourceManager.GetString("PL.Error.24002", resourceCulture);
            }
        }
        
        internal static string PL_Error_24003 {
            get {
                return ResourceManager.GetString("PL.Error.24003", resourceCulture);
            }
        }
        
        internal static string PL_Error_24005 {
            get {
                return ResourceManager.GetString("PL.Error.24005", resourceCulture);
            }
        }
        
        internal static string PL_Error_24006 {
            get {
                return ResourceManager.GetString("PL.Error.24006", resourceCulture);
            }
        }
        
        internal static string PL_Error_24010 {
            get {
                return ResourceManager.GetString("PL.Error.24010", resourceCulture);
            }
        } 
        
        internal static string PL_Error_24011 {
            get {
                return ResourceManager.GetString("PL.Error.24011", resourceCulture);
            }
        }
        
        internal static string PL_Error_24012 {
            get {
                return ResourceManager.GetString("PL.Error.24012", resourceCulture);
            }
        }
        
        internal static string PL_Error_24014 {
            get {
                return ResourceManager.GetString("PL.Error.24014", resourceCulture);
            }
        }
        
        internal static string PL_Error_24015 {
            get {
                return ResourceManager.GetString("PL.Error.24015", resourceCulture);
            }
        }
        
        internal static string PL_Error_24016 {
            get {
                return ResourceManager.GetString("PL.Error.24016", resourceCulture);
            }
        }
        
        internal static string PL_Error_24017 {
            get {
                return ResourceManager.GetString("PL.Error.24017", resourceCulture);
            }
        }
        
        internal static string PL_Error_24018 {
            get {
                return ResourceManager.GetString("PL.Error.24018", resourceCulture);
            }
        }
        
        internal static string PL_File_BinaryFile_Text {
            get {
                return ResourceManager.GetString("PL.File.BinaryFile.Text", resourceCulture);
            }
        }
        
        internal static string PL_Group_Informations_Text {
            get {
                return ResourceManager.GetString("PL.Group.Informations.Text", resourceCulture);
            }
        }
        
        internal static string PL_Group_Service_Text {
            get {
                return ResourceManager.GetString("PL.Group.Service.Text", resourceCulture);
            }
        }
        
        internal static string PL_Group_Units_Text {
            get {
                return ResourceManager.GetString("PL.Group.Units.Text", resourceCulture);
            }
        }
        
        internal static string PL_Info_ClockFail_Text {
            get {
                return ResourceManager.GetString("PL.Info.ClockFail.Text", resourceCulture);
            }
        }
        
        internal static string PL_Info_ClockOK_Text {
            get {
                return ResourceManager.GetString("PL.Info.ClockOK.Text", resourceCulture);
            }
        }
        
        internal static string PL_Info_PrintText_Text {
            get {
                return ResourceManager.GetString("PL.Info.PrintText.Text", resourceCulture);
            }
        }
        
        internal static string PL_Info_ReadingData_Text {
            get {
                return ResourceManager.GetString("PL.Info.ReadingData.Text", resourceCulture);
            }
        }
        
        internal static string PL_Label_After_Text {
            get {
                return ResourceManager.GetString("PL.Label.After.Text", resourceCulture);
            }
        }
        
        internal static string PL_Label_Amount_Text {
            get {
                return ResourceManager.GetString("PL.Label.Amount.Text", resourceCulture);
            }
        }
        
        internal static string PL_Label_BatteryLevel_Text {
            get {
                return ResourceManager.GetString("PL.Label.BatteryLevel.Text", resourceCulture);
            }
        }
        
        internal static string PL_Label_Before_Text {
            get {
                return ResourceManager.GetString("PL.Label.Before.Text", resourceCulture);
            }
        }
        
        internal static string PL_Label_Correction_Text {
            get {
                return ResourceManager.GetString("PL.Label.Correction.Text", resourceCulture);
            }
        }
        
        internal static string PL_Label_Date_Text {
            get {
                return ResourceManager.GetString("PL.Label.Date.Text", resourceCulture);
            }
        }
        
        internal static string PL_Label_DateTime_Text {
            get {
                return ResourceManager.GetString("PL.Label.DateTime.Text", resourceCulture);
            }
        }
        
        internal static string PL_Label_DeviceDateTime_Text {
            get {
                return ResourceManager.GetString("PL.Label.DeviceDateTime.Text", resourceCulture);
            }
        }
        
        internal static string PL_Label_DeviceType_Text {
            get {
                return ResourceManager.GetString("PL.Label.DeviceType.Text", resourceCulture);
            }
        }
        
        internal static string PL_Label_DifferentUnits_Text {
            get {
                return ResourceManager.GetString("PL.Label.DifferentUnits.Text", resourceCulture);
            }
        }
        
        internal static string PL_Label_EndDate_Text {
            get {
                return ResourceManager.GetString("PL.Label.EndDate.Text", resourceCulture);
            }
        }

        internal static string PL_Label_FirmwareDate_Text {
            get {
                return ResourceManager.GetString("PL.Label.FirmwareDate.Text", resourceCulture);
            }
        }
        
        internal static string PL_Label_FirmwareVersion_Text {
            get {
                return ResourceManager.GetString("PL.Label.FirmwareVersion.Text", resourceCulture);
            }
        }
        
        internal static string PL_Label_Footer_Text {
            get {
                return ResourceManager.GetString("PL.Label.Footer.Text", resourceCulture);
            }
        }
        
        internal static string PL_Label_Initial_Text {
            get {
                return ResourceManager.GetString("PL.Label.Initial.Text", resourceCulture);
            }
        }
        
        internal static string PL_Label_Line_Text {
            get {
                return ResourceManager.GetString("PL.Label.Line.Text", resourceCulture);
            }
        }
        
        internal static string PL_Label_Line1_Text {
            get {
                return ResourceManager.GetString("PL.Label.Line1.Text", resourceCulture);
            }
        }
        
        internal static string PL_Label_Line2_Text {
            get {
                return ResourceManager.GetString("PL.Label.Line2.Text", resourceCulture);
            }
        }
        
        internal static string PL_Label_Line3_Text {
            get {
                return ResourceManager.GetString("PL.Label.Line3.Text", resourceCulture);
            }
        }
        
        internal static string PL_Label_Loading_Text {
            get {
                return ResourceManager.GetString("PL.Label.Loading.Text", resourceCulture);
            }
        }
        
        internal static string PL_Label_MemoryUsage_Text {
            get {
                return ResourceManager.GetString("PL.Label.MemoryUsage.Text", resourceCulture);
            }
        }
        
        internal static string PL_Label_MemoryUsed_Text {
            get {
                return ResourceManager.GetString("PL.Label.MemoryUsed.Text", resourceCulture);
            }
        }
        
        internal static string PL_Label_NewRefrigerant_Text {
            get {
                return ResourceManager.GetString("PL.Label.NewRefrigerant.Text", resourceCulture);
            }
        }
        
        internal static string PL_Label_Recipient_Text {
            get {
                return ResourceManager.GetString("PL.Label.Recipient.Text", resourceCulture);
            }
        }
        
        internal static string PL_Label_Seconds_Text {
            get {
                return ResourceManager.GetString("PL.Label.Seconds.Text", resourceCulture);
            }
        }
       
        internal static string PL_Label_SerialNumber_Text {
            get {
                return ResourceManager.GetString("PL.Label.SerialNumber.Text", resourceCulture);
            }
        }
        
        internal static string PL_Label_ShortName_Text {
            get {
                return ResourceManager.GetString("PL.Label.ShortName.Text", resourceCulture);
            }
        }
       
        internal static string PL_Label_ShortNameShort_Text {
            get {
                return ResourceManager.GetString("PL.Label.ShortNameShort.Text", resourceCulture);
            }
        }
        
        internal static string PL_Label_StartDate_Text {
            get {
                return ResourceManager.GetString("PL.Label.StartDate.Text", resourceCulture);
            }
        }
        
        internal static string PL_Label_Unknown_Text {
            get {
                return ResourceManager.GetString("PL.Label.Unknown.Text", resourceCulture);
            }
        }
        
        internal static string PL_Label_Unloading_Text {
            get {
                return ResourceManager.GetString("PL.Label.Unloading.Text", resourceCulture);
            }
        }
        
        internal static string PL_Name_ConfigurationVellevia_Text {
            get {
                return ResourceManager.GetString("PL.Name.ConfigurationVellevia.Text", resourceCulture);
            }
        }
        
        internal static string PL_Print_Email_Text {
            get {
                return ResourceManager.GetString("PL.Print.Email.Text", resourceCulture);
            }
        }
        
        internal static string PL_Print_EndDate_Text {
            get {
                return ResourceManager.GetString("PL.Print.EndDate.Text", resourceCulture);
            }
        }
        
        internal static string PL_Print_Fax_Text {
            get {
                return ResourceManager.GetString("PL.Print.Fax.Text", resourceCulture);
            }
        }
        
        internal static string PL_Print_Homepage_Text {
            get {
                return ResourceManager.GetString("PL.Print.Homepage.Text", resourceCulture);
            }
        }
        
        internal static string PL_Print_Mobile_Text {
            get {
                return ResourceManager.GetString("PL.Print.Mobile.Text", resourceCulture);
            }
        }
        
        internal static string PL_Print_Phone_Text {
            get {
                return ResourceManager.GetString("PL.Print.Phone.Text", resourceCulture);
            }
        }
        
        internal static string PL_Print_StartDate_Text {
            get {
                return ResourceManager.GetString("PL.Print.StartDate.Text", resourceCulture);
            }
        }
        
        internal static string PL_State_Connected {
            get {
                return ResourceManager.GetString("PL.State.Connected", resourceCulture);
            }
        }
        
        internal static string PL_State_NoPCCommands {
            get {
                return ResourceManager.GetString("PL.State.NoPCCommands", resourceCulture);
            }
        }
        
        internal static string PL_State_NotConnected {
            get {
                return ResourceManager.GetString("PL.State.NotConnected", resourceCulture);
            }
        }
        
        internal static string PL_State_PowerOff {
            get {
                return ResourceManager.GetString("PL.State.PowerOff", resourceCulture);
            }
        }
        
        internal static string PL_State_SearchingDevice {
            get {
                return ResourceManager.GetString("PL.State.SearchingDevice", resourceCulture);
            }
        }
        
        internal static string PL_Tab_Device_Text {
            get {
                return ResourceManager.GetString("PL.Tab.Device.Text", resourceCulture);
            }
        }
        
        internal static string PL_Tab_Memory_Text {
            get {
                return ResourceManager.GetString("PL.Tab.Memory.Text", resourceCulture);
            }
        }
        
        internal static string PL_Tab_PrintText_Text {
            get {
                return ResourceManager.GetString("PL.Tab.PrintText.Text", resourceCulture);
            }
        }
        
        internal static string PL_TxtFile {
            get {
                return ResourceManager.GetString("PL.TxtFile", resourceCulture);
            }
        }
        
        internal static string PL_ZIPFile {
            get {
                return ResourceManager.GetString("PL.ZIPFile", resourceCulture);
            }
        }
        
        internal static string Print_Email_Text {
            get {
                return ResourceManager.GetString("Print.Email.Text", resourceCulture);
            }
        }
        
        internal static string Print_EndDate_Text {
            get {
                return ResourceManager.GetString("Print.EndDate.Text", resourceCulture);
            }
        }
        
        internal static string Print_Fax_Text {
            get {
                return ResourceManager.GetString("Print.Fax.Text", resourceCulture);
            }
        }
        
        internal static string Print_Homepage_Text {
            get {
                return ResourceManager.GetString("Print.Homepage.Text", resourceCulture);
            }
        }
        
        internal static string Print_Mobile_Text {
            get {
                return ResourceManager.GetString("Print.Mobile.Text", resourceCulture);
            }
        }
        
        internal static string Print_Phone_Text {
            get {
                return ResourceManager.GetString("Print.Phone.Text", resourceCulture);
            }
        }
        
        internal static string Print_StartDate_Text {
            get {
                return ResourceManager.GetString("Print.StartDate.Text", resourceCulture);
            }
        }
        
        internal static string PT_Button_Add_Text {
            get {
                return ResourceManager.GetString("PT.Button.Add.Text", resourceCulture);
            }
        }
        
        internal static string PT_Button_AddAll_Help {
            get {
                return ResourceManager.GetString("PT.Button.AddAll.Help", resourceCulture);
            }
        }
        
        internal static string PT_Button_AddAll_Text {
            get {
                return ResourceManager.GetString("PT.Button.AddAll.Text", resourceCulture);
            }
        }
        
        internal static string PT_Button_AddOne_Help {
            get {
                return ResourceManager.GetString("PT.Button.AddOne.Help", resourceCulture);
            }
        }
        
        internal static string PT_Button_AddOne_Text {
            get {
                return ResourceManager.GetString("PT.Button.AddOne.Text", resourceCulture);
            }
        }
        
        internal static string PT_Button_Apply_Help {
            get {
                return ResourceManager.GetString("PT.Button.Apply.Help", resourceCulture);
            }
        }
        
        internal static string PT_Button_Apply_Text {
            get {
                return ResourceManager.GetString("PT.Button.Apply.Text", resourceCulture);
            }
        }

        internal static string PT_Button_Delete_Text {
            get {
                return ResourceManager.GetString("PT.Button.Delete.Text", resourceCulture);
            }
        }
        
        internal static string PT_Button_DeleteAll_Help {
            get {
                return ResourceManager.GetString("PT.Button.DeleteAll.Help", resourceCulture);
            }
        }
        
        internal static string PT_Button_DeleteAll_Text {
            get {
                return ResourceManager.GetString("PT.Button.DeleteAll.Text", resourceCulture);
            }
        }
        
        internal static string PT_Button_DeleteOne_Help {
            get {
                return ResourceManager.GetString("PT.Button.DeleteOne.Help", resourceCulture);
            }
        }
        
        internal static string PT_Button_DeleteOne_Text {
            get {
                return ResourceManager.GetString("PT.Button.DeleteOne.Text", resourceCulture);
            }
        }
        
        internal static string PT_Button_Down_Help {
            get {
                return ResourceManager.GetString("PT.Button.Down.Help", resourceCulture);
            }
        }
        
        internal static string PT_Button_Down_Text {
            get {
                return ResourceManager.GetString("PT.Button.Down.Text", resourceCulture);
            }
        }
        
        internal static string PT_Button_Export_Text {
            get {
                return ResourceManager.GetString("PT.Button.Export.Text", resourceCulture);
            }
        }
        
        internal static string PT_Button_ExportMemory_Text {
            get {
                return ResourceManager.GetString("PT.Button.ExportMemory.Text", resourceCulture);
            }
        }
        
        internal static string PT_Button_FactoryReset_Help {
            get {
                return ResourceManager.GetString("PT.Button.FactoryReset.Help", resourceCulture);
            }
        }
        
        internal static string PT_Button_FactoryReset_Text {
            get {
                return ResourceManager.GetString("PT.Button.FactoryReset.Text", resourceCulture);
            }
        }
        
        internal static string PT_Button_ImportMemory_Text {
            get {
                return ResourceManager.GetString("PT.Button.ImportMemory.Text", resourceCulture);
            }
        }
        
        internal static string PT_Button_Location_Text {
            get {
                return ResourceManager.GetString("PT.Button.Location.Text", resourceCulture);
            }
        }
        
        internal static string PT_Button_OK_Text {
            get {
                return ResourceManager.GetString("PT.Button.OK.Text", resourceCulture);
            }
        }
        
        internal static string PT_Button_Owner_Help {
            get {
                return ResourceManager.GetString("PT.Button.Owner.Help", resourceCulture);
            }
        }
        
        internal static string PT_Button_Owner_Text {
            get {
                return ResourceManager.GetString("PT.Button.Owner.Text", resourceCulture);
            }
        }
        
        internal static string PT_Button_Print_Text {
            get {
                return ResourceManager.GetString("PT.Button.Print.Text", resourceCulture);
            }
        }
        
        internal static string PT_Button_Save_Text {
            get {
                return ResourceManager.GetString("PT.Button.Save.Text", resourceCulture);
            }
        }
        
        internal static string PT_Button_Search_Text {
            get {
                return ResourceManager.GetString("PT.Button.Search.Text", resourceCulture);
            }
        }
        
        internal static string PT_Button_Synchronize_Help {
            get {
                return ResourceManager.GetString("PT.Button.Synchronize.Help", resourceCulture);
            }
        }
        
        internal static string PT_Button_Synchronize_Text {
            get {
                return ResourceManager.GetString("PT.Button.Synchronize.Text", resourceCulture);
            }
        }
        
        internal static string PT_Button_Up_Help {
            get {
                return ResourceManager.GetString("PT.Button.Up.Help", resourceCulture);
            }
        }
        
        internal static string PT_Button_Up_Text {
            get {
                return ResourceManager.GetString("PT.Button.Up.Text", resourceCulture);
            }
        }
        
        internal static string PT_Button_UpdateDeviceUnits_Help {
            get {
                return ResourceManager.GetString("PT.Button.UpdateDeviceUnits.Help", resourceCulture);
            }
        }
        
        internal static string PT_Button_UpdateDeviceUnits_Text {
            get {
                return ResourceManager.GetString("PT.Button.UpdateDeviceUnits.Text", resourceCulture);
            }
        }
        
        internal static string PT_Check_Customer_Text {
            get {
                return ResourceManager.GetString("PT.Check.Customer.Text", resourceCulture);
            }
        }
        
        internal static string PT_Check_Location_Text {
            get {
                return ResourceManager.GetString("PT.Check.Location.Text", resourceCulture);
            }
        }
        
        internal static string PT_Column_Amount_Text {
            get {
                return ResourceManager.GetString("PT.Column.Amount.Text", resourceCulture);
            }
        }
        
        internal static string PT_Column_ExecutionDate_Text {
            get {
                return ResourceManager.GetString("PT.Column.ExecutionDate.Text", resourceCulture);
            }
        }
        
        internal static string PT_Column_Recipient_Text {
            get {
                return ResourceManager.GetString("PT.Column.Recipient.Text", resourceCulture);
            }
        }
        
        internal static string PT_Column_ShortName_Text {
            get {
                return ResourceManager.GetString("PT.Column.ShortName.Text", resourceCulture);
            }
        }
        
        internal static string PT_Column_StockAfter_Text {
            get {
                return ResourceManager.GetString("PT.Column.StockAfter.Text", resourceCulture);
            }
        }
        
        internal static string PT_Column_StockBefore_Text {
            get {
                return ResourceManager.GetString("PT.Column.StockBefore.Text", resourceCulture);
            }
        }
        
        internal static string PT_Column_Type_Text {
            get {
                return ResourceManager.GetString("PT.Column.Type.Text", resourceCulture);
            }
        }
        
        internal static string PT_Error_24000 {
            get {
                return ResourceManager.GetString("PT.Error.24000", resourceCulture);
            }
        }
        
        internal static string PT_Error_24001 {
            get {
                return ResourceManager.GetString("PT.Error.24001", resourceCulture);
            }
        }
        
        internal static string PT_Error_24002 {
            get {
                return ResourceManager.GetString("PT.Error.24002", resourceCulture);
            }
        }
        
        internal static string PT_Error_24003 {
            get {
                return ResourceManager.GetString("PT.Error.24003", resourceCulture);
            }
        }
        
        internal static string PT_Error_24005 {
            get {
                return ResourceManager.GetString("PT.Error.24005", resourceCulture);
            }
        }
        
        internal static string PT_Error_24006 {
            get {
                return ResourceManager.GetString("PT.Error.24006", resourceCulture);
            }
        }
        
        internal static string PT_Error_24010 {
            get {
                return ResourceManager.GetString("PT.Error.24010", resourceCulture);
            }
        }
        
        internal static string PT_Error_24011 {
            get {
                return ResourceManager.GetString("PT.Error.24011", resourceCulture);
            }
        }
        
        internal static string PT_Error_24012 {
            get {
                return ResourceManager.GetString("PT.Error.24012", resourceCulture);
            }
        }
        
        internal static string PT_Error_24014 {
            get {
                return ResourceManager.GetString("PT.Error.24014", resourceCulture);
            }
        }
        
        internal static string PT_Error_24015 {
            get {
                return ResourceManager.GetString("PT.Error.24015", resourceCulture);
            }
        }
        
        internal static string PT_Error_24016 {
            get {
                return ResourceManager.GetString("PT.Error.24016", resourceCulture);
            }
        }
        
        internal static string PT_Error_24017 {
            get {
                return ResourceManager.GetString("PT.Error.24017", resourceCulture);
            }
        }
        
        internal static string PT_Error_24018 {
            get {
                return ResourceManager.GetString("PT.Error.24018", resourceCulture);
            }
        }
        
        internal static string PT_File_BinaryFile_Text {
            get {
                return ResourceManager.GetString("PT.File.BinaryFile.Text", resourceCulture);
            }
        }
        
        internal static string PT_Group_Informations_Text {
            get {
                return ResourceManager.GetString("PT.Group.Informations.Text", resourceCulture);
            }
        }
        
        internal static string PT_Group_Service_Text {
            get {
                return ResourceManager.GetString("PT.Group.Service.Text", resourceCulture);
            }
        }
        
        internal static string PT_Group_Units_Text {
            get {
                return ResourceManager.GetString("PT.Group.Units.Text", resourceCulture);
            }
        }
        
        internal static string PT_Info_ClockFail_Text {
            get {
                return ResourceManager.GetString("PT.Info.ClockFail.Text", resourceCulture);
            }
        }
        
        internal static string PT_Info_ClockOK_Text {
            get {
                return ResourceManager.GetString("PT.Info.ClockOK.Text", resourceCulture);
            }
        }
        
        internal static string PT_Info_PrintText_Text {
            get {
                return ResourceManager.GetString("PT.Info.PrintText.Text", resourceCulture);
            }
        }
        
        internal static string PT_Info_ReadingData_Text {
            get {
                return ResourceManager.GetString("PT.Info.ReadingData.Text", resourceCulture);
            }
        }
        
        internal static string PT_Label_After_Text {
            get {
                return ResourceManager.GetString("PT.Label.After.Text", resourceCulture);
            }
        }
        
        internal static string PT_Label_Amount_Text {
            get {
                return ResourceManager.GetString("PT.Label.Amount.Text", resourceCulture);
            }
        }
        
        internal static string PT_Label_BatteryLevel_Text {
            get {
                return ResourceManager.GetString("PT.Label.BatteryLevel.Text", resourceCulture);
            }
        }
        
        internal static string PT_Label_Before_Text {
            get {
                return ResourceManager.GetString("PT.Label.Before.Text", resourceCulture);
            }
        }
        
        internal static string PT_Label_Correction_Text {
            get {
                return ResourceManager.GetString("PT.Label.Correction.Text", resourceCulture);
            }
        }
        
        internal static string PT_Label_Date_Text {
            get {
                return ResourceManager.GetString("PT.Label.Date.Text", resourceCulture);
            }
        }
        
        internal static string PT_Label_DateTime_Text {
            get {
                return ResourceManager.GetString("PT.Label.DateTime.Text", resourceCulture);
            }
        }
       
        internal static string PT_Label_DeviceDateTime_Text {
            get {
                return ResourceManager.GetString("PT.Label.DeviceDateTime.Text", resourceCulture);
            }
        }
        
        internal static string PT_Label_DeviceType_Text {
            get {
                return ResourceManager.GetString("PT.Label.DeviceType.Text", resourceCulture);
            }
        }
        
        internal static string PT_Label_DifferentUnits_Text {
            get {
                return ResourceManager.GetString("PT.Label.DifferentUnits.Text", resourceCulture);
            }
        }
        
        internal static string PT_Label_EndDate_Text {
            get {
                return ResourceManager.GetString("PT.Label.EndDate.Text", resourceCulture);
            }
        }
        
        internal static string PT_Label_FirmwareDate_Text {
            get {
                return ResourceManager.GetString("PT.Label.FirmwareDate.Text", resourceCulture);
            }
        }
        
        internal static string PT_Label_FirmwareVersion_Text {
            get {
                return ResourceManager.GetString("PT.Label.FirmwareVersion.Text", resourceCulture);
            }
        }
        
        internal static string PT_Label_Footer_Text {
            get {
                return ResourceManager.GetString("PT.Label.Footer.Text", resourceCulture);
            }
        }
        
        internal static string PT_Label_Initial_Text {
            get {
                return ResourceManager.GetString("PT.Label.Initial.Text", resourceCulture);
            }
        }
        
        internal static string PT_Label_Line_Text {
            get {
                return ResourceManager.GetString("PT.Label.Line.Text", resourceCulture);
            }
        }
        
        internal static string PT_Label_Line1_Text {
            get {
                return ResourceManager.GetString("PT.Label.Line1.Text", resourceCulture);
            }
        }
        
        internal static string PT_Label_Line2_Text {
            get {
                return ResourceManager.GetString("PT.Label.Line2.Text", resourceCulture);
            }
        }
        
        internal static string PT_Label_Line3_Text {
            get {
                return ResourceManager.GetString("PT.Label.Line3.Text", resourceCulture);
            }
        }
        
        internal static string PT_Label_Loading_Text {
            get {
                return ResourceManager.GetString("PT.Label.Loading.Text", resourceCulture);
            }
        }
        
        internal static string PT_Label_MemoryUsage_Text {
            get {
                return ResourceManager.GetString("PT.Label.MemoryUsage.Text", resourceCulture);
            }
        }
        
        internal static string PT_Label_MemoryUsed_Text {
            get {
                return ResourceManager.GetString("PT.Label.MemoryUsed.Text", resourceCulture);
            }
        }
        
        internal static string PT_Label_NewRefrigerant_Text {
            get {
                return ResourceManager.GetString("PT.Label.NewRefrigerant.Text", resourceCulture);
            }
        }
        
        internal static string PT_Label_Recipient_Text {
            get {
                return ResourceManager.GetString("PT.Label.Recipient.Text", resourceCulture);
            }
        }
        
        internal static string PT_Label_Seconds_Text {
            get {
                return ResourceManager.GetString("PT.Label.Seconds.Text", resourceCulture);
            }
        }

        internal static string PT_Label_SerialNumber_Text {
            get {
                return ResourceManager.GetString("PT.Label.SerialNumber.Text", resourceCulture);
            }
        }
        
        internal static string PT_Label_ShortName_Text {
            get {
                return ResourceManager.GetString("PT.Label.ShortName.Text", resourceCulture);
            }
        }
        
        internal static string PT_Label_ShortNameShort_Text {
            get {
                return ResourceManager.GetString("PT.Label.ShortNameShort.Text", resourceCulture);
            }
        }
        
        internal static string PT_Label_StartDate_Text {
            get {
                return ResourceManager.GetString("PT.Label.StartDate.Text", resourceCulture);
            }
        }
        
        internal static string PT_Label_Unknown_Text {
            get {
                return ResourceManager.GetString("PT.Label.Unknown.Text", resourceCulture);
            }
        }
        
        internal static string PT_Label_Unloading_Text {
            get {
                return ResourceManager.GetString("PT.Label.Unloading.Text", resourceCulture);
            }
        }

        internal static string PT_Name_ConfigurationVellevia_Text {
            get {
                return ResourceManager.GetString("PT.Name.ConfigurationVellevia.Text", resourceCulture);
            }
        }
        
        internal static string PT_Print_Email_Text {
            get {
                return ResourceManager.GetString("PT.Print.Email.Text", resourceCulture);
            }
        }
        
        internal static string PT_Print_EndDate_Text {
            get {
                return ResourceManager.GetString("PT.Print.EndDate.Text", resourceCulture);
            }
        }
        
        internal static string PT_Print_Fax_Text {
            get {
                return ResourceManager.GetString("PT.Print.Fax.Text", resourceCulture);
            }
        }
        
        internal static string PT_Print_Homepage_Text {
            get {
                return ResourceManager.GetString("PT.Print.Homepage.Text", resourceCulture);
            }
        }
        
        internal static string PT_Print_Mobile_Text {
            get {
                return ResourceManager.GetString("PT.Print.Mobile.Text", resourceCulture);
            }
        }
        
        internal static string PT_Print_Phone_Text {
            get {
                return ResourceManager.GetString("PT.Print.Phone.Text", resourceCulture);
            }
        }
        
        internal static string PT_Print_StartDate_Text {
            get {
                return ResourceManager.GetString("PT.Print.StartDate.Text", resourceCulture);
            }
        }
        
        internal static string PT_State_Connected {
            get {
                return ResourceManager.GetString("PT.State.Connected", resourceCulture);
            }
        }
        
        internal static string PT_State_NoPCCommands {
            get {
                return ResourceManager.GetString("PT.State.NoPCCommands", resourceCulture);
            }
        }
        
        internal static string PT_State_NotConnected {
            get {
                return ResourceManager.GetString("PT.State.NotConnected", resourceCulture);
            }
        }
        
        internal static string PT_State_PowerOff {
            get {
                return ResourceManager.GetString("PT.State.PowerOff", resourceCulture);
            }
        }
        
        internal static string PT_State_SearchingDevice {
            get {
                return ResourceManager.GetString("PT.State.SearchingDevice", resourceCulture);
            }
        }
    }
}
