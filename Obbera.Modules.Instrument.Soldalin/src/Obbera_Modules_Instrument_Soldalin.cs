/*
 * Exposes text entries as static string properties. Each one looks up a single fixed key through
 * ResourceManager.GetString and passes resourceCulture with it. Keys have a prefix, a group, a
 * name and sometimes a suffix, and each property's name is its key with every dot turned into an
 * underscore: "IT.Label.Line1.Text" becomes IT_Label_Line1_Text. No getter caches, checks or
 * replaces its result, so every read repeats the lookup and follows whatever resourceCulture holds
 * at that moment. The getters share only those two class members and need no particular call
 * order.
 */
namespace Obbera.Modules.Instrument.Soldalin {
    using System;
    
    
    internal partial class Obbera_Modules_Instrument_Soldalin {

        /// <summary>
        /// Looks up the HU-prefixed UpdateDeviceUnits entry in the Button group. The string literal
        /// decides which entry is found, not the property name. Renaming the property leaves the
        /// lookup unchanged, but any edit to the literal must be matched by an entry of exactly
        /// that key in the resource data.
        /// </summary>
        internal static string HU_Button_UpdateDeviceUnits_Text {
            get {
                return ResourceManager.GetString("HU.Button.UpdateDeviceUnits.Text", resourceCulture);
            }
        }
        
        /// <summary>
        /// Customer and Location, which follows, sit in the Check group. The IT set further down
        /// repeats both under the same group and name, so moving between the two sets changes only
        /// the first key segment.
        /// </summary>
        internal static string HU_Check_Customer_Text {
            get {
                return ResourceManager.GetString("HU.Check.Customer.Text", resourceCulture);
            }
        }
        
        /// <summary>
        /// Reads "HU.Check.Location.Text". This key is distinct from the IT Button-group Location
        /// key, so each can hold its own wording.
        /// </summary>
        internal static string HU_Check_Location_Text {
            get {
                return ResourceManager.GetString("HU.Check.Location.Text", resourceCulture);
            }
        }
        
        /// <summary>
        /// Column-group keys are separate entries from Label-group keys that use the same word; for
        /// example, "HU.Column.Amount.Text" and "HU.Label.Amount.Text" are two lookups. Editing one
        /// resource value leaves the other as it was.
        /// </summary>
        internal static string HU_Column_Amount_Text {
            get {
                return ResourceManager.GetString("HU.Column.Amount.Text", resourceCulture);
            }
        }
        
        /// <summary>
        /// Reads the ExecutionDate column text. Like every getter here, it calls
        /// ResourceManager.GetString on each read rather than keeping the first result. A change to
        /// resourceCulture between two reads can therefore give two different strings.
        /// </summary>
        internal static string HU_Column_ExecutionDate_Text {
            get {
                return ResourceManager.GetString("HU.Column.ExecutionDate.Text", resourceCulture);
            }
        }
        
        /// <summary>
        /// Recipient also appears in the Label group as "HU.Label.Recipient.Text". The two keys are
        /// looked up independently.
        /// </summary>
        internal static string HU_Column_Recipient_Text {
            get {
                return ResourceManager.GetString("HU.Column.Recipient.Text", resourceCulture);
            }
        }
        
        /// <summary>
        /// The ShortName column key is separate from the ShortName and ShortNameShort keys in the
        /// Label group further down. A caller picks among three distinct entries by choosing the
        /// property.
        /// </summary>
        internal static string HU_Column_ShortName_Text {
            get {
                return ResourceManager.GetString("HU.Column.ShortName.Text", resourceCulture);
            }
        }
        
        /// <summary>
        /// StockAfter and StockBefore, which follows, form a Column-group pair. The Label group
        /// holds separate After and Before keys, so changing these column texts does not alter
        /// those labels.
        /// </summary>
        internal static string HU_Column_StockAfter_Text {
            get {
                return ResourceManager.GetString("HU.Column.StockAfter.Text", resourceCulture);
            }
        }
        
        internal static string HU_Column_StockBefore_Text {
            get {
                return ResourceManager.GetString("HU.Column.StockBefore.Text", resourceCulture);
            }
        }
        
        /// <summary>
        /// Reads the Type column entry, using the same dot-to-underscore naming rule:
        /// "HU.Column.Type.Text" maps to HU_Column_Type_Text.
        /// </summary>
        internal static string HU_Column_Type_Text {
            get {
                return ResourceManager.GetString("HU.Column.Type.Text", resourceCulture);
            }
        }
        
        /// <summary>
        /// Error keys carry no ".Text" suffix, and the code is the last key segment, so
        /// HU_Error_24000 reads "HU.Error.24000". This prefix and the IT prefix both cover the same
        /// codes: 24000 to 24003, 24005, 24006, 24010 to 24012 and 24014 to 24018. Nothing in this
        /// class turns a number into a key, so a code outside that list has no accessor here.
        /// </summary>
        internal static string HU_Error_24000 {
            get {
                return ResourceManager.GetString("HU.Error.24000", resourceCulture);
            }
        }
        
        /// <summary>
        /// Reads the 24001 entry. Its result goes straight back to the caller with no fallback,
        /// whatever GetString yields for that key under resourceCulture.
        /// </summary>
        internal static string HU_Error_24001 {
            get {
                return ResourceManager.GetString("HU.Error.24001", resourceCulture);
            }
        }
        
        internal static string HU_Error_24002 {
            get {
                return ResourceManager.GetString("HU.Error.24002", resourceCulture);
            }
        }
        
        /// <summary>
        /// Code 24003 ends the first run of consecutive codes; the next accessor reads 24005.
        /// </summary>
        internal static string HU_Error_24003 {
            get {
                return ResourceManager.GetString("HU.Error.24003", resourceCulture);
            }
        }
        
        internal static string HU_Error_24005 {
            get {
                return ResourceManager.GetString("HU.Error.24005", resourceCulture);
            }
        }
        
        /// <summary>
        /// Code 24006 is followed by 24010 in the sequence of accessors.
        /// </summary>
        internal static string HU_Error_24006 {
            get {
                return ResourceManager.GetString("HU.Error.24006", resourceCulture);
            }
        }
        
        /// <summary>
        /// Reads "HU.Error.24010", the start of the run 24010 to 24012. As with every error
        /// accessor, the key is built into the literal, so adding a new code means adding a new
        /// property with its own literal.
        /// </summary>
        internal static string HU_Error_24010 {
            get {
                return ResourceManager.GetString("HU.Error.24010", resourceCulture);
            }
        }
        
        internal static string HU_Error_24011 {
            get {
                return ResourceManager.GetString("HU.Error.24011", resourceCulture);
            }
        }
        
        internal static string HU_Error_24012 {
            get {
                return ResourceManager.GetString("HU.Error.24012", resourceCulture);
            }
        }
        
        /// <summary>
        /// Reads "HU.Error.24014", the start of the last run, which ends at 24018.
        /// </summary>
        internal static string HU_Error_24014 {
            get {
                return ResourceManager.GetString("HU.Error.24014", resourceCulture);
            }
        }
        
        internal static string HU_Error_24015 {
            get {
                return ResourceManager.GetString("HU.Error.24015", resourceCulture);
            }
        }
        
        internal static string HU_Error_24016 {
            get {
                return ResourceManager.GetString("HU.Error.24016", resourceCulture);
            }
        }
        
        internal static string HU_Error_24017 {
            get {
                return ResourceManager.GetString("HU.Error.24017", resourceCulture);
            }
        }
        
        /// <summary>
        /// Code 24018 is the highest error code this prefix reads; the File group follows.
        /// </summary>
        internal static string HU_Error_24018 {
            get {
                return ResourceManager.GetString("HU.Error.24018", resourceCulture);
            }
        }
        
        /// <summary>
        /// Reads the BinaryFile entry in the File group. The HU_TxtFile and HU_ZIPFile keys further
        /// down have no group segment or suffix, so their keys have a different shape from this
        /// one.
        /// </summary>
        internal static string HU_File_BinaryFile_Text {
            get {
                return ResourceManager.GetString("HU.File.BinaryFile.Text", resourceCulture);
            }
        }
        
        /// <summary>
        /// Informations, Service and Units make up the Group-group keys. The spelling
        /// "Informations" must match the resource data character for character. Correcting it in
        /// the literal alone would make the lookup miss.
        /// </summary>
        internal static string HU_Group_Informations_Text {
            get {
                return ResourceManager.GetString("HU.Group.Informations.Text", resourceCulture);
            }
        }
        
        internal static string HU_Group_Service_Text {
            get {
                return ResourceManager.GetString("HU.Group.Service.Text", resourceCulture);
            }
        }
        
        /// <summary>
        /// Reads "HU.Group.Units.Text". It is separate from the DifferentUnits label key and the
        /// UpdateDeviceUnits button key, even though all three names mention units.
        /// </summary>
        internal static string HU_Group_Units_Text {
            get {
                return ResourceManager.GetString("HU.Group.Units.Text", resourceCulture);
            }
        }
        
        /// <summary>
        /// ClockFail and ClockOK, which follows, form a pair under the HU.Info prefix. Unprefixed
        /// "Info.ClockFail.Text" and "Info.ClockOK.Text" further down are different keys, so a
        /// change to one never reaches the other.
        /// </summary>
        internal static string HU_Info_ClockFail_Text {
            get {
                return ResourceManager.GetString("HU.Info.ClockFail.Text", resourceCulture);
            }
        }
        
        internal static string HU_Info_ClockOK_Text {
            get {
                return ResourceManager.GetString("HU.Info.ClockOK.Text", resourceCulture);
            }
        }
        
        /// <summary>
        /// Reads the PrintText entry in the Info group. The Tab group has its own PrintText key
        /// ("HU.Tab.PrintText.Text") that is looked up on its own.
        /// </summary>
        internal static string HU_Info_PrintText_Text {
            get {
                return ResourceManager.GetString("HU.Info.PrintText.Text", resourceCulture);
            }
        }
        
        /// <summary>
        /// Reads "HU.Info.ReadingData.Text". An unprefixed "Info.ReadingData.Text" also exists as a
        /// separate accessor.
        /// </summary>
        internal static string HU_Info_ReadingData_Text {
            get {
                return ResourceManager.GetString("HU.Info.ReadingData.Text", resourceCulture);
            }
        }
        
        /// <summary>
        /// After and Before, which follows, are Label-group entries apart from the Column-group
        /// StockAfter and StockBefore keys.
        /// </summary>
        internal static string HU_Label_After_Text {
            get {
                return ResourceManager.GetString("HU.Label.After.Text", resourceCulture);
            }
        }
        
        /// <summary>
        /// The Label-group Amount key is looked up independently of "HU.Column.Amount.Text".
        /// </summary>
        internal static string HU_Label_Amount_Text {
            get {
                return ResourceManager.GetString("HU.Label.Amount.Text", resourceCulture);
            }
        }
        
        /// <summary>
        /// Reads the BatteryLevel label. The getter returns only the looked-up text; any figure
        /// shown next to it is not produced here.
        /// </summary>
        internal static string HU_Label_BatteryLevel_Text {
            get {
                return ResourceManager.GetString("HU.Label.BatteryLevel.Text", resourceCulture);
            }
        }
        
        internal static string HU_Label_Before_Text {
            get {
                return ResourceManager.GetString("HU.Label.Before.Text", resourceCulture);
            }
        }
        
        internal static string HU_Label_Correction_Text {
            get {
                return ResourceManager.GetString("HU.Label.Correction.Text", resourceCulture);
            }
        }
        
        /// <summary>
        /// Date, DateTime and DeviceDateTime are three distinct Label-group keys, each looked up on
        /// its own read.
        /// </summary>
        internal static string HU_Label_Date_Text {
            get {
                return ResourceManager.GetString("HU.Label.Date.Text", resourceCulture);
            }
        }
        
        internal static string HU_Label_DateTime_Text {
            get {
                return ResourceManager.GetString("HU.Label.DateTime.Text", resourceCulture);
            }
        }
        
        internal static string HU_Label_DeviceDateTime_Text {
            get {
                return ResourceManager.GetString("HU.Label.DeviceDateTime.Text", resourceCulture);
            }
        }
        
        /// <summary>
        /// Reads the DeviceType label, named by the same dot-to-underscore rule as every other
        /// accessor.
        /// </summary>
        internal static string HU_Label_DeviceType_Text {
            get {
                return ResourceManager.GetString("HU.Label.DeviceType.Text", resourceCulture);
            }
        }
        
        /// <summary>
        /// Reads "HU.Label.DifferentUnits.Text", a separate key from the Units group key.
        /// </summary>
        internal static string HU_Label_DifferentUnits_Text {
            get {
                return ResourceManager.GetString("HU.Label.DifferentUnits.Text", resourceCulture);
            }
        }
        
        /// <summary>
        /// The Label-group EndDate and StartDate keys are distinct from the Print-group EndDate and
        /// StartDate keys, so four separate entries exist for those two words.
        /// </summary>
        internal static string HU_Label_EndDate_Text {
            get {
                return ResourceManager.GetString("HU.Label.EndDate.Text", resourceCulture);
            }
        }
        
        /// <summary>
        /// FirmwareDate and FirmwareVersion, which follows, are two separate Label-group keys.
        /// </summary>
        internal static string HU_Label_FirmwareDate_Text {
            get {
                return ResourceManager.GetString("HU.Label.FirmwareDate.Text", resourceCulture);
            }
        }
        
        internal static string HU_Label_FirmwareVersion_Text {
            get {
                return ResourceManager.GetString("HU.Label.FirmwareVersion.Text", resourceCulture);
            }
        }
        
        /// <summary>
        /// Reads the Footer label entry, looked up fresh under resourceCulture on each access.
        /// </summary>
        internal static string HU_Label_Footer_Text {
            get {
                return ResourceManager.GetString("HU.Label.Footer.Text", resourceCulture);
            }
        }
        
        /// <summary>
        /// Reads "HU.Label.Initial.Text"; the key is fixed in the literal.
        /// </summary>
        internal static string HU_Label_Initial_Text {
            get {
                return ResourceManager.GetString("HU.Label.Initial.Text", resourceCulture);
            }
        }
        
        /// <summary>
        /// Line and the numbered Line1, Line2 and Line3 that follow are four independent keys.
        /// Line1 reads "HU.Label.Line1.Text" and does not share a value with Line.
        /// </summary>
        internal static string HU_Label_Line_Text {
            get {
                return ResourceManager.GetString("HU.Label.Line.Text", resourceCulture);
            }
        }
        
        internal static string HU_Label_Line1_Text {
            get {
                return ResourceManager.GetString("HU.Label.Line1.Text", resourceCulture);
            }
        }
        
        internal static string HU_Label_Line2_Text {
            get {
                return ResourceManager.GetString("HU.Label.Line2.Text", resourceCulture);
            }
        }
        
        internal static string HU_Label_Line3_Text {
            get {
                return ResourceManager.GetString("HU.Label.Line3.Text", resourceCulture);
            }
        }
        
        /// <summary>
        /// Loading pairs with Unloading further down. Both are plain Label-group keys with the
        /// ".Text" suffix.
        /// </summary>
        internal static string HU_Label_Loading_Text {
            get {
                return ResourceManager.GetString("HU.Label.Loading.Text", resourceCulture);
            }
        }
        
        /// <summary>
        /// MemoryUsage and MemoryUsed, which follows, are two keys that differ only in their final
        /// word, so each returns its own entry.
        /// </summary>
        internal static string HU_Label_MemoryUsage_Text {
            get {
                return ResourceManager.GetString("HU.Label.MemoryUsage.Text", resourceCulture);
            }
        }
        
        internal static string HU_Label_MemoryUsed_Text {
            get {
                return ResourceManager.GetString("HU.Label.MemoryUsed.Text", resourceCulture);
            }
        }
        
        /// <summary>
        /// Reads the NewRefrigerant label. The IT set has a key of the same group and name.
        /// </summary>
        internal static string HU_Label_NewRefrigerant_Text {
            get {
                return ResourceManager.GetString("HU.Label.NewRefrigerant.Text", resourceCulture);
            }
        }
        
        internal static string HU_Label_Recipient_Text {
            get {
                return ResourceManager.GetString("HU.Label.Recipient.Text", resourceCulture);
            }
        }
        
        /// <summary>
        /// Reads the Seconds label. As with every getter here, the text comes back as stored, with
        /// nothing added to it.
        /// </summary>
        internal static string HU_Label_Seconds_Text {
            get {
                return ResourceManager.GetString("HU.Label.Seconds.Text", resourceCulture);
            }
        }
        
        internal static string HU_Label_SerialNumber_Text {
            get {
                return ResourceManager.GetString("HU.Label.SerialNumber.Text", resourceCulture);
            }
        }
        
        /// <summary>
        /// ShortName and ShortNameShort, which follows, are distinct keys. The property name keeps
        /// the doubled word exactly as the key has it.
        /// </summary>
        internal static string HU_Label_ShortName_Text {
            get {
                return ResourceManager.GetString("HU.Label.ShortName.Text", resourceCulture);
            }
        }
        
        internal static string HU_Label_ShortNameShort_Text {
            get {
                return ResourceManager.GetString("HU.Label.ShortNameShort.Text", resourceCulture);
            }
        }
        
        /// <summary>
        /// Reads the StartDate label, which is separate from "HU.Print.StartDate.Text".
        /// </summary>
        internal static string HU_Label_StartDate_Text {
            get {
                return ResourceManager.GetString("HU.Label.StartDate.Text", resourceCulture);
            }
        }
        
        /// <summary>
        /// Reads "HU.Label.Unknown.Text".
        /// </summary>
        internal static string HU_Label_Unknown_Text {
            get {
                return ResourceManager.GetString("HU.Label.Unknown.Text", resourceCulture);
            }
        }
        
        internal static string HU_Label_Unloading_Text {
            get {
                return ResourceManager.GetString("HU.Label.Unloading.Text", resourceCulture);
            }
        }
        
        /// <summary>
        /// Reads the ConfigurationVellevia entry in the Name group. The name segment must match the
        /// resource key exactly.
        /// </summary>
        internal static string HU_Name_ConfigurationVellevia_Text {
            get {
                return ResourceManager.GetString("HU.Name.ConfigurationVellevia.Text", resourceCulture);
            }
        }
        
        /// <summary>
        /// The Print group here covers Email, EndDate, Fax, Homepage, Mobile, Phone and StartDate.
        /// Each is a separate key with the ".Text" suffix.
        /// </summary>
        internal static string HU_Print_Email_Text {
            get {
                return ResourceManager.GetString("HU.Print.Email.Text", resourceCulture);
            }
        }
        
        internal static string HU_Print_EndDate_Text {
            get {
                return ResourceManager.GetString("HU.Print.EndDate.Text", resourceCulture);
            }
        }
        
        internal static string HU_Print_Fax_Text {
            get {
                return ResourceManager.GetString("HU.Print.Fax.Text", resourceCulture);
            }
        }
        
        internal static string HU_Print_Homepage_Text {
            get {
                return ResourceManager.GetString("HU.Print.Homepage.Text", resourceCulture);
            }
        }
        
        internal static string HU_Print_Mobile_Text {
            get {
                return ResourceManager.GetString("HU.Print.Mobile.Text", resourceCulture);
            }
        }
        
        internal static string HU_Print_Phone_Text {
            get {
                return ResourceManager.GetString("HU.Print.Phone.Text", resourceCulture);
            }
        }
        
        /// <summary>
        /// The Print-group StartDate is looked up independently of the Label-group StartDate.
        /// </summary>
        internal static string HU_Print_StartDate_Text {
            get {
                return ResourceManager.GetString("HU.Print.StartDate.Text", resourceCulture);
            }
        }
        
        /// <summary>
        /// State keys carry no ".Text" suffix, so this getter reads "HU.State.Connected". The
        /// Connected, NoPCCommands, NotConnected, PowerOff and SearchingDevice getters all share
        /// that shape.
        /// </summary>
        internal static string HU_State_Connected {
            get {
                return ResourceManager.GetString("HU.State.Connected", resourceCulture);
            }
        }
        
        internal static string HU_State_NoPCCommands {
            get {
                return ResourceManager.GetString("HU.State.NoPCCommands", resourceCulture);
            }
        }
        
        /// <summary>
        /// NotConnected is its own key and is not formed from Connected. Each state text is fetched
        /// separately.
        /// </summary>
        internal static string HU_State_NotConnected {
            get {
                return ResourceManager.GetString("HU.State.NotConnected", resourceCulture);
            }
        }
        
        internal static string HU_State_PowerOff {
            get {
                return ResourceManager.GetString("HU.State.PowerOff", resourceCulture);
            }
        }
        
        /// <summary>
        /// Reads "HU.State.SearchingDevice", the last state key under this prefix.
        /// </summary>
        internal static string HU_State_SearchingDevice {
            get {
                return ResourceManager.GetString("HU.State.SearchingDevice", resourceCulture);
            }
        }
        
        /// <summary>
        /// Device, Memory and PrintText are Tab-group keys with the ".Text" suffix.
        /// </summary>
        internal static string HU_Tab_Device_Text {
            get {
                return ResourceManager.GetString("HU.Tab.Device.Text", resourceCulture);
            }
        }
        
        internal static string HU_Tab_Memory_Text {
            get {
                return ResourceManager.GetString("HU.Tab.Memory.Text", resourceCulture);
            }
        }
        
        internal static string HU_Tab_PrintText_Text {
            get {
                return ResourceManager.GetString("HU.Tab.PrintText.Text", resourceCulture);
            }
        }
        
        /// <summary>
        /// TxtFile and ZIPFile, which follows, have only two key segments, with no group and no
        /// suffix. The property name still follows the dot-to-underscore rule: "HU.TxtFile" maps to
        /// HU_TxtFile.
        /// </summary>
        internal static string HU_TxtFile {
            get {
                return ResourceManager.GetString("HU.TxtFile", resourceCulture);
            }
        }
        
        internal static string HU_ZIPFile {
            get {
                return ResourceManager.GetString("HU.ZIPFile", resourceCulture);
            }
        }
        
        /// <summary>
        /// This key has no two-letter prefix and is looked up as "Info.ClockFail.Text" exactly. The
        /// property name applies the same dot-to-underscore rule to the shorter key.
        /// </summary>
        internal static string Info_ClockFail_Text {
            get {
                return ResourceManager.GetString("Info.ClockFail.Text", resourceCulture);
            }
        }
        
        /// <summary>
        /// Reads unprefixed "Info.ClockOK.Text", a key distinct from "HU.Info.ClockOK.Text" and
        /// "IT.Info.ClockOK.Text".
        /// </summary>
        internal static string Info_ClockOK_Text {
            get {
                return ResourceManager.GetString("Info.ClockOK.Text", resourceCulture);
            }
        }
        
        internal static string Info_PrintText_Text {
            get {
                return ResourceManager.GetString("Info.PrintText.Text", resourceCulture);
            }
        }
        
        /// <summary>
        /// Reads "Info.ReadingData.Text", the last of the unprefixed Info keys.
        /// </summary>
        internal static string Info_ReadingData_Text {
            get {
                return ResourceManager.GetString("Info.ReadingData.Text", resourceCulture);
            }
        }
        
        /// <summary>
        /// The IT-prefixed set begins here, starting with Button-group keys. Several of them come
        /// as a ".Text" and ".Help" pair, and each key in a pair is a separate lookup.
        /// </summary>
        internal static string IT_Button_Add_Text {
            get {
                return ResourceManager.GetString("IT.Button.Add.Text", resourceCulture);
            }
        }
        
        /// <summary>
        /// Reads the Help variant of AddAll. Its Text sibling is the next accessor, and the two
        /// values are independent entries.
        /// </summary>
        internal static string IT_Button_AddAll_Help {
            get {
                return ResourceManager.GetString("IT.Button.AddAll.Help", resourceCulture);
            }
        }
        
        internal static string IT_Button_AddAll_Text {
            get {
                return ResourceManager.GetString("IT.Button.AddAll.Text", resourceCulture);
            }
        }
        
        /// <summary>
        /// AddOne has the same Help and Text pairing as AddAll, under its own keys.
        /// </summary>
        internal static string IT_Button_AddOne_Help {
            get {
                return ResourceManager.GetString("IT.Button.AddOne.Help", resourceCulture);
            }
        }
        
        internal static string IT_Button_AddOne_Text {
            get {
                return ResourceManager.GetString("IT.Button.AddOne.Text", resourceCulture);
            }
        }
        
        /// <summary>
        /// Apply has both Help and Text keys; the Help one is read here.
        /// </summary>
        internal static string IT_Button_Apply_Help {
            get {
                return ResourceManager.GetString("IT.Button.Apply.Help", resourceCulture);
            }
        }
        
        internal static string IT_Button_Apply_Text {
            get {
                return ResourceManager.GetString("IT.Button.Apply.Text", resourceCulture);
            }
        }
        
        /// <summary>
        /// Delete, DeleteAll and DeleteOne are three separate key names, and the last two each have
        /// Help and Text forms.
        /// </summary>
        internal static string IT_Button_Delete_Text {
            get {
                return ResourceManager.GetString("IT.Button.Delete.Text", resourceCulture);
            }
        }
        
        internal static string IT_Button_DeleteAll_Help {
            get {
                return ResourceManager.GetString("IT.Button.DeleteAll.Help", resourceCulture);
            }
        }
        
        internal static string IT_Button_DeleteAll_Text {
            get {
                return ResourceManager.GetString("IT.Button.DeleteAll.Text", resourceCulture);
            }
        }
        
        internal static string IT_Button_DeleteOne_Help {
            get {
                return ResourceManager.GetString("IT.Button.DeleteOne.Help", resourceCulture);
            }
        }
        
        internal static string IT_Button_DeleteOne_Text {
            get {
                return ResourceManager.GetString("IT.Button.DeleteOne.Text", resourceCulture);
            }
        }
        
        /// <summary>
        /// Down and Up form a pair of key names, each with Help and Text entries.
        /// </summary>
        internal static string IT_Button_Down_Help {
            get {
                return ResourceManager.GetString("IT.Button.Down.Help", resourceCulture);
            }
        }
        
        internal static string IT_Button_Down_Text {
            get {
                return ResourceManager.GetString("IT.Button.Down.Text", resourceCulture);
            }
        }
        
        /// <summary>
        /// Export and ExportMemory, which follows, are distinct keys. ImportMemory further down has
        /// only a Text accessor.
        /// </summary>
        internal static string IT_Button_Export_Text {
            get {
                return ResourceManager.GetString("IT.Button.Export.Text", resourceCulture);
            }
        }
        
        internal static string IT_Button_ExportMemory_Text {
            get {
                return ResourceManager.GetString("IT.Button.ExportMemory.Text", resourceCulture);
            }
        }
        
        /// <summary>
        /// Reads the FactoryReset Help entry. The matching Text entry is the next accessor.
        /// </summary>
        internal static string IT_Button_FactoryReset_Help {
            get {
                return ResourceManager.GetString("IT.Button.FactoryReset.Help", resourceCulture);
            }
        }
        
        internal static string IT_Button_FactoryReset_Text {
            get {
                return ResourceManager.GetString("IT.Button.FactoryReset.Text", resourceCulture);
            }
        }
        
        internal static string IT_Button_ImportMemory_Text {
            get {
                return ResourceManager.GetString("IT.Button.ImportMemory.Text", resourceCulture);
            }
        }
        
        /// <summary>
        /// Reads "IT.Button.Location.Text", a separate key from "IT.Check.Location.Text".
        /// </summary>
        internal static string IT_Button_Location_Text {
            get {
                return ResourceManager.GetString("IT.Button.Location.Text", resourceCulture);
            }
        }
        
        /// <summary>
        /// Reads the OK button text; this key name has no Help accessor beside it.
        /// </summary>
        internal static string IT_Button_OK_Text {
            get {
                return ResourceManager.GetString("IT.Button.OK.Text", resourceCulture);
            }
        }
        
        /// <summary>
        /// Owner has both Help and Text keys; the Help form is read here.
        /// </summary>
        internal static string IT_Button_Owner_Help {
            get {
                return ResourceManager.GetString("IT.Button.Owner.Help", resourceCulture);
            }
        }
        
        internal static string IT_Button_Owner_Text {
            get {
                return ResourceManager.GetString("IT.Button.Owner.Text", resourceCulture);
            }
        }
        
        /// <summary>
        /// Print, Save and Search are Text-only Button-group keys, each read on demand.
        /// </summary>
        internal static string IT_Button_Print_Text {
            get {
                return ResourceManager.GetString("IT.Button.Print.Text", resourceCulture);
            }
        }
        
        internal static string IT_Button_Save_Text {
            get {
                return ResourceManager.GetString("IT.Button.Save.Text", resourceCulture);
            }
        }
        
        internal static string IT_Button_Search_Text {
            get {
                return ResourceManager.GetString("IT.Button.Search.Text", resourceCulture);
            }
        }
        
        /// <summary>
        /// Synchronize pairs a Help key with the Text key that follows.
        /// </summary>
        internal static string IT_Button_Synchronize_Help {
            get {
                return ResourceManager.GetString("IT.Button.Synchronize.Help", resourceCulture);
            }
        }
        
        internal static string IT_Button_Synchronize_Text {
            get {
                return ResourceManager.GetString("IT.Button.Synchronize.Text", resourceCulture);
            }
        }
        
        internal static string IT_Button_Up_Help {
            get {
                return ResourceManager.GetString("IT.Button.Up.Help", resourceCulture);
            }
        }
        
        internal static string IT_Button_Up_Text {
            get {
                return ResourceManager.GetString("IT.Button.Up.Text", resourceCulture);
            }
        }
        
        /// <summary>
        /// Reads the Help form of UpdateDeviceUnits. The HU accessor near the top reads the ".Text"
        /// form under its own prefix.
        /// </summary>
        internal static string IT_Button_UpdateDeviceUnits_Help {
            get {
                return ResourceManager.GetString("IT.Button.UpdateDeviceUnits.Help", resourceCulture);
            }
        }
        
        internal static string IT_Button_UpdateDeviceUnits_Text {
            get {
                return ResourceManager.GetString("IT.Button.UpdateDeviceUnits.Text", resourceCulture);
            }
        }
        
        /// <summary>
        /// The IT Check group repeats Customer and Location with the same key shape as the HU ones.
        /// </summary>
        internal static string IT_Check_Customer_Text {
            get {
                return ResourceManager.GetString("IT.Check.Customer.Text", resourceCulture);
            }
        }
        
        internal static string IT_Check_Location_Text {
            get {
                return ResourceManager.GetString("IT.Check.Location.Text", resourceCulture);
            }
        }
        
        /// <summary>
        /// IT Column keys match the HU Column names one for one, differing only in the prefix
        /// segment.
        /// </summary>
        internal static string IT_Column_Amount_Text {
            get {
                return ResourceManager.GetString("IT.Column.Amount.Text", resourceCulture);
            }
        }
        
        internal static string IT_Column_ExecutionDate_Text {
            get {
                return ResourceManager.GetString("IT.Column.ExecutionDate.Text", resourceCulture);
            }
        }
        
        internal static string IT_Column_Recipient_Text {
            get {
                return ResourceManager.GetString("IT.Column.Recipient.Text", resourceCulture);
            }
        }
        
        internal static string IT_Column_ShortName_Text {
            get {
                return ResourceManager.GetString("IT.Column.ShortName.Text", resourceCulture);
            }
        }
        
        internal static string IT_Column_StockAfter_Text {
            get {
                return ResourceManager.GetString("IT.Column.StockAfter.Text", resourceCulture);
            }
        }
        
        internal static string IT_Column_StockBefore_Text {
            get {
                return ResourceManager.GetString("IT.Column.StockBefore.Text", resourceCulture);
            }
        }
        
        internal static string IT_Column_Type_Text {
            get {
                return ResourceManager.GetString("IT.Column.Type.Text", resourceCulture);
            }
        }
        
        /// <summary>
        /// IT error keys cover the same code list as the HU ones. "IT.Error.24000" is read with no
        /// suffix.
        /// </summary>
        internal static string IT_Error_24000 {
            get {
                return ResourceManager.GetString("IT.Error.24000", resourceCulture);
            }
        }
        
        internal static string IT_Error_24001 {
            get {
                return ResourceManager.GetString("IT.Error.24001", resourceCulture);
            }
        }
        
        internal static string IT_Error_24002 {
            get {
                return ResourceManager.GetString("IT.Error.24002", resourceCulture);
            }
        }
        
        internal static string IT_Error_24003 {
            get {
                return ResourceManager.GetString("IT.Error.24003", resourceCulture);
            }
        }
        
        internal static string IT_Error_24005 {
            get {
                return ResourceManager.GetString("IT.Error.24005", resourceCulture);
            }
        }
        
        internal static string IT_Error_24006 {
            get {
                return ResourceManager.GetString("IT.Error.24006", resourceCulture);
            }
        }
        
        /// <summary>
        /// Reads "IT.Error.24010"; the codes follow the same runs as under the HU prefix.
        /// </summary>
        internal static string IT_Error_24010 {
            get {
                return ResourceManager.GetString("IT.Error.24010", resourceCulture);
            }
        }
        
        internal static string IT_Error_24011 {
            get {
                return ResourceManager.GetString("IT.Error.24011", resourceCulture);
            }
        }
        
        internal static string IT_Error_24012 {
            get {
                return ResourceManager.GetString("IT.Error.24012", resourceCulture);
            }
        }
        
        internal static string IT_Error_24014 {
            get {
                return ResourceManager.GetString("IT.Error.24014", resourceCulture);
            }
        }
        
        internal static string IT_Error_24015 {
            get {
                return ResourceManager.GetString("IT.Error.24015", resourceCulture);
            }
        }
        
        internal static string IT_Error_24016 {
            get {
                return ResourceManager.GetString("IT.Error.24016", resourceCulture);
            }
        }
        
        internal static string IT_Error_24017 {
            get {
                return ResourceManager.GetString("IT.Error.24017", resourceCulture);
            }
        }
        
        /// <summary>
        /// Reads "IT.Error.24018", the highest IT error code here.
        /// </summary>
        internal static string IT_Error_24018 {
            get {
                return ResourceManager.GetString("IT.Error.24018", resourceCulture);
            }
        }
        
        /// <summary>
        /// Reads the IT BinaryFile entry, whose key shape differs from IT_TxtFile and IT_ZIPFile.
        /// </summary>
        internal static string IT_File_BinaryFile_Text {
            get {
                return ResourceManager.GetString("IT.File.BinaryFile.Text", resourceCulture);
            }
        }
        
        /// <summary>
        /// The IT Group keys keep the "Informations" spelling, which must match the resource data.
        /// </summary>
        internal static string IT_Group_Informations_Text {
            get {
                return ResourceManager.GetString("IT.Group.Informations.Text", resourceCulture);
            }
        }
        
        internal static string IT_Group_Service_Text {
            get {
                return ResourceManager.GetString("IT.Group.Service.Text", resourceCulture);
            }
        }
        
        internal static string IT_Group_Units_Text {
            get {
                return ResourceManager.GetString("IT.Group.Units.Text", resourceCulture);
            }
        }
        
        /// <summary>
        /// IT Info keys are separate from both the HU ones and the unprefixed Info keys.
        /// </summary>
        internal static string IT_Info_ClockFail_Text {
            get {
                return ResourceManager.GetString("IT.Info.ClockFail.Text", resourceCulture);
            }
        }
        
        internal static string IT_Info_ClockOK_Text {
            get {
                return ResourceManager.GetString("IT.Info.ClockOK.Text", resourceCulture);
            }
        }
        
        internal static string IT_Info_PrintText_Text {
            get {
                return ResourceManager.GetString("IT.Info.PrintText.Text", resourceCulture);
            }
        }
        
        internal static string IT_Info_ReadingData_Text {
            get {
                return ResourceManager.GetString("IT.Info.ReadingData.Text", resourceCulture);
            }
        }
        
        /// <summary>
        /// The IT Label group begins here and repeats the HU Label names under the IT prefix.
        /// </summary>
        internal static string IT_Label_After_Text {
            get {
                return ResourceManager.GetString("IT.Label.After.Text", resourceCulture);
            }
        }
        
        internal static string IT_Label_Amount_Text {
            get {
                return ResourceManager.GetString("IT.Label.Amount.Text", resourceCulture);
            }
        }
        
        internal static string IT_Label_BatteryLevel_Text {
            get {
                return ResourceManager.GetString("IT.Label.BatteryLevel.Text", resourceCulture);
            }
        }
        
        internal static string IT_Label_Before_Text {
            get {
                return ResourceManager.GetString("IT.Label.Before.Text", resourceCulture);
            }
        }
        
        internal static string IT_Label_Correction_Text {
            get {
                return ResourceManager.GetString("IT.Label.Correction.Text", resourceCulture);
            }
        }
        
        internal static string IT_Label_Date_Text {
            get {
                return ResourceManager.GetString("IT.Label.Date.Text", resourceCulture);
            }
        }
        
        internal static string IT_Label_DateTime_Text {
            get {
                return ResourceManager.GetString("IT.Label.DateTime.Text", resourceCulture);
            }
        }
        
        /// <summary>
        /// Reads "IT.Label.DeviceDateTime.Text", distinct from the Date and DateTime keys before
        /// it.
        /// </summary>
        internal static string IT_Label_DeviceDateTime_Text {
            get {
                return ResourceManager.GetString("IT.Label.DeviceDateTime.Text", resourceCulture);
            }
        }
        
        internal static string IT_Label_DeviceType_Text {
            get {
                return ResourceManager.GetString("IT.Label.DeviceType.Text", resourceCulture);
            }
        }
        
        internal static string IT_Label_DifferentUnits_Text {
            get {
                return ResourceManager.GetString("IT.Label.DifferentUnits.Text", resourceCulture);
            }
        }
        
        internal static string IT_Label_EndDate_Text {
            get {
                return ResourceManager.GetString("IT.Label.EndDate.Text", resourceCulture);
            }
        }
        
        internal static string IT_Label_FirmwareDate_Text {
            get {
                return ResourceManager.GetString("IT.Label.FirmwareDate.Text", resourceCulture);
            }
        }
        
        internal static string IT_Label_FirmwareVersion_Text {
            get {
                return ResourceManager.GetString("IT.Label.FirmwareVersion.Text", resourceCulture);
            }
        }
        
        internal static string IT_Label_Footer_Text {
            get {
                return ResourceManager.GetString("IT.Label.Footer.Text", resourceCulture);
            }
        }
        
        internal static string IT_Label_Initial_Text {
            get {
                return ResourceManager.GetString("IT.Label.Initial.Text", resourceCulture);
            }
        }
        
        /// <summary>
        /// Line, Line1, Line2 and Line3 are four independent IT keys.
        /// </summary>
        internal static string IT_Label_Line_Text {
            get {
                return ResourceManager.GetString("IT.Label.Line.Text", resourceCulture);
            }
        }
        
        internal static string IT_Label_Line1_Text {
            get {
                return ResourceManager.GetString("IT.Label.Line1.Text", resourceCulture);
            }
        }
        
        internal static string IT_Label_Line2_Text {
            get {
                return ResourceManager.GetString("IT.Label.Line2.Text", resourceCulture);
            }
        }
        
        internal static string IT_Label_Line3_Text {
            get {
                return ResourceManager.GetString("IT.Label.Line3.Text", resourceCulture);
            }
        }
        
        internal static string IT_Label_Loading_Text {
            get {
                return ResourceManager.GetString("IT.Label.Loading.Text", resourceCulture);
            }
        }
        
        internal static string IT_Label_MemoryUsage_Text {
            get {
                return ResourceManager.GetString("IT.Label.MemoryUsage.Text", resourceCulture);
            }
        }
        
        internal static string IT_Label_MemoryUsed_Text {
            get {
                return ResourceManager.GetString("IT.Label.MemoryUsed.Text", resourceCulture);
            }
        }
        
        /// <summary>
        /// Reads the IT NewRefrigerant label, a separate entry from the HU one.
        /// </summary>
        internal static string IT_Label_NewRefrigerant_Text {
            get {
                return ResourceManager.GetString("IT.Label.NewRefrigerant.Text", resourceCulture);
            }
        }
        
        internal static string IT_Label_Recipient_Text {
            get {
                return ResourceManager.GetString("IT.Label.Recipient.Text", resourceCulture);
            }
        }
        
        internal static string IT_Label_Seconds_Text {
            get {
                return ResourceManager.GetString("IT.Label.Seconds.Text", resourceCulture);
            }
        }
        
        internal static string IT_Label_SerialNumber_Text {
            get {
                return ResourceManager.GetString("IT.Label.SerialNumber.Text", resourceCulture);
            }
        }
        
        internal static string IT_Label_ShortName_Text {
            get {
                return ResourceManager.GetString("IT.Label.ShortName.Text", resourceCulture);
            }
        }
        
        /// <summary>
        /// Reads "IT.Label.ShortNameShort.Text", which is distinct from IT ShortName.
        /// </summary>
        internal static string IT_Label_ShortNameShort_Text {
            get {
                return ResourceManager.GetString("IT.Label.ShortNameShort.Text", resourceCulture);
            }
        }
        
        internal static string IT_Label_StartDate_Text {
            get {
                return ResourceManager.GetString("IT.Label.StartDate.Text", resourceCulture);
            }
        }
        
        internal static string IT_Label_Unknown_Text {
            get {
                return ResourceManager.GetString("IT.Label.Unknown.Text", resourceCulture);
            }
        }
        
        internal static string IT_Label_Unloading_Text {
            get {
                return ResourceManager.GetString("IT.Label.Unloading.Text", resourceCulture);
            }
        }
        
        /// <summary>
        /// Reads the IT ConfigurationVellevia entry in the Name group.
        /// </summary>
        internal static string IT_Name_ConfigurationVellevia_Text {
            get {
                return ResourceManager.GetString("IT.Name.ConfigurationVellevia.Text", resourceCulture);
            }
        }
        
        /// <summary>
        /// In this Print group, Homepage is declared after Mobile and Phone. Declaration order has
        /// no effect, since each getter finds its text by key alone.
        /// </summary>
        internal static string IT_Print_Email_Text {
            get {
                return ResourceManager.GetString("IT.Print.Email.Text", resourceCulture);
            }
        }
        
        internal static string IT_Print_EndDate_Text {
            get {
                return ResourceManager.GetString("IT.Print.EndDate.Text", resourceCulture);
            }
        }
        
        internal static string IT_Print_Fax_Text {
            get {
                return ResourceManager.GetString("IT.Print.Fax.Text", resourceCulture);
            }
        }
        
        internal static string IT_Print_Mobile_Text {
            get {
                return ResourceManager.GetString("IT.Print.Mobile.Text", resourceCulture);
            }
        }
        
        internal static string IT_Print_Phone_Text {
            get {
                return ResourceManager.GetString("IT.Print.Phone.Text", resourceCulture);
            }
        }
        
        /// <summary>
        /// Reads "IT.Print.Homepage.Text", declared later than its HU counterpart's position but
        /// looked up the same way.
        /// </summary>
        internal static string IT_Print_Homepage_Text {
            get {
                return ResourceManager.GetString("IT.Print.Homepage.Text", resourceCulture);
            }
        }
        
        internal static string IT_Print_StartDate_Text {
            get {
                return ResourceManager.GetString("IT.Print.StartDate.Text", resourceCulture);
            }
        }
        
        /// <summary>
        /// IT State keys drop the ".Text" suffix just as the HU ones do.
        /// </summary>
        internal static string IT_State_Connected {
            get {
                return ResourceManager.GetString("IT.State.Connected", resourceCulture);
            }
        }
        
        internal static string IT_State_NoPCCommands {
            get {
                return ResourceManager.GetString("IT.State.NoPCCommands", resourceCulture);
            }
        }
        
        internal static string IT_State_NotConnected {
            get {
                return ResourceManager.GetString("IT.State.NotConnected", resourceCulture);
            }
        }
        
        internal static string IT_State_PowerOff {
            get {
                return ResourceManager.GetString("IT.State.PowerOff", resourceCulture);
            }
        }
        
        internal static string IT_State_SearchingDevice {
            get {
                return ResourceManager.GetString("IT.State.SearchingDevice", resourceCulture);
            }
        }
        
        /// <summary>
        /// The IT Tab group repeats Device, Memory and PrintText with the ".Text" suffix.
        /// </summary>
        internal static string IT_Tab_Device_Text {
            get {
                return ResourceManager.GetString("IT.Tab.Device.Text", resourceCulture);
            }
        }
        
        internal static string IT_Tab_Memory_Text {
            get {
                return ResourceManager.GetString("IT.Tab.Memory.Text", resourceCulture);
            }
        }
        
        internal static string IT_Tab_PrintText_Text {
            get {
                return ResourceManager.GetString("IT.Tab.PrintText.Text", resourceCulture);
            }
        }
        
        /// <summary>
        /// Reads "IT.TxtFile", a two-segment key. IT_ZIPFile, which follows, has the same shape.
        /// </summary>
        internal static string IT_TxtFile {
            get {
                return ResourceManager.GetString("IT.TxtFile", resourceCulture);
            }
        }
        
        internal static string IT_ZIPFile {
            get {
                return ResourceManager.GetString("IT.ZIPFile", resourceCulture);
            }
        }
        
        /// <summary>
        /// The JA-prefixed set begins with Button-group keys laid out like the IT ones. For
        /// example, "JA.Button.Add.Text" maps to JA_Button_Add_Text.
        /// </summary>
        internal static string JA_Button_Add_Text {
            get {
                return ResourceManager.GetString("JA.Button.Add.Text", resourceCulture);
            }
        }
        
        /// <summary>
        /// Reads the JA AddAll Help entry; its Text sibling is the next accessor.
        /// </summary>
        internal static string JA_Button_AddAll_Help {
            get {
                return ResourceManager.GetString("JA.Button.AddAll.Help", resourceCulture);
            }
        }
        
        internal static string JA_Button_AddAll_Text {
            get {
                return ResourceManager.GetString("JA.Button.AddAll.Text", resourceCulture);
            }
        }
        
        /// <summary>
        /// Reads the JA AddOne Help entry. It is looked up fresh under resourceCulture on each
        /// access.
        /// </summary>
        internal static string JA_Button_AddOne_Help {
            get {
                return ResourceManager.GetString("JA.Button.AddOne.Help", resourceCulture);
            }
        }
        
        internal static string JA_Button_AddOne_Text {
            get {
                return ResourceManager.GetString("JA.Button.AddOne.Text", resourceCulture);
            }
        }
        
        /// <summary>
        /// Apply again pairs a Help key with a Text key under the JA prefix.
        /// </summary>
        internal static string JA_Button_Apply_Help {
            get {
                return ResourceManager.GetString("JA.Button.Apply.Help", resourceCulture);
            }
        }
        
        internal static string JA_Button_Apply_Text {
            get {
                return ResourceManager.GetString("JA.Button.Apply.Text", resourceCulture);
            }
        }
        
        /// <summary>
        /// Reads "JA.Button.Delete.Text", a separate key from DeleteAll.
        /// </summary>
        internal static string JA_Button_Delete_Text {
            get {
                return ResourceManager.GetString("JA.Button.Delete.Text", resourceCulture);
            }
        }
        
        /// <summary>
        /// Reads the JA DeleteAll Help entry, using the same fixed-key lookup as every property in
        /// this class.
        /// </summary>
        internal static string JA_Button_DeleteAll_Help {
            get {
                return ResourceManager.GetString("JA.Button.DeleteAll.Help", resourceCulture);
            }
        }
    }
}
