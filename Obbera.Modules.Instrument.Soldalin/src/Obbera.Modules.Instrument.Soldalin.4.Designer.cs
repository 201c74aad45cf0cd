#pragma warning disable 1591

namespace Obbera.Modules.Instrument.Soldalin {
    
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    internal partial class Obbera_Modules_Instrument_Soldalin {
        
        internal static string PT_Tab_Device_Text {
            get {
                return ResourceManager.GetString("PT.Tab.Device.Text", resourceCulture);
            }
        }
        
        internal static string PT_Tab_Memory_Text {
            get {
                return ResourceManager.GetString("PT.Tab.Memory.Text", resourceCulture);
            }
        }
        
        internal static string PT_Tab_PrintText_Text {
            get {
                return ResourceManager.GetString("PT.Tab.PrintText.Text", resourceCulture);
            }
        }
        
        internal static string PT_TxtFile {
            get {
                return ResourceManager.GetString("PT.TxtFile", resourceCulture);
            }
        }
        
        internal static string PT_ZIPFile {
            get {
                return ResourceManager.GetString("PT.ZIPFile", resourceCulture);
            }
        }
        
        internal static string RO_State_Connected {
            get {
                return ResourceManager.GetString("RO.State.Connected", resourceCulture);
            }
        }
        
        internal static string RO_State_NoPCCommands {
            get {
                return ResourceManager.GetString("RO.State.NoPCCommands", resourceCulture);
            }
        }
        
        internal static string RO_State_NotConnected {
            get {
                return ResourceManager.GetString("RO.State.NotConnected", resourceCulture);
            }
        }
        
        internal static string RO_State_PowerOff {
            get {
                return ResourceManager.GetString("RO.State.PowerOff", resourceCulture);
            }
        }
        
        internal static string RO_State_SearchingDevice {
            get {
                return ResourceManager.GetString("RO.State.SearchingDevice", resourceCulture);
            }
        }
        
        internal static string RO_Button_Add_Text {
            get {
                return ResourceManager.GetString("RO.Button.Add.Text", resourceCulture);
            }
        }
        
        internal static string RO_Button_AddAll_Help {
            get {
                return ResourceManager.GetString("RO.Button.AddAll.Help", resourceCulture);
            }
        }
        
        internal static string RO_Button_AddAll_Text {
            get {
                return ResourceManager.GetString("RO.Button.AddAll.Text", resourceCulture);
            }
        }
        
        internal static string RO_Button_AddOne_Help {
            get {
                return ResourceManager.GetString("RO.Button.AddOne.Help", resourceCulture);
            }
        }
        
        internal static string RO_Button_AddOne_Text {
            get {
                return ResourceManager.GetString("RO.Button.AddOne.Text", resourceCulture);
            }
        }
        
        internal static string RO_Button_Apply_Help {
            get {
                return ResourceManager.GetString("RO.Button.Apply.Help", resourceCulture);
            }
        }
        
        internal static string RO_Button_Apply_Text {
            get {
                return ResourceManager.GetString("RO.Button.Apply.Text", resourceCulture);
            }
        }
        
        internal static string RO_Button_Delete_Text {
            get {
                return ResourceManager.GetString("RO.Button.Delete.Text", resourceCulture);
            }
        }
        
        internal static string RO_Button_DeleteAll_Help {
            get {
                return ResourceManager.GetString("RO.Button.DeleteAll.Help", resourceCulture);
            }
        }
        
        internal static string RO_Button_DeleteAll_Text {
            get {
                return ResourceManager.GetString("RO.Button.DeleteAll.Text", resourceCulture);
            }
        }
        
        internal static string RO_Button_DeleteOne_Help {
            get {
                return ResourceManager.GetString("RO.Button.DeleteOne.Help", resourceCulture);
            }
        }
        
        internal static string RO_Button_DeleteOne_Text {
            get {
                return ResourceManager.GetString("RO.Button.DeleteOne.Text", resourceCulture);
            }
        }
        
        internal static string RO_Button_Down_Help {
            get {
                return ResourceManager.GetString("RO.Button.Down.Help", resourceCulture);
            }
        }
        
        internal static string RO_Button_Down_Text {
            get {
                return ResourceManager.GetString("RO.Button.Down.Text", resourceCulture);
            }
        }
        
        internal static string RO_Button_Export_Text {
            get {
                return ResourceManager.GetString("RO.Button.Export.Text", resourceCulture);
            }
        }
        
        internal static string RO_Button_ExportMemory_Text {
            get {
                return ResourceManager.GetString("RO.Button.ExportMemory.Text", resourceCulture);
            }
        }
        
        internal static string RO_Button_FactoryReset_Help {
            get {
                return ResourceManager.GetString("RO.Button.FactoryReset.Help", resourceCulture);
            }
        }
        
        internal static string RO_Button_FactoryReset_Text {
            get {
                return ResourceManager.GetString("RO.Button.FactoryReset.Text", resourceCulture);
            }
        }
        
        internal static string RO_Button_ImportMemory_Text {
            get {
                return ResourceManager.GetString("RO.Button.ImportMemory.Text", resourceCulture);
            }
        }
        
        internal static string RO_Button_Location_Text {
            get {
                return ResourceManager.GetString("RO.Button.Location.Text", resourceCulture);
            }
        }
        
        internal static string RO_Button_OK_Text {
            get {
                return ResourceManager.GetString("RO.Button.OK.Text", resourceCulture);
            }
        }
        
        internal static string RO_Button_Owner_Help {
            get {
                return ResourceManager.GetString("RO.Button.Owner.Help", resourceCulture);
            }
        }
        
        internal static string RO_Button_Owner_Text {
            get {
                return ResourceManager.GetString("RO.Button.Owner.Text", resourceCulture);
            }
        }
        
        internal static string RO_Button_Print_Text {
            get {
                return ResourceManager.GetString("RO.Button.Print.Text", resourceCulture);
            }
        }
        
        internal static string RO_Button_Save_Text {
            get {
                return ResourceManager.GetString("RO.Button.Save.Text", resourceCulture);
            }
        }
        
        internal static string RO_Button_Search_Text {
            get {
                return ResourceManager.GetString("RO.Button.Search.Text", resourceCulture);
            }
        }
        
        internal static string RO_Button_Synchronize_Help {
            get {
                return ResourceManager.GetString("RO.Button.Synchronize.Help", resourceCulture);
            }
        }
        
        internal static string RO_Button_Synchronize_Text {
            get {
                return ResourceManager.GetString("RO.Button.Synchronize.Text", resourceCulture);
            }
        }
        
        internal static string RO_Button_Up_Help {
            get {
                return ResourceManager.GetString("RO.Button.Up.Help", resourceCulture);
            }
        }
        
        internal static string RO_Button_Up_Text {
            get {
                return ResourceManager.GetString("RO.Button.Up.Text", resourceCulture);
            }
        }
        
        internal static string RO_Button_UpdateDeviceUnits_Help {
            get {
                return ResourceManager.GetString("RO.Button.UpdateDeviceUnits.Help", resourceCulture);
            }
        }
        
        internal static string RO_Button_UpdateDeviceUnits_Text {
            get {
                return ResourceManager.GetString("RO.Button.UpdateDeviceUnits.Text", resourceCulture);
            }
        }
        
        internal static string RO_TxtFile {
            get {
                return ResourceManager.GetString("RO.TxtFile", resourceCulture);
            }
        }
        
        internal static string RO_ZIPFile {
            get {
                return ResourceManager.GetString("RO.ZIPFile", resourceCulture);
            }
        }
        
        internal static string RO_Check_Location_Text {
            get {
                return ResourceManager.GetString("RO.Check.Location.Text", resourceCulture);
            }
        }
        
        internal static string RO_Check_Customer_Text {
            get {
                return ResourceManager.GetString("RO.Check.Customer.Text", resourceCulture);
            }
        }
        
        internal static string RO_Label_Date_Text {
            get {
                return ResourceManager.GetString("RO.Label.Date.Text", resourceCulture);
            }
        }
        
        internal static string RO_Label_DateTime_Text {
            get {
                return ResourceManager.GetString("RO.Label.DateTime.Text", resourceCulture);
            }
        }
        
        internal static string RO_Label_DeviceDateTime_Text {
            get {
                return ResourceManager.GetString("RO.Label.DeviceDateTime.Text", resourceCulture);
            }
        }
        
        internal static string RO_Label_DeviceType_Text {
            get {
                return ResourceManager.GetString("RO.Label.DeviceType.Text", resourceCulture);
            }
        }
        
        internal static string RO_Label_DifferentUnits_Text {
            get {
                return ResourceManager.GetString("RO.Label.DifferentUnits.Text", resourceCulture);
            }
        }
        
        internal static string RO_Label_EndDate_Text {
            get {
                return ResourceManager.GetString("RO.Label.EndDate.Text", resourceCulture);
            }
        }
        
        internal static string RO_Label_FirmwareDate_Text {
            get {
                return ResourceManager.GetString("RO.Label.FirmwareDate.Text", resourceCulture);
            }
        }
        
        internal static string RO_Label_FirmwareVersion_Text {
            get {
                return ResourceManager.GetString("RO.Label.FirmwareVersion.Text", resourceCulture);
            }
        }
        
        internal static string RO_Label_Footer_Text {
            get {
                return ResourceManager.GetString("RO.Label.Footer.Text", resourceCulture);
            }
        }
        
        internal static string RO_Label_Initial_Text {
            get {
                return ResourceManager.GetString("RO.Label.Initial.Text", resourceCulture);
            }
        }
        
        internal static string RO_Label_Line_Text {
            get {
                return ResourceManager.GetString("RO.Label.Line.Text", resourceCulture);
            }
        }
        
        internal static string RO_Label_Line1_Text {
            get {
                return ResourceManager.GetString("RO.Label.Line1.Text", resourceCulture);
            }
        }
        
        internal static string RO_Label_Line2_Text {
            get {
                return ResourceManager.GetString("RO.Label.Line2.Text", resourceCulture);
            }
        }
        
        internal static string RO_Label_Line3_Text {
            get {
                return ResourceManager.GetString("RO.Label.Line3.Text", resourceCulture);
            }
        }
        
        internal static string RO_Tab_Device_Text {
            get {
                return ResourceManager.GetString("RO.Tab.Device.Text", resourceCulture);
            }
        }
        
        internal static string RO_Tab_Memory_Text {
            get {
                return ResourceManager.GetString("RO.Tab.Memory.Text", resourceCulture);
            }
        }
        
        internal static string RO_Tab_PrintText_Text {
            get {
                return ResourceManager.GetString("RO.Tab.PrintText.Text", resourceCulture);
            }
        }
        
        internal static string RO_Label_MemoryUsage_Text {
            get {
                return ResourceManager.GetString("RO.Label.MemoryUsage.Text", resourceCulture);
            }
        }
        
        internal static string RO_Label_MemoryUsed_Text {
            get {
                return ResourceManager.GetString("RO.Label.MemoryUsed.Text", resourceCulture);
            }
        }
        
        internal static string RO_Group_Service_Text {
            get {
                return ResourceManager.GetString("RO.Group.Service.Text", resourceCulture);
            }
        }
        
        internal static string RO_Group_Units_Text {
            get {
                return ResourceManager.GetString("RO.Group.Units.Text", resourceCulture);
            }
        }
        
        internal static string RO_Info_ClockFail_Text {
            get {
                return ResourceManager.GetString("RO.Info.ClockFail.Text", resourceCulture);
            }
        }
        
        internal static string RO_Info_ClockOK_Text {
            get {
                return ResourceManager.GetString("RO.Info.ClockOK.Text", resourceCulture);
            }
        }
        
        internal static string RO_Info_PrintText_Text {
            get {
                return ResourceManager.GetString("RO.Info.PrintText.Text", resourceCulture);
            }
        }
        
        internal static string RO_Info_ReadingData_Text {
            get {
                return ResourceManager.GetString("RO.Info.ReadingData.Text", resourceCulture);
            }
        }
        
        internal static string RO_Column_StockAfter_Text {
            get {
                return ResourceManager.GetString("RO.Column.StockAfter.Text", resourceCulture);
            }
        }
        
        internal static string RO_Column_Amount_Text {
            get {
                return ResourceManager.GetString("RO.Column.Amount.Text", resourceCulture);
            }
        }
        
        internal static string RO_Column_ExecutionDate_Text {
            get {
                return ResourceManager.GetString("RO.Column.ExecutionDate.Text", resourceCulture);
            }
        }
        
        internal static string RO_Column_Recipient_Text {
            get {
                return ResourceManager.GetString("RO.Column.Recipient.Text", resourceCulture);
            }
        }
        
        internal static string RO_Column_ShortName_Text {
            get {
                return ResourceManager.GetString("RO.Column.ShortName.Text", resourceCulture);
            }
        }
        
        internal static string RO_Column_StockBefore_Text {
            get {
                return ResourceManager.GetString("RO.Column.StockBefore.Text", resourceCulture);
            }
        }
        
        internal static string RO_Column_Type_Text {
            get {
                return ResourceManager.GetString("RO.Column.Type.Text", resourceCulture);
            }
        }
        
        internal static string RO_Label_After_Text {
            get {
                return ResourceManager.GetString("RO.Label.After.Text", resourceCulture);
            }
        }
        
        internal static string RO_Label_Amount_Text {
            get {
                return ResourceManager.GetString("RO.Label.Amount.Text", resourceCulture);
            }
        }
        
        internal static string RO_Label_BatteryLevel_Text {
            get {
                return ResourceManager.GetString("RO.Label.BatteryLevel.Text", resourceCulture);
            }
        }
        
        internal static string RO_Label_Before_Text {
            get {
                return ResourceManager.GetString("RO.Label.Before.Text", resourceCulture);
            }
        }
        
        internal static string RO_Label_Correction_Text {
            get {
                return ResourceManager.GetString("RO.Label.Correction.Text", resourceCulture);
            }
        }
        
        internal static string RO_Label_Loading_Text {
            get {
                return ResourceManager.GetString("RO.Label.Loading.Text", resourceCulture);
            }
        }
        
        internal static string RO_Label_NewRefrigerant_Text {
            get {
                return ResourceManager.GetString("RO.Label.NewRefrigerant.Text", resourceCulture);
            }
        }
        
        internal static string RO_Label_Recipient_Text {
            get {
                return ResourceManager.GetString("RO.Label.Recipient.Text", resourceCulture);
            }
        }
        
        internal static string RO_Label_Seconds_Text {
            get {
                return ResourceManager.GetString("RO.Label.Seconds.Text", resourceCulture);
            }
        }
        
        internal static string RO_Label_SerialNumber_Text {
            get {
                return ResourceManager.GetString("RO.Label.SerialNumber.Text", resourceCulture);
            }
        }
        
        internal static string RO_Label_ShortName_Text {
            get {
                return ResourceManager.GetString("RO.Label.ShortName.Text", resourceCulture);
            }
        }
        
        internal static string RO_Label_ShortNameShort_Text {
            get {
                return ResourceManager.GetString("RO.Label.ShortNameShort.Text", resourceCulture);
            }
        }
        
        internal static string RO_Label_StartDate_Text {
            get {
                return ResourceManager.GetString("RO.Label.StartDate.Text", resourceCulture);
            }
        }
        
        internal static string RO_Label_Unknown_Text {
            get {
                return ResourceManager.GetString("RO.Label.Unknown.Text", resourceCulture);
            }
        }
        
        internal static string RO_Label_Unloading_Text {
            get {
                return ResourceManager.GetString("RO.Label.Unloading.Text", resourceCulture);
            }
        }
        
        internal static string RU_Button_Add_Text {
            get {
                return ResourceManager.GetString("RU.Button.Add.Text", resourceCulture);
            }
        }
        
        internal static string RU_Button_AddAll_Help {
            get {
                return ResourceManager.GetString("RU.Button.AddAll.Help", resourceCulture);
            }
        }
        
        internal static string RU_Button_AddAll_Text {
            get {
                return ResourceManager.GetString("RU.Button.AddAll.Text", resourceCulture);
            }
        }
        
        internal static string RU_Button_AddOne_Help {
            get {
                return ResourceManager.GetString("RU.Button.AddOne.Help", resourceCulture);
            }
        }
        
        internal static string RU_Button_AddOne_Text {
            get {
                return ResourceManager.GetString("RU.Button.AddOne.Text", resourceCulture);
            }
        }
        
        internal static string RU_Button_Apply_Help {
            get {
                return ResourceManager.GetString("RU.Button.Apply.Help", resourceCulture);
            }
        }
        
        internal static string RU_Button_Apply_Text {
            get {
                return ResourceManager.GetString("RU.Button.Apply.Text", resourceCulture);
            }
        }
        
        internal static string RU_Button_Delete_Text {
            get {
                return ResourceManager.GetString("RU.Button.Delete.Text", resourceCulture);
            }
        }
        
        internal static string RU_Button_DeleteAll_Help {
            get {
                return ResourceManager.GetString("RU.Button.DeleteAll.Help", resourceCulture);
            }
        }
        
        internal static string RU_Button_DeleteAll_Text {
            get {
                return ResourceManager.GetString("RU.Button.DeleteAll.Text", resourceCulture);
            }
        }
        
        internal static string RU_Button_DeleteOne_Help {
            get {
                return ResourceManager.GetString("RU.Button.DeleteOne.Help", resourceCulture);
            }
        }
        
        internal static string RU_Button_DeleteOne_Text {
            get {
                return ResourceManager.GetString("RU.Button.DeleteOne.Text", resourceCulture);
            }
        }
        
        internal static string RU_Button_Down_Help {
            get {
                return ResourceManager.GetString("RU.Button.Down.Help", resourceCulture);
            }
        }
        
        internal static string RU_Button_Down_Text {
            get {
                return ResourceManager.GetString("RU.Button.Down.Text", resourceCulture);
            }
        }
        
        internal static string RU_Button_Export_Text {
            get {
                return ResourceManager.GetString("RU.Button.Export.Text", resourceCulture);
            }
        }
        
        internal static string RU_Button_ExportMemory_Text {
            get {
                return ResourceManager.GetString("RU.Button.ExportMemory.Text", resourceCulture);
            }
        }
        
        internal static string RU_Button_FactoryReset_Help {
            get {
                return ResourceManager.GetString("RU.Button.FactoryReset.Help", resourceCulture);
            }
        }
        
        internal static string RU_Button_FactoryReset_Text {
            get {
                return ResourceManager.GetString("RU.Button.FactoryReset.Text", resourceCulture);
            }
        }
        
        internal static string RU_Button_ImportMemory_Text {
            get {
                return ResourceManager.GetString("RU.Button.ImportMemory.Text", resourceCulture);
            }
        }
        
        internal static string RU_Button_Location_Text {
            get {
                return ResourceManager.GetString("RU.Button.Location.Text", resourceCulture);
            }
        }
        
        internal static string RU_Button_OK_Text {
            get {
                return ResourceManager.GetString("RU.Button.OK.Text", resourceCulture);
            }
        }
        
        internal static string RU_Button_Owner_Help {
            get {
                return ResourceManager.GetString("RU.Button.Owner.Help", resourceCulture);
            }
        }
        
        internal static string RU_Button_Owner_Text {
            get {
                return ResourceManager.GetString("RU.Button.Owner.Text", resourceCulture);
            }
        }
        
        internal static string RU_Button_Print_Text {
            get {
                return ResourceManager.GetString("RU.Button.Print.Text", resourceCulture);
            }
        }
        
        internal static string RU_Button_Save_Text {
            get {
                return ResourceManager.GetString("RU.Button.Save.Text", resourceCulture);
            }
        }
        
        internal static string RU_Button_Search_Text {
            get {
                return ResourceManager.GetString("RU.Button.Search.Text", resourceCulture);
            }
        }
        
        internal static string RU_Button_Synchronize_Help {
            get {
                return ResourceManager.GetString("RU.Button.Synchronize.Help", resourceCulture);
            }
        }
        
        internal static string RU_Button_Synchronize_Text {
            get {
                return ResourceManager.GetString("RU.Button.Synchronize.Text", resourceCulture);
            }
        }
        
        internal static string RU_Button_Up_Help {
            get {
                return ResourceManager.GetString("RU.Button.Up.Help", resourceCulture);
            }
        }
        
        internal static string RU_Button_Up_Text {
            get {
                return ResourceManager.GetString("RU.Button.Up.Text", resourceCulture);
            }
        }
        
        internal static string RU_Button_UpdateDeviceUnits_Help {
            get {
                return ResourceManager.GetString("RU.Button.UpdateDeviceUnits.Help", resourceCulture);
            }
        }
        
        internal static string RU_Button_UpdateDeviceUnits_Text {
            get {
                return ResourceManager.GetString("RU.Button.UpdateDeviceUnits.Text", resourceCulture);
            }
        }
        
        internal static string RU_Check_Location_Text {
            get {
                return ResourceManager.GetString("RU.Check.Location.Text", resourceCulture);
            }
        }
        
        internal static string RU_Check_Customer_Text {
            get {
                return ResourceManager.GetString("RU.Check.Customer.Text", resourceCulture);
            }
        }
        
        internal static string RU_Label_Date_Text {
            get {
                return ResourceManager.GetString("RU.Label.Date.Text", resourceCulture);
            }
        }
        
        internal static string RU_Label_DateTime_Text {
            get {
                return ResourceManager.GetString("RU.Label.DateTime.Text", resourceCulture);
            }
        }
        
        internal static string RU_Label_DeviceDateTime_Text {
            get {
                return ResourceManager.GetString("RU.Label.DeviceDateTime.Text", resourceCulture);
            }
        }
        
        internal static string RU_Label_DeviceType_Text {
            get {
                return ResourceManager.GetString("RU.Label.DeviceType.Text", resourceCulture);
            }
        }
        
        internal static string RU_Label_DifferentUnits_Text {
            get {
                return ResourceManager.GetString("RU.Label.DifferentUnits.Text", resourceCulture);
            }
        }
        
        internal static string RU_Label_EndDate_Text {
            get {
                return ResourceManager.GetString("RU.Label.EndDate.Text", resourceCulture);
            }
        }
        
        internal static string RU_Label_FirmwareDate_Text {
            get {
                return ResourceManager.GetString("RU.Label.FirmwareDate.Text", resourceCulture);
            }
        }
        
        internal static string RU_Label_FirmwareVersion_Text {
            get {
                return ResourceManager.GetString("RU.Label.FirmwareVersion.Text", resourceCulture);
            }
        }
        
        internal static string RU_Label_Footer_Text {
            get {
                return ResourceManager.GetString("RU.Label.Footer.Text", resourceCulture);
            }
        }
        
        internal static string RU_Label_Initial_Text {
            get {
                return ResourceManager.GetString("RU.Label.Initial.Text", resourceCulture);
            }
        }
        
        internal static string RU_Label_Line_Text {
            get {
                return ResourceManager.GetString("RU.Label.Line.Text", resourceCulture);
            }
        }
        
        internal static string RU_Label_Line1_Text {
            get {
                return ResourceManager.GetString("RU.Label.Line1.Text", resourceCulture);
            }
        }
        
        internal static string RU_Label_Line2_Text {
            get {
                return ResourceManager.GetString("RU.Label.Line2.Text", resourceCulture);
            }
        }
        
        internal static string RU_Label_Line3_Text {
            get {
                return ResourceManager.GetString("RU.Label.Line3.Text", resourceCulture);
            }
        }
        
        internal static string RU_Label_MemoryUsage_Text {
            get {
                return ResourceManager.GetString("RU.Label.MemoryUsage.Text", resourceCulture);
            }
        }
        
        internal static string RU_Label_MemoryUsed_Text {
            get {
                return ResourceManager.GetString("RU.Label.MemoryUsed.Text", resourceCulture);
            }
        }
        
        internal static string RU_Group_Service_Text {
            get {
                return ResourceManager.GetString("RU.Group.Service.Text", resourceCulture);
            }
        }
        
        internal static string RU_Group_Units_Text {
            get {
                return ResourceManager.GetString("RU.Group.Units.Text", resourceCulture);
            }
        }
        
        internal static string RU_Info_ClockFail_Text {
            get {
                return ResourceManager.GetString("RU.Info.ClockFail.Text", resourceCulture);
            }
        }
        
        internal static string RU_Info_ClockOK_Text {
            get {
                return ResourceManager.GetString("RU.Info.ClockOK.Text", resourceCulture);
            }
        }
        
        internal static string RU_Info_PrintText_Text {
            get {
                return ResourceManager.GetString("RU.Info.PrintText.Text", resourceCulture);
            }
        }
        
        internal static string RU_Info_ReadingData_Text {
            get {
                return ResourceManager.GetString("RU.Info.ReadingData.Text", resourceCulture);
            }
        }
        
        internal static string RU_Column_StockAfter_Text {
            get {
                return ResourceManager.GetString("RU.Column.StockAfter.Text", resourceCulture);
            }
        }
        
        internal static string RU_Column_Amount_Text {
            get {
                return ResourceManager.GetString("RU.Column.Amount.Text", resourceCulture);
            }
        }
        
        internal static string RU_Column_ExecutionDate_Text {
            get {
                return ResourceManager.GetString("RU.Column.ExecutionDate.Text", resourceCulture);
            }
        }
        
        internal static string RU_Column_Recipient_Text {
            get {
                return ResourceManager.GetString("RU.Column.Recipient.Text", resourceCulture);
            }
        }
        
        internal static string RU_Column_ShortName_Text {
            get {
                return ResourceManager.GetString("RU.Column.ShortName.Text", resourceCulture);
            }
        }
        
        internal static string RU_Column_StockBefore_Text {
            get {
                return ResourceManager.GetString("RU.Column.StockBefore.Text", resourceCulture);
            }
        }
        
        internal static string RU_Column_Type_Text {
            get {
                return ResourceManager.GetString("RU.Column.Type.Text", resourceCulture);
            }
        }
        
        internal static string RU_Label_After_Text {
            get {
                return ResourceManager.GetString("RU.Label.After.Text", resourceCulture);
            }
        }
        
        internal static string RU_Label_Amount_Text {
            get {
                return ResourceManager.GetString("RU.Label.Amount.Text", resourceCulture);
            }
        }
        
        internal static string RU_Label_BatteryLevel_Text {
            get {
                return ResourceManager.GetString("RU.Label.BatteryLevel.Text", resourceCulture);
            }
        }
        
        internal static string RU_Label_Before_Text {
            get {
                return ResourceManager.GetString("RU.Label.Before.Text", resourceCulture);
            }
        }
        
        internal static string RU_Label_Correction_Text {
            get {
                return ResourceManager.GetString("RU.Label.Correction.Text", resourceCulture);
            }
        }
        
        internal static string RU_Label_Loading_Text {
            get {
                return ResourceManager.GetString("RU.Label.Loading.Text", resourceCulture);
            }
        }
        
        internal static string RU_Label_NewRefrigerant_Text {
            get {
                return ResourceManager.GetString("RU.Label.NewRefrigerant.Text", resourceCulture);
            }
        }
        
        internal static string RU_Label_Recipient_Text {
            get {
                return ResourceManager.GetString("RU.Label.Recipient.Text", resourceCulture);
            }
        }
        
        internal static string RU_Label_Seconds_Text {
            get {
                return ResourceManager.GetString("RU.Label.Seconds.Text", resourceCulture);
            }
        }
        
        internal static string RO_Error_24000 {
            get {
                return ResourceManager.GetString("RO.Error.24000", resourceCulture);
            }
        }
        
        internal static string RO_Error_24001 {
            get {
                return ResourceManager.GetString("RO.Error.24001", resourceCulture);
            }
        }
        
        internal static string RO_Error_24002 {
            get {
                return ResourceManager.GetString("RO.Error.24002", resourceCulture);
            }
        }
        
        internal static string RO_Error_24003 {
            get {
                return ResourceManager.GetString("RO.Error.24003", resourceCulture);
            }
        }
        
        internal static string RO_Error_24005 {
            get {
                return ResourceManager.GetString("RO.Error.24005", resourceCulture);
            }
        }
        
        internal static string RO_Error_24006 {
            get {
                return ResourceManager.GetString("RO.Error.24006", resourceCulture);
            }
        }
        
        internal static string RO_Error_24010 {
            get {
                return ResourceManager.GetString("RO.Error.24010", resourceCulture);
            }
        }
        
        internal static string RO_Error_24011 {
            get {
                return ResourceManager.GetString("RO.Error.24011", resourceCulture);
            }
        }
        
        internal static string RO_Error_24012 {
            get {
                return ResourceManager.GetString("RO.Error.24012", resourceCulture);
            }
        }
        
        internal static string RO_Error_24014 {
            get {
                return ResourceManager.GetString("RO.Error.24014", resourceCulture);
            }
        }
        
        internal static string RO_Error_24015 {
            get {
                return ResourceManager.GetString("RO.Error.24015", resourceCulture);
            }
        }
        
        internal static string RO_Error_24016 {
            get {
                return ResourceManager.GetString("RO.Error.24016", resourceCulture);
            }
        }
        
        internal static string RO_Error_24017 {
            get {
                return ResourceManager.GetString("RO.Error.24017", resourceCulture);
            }
        }
        
        internal static string RO_Error_24018 {
            get {
                return ResourceManager.GetString("RO.Error.24018", resourceCulture);
            }
        }
        
        internal static string RU_Error_24000 {
            get {
                return ResourceManager.GetString("RU.Error.24000", resourceCulture);
            }
        }
        
        internal static string RU_Error_24001 {
            get {
                return ResourceManager.GetString("RU.Error.24001", resourceCulture);
            }
        }
        
        internal static string RU_Error_24002 {
            get {
                return ResourceManager.GetString("RU.Error.24002", resourceCulture);
            }
        }
        
        internal static string RU_Error_24003 {
            get {
                return ResourceManager.GetString("RU.Error.24003", resourceCulture);
            }
        }
        
        internal static string RU_Error_24005 {
            get {
                return ResourceManager.GetString("RU.Error.24005", resourceCulture);
            }
        }
        
        internal static string RU_Error_24006 {
            get {
                return ResourceManager.GetString("RU.Error.24006", resourceCulture);
            }
        }
        
        internal static string RU_Error_24010 {
            get {
                return ResourceManager.GetString("RU.Error.24010", resourceCulture);
            }
        }
        
        internal static string RU_Error_24011 {
            get {
                return ResourceManager.GetString("RU.Error.24011", resourceCulture);
            }
        }
        
        internal static string RU_Error_24012 {
            get {
                return ResourceManager.GetString("RU.Error.24012", resourceCulture);
            }
        }
        
        internal static string RU_Error_24014 {
            get {
                return ResourceManager.GetString("RU.Error.24014", resourceCulture);
            }
        }
        
        internal static string RU_Error_24015 {
            get {
                return ResourceManager.GetString("RU.Error.24015", resourceCulture);
            }
        }
        
        internal static string RU_Error_24016 {
            get {
                return ResourceManager.GetString("RU.Error.24016", resourceCulture);
            }
        }
        
        internal static string RU_Error_24017 {
            get {
                return ResourceManager.GetString("RU.Error.24017", resourceCulture);
            }
        }
        
        internal static string RU_Error_24018 {
            get {
                return ResourceManager.GetString("RU.Error.24018", resourceCulture);
            }
        }
        
        internal static string RO_Name_ConfigurationVellevia_Text {
            get {
                return ResourceManager.GetString("RO.Name.ConfigurationVellevia.Text", resourceCulture);
            }
        }
        
        internal static string RO_Print_Email_Text {
            get {
                return ResourceManager.GetString("RO.Print.Email.Text", resourceCulture);
            }
        }
        
        internal static string RO_Print_EndDate_Text {
            get {
                return ResourceManager.GetString("RO.Print.EndDate.Text", resourceCulture);
            }
        }
        
        internal static string RO_Print_Fax_Text {
            get {
                return ResourceManager.GetString("RO.Print.Fax.Text", resourceCulture);
            }
        }
        
        internal static string RO_Print_Homepage_Text {
            get {
                return ResourceManager.GetString("RO.Print.Homepage.Text", resourceCulture);
            }
        }
        
        internal static string RO_Print_Mobile_Text {
            get {
                return ResourceManager.GetString("RO.Print.Mobile.Text", resourceCulture);
            }
        }
        
        internal static string RO_Print_Phone_Text {
            get {
                return ResourceManager.GetString("RO.Print.Phone.Text", resourceCulture);
            }
        }
        
        internal static string RO_Print_StartDate_Text {
            get {
                return ResourceManager.GetString("RO.Print.StartDate.Text", resourceCulture);
            }
        }
        
        internal static string RO_File_BinaryFile_Text {
            get {
                return ResourceManager.GetString("RO.File.BinaryFile.Text", resourceCulture);
            }
        }
        
        internal static string RO_Group_Informations_Text {
            get {
                return ResourceManager.GetString("RO.Group.Informations.Text", resourceCulture);
            }
        }
        
        internal static string RU_File_BinaryFile_Text {
            get {
                return ResourceManager.GetString("RU.File.BinaryFile.Text", resourceCulture);
            }
        }
        
        internal static string RU_Group_Informations_Text {
            get {
                return ResourceManager.GetString("RU.Group.Informations.Text", resourceCulture);
            }
        }
    }
}
