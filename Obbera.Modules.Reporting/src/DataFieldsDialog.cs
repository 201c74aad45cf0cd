/*
 * Shows a modal dialog in which the user picks one report data field from a tree grouped by
 * category. The constructor copies the caller's field list and adds a localized label for every
 * known field name the caller lacks. It then gives each field a category and an optional
 * subcategory from the built-in tables, applies hiding rules that depend on the program type, and
 * builds a tree of folder nodes with field leaves. Selecting a leaf shows its description and
 * enables OK. Callers can preselect a field with ActualField and read the choice from
 * InternationalName and LocalizedName, all of which work on the field name stored in each leaf's
 * Tag with any "$01" suffix removed.
 */
#region NameSpaces

using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Resources;
using System.Drawing.Imaging; 
using System.Data;

using Obbera.Framework.Archive.BL.Interfaces;
using Obbera.Framework.Archive.BL.Interfaces.Description;
using Obbera.Report;
using Obbera.Base;



#endregion


namespace Obbera.Modules.Reporting
{
  /// <summary>
  /// A fixed-size dialog whose layout and tree are built entirely in the constructor, so the
  /// program type and field list passed there decide which fields are offered. The dialog works on
  /// its own copy of the field list, so fields added to the caller's list after construction do not
  /// appear.
  /// </summary>
  internal class DataFieldsDialog : Form
  {
    #region interne Felder

    /// <summary>
    /// Resource manager for this assembly's embedded resources. It supplies the window icon, the
    /// folder and text bitmaps and every localized caption fetched through Localize.GetText, so it
    /// has to exist before any of those lookups run.
    /// </summary>
    public ResourceManager m_rm;

    /// <summary>
    /// Fills the whole client area and holds every child control; it is the only control added
    /// directly to the form.
    /// </summary>
    public Panel m_panel;
    /// <summary>
    /// The dialog's private copy of the caller's fields, plus every table name the caller did not
    /// supply. It maps field names to the labels shown on tree leaves, and LocalizedName reads
    /// labels back from it.
    /// </summary>
    public FieldList m_fieldsReport;

    /// <summary>
    /// Holds three kinds of node: top-level category folders, optional subcategory folders and leaf
    /// field nodes. Only leaves get a Tag, and the handlers and properties use that to tell fields
    /// from folders.
    /// </summary>
    public TreeView m_treeView;

    /// <summary>
    /// Serves as a text area under the tree. It has no click handler, and only its Text changes, to
    /// the description of the selected field or to a localized "no information" text.
    /// </summary>
    public Button m_infoField;
    /// <summary>
    /// Starts disabled and is enabled only while a leaf field node is selected, so it cannot be
    /// clicked when a folder or nothing is selected.
    /// </summary>
    public Button m_buttonOK;
    /// <summary>
    /// Closes the dialog with DialogResult.Cancel; it is also the form's CancelButton, so Escape
    /// triggers it.
    /// </summary>
    public Button m_buttonCancel;

      /// <summary>
      /// Static table, shared by all instances, that maps each known field name to a category path.
      /// The part before '$' names the top-level folder and the part after it, if any, names the
      /// subcategory. "Hide" keeps a field out of the tree for every program type. Lookups compare
      /// names exactly and take the first match. For a name listed twice, such as SystemPipeType,
      /// only the earlier path (System$Installation) is ever used. The order of entries here does
      /// not set the display order, because the tree is sorted after it is filled.
      /// </summary>
      public static DataFieldCategory[] m_dataFieldCategories =
      {
          new DataFieldCategory("CustomerCustomerID","Hide"),
          new DataFieldCategory("CustomerCustomerIDShown","Customer"),
          new DataFieldCategory("CustomerLastname","Customer"),
          new DataFieldCategory("CustomerTitle","Customer"),
          new DataFieldCategory("CustomerFirstName","Customer"),
          new DataFieldCategory("CustomerAddName","Customer"),
          new DataFieldCategory("CustomerLastName","Customer"),
          new DataFieldCategory("CustomerNameComplete","Customer"),
          new DataFieldCategory("CustomerStreet","Customer"),
          new DataFieldCategory("CustomerCity","Customer"),
          new DataFieldCategory("CustomerZIPCode","Customer"),
          new DataFieldCategory("CustomerPostBox","Customer"),
          new DataFieldCategory("CustomerPBZIPCode","Customer"),
          new DataFieldCategory("CustomerPBCity","Customer"),
          new DataFieldCategory("CustomerCountry","Customer"),
          new DataFieldCategory("CustomerPhone","Customer"),
          new DataFieldCategory("CustomerPhone2","Customer"),
          new DataFieldCategory("CustomerMobile","Customer"),
          new DataFieldCategory("CustomerFax","Customer"),
          new DataFieldCategory("CustomerEmail","Customer"),
          new DataFieldCategory("CustomerRemark","Customer"),
          new DataFieldCategory("CustomerCityComplete","Customer"),
          new DataFieldCategory("MeasurementStartTime","Measurement"),
          new DataFieldCategory("MeasurementEndTime","Measurement"),
          new DataFieldCategory("MeasurementInstrument","Measurement"),
          new DataFieldCategory("MeasurementSerialNumber","Measurement"),
          new DataFieldCategory("MeasurementCheckPressure","Measurement$Pressure"),
          new DataFieldCategory("MeasurementGasType","Measurement$Pressure"),
          new DataFieldCategory("MeasurementPipelineVolume","Measurement$Pressure"),
          new DataFieldCategory("MeasurementVisualInspection","Measurement$Pressure"),
          new DataFieldCategory("MeasurementPipelineType","Measurement$Pressure"),
          new DataFieldCategory("MeasurementServiceability","Measurement$Pressure"),
          new DataFieldCategory("MeasurementRemark","Measurement"),
          new DataFieldCategory("MeasurementFuel","Measurement$Fluegas"),
          new DataFieldCategory("MeasurementCO2max","Measurement$Fluegas"),
          new DataFieldCategory("MeasurementO2Ref","Measurement$Fluegas"),
          new DataFieldCategory("MeasurementOilDerivat","Measurement$Fluegas"),
          new DataFieldCategory("MeasurementSmokeNumber1","Measurement$Fluegas"),
          new DataFieldCategory("MeasurementSmokeNumber2","Measurement$Fluegas"),
          new DataFieldCategory("MeasurementSmokeNumber3","Measurement$Fluegas"),
          new DataFieldCategory("MeasurementSmokeNumberMean","Measurement$Fluegas"),
          new DataFieldCategory("MeasurementSmokePumpNr","Measurement$Fluegas"),
          new DataFieldCategory("MeasurementHCT","Measurement$Fluegas"),
          new DataFieldCategory("MeasurementID","Measurement"),
          new DataFieldCategory("MeasurementStabilizationTime","Measurement$Pressure"),
          new DataFieldCategory("MeasurementMeasureTime","Measurement$Pressure"),
          new DataFieldCategory("MeasurementAbsolutePressure","Measurement$Pressure"),
          new DataFieldCategory("MeasurementReferencePressure","Measurement$Pressure"),
          new DataFieldCategory("MeasurementVolume","Measurement$Pressure"),
          new DataFieldCategory("MeasurementStartStabilization","Measurement$Pressure"),
          new DataFieldCategory("MeasurementStartMeasurement","Measurement$Pressure"),
          new DataFieldCategory("MeasurementStopMeasurement","Measurement$Pressure"),
          new DataFieldCategory("MeasurementPressure1","Measurement$Pressure"),
          new DataFieldCategory("MeasurementPressure2","Measurement$Pressure"),
          new DataFieldCategory("MeasurementPressureDiff","Measurement$Pressure"),
          new DataFieldCategory("MeasurementTolerance","Measurement$Pressure"),
          new DataFieldCategory("MeasurementLeakageRate","Measurement$Pressure"),
          new DataFieldCategory("MeasurementTemperatureChange","Measurement$Pressure"),
          new DataFieldCategory("MeasurementAltitude","Measurement$Refrigeration"),
          new DataFieldCategory("MeasurementPressureMode","Measurement$Refrigeration"),
          new DataFieldCategory("MeasurementRefrigerant","Measurement$Refrigeration"),
          new DataFieldCategory("MeasurementRefrigerantFillingAmount","Measurement$Refrigeration"),
          new DataFieldCategory("MeasurementRefrigerantFillingUnit","Measurement$Refrigeration"),
          new DataFieldCategory("Print.MeasureType","Measurement"),
          new DataFieldCategory("OwnerCompany","Owner"),
          new DataFieldCategory("OwnerStreet","Owner"),
          new DataFieldCategory("OwnerCity","Owner"),
          new DataFieldCategory("OwnerPhone","Owner"),
          new DataFieldCategory("OwnerFax","Owner"),
          new DataFieldCategory("OwnerMobile","Owner"),
          new DataFieldCategory("OwnerEmail","Owner"),
          new DataFieldCategory("OwnerHomepage","Owner"),
          new DataFieldCategory("Print.Phone","Print"),
          new DataFieldCategory("Print.Fax","Print"),
          new DataFieldCategory("Print.Mobile","Print"),
          new DataFieldCategory("Print.Email","Print"),
          new DataFieldCategory("Print.Homepage","Print"),
          new DataFieldCategory("Print.Proprietor","Print"),
          new DataFieldCategory("Print.Operator","Print"),
          new DataFieldCategory("Print.Plant","Print"),
          new DataFieldCategory("Print.Measurement","Print"),
          new DataFieldCategory("Print.Start","Print"),
          new DataFieldCategory("Print.End","Print"),
          new DataFieldCategory("Print.Device","Print"),
          new DataFieldCategory("Print.SerialNumber","Print"),
          new DataFieldCategory("Print.StabilizationTime","Print$PressureProtocol"),
          new DataFieldCategory("Print.MeasureTime","Print"),
          new DataFieldCategory("Print.AbsolutePressure","Print"),
          new DataFieldCategory("Print.ReferencePressure","Print$PressureProtocol"),
          new DataFieldCategory("Print.StartStabilization","Print$PressureProtocol"),
          new DataFieldCategory("Print.StartMeasurement","Print"),
          new DataFieldCategory("Print.StopMeasurement","Print"),
          new DataFieldCategory("Print.Volume","Print"),
          new DataFieldCategory("Print.Pressure1","Print$PressureProtocol"),
          new DataFieldCategory("Print.Pressure2","Print$PressureProtocol"),
          new DataFieldCategory("Print.PressureDiff","Print$PressureProtocol"),
          new DataFieldCategory("Print.Tolerance","Print$PressureProtocol"),
          new DataFieldCategory("Print.LeakageRate","Print$PressureProtocol"),
          new DataFieldCategory("Print.TemperatureChange","Print"),
          new DataFieldCategory("Print.Amount","Print"),
          new DataFieldCategory("Print.Gastype","Print$PressureProtocol"),
          new DataFieldCategory("Print.Seconds","Print"),
          new DataFieldCategory("Print.Liter","Print$PressureProtocol"),
          new DataFieldCategory("Print.Refrigerant","Print"),

          new DataFieldCategory("Print.MeasureTemplate","Print"),

          new DataFieldCategory("Print.AmbientTemperature","Print$CoolingProtocol"),
          new DataFieldCategory("Print.Allocation","Print$CoolingProtocol"),
          new DataFieldCategory("Print.Comment","Print$CoolingProtocol"),
          new DataFieldCategory("Print.Date","Print$CoolingProtocol"),
          new DataFieldCategory("Print.DateTime","Print$CoolingProtocol"),
          new DataFieldCategory("Print.Difference","Print$CoolingProtocol"),
          new DataFieldCategory("Print.Evacuation","Print$CoolingProtocol"),
          new DataFieldCategory("Print.LeakTest","Print$CoolingProtocol"),
          new DataFieldCategory("Print.MeasurementLocation","Print$CoolingProtocol"),
          new DataFieldCategory("Print.MeasurementProtocol","Print$CoolingProtocol"),
          new DataFieldCategory("Print.MeasurePointBlue","Print$CoolingProtocol"),
          new DataFieldCategory("Print.MeasurePointRed","Print$CoolingProtocol"),
          new DataFieldCategory("Print.Medium","Print$CoolingProtocol"),
          new DataFieldCategory("Print.PressurePabs","Print$CoolingProtocol"),
          new DataFieldCategory("Print.Pressures","Print$CoolingProtocol"),
          new DataFieldCategory("Print.ProbeType","Print$CoolingProtocol"),
          new DataFieldCategory("Print.Signature","Print$CoolingProtocol"),
          new DataFieldCategory("Print.Subcooling","Print$CoolingProtocol"),
          new DataFieldCategory("Print.Superheating","Print$CoolingProtocol"),
          new DataFieldCategory("Print.Target","Print$CoolingProtocol"),
          new DataFieldCategory("Print.Temperature","Print$CoolingProtocol"),
          new DataFieldCategory("Print.Temperatures","Print$CoolingProtocol"),
          new DataFieldCategory("Print.TestingCompany","Print$CoolingProtocol"),
          new DataFieldCategory("Print.TheExpert","Print$CoolingProtocol"),
          new DataFieldCategory("Print.TheOperator","Print$CoolingProtocol"),
          new DataFieldCategory("Print.toWater","Print$CoolingProtocol"),
          new DataFieldCategory("Print.ActualTemperature","Print$CoolingProtocol"),
          new DataFieldCategory("SystemSystemIDShown","System"),
          new DataFieldCategory("SystemCity","System$Address"),
          new DataFieldCategory("SystemAddName","System$Address"),
          new DataFieldCategory("SystemStreet","System$Address"),
          new DataFieldCategory("SystemSystemID","Hide"),
          new DataFieldCategory("SystemOwnerAddress","System$Address"),
          new DataFieldCategory("SystemZIPCode","System$Address"),
          new DataFieldCategory("SystemPhone","System$Address"),
          new DataFieldCategory("SystemMobile","System$Address"),
          new DataFieldCategory("SystemFax","System$Address"),
          new DataFieldCategory("SystemEMail","System$Address"),
          new DataFieldCategory("SystemBoilerManufacturer","System$Boiler"),
          new DataFieldCategory("SystemBoilerType","System$Boiler"),
          new DataFieldCategory("SystemBoilerPower","System$Boiler"),
          new DataFieldCategory("SystemBoilerYear","System$Boiler"),
          new DataFieldCategory("SystemFurnaceYear","System$Furnace"),
          new DataFieldCategory("SystemPipeType","System$Installation"),
          new DataFieldCategory("SystemPipeLength","System$Installation"),
          new DataFieldCategory("SystemPipeWidth","System$Installation"),
          new DataFieldCategory("SystemPipeVolume","System$Installation"),
          new DataFieldCategory("SystemTelltaleNumber","System$Installation"),
          new DataFieldCategory("SystemCustomerID","System"),
          new DataFieldCategory("SystemContactPerson","System$Address"),
          new DataFieldCategory("SystemOperatingPressure","System$Installation"),
          new DataFieldCategory("SystemFactoryNumber","System$Installation"),
          new DataFieldCategory("SystemTelltaleNumber$01","System$InstallationEE"),
          new DataFieldCategory("SystemFactoryNumber$01","System$InstallationEE"),
          new DataFieldCategory("SystemFurnaceFuel$01","System$InstallationEE"),
          new DataFieldCategory("SystemSpecial01","System$SpecialData"),
          new DataFieldCategory("SystemSpecial02","System$SpecialData"),
          new DataFieldCategory("SystemSpecial03","System$SpecialData"),
          new DataFieldCategory("SystemSpecial04","System$SpecialData"),
          new DataFieldCategory("SystemSpecial05","System$SpecialData"),
          new DataFieldCategory("SystemSpecial06","System$SpecialData"),
          new DataFieldCategory("SystemSpecial07","System$SpecialData"),
          new DataFieldCategory("SystemSpecial08","System$SpecialData"),
          new DataFieldCategory("SystemSpecial09","System$SpecialData"),
          new DataFieldCategory("SystemSpecial10","System$SpecialData"),
          new DataFieldCategory("VAR0","System$InputFields"),
          new DataFieldCategory("VAR1","System$InputFields"),
          new DataFieldCategory("VAR2","System$InputFields"),
          new DataFieldCategory("VAR3","System$InputFields"),
          new DataFieldCategory("VAR4","System$InputFields"),
          new DataFieldCategory("VAR5","System$InputFields"),
          new DataFieldCategory("VAR6","System$InputFields"),
          new DataFieldCategory("VAR7","System$InputFields"),
          new DataFieldCategory("VAR8","System$InputFields"),
          new DataFieldCategory("VAR9","System$InputFields"),
          new DataFieldCategory("VAR10","System$InputFields16"),
          new DataFieldCategory("VAR11","System$InputFields16"),
          new DataFieldCategory("VAR12","System$InputFields16"),
          new DataFieldCategory("VAR13","System$InputFields16"),
          new DataFieldCategory("VAR14","System$InputFields16"),
          new DataFieldCategory("VAR15","System$InputFields16"),
          new DataFieldCategory("VAR16","System$InputFields16"),
          new DataFieldCategory("VAR17","System$InputFields16"),
          new DataFieldCategory("VAR18","System$InputFields16"),
          new DataFieldCategory("VAR19","System$InputFields16"),
          new DataFieldCategory("VAR20","System$InputFields16"),
          new DataFieldCategory("VAR21","System$InputFields16"),
          new DataFieldCategory("VAR22","System$InputFields16"),
          new DataFieldCategory("VAR23","System$InputFields16"),
          new DataFieldCategory("VAR24","System$InputFields16"),
          new DataFieldCategory("VAR25","System$InputFields16"),
          new DataFieldCategory("VAR26","System$InputFields16"),
          new DataFieldCategory("VAR27","System$InputFields16"),
          new DataFieldCategory("VAR28","System$InputFields16"),
          new DataFieldCategory("VAR29","System$InputFields16"),
          new DataFieldCategory("VAR30","System$InputFields16"),
          new DataFieldCategory("VAR31","System$InputFields16"),
          new DataFieldCategory("VAR32","System$InputFields16"),
          new DataFieldCategory("VAR33","System$InputFields16"),
          new DataFieldCategory("VAR34","System$InputFields16"),
          new DataFieldCategory("VAR35","System$InputFields16"),
          new DataFieldCategory("VAR36","System$InputFields16"),
          new DataFieldCategory("VAR37","System$InputFields16"),
          new DataFieldCategory("VAR38","System$InputFields16"),
          new DataFieldCategory("VAR39","System$InputFields16"),
          new DataFieldCategory("VAR40","System$InputFields16"),
          new DataFieldCategory("VAR41","System$InputFields16"),
          new DataFieldCategory("VAR42","System$InputFields16"),
          new DataFieldCategory("VAR43","System$InputFields16"),
          new DataFieldCategory("VAR44","System$InputFields16"),
          new DataFieldCategory("VAR45","System$InputFields16"),
          new DataFieldCategory("VAR46","System$InputFields16"),
          new DataFieldCategory("VAR47","System$InputFields16"),
          new DataFieldCategory("VAR48","System$InputFields16"),
          new DataFieldCategory("VAR49","System$InputFields16"),
          new DataFieldCategory("VAR50","System$InputFields16"),
          new DataFieldCategory("VAR51","System$InputFields16"),
          new DataFieldCategory("VAR52","System$InputFields16"),
          new DataFieldCategory("VAR53","System$InputFields16"),
          new DataFieldCategory("VAR54","System$InputFields16"),
          new DataFieldCategory("VAR55","System$InputFields16"),
          new DataFieldCategory("VAR56","System$InputFields16"),
          new DataFieldCategory("VAR57","System$InputFields16"),
          new DataFieldCategory("VAR58","System$InputFields16"),
          new DataFieldCategory("VAR59","System$InputFields16"),
          new DataFieldCategory("SystemPitotFactor","System$Flow"),
          new DataFieldCategory("SystemCrossDimA","System$Flow"),
          new DataFieldCategory("SystemCrossDimB","System$Flow"),
          new DataFieldCategory("SystemDewpAmbAir","System$Flow"),
          new DataFieldCategory("SystemHumAmbAir","System$Flow"),
          new DataFieldCategory("SystemAbsPressure","System$Flow"),
          new DataFieldCategory("SystemCrossSectionType","System$Flow"),
          new DataFieldCategory("SystemOffsetFactor","System$Flow"),
          new DataFieldCategory("SystemTempAmbAir","System$Flow"),
          new DataFieldCategory("SystemInstallDate","Hide"),
          new DataFieldCategory("SystemMaintenanceInterval","Hide"),
          new DataFieldCategory("SystemLastMaintenance","Hide"),
          new DataFieldCategory("SystemNextMaintenance","Hide"),
          new DataFieldCategory("SystemSelection","Hide"),
          new DataFieldCategory("SystemNozzleSize","System$Installation"),
          new DataFieldCategory("SystemSprayAngle","System$Installation"),
          new DataFieldCategory("SystemOilPressure","System$Installation"),
          new DataFieldCategory("SystemRemark","System"),
          new DataFieldCategory("SystemCityComplete","System$Address"),
          new DataFieldCategory("SystemIdentifier","System"),
          new DataFieldCategory("SystemDataSheet","Hide"),
          new DataFieldCategory("SystemBoilerPowerText","System$Boiler"),
          new DataFieldCategory("SystemBoilerPowerUnit","System$Boiler"),
          new DataFieldCategory("SystemRefrigerant","System$CoolingDevice"),
          new DataFieldCategory("SystemAltitude","System$CoolingDevice"),
          new DataFieldCategory("SystemFillUpRefrigerant","System$CoolingDevice"),
          new DataFieldCategory("SystemFillupOil","System$CoolingDevice"),
          new DataFieldCategory("SystemMaxPressLow","System$CoolingDevice"),
          new DataFieldCategory("SystemMaxPressHigh","System$CoolingDevice"),
          new DataFieldCategory("SystemFurnaceManufacturer","System$Furnace"),
          new DataFieldCategory("SystemFurnaceType","System$Furnace"),
          new DataFieldCategory("SystemFurnacePower","System$Furnace"),
          new DataFieldCategory("SystemFurnaceFuel","System$Furnace"),
          new DataFieldCategory("SystemFurnacePowerText","System$Furnace"),
          new DataFieldCategory("SystemFurnaceSerialNumber","System$Furnace"),
          new DataFieldCategory("SystemFurnaceOrderNumber","System$Furnace"),
          new DataFieldCategory("SystemFurnacePowerUnit","System$Furnace"),
          new DataFieldCategory("ApplicationData","Hide"),
          new DataFieldCategory("AllRequiredFields","Hide"),
          new DataFieldCategory("Abgasverlust","HeatingCheck$Input"),
          new DataFieldCategory("AbgasverlustGeraet","HeatingCheck$Input"),
          new DataFieldCategory("AbgasverlustManuell","HeatingCheck$Input"),
          new DataFieldCategory("Anlagenart","HeatingCheck$Input"),
          new DataFieldCategory("AutoBemerkungen","HeatingCheck$Input"),
          new DataFieldCategory("Baujahr","HeatingCheck$Input"),
          new DataFieldCategory("Bemerkungen","HeatingCheck$Input"),
          new DataFieldCategory("Betriebsweise","HeatingCheck$Input"),
          new DataFieldCategory("BetriebsweiseRaumluftabhängig","HeatingCheck$Input"),
          new DataFieldCategory("BetriebsweiseRaumluftunabhaengig","HeatingCheck$Input"),
          new DataFieldCategory("BetriebsweiseSonstiges","HeatingCheck$Input"),
          new DataFieldCategory("BetriebsweiseSonstigesText","HeatingCheck$Input"),
          new DataFieldCategory("DataSheet","Hide"),
          new DataFieldCategory("FeuerstaetteEinzelgeraet","HeatingCheck$Input"),
          new DataFieldCategory("FeuerstaetteSonstiges","HeatingCheck$Input"),
          new DataFieldCategory("FeuerstaetteSonstigeText","HeatingCheck$Input"),
          new DataFieldCategory("FeuerstaetteZentralheizkessel","HeatingCheck$Input"),
          new DataFieldCategory("Gebaeudeart","HeatingCheck$Input"),
          new DataFieldCategory("HeizlastBekannt","HeatingCheck$Input"),
          new DataFieldCategory("BrauchwasserJa","HeatingCheck$Input"),
          new DataFieldCategory("BrauchwasserNein","HeatingCheck$Input"),
          new DataFieldCategory("Breite","HeatingCheck$Input"),
          new DataFieldCategory("BreiteDeckel","HeatingCheck$Input"),
          new DataFieldCategory("BreiteFront","HeatingCheck$Input"),
          new DataFieldCategory("BreiteLinks","HeatingCheck$Input"),
          new DataFieldCategory("BreiteRechts","HeatingCheck$Input"),
          new DataFieldCategory("BreiteRects","HeatingCheck$Input"),
          new DataFieldCategory("BreiteRueck","HeatingCheck$Input"),
          new DataFieldCategory("BreiteUnten","HeatingCheck$Input"),
          new DataFieldCategory("Brennstoff","HeatingCheck$Input"),
          new DataFieldCategory("BrennstoffErdgas","HeatingCheck$Input"),
          new DataFieldCategory("BrennstoffFluessiggas","HeatingCheck$Input"),
          new DataFieldCategory("BrennstoffHeizoel","HeatingCheck$Input"),
          new DataFieldCategory("BrennstoffPellets","HeatingCheck$Input"),
          new DataFieldCategory("BrennstoffSonstiger","HeatingCheck$Input"),
          new DataFieldCategory("BrennstoffSonstigerText","HeatingCheck$Input"),
          new DataFieldCategory("BrennwertJa","HeatingCheck$Input"),
          new DataFieldCategory("BrennwertNein","HeatingCheck$Input"),
          new DataFieldCategory("DaemmungSonstigerWert","HeatingCheck$Input"),
          new DataFieldCategory("Errichtung","HeatingCheck$Input"),
          new DataFieldCategory("Feuerstättenart","HeatingCheck$Input"),
          new DataFieldCategory("FussbodenEinzel","HeatingCheck$Input"),
          new DataFieldCategory("FussbodenHand","HeatingCheck$Input"),
          new DataFieldCategory("Fußbodenheizung","HeatingCheck$Input"),
          new DataFieldCategory("FussbodenZeit","HeatingCheck$Input"),
          new DataFieldCategory("GebaeudeEFH","HeatingCheck$Input"),
          new DataFieldCategory("GebaeudeMFH","HeatingCheck$Input"),
          new DataFieldCategory("GebaeudeNWG","HeatingCheck$Input"),
          new DataFieldCategory("GebaeudeREH","HeatingCheck$Input"),
          new DataFieldCategory("GebaeudeRH","HeatingCheck$Input"),
          new DataFieldCategory("GebaeudeartSonstiges","HeatingCheck$Input"),
          new DataFieldCategory("Geschosshoehe","HeatingCheck$Input"),
          new DataFieldCategory("Geschosszahl","HeatingCheck$Input"),
          new DataFieldCategory("Heizkoerper","HeatingCheck$Input"),
          new DataFieldCategory("HeizkoerperHand","HeatingCheck$Input"),
          new DataFieldCategory("HeizkoerperOhneCENCER","HeatingCheck$Input"),
          new DataFieldCategory("HeizkoerperRegler","HeatingCheck$Input"),
          new DataFieldCategory("HeizkoerperThermoAlt","HeatingCheck$Input"),
          new DataFieldCategory("HeizkoerperThermoNeu","HeatingCheck$Input"),
          new DataFieldCategory("HeizkoerperUnguenstig","HeatingCheck$Input"),
          new DataFieldCategory("Heizlast","HeatingCheck$Input"),
          new DataFieldCategory("Hersteller","HeatingCheck$Input"),
          new DataFieldCategory("Hoehe","HeatingCheck$Input"),
          new DataFieldCategory("HoeheDeckel","HeatingCheck$Input"),
          new DataFieldCategory("HoeheFront","HeatingCheck$Input"),
          new DataFieldCategory("HoeheLinks","HeatingCheck$Input"),
          new DataFieldCategory("HoeheRechts","HeatingCheck$Input"),
          new DataFieldCategory("HoeheUnten","HeatingCheck$Input"),
          new DataFieldCategory("HoeheRueck","HeatingCheck$Input"),
          new DataFieldCategory("HydAbgleichJa","HeatingCheck$Input"),
          new DataFieldCategory("HydAbgleichNein","HeatingCheck$Input"),
          new DataFieldCategory("HydAbgleichTeil","HeatingCheck$Input"),
          new DataFieldCategory("HydAbgleich1PumpeJa","HeatingCheck$Input"),
          new DataFieldCategory("HydAbgleich1PumpeNein","HeatingCheck$Input"),
          new DataFieldCategory("HydAbgleichEinrohrJa","HeatingCheck$Input"),
          new DataFieldCategory("HydAbgleichEinrohrNein","HeatingCheck$Input"),
          new DataFieldCategory("HydAbgleichUber500Ja","HeatingCheck$Input"),
          new DataFieldCategory("HydAbgleichUber500Nein","HeatingCheck$Input"),
          new DataFieldCategory("HydAbgleichUnter500Ja","HeatingCheck$Input"),
          new DataFieldCategory("HydAbgleichUnter500Nein","HeatingCheck$Input"),
          new DataFieldCategory("SystemPipeType","HeatingCheck$Input"),
          new DataFieldCategory("TempRueckOben","HeatingCheck$Input"),
          new DataFieldCategory("TempRueckUnten","HeatingCheck$Input"),
          new DataFieldCategory("Kesselleistung","HeatingCheck$Input"),
          new DataFieldCategory("Nennwärmeleistung","HeatingCheck$Input"),
          new DataFieldCategory("Nutzflaeche","HeatingCheck$Input"),
          new DataFieldCategory("Oberflaechenverlust","HeatingCheck$Input"),
          new DataFieldCategory("OberflaechenverlustAusTemp","HeatingCheck$Input"),
          new DataFieldCategory("OberflaechenverlustGemessen","HeatingCheck$Input"),
          new DataFieldCategory("PumpeDim","HeatingCheck$Input"),
          new DataFieldCategory("PumpeHoch","HeatingCheck$Input"),
          new DataFieldCategory("PumpeKorrekt","HeatingCheck$Input"),
          new DataFieldCategory("PumpeUeberdim","HeatingCheck$Input"),
          new DataFieldCategory("Raumtemperatur","HeatingCheck$Input"),
          new DataFieldCategory("RegelungFalsch","HeatingCheck$Input"),
          new DataFieldCategory("RegelungKeine","HeatingCheck$Input"),
          new DataFieldCategory("RegelungRaum","HeatingCheck$Input"),
          new DataFieldCategory("RegelungWitterung","HeatingCheck$Input"),
          new DataFieldCategory("RohrDaemmungEnEV","HeatingCheck$Input"),
          new DataFieldCategory("RohrDaemmungMaessig","HeatingCheck$Input"),
          new DataFieldCategory("RohrDaemmungOhne","HeatingCheck$Input"),
          new DataFieldCategory("RohrDaemmungSonst","HeatingCheck$Input"),
          new DataFieldCategory("Schlussformel","HeatingCheck$Input"),
          new DataFieldCategory("TagInspektion","HeatingCheck$Input"),
          new DataFieldCategory("TempDeckel","HeatingCheck$Input"),
          new DataFieldCategory("TempFront","HeatingCheck$Input"),
          new DataFieldCategory("TempLinks","HeatingCheck$Input"),
          new DataFieldCategory("TempRechts","HeatingCheck$Input"),
          new DataFieldCategory("TempRueck","HeatingCheck$Input"),
          new DataFieldCategory("TempUnten","HeatingCheck$Input"),
          new DataFieldCategory("TempVorneOben","HeatingCheck$Input"),
          new DataFieldCategory("TempVorneUnten","HeatingCheck$Input"),
          new DataFieldCategory("Tiefe","HeatingCheck$Input"),
          new DataFieldCategory("Ventilationsverluste","HeatingCheck$Input"),
          new DataFieldCategory("VentilationsverlusteGeraet","HeatingCheck$Input"),
          new DataFieldCategory("VentilationsverlusteManuell","HeatingCheck$Input"),
          new DataFieldCategory("Waermeschutzstandard","HeatingCheck$Input"),
          new DataFieldCategory("Waermeschutzstandard1977","HeatingCheck$Input"),
          new DataFieldCategory("Waermeschutzstandard1978","HeatingCheck$Input"),
          new DataFieldCategory("Waermeschutzstandard1984","HeatingCheck$Input"),
          new DataFieldCategory("Waermeschutzstandard1995","HeatingCheck$Input"),
          new DataFieldCategory("Waermeschutzstandard2002","HeatingCheck$Input"),
          new DataFieldCategory("Wohneinheiten","HeatingCheck$Input"),
          new DataFieldCategory("Zeitsteuerung","HeatingCheck$Input"),
          new DataFieldCategory("Heizungscheck.Abgasverlust","HeatingCheck$Output"),
          new DataFieldCategory("Heizungscheck.Anlagenart","HeatingCheck$Output"),
          new DataFieldCategory("Heizungscheck.Baujahr","HeatingCheck$Output"),
          new DataFieldCategory("Heizungscheck.Betriebsweise","HeatingCheck$Output"),
          new DataFieldCategory("Heizungscheck.Brennstoff","HeatingCheck$Output"),
          new DataFieldCategory("Heizungscheck.Brennwert","HeatingCheck$Output"),
          new DataFieldCategory("Heizungscheck.Empfehlung","HeatingCheck$Output"),
          new DataFieldCategory("Heizungscheck.FussEinzel","HeatingCheck$Output"),
          new DataFieldCategory("Heizungscheck.Gebaeudeart","HeatingCheck$Output"),
          new DataFieldCategory("Heizungscheck.Heizlast","HeatingCheck$Output"),
          new DataFieldCategory("Heizungscheck.HeizlastText","HeatingCheck$Output"),
          new DataFieldCategory("Heizungscheck.HerstellerTyp","HeatingCheck$Output"),
          new DataFieldCategory("Heizungscheck.Feuerstaettenart","HeatingCheck$Output"),
          new DataFieldCategory("Heizungscheck.FussHand","HeatingCheck$Output"),
          new DataFieldCategory("Heizungscheck.FussZeit","HeatingCheck$Output"),
          new DataFieldCategory("Heizungscheck.Handrad","HeatingCheck$Output"),
          new DataFieldCategory("Heizungscheck.HydraulischerAbgleich","HeatingCheck$Output"),
          new DataFieldCategory("Heizungscheck.Kesselueberdimensionierung","HeatingCheck$Output"),
          new DataFieldCategory("Heizungscheck.Nutzflaeche","HeatingCheck$Output"),
          new DataFieldCategory("Heizungscheck.Oberflaechenverlust","HeatingCheck$Output"),
          new DataFieldCategory("Heizungscheck.OhneCencer","HeatingCheck$Output"),
          new DataFieldCategory("Heizungscheck.Pumpe","HeatingCheck$Output"),
          new DataFieldCategory("Heizungscheck.Punkte","HeatingCheck$Output"),
          new DataFieldCategory("Heizungscheck.PunkteSumme","HeatingCheck$Output"),
          new DataFieldCategory("Heizungscheck.PunkteSummeText","HeatingCheck$Output"),
          new DataFieldCategory("Heizungscheck.PunkteWaermeerzeuger","HeatingCheck$Output"),
          new DataFieldCategory("Heizungscheck.PunkteWaermeerzeugerText","HeatingCheck$Output"),
          new DataFieldCategory("Heizungscheck.PunkteWaermeuebergabe","HeatingCheck$Output"),
          new DataFieldCategory("Heizungscheck.PunkteWaermeuebergabeText","HeatingCheck$Output"),
          new DataFieldCategory("Heizungscheck.PunkteWaermeverteilung","HeatingCheck$Output"),
          new DataFieldCategory("Heizungscheck.PunkteWaermeverteilungText","HeatingCheck$Output"),
          new DataFieldCategory("Heizungscheck.Regelung","HeatingCheck$Output"),
          new DataFieldCategory("Heizungscheck.Regler","HeatingCheck$Output"),
          new DataFieldCategory("Heizungscheck.Rohrleitungsdaemmung","HeatingCheck$Output"),
          new DataFieldCategory("Heizungscheck.TextSeite3","HeatingCheck$Output"),
          new DataFieldCategory("Heizungscheck.ThermoAlt","HeatingCheck$Output"),
          new DataFieldCategory("Heizungscheck.ThermoNeu","HeatingCheck$Output"),
          new DataFieldCategory("Heizungscheck.Ventilationsverlust","HeatingCheck$Output"),
          new DataFieldCategory("Heizungscheck.Waermeschutzstandard","HeatingCheck$Output"),
  };

      /// <summary>
      /// Per-instance overrides that are checked after the main table, only for Euroklappe and
      /// Gastrotest. They move these four fields from System &gt; Boiler (or Installation) to
      /// System &gt; CoolingDevice. Both of those program types hide Boiler and Installation but
      /// not CoolingDevice, so the override is what keeps these fields visible there.
      /// </summary>
      public DataFieldCategory[] m_dataFieldCategoriesEK =
          {
              new DataFieldCategory("SystemBoilerManufacturer","System$CoolingDevice"),
              new DataFieldCategory("SystemBoilerType","System$CoolingDevice"),
              new DataFieldCategory("SystemBoilerYear","System$CoolingDevice"),
              new DataFieldCategory("SystemTelltaleNumber","System$CoolingDevice"),
          };

      #endregion

    #region Konstruktor

    /// <summary>
    /// Builds the whole dialog: it extends the field list, resolves and filters categories, fills
    /// the tree, then lays out the info area and buttons from the tree's edges. fieldsReport is
    /// read right away for its Count, so it must not be null. programType decides the hiding rules,
    /// whether the override table applies and, for Euroklappe, whether the override labels are
    /// reset.
    /// </summary>
    public DataFieldsDialog(ProgramType programType, FieldList fieldsReport, IArchiveTreeDescription treeDescription)
      {
        // Layout stays suspended while controls are created and sized, and is resumed once at the
        // end of the constructor.
        this.SuspendLayout();

        //Zusätzliche Felder initialisieren
        m_fieldsReport = new FieldList();
        // Copies each field by index, as name plus label, into a fresh FieldList. The additions
        // below therefore go only into the dialog's copy. i holds the count, read once, and j runs
        // from 0 to Count - 1.
        for (int i = fieldsReport.Count, j = 0; j < i; j++)
        {
          m_fieldsReport.AddField(fieldsReport.GetFieldName(j), fieldsReport.GetField(j));
        }

        for (int i = m_dataFieldCategories.Length, j = 0; j < i; j++)
        {
          // An empty label from GetField marks a table name the copy does not yet hold. Only those
          // names get a default label, so a label supplied by the caller is kept. Entries marked
          // "Hide" are added too; they simply never get a tree node. A name that appears twice in
          // the table is added only once, provided its first label is non-empty.
          if (m_fieldsReport.GetField(m_dataFieldCategories[j].Name).Length == 0)
          {
            // The default label comes from Fieldname.GetLocalizedName, called with an empty first
            // argument and the field name.
            m_fieldsReport.AddField(m_dataFieldCategories[j].Name, Fieldname.GetLocalizedName(String.Empty, m_dataFieldCategories[j].Name));
          }
        }

        // For Euroklappe only, the four override fields get their labels reset with SetField,
        // which replaces any label the caller supplied. Gastrotest uses the override categories
        // below but keeps whatever labels are already in the list.
        if (programType == ProgramType.Euroklappe)
        {
            for (int i = m_dataFieldCategoriesEK.Length, j = 0; j < i; j++)
            {
                // SetField is used rather than AddField because the loop above has already added
                // these names.
                m_fieldsReport.SetField(m_dataFieldCategoriesEK[j].Name, Fieldname.GetLocalizedName(String.Empty, m_dataFieldCategoriesEK[j].Name));
            }
        }

        //Icon aus Ressourcedatei laden
        m_rm = new ResourceManager("Obbera.Modules.Reporting.Obbera.Modules.Reporting", this.GetType().Assembly);

        // The icon is cast straight from the resource object named "ObberaIcon".
        Icon = (Icon)m_rm.GetObject("ObberaIcon"); 
        // Fixed dialog border, no maximize or minimize box and no taskbar entry, so the window
        // always keeps the size computed at the end of the constructor.
        FormBorderStyle = FormBorderStyle.FixedDialog;
        MaximizeBox = false;
        MinimizeBox = false;
        ShowInTaskbar = false;
        Location = new Point(0, 0);
        // With CenterParent, the form is centred on its owner when shown through ShowDialog, so
        // the Location set just above does not decide where it appears.
        StartPosition = FormStartPosition.CenterParent;
        // The window title comes from the resource key "Header.SelectDataField.Text".
        this.Text = Localize.GetText(m_rm, "Header.SelectDataField.Text");

        //Panel
        m_panel = new Panel();
        // Transparent background and Fill docking, so the panel always covers the client area
        // whatever size is set later.
        m_panel.BackColor = Color.Transparent;
        m_panel.Dock = DockStyle.Fill;
        this.Controls.Add(m_panel);

        //Icons
        ImageList il = new ImageList();

        // Both bitmaps are used as soon as they are loaded, so the resources "Bitmap.Folder16" and
        // "Bitmap.Text16" have to exist. The colour of the top-left pixel is treated as background
        // and made transparent, so that corner must hold the background colour. The folder image
        // is added first and gets index 0.
        Bitmap bmpFolder16 = (Bitmap)m_rm.GetObject("Bitmap.Folder16");
        bmpFolder16.MakeTransparent(bmpFolder16.GetPixel(0, 0));
        il.Images.Add(bmpFolder16);
        
        // The text image is added second and gets index 1. Folder nodes use ImageIndex 0 and
        // leaves use 1, so the order of the two Add calls must match those values.
        Bitmap bmpText16 = (Bitmap)m_rm.GetObject("Bitmap.Text16");
        bmpText16.MakeTransparent(bmpText16.GetPixel(0, 0));
        il.Images.Add(bmpText16);

        //TreeView-Objekt
        m_treeView = new TreeView();
        // The sorter is set before any node is added; the single Sort call after filling the tree
        // applies it to every level.
        m_treeView.TreeViewNodeSorter = new TreeNodeSorter();
        // The tree is fixed at 330 by 450 pixels at (10,10). The info area, both buttons and the
        // form's own width and height are all derived from its edges, so changing these numbers
        // moves the whole layout.
        m_treeView.Left = 10;
        m_treeView.Top = 10;
        m_treeView.Width = 330;
        m_treeView.Height = 450;
        // Assigning the image list makes the ImageIndex values 0 and 1 used below refer to the
        // folder and text bitmaps.
        m_treeView.ImageList = il;
        m_panel.Controls.Add(m_treeView);

        // For each field in the extended list: resolve its category and subcategory, apply the
        // hiding rules for the program type, then add a leaf under the matching folders, creating
        // those folders the first time they are needed.
        for (int i = m_fieldsReport.Count, j = 0; j < i; j++)
        {
          // tn ends up as the folder, top-level or subcategory, that receives this field's leaf.
          TreeNode tn = null;

          // Fields found in neither table keep these defaults, so any caller-defined field lands
          // directly under a "User" folder with no subcategory.
          string strCategory = "User";
          string strSubCategory = string.Empty;

          // Linear scan with an exact, case-sensitive name comparison; the first matching entry
          // decides and ends the scan.
          for (int k = m_dataFieldCategories.Length, l = 0; l < k; l++)
          {
            //Eigene Liste der Datenfelder enthält Eintrag mit Datenfeldname
            if (m_dataFieldCategories[l].Name == m_fieldsReport.GetFieldName(j))
            {
              //für Datenfeldnamen existiert vorgegebene Kategorie

              string[] categorys = m_dataFieldCategories[l].Category.Split( new Char [] {'$'} );
              // A one-part path sets only the category, and the subcategory stays empty. With '$',
              // the first two parts are used and any further parts are ignored. For example,
              // "Measurement$Pressure" gives category "Measurement" and subcategory "Pressure".
              if (categorys.Length == 1)
              {
                strCategory = categorys[0];
                break;
              }
              else
              {
                // Both values are set before breaking, so a field's subcategory always comes from
                // the same table entry as its category.
                strCategory = categorys[0];
                strSubCategory = categorys[1];
                break;
              }
            }
          }

          // Because this scan runs after the main one, a match here replaces the category found
          // there. For example, SystemBoilerType goes from System$Boiler to System$CoolingDevice.
          // A one-part override would replace only the category and keep the subcategory from the
          // main table; every current override has two parts.
          if (programType == ProgramType.Euroklappe || programType == ProgramType.Gastrotest)
            {
              for (int k = m_dataFieldCategoriesEK.Length, l = 0; l < k; l++)
                {
                  //Eigene Liste der Datenfelder enthält Eintrag mit Datenfeldname
                  if (m_dataFieldCategoriesEK[l].Name == m_fieldsReport.GetFieldName(j))
                    {
                      //für Datenfeldnamen existiert vorgegebene Kategorie

                      string[] categorysEK = m_dataFieldCategoriesEK[l].Category.Split(new Char[] { '$' });
                      // The same two-way split as for the main table, applied to the override
                      // path.
                      if (categorysEK.Length == 1)
                        {
                          strCategory = categorysEK[0];
                          break;
                        }
                      else
                        {
                          strCategory = categorysEK[0];
                          strSubCategory = categorysEK[1];
                          break;
                        }
                    }
                }
            }

          // Hiding rules for each program type, applied to the resolved path. Program types
          // without a case here show every category except entries marked "Hide" in the table.
          // Every test in the chains below sets "Hide", so for each field only whether any test
          // matches makes a difference.
          switch (programType)
            {
              // In Heizungscheck, Customer fields are first moved to a top-level folder named
              // "Folder", captioned from "Category.Folder.Text". They have no subcategory, so the
              // chain below leaves them visible.
              case ProgramType.Heizungscheck:
                if (strCategory == "Customer")
                  strCategory = "Folder";

                // Heizungscheck hides the whole HeatingCheck category and the listed
                // subcategories. That removes pressure, refrigeration, cooling, boiler, furnace
                // and installation fields, while Address, Flow, SpecialData and the input-field
                // groups stay visible.
                if (strCategory == "HeatingCheck")
                  strCategory = "Hide";
                else if (strSubCategory == "Refrigeration")
                  strCategory = "Hide";
                else if (strSubCategory == "Pressure")
                  strCategory = "Hide";
                else if (strSubCategory == "CoolingDevice")
                  strCategory = "Hide";
                else if (strSubCategory == "Boiler")
                  strCategory = "Hide";
                else if (strSubCategory == "Furnace")
                  strCategory = "Hide";
                else if (strSubCategory == "Installation")
                  strCategory = "Hide";
                else if (strSubCategory == "CoolingProtocol")
                  strCategory = "Hide";

                break;
              // PreciTest hides the listed subcategories. HeatingCheck fields have the
              // subcategories Input and Output, so they pass all the subcategory tests and reach
              // the last clause. That clause hides them unless the current culture's LCID is
              // exactly 1031.
              case ProgramType.PreciTest:
                if (String.Compare(strSubCategory, "SpecialData") == 0)
                  strCategory = "Hide";
                else if (String.Compare(strSubCategory, "InputFields") == 0)
                  strCategory = "Hide";
                else if (String.Compare(strSubCategory, "InputFields16") == 0)
                  strCategory = "Hide";
                else if (String.Compare(strSubCategory, "CoolingDevice") == 0)
                  strCategory = "Hide";
                else if (String.Compare(strSubCategory, "Refrigeration") == 0)
                  strCategory = "Hide";
                else if (String.Compare(strSubCategory, "Flow") == 0)
                  strCategory = "Hide";
                else if (String.Compare(strSubCategory, "InstallationEE") == 0)
                  strCategory = "Hide";
                else if (String.Compare(strSubCategory, "CoolingProtocol") == 0)
                  strCategory = "Hide";
                else if (String.Compare(strCategory, "HeatingCheck") == 0 && System.Globalization.CultureInfo.CurrentCulture.LCID != 1031)
                  strCategory = "Hide";

                break;
              // Gastrotest always hides HeatingCheck and then hides the listed subcategories.
              // Boiler and Installation are among them, but the four override fields were moved to
              // CoolingDevice above, which is not on this list, so they stay visible.
              case ProgramType.Gastrotest:
                if (strCategory == "HeatingCheck")
                  strCategory = "Hide";

                if (String.Compare(strSubCategory, "SpecialData") == 0)
                  strCategory = "Hide";
                else if (String.Compare(strSubCategory, "InputFields") == 0)
                  strCategory = "Hide";
                else if (String.Compare(strSubCategory, "InputFields16") == 0)
                  strCategory = "Hide";
                else if (String.Compare(strSubCategory, "SpecialData") == 0)
                  strCategory = "Hide";
                else if (String.Compare(strSubCategory, "Fuel") == 0)
                  strCategory = "Hide";
                else if (String.Compare(strSubCategory, "Flow") == 0)
                  strCategory = "Hide";
                else if (String.Compare(strSubCategory, "Fluegas") == 0)
                  strCategory = "Hide";
                else if (String.Compare(strSubCategory, "Pressure") == 0)
                  strCategory = "Hide";
                else if (String.Compare(strSubCategory, "Furnace") == 0)
                  strCategory = "Hide";
                else if (String.Compare(strSubCategory, "Boiler") == 0)
                  strCategory = "Hide";
                else if (String.Compare(strSubCategory, "Installation") == 0)
                  strCategory = "Hide";
                else if (String.Compare(strSubCategory, "InstallationEE") == 0)
                  strCategory = "Hide";
                else if (String.Compare(strSubCategory, "PressureProtocol") == 0)
                  strCategory = "Hide";

                break;
              // Euroklappe uses the same hide list as Gastrotest, so here too the four override
              // fields survive under System > CoolingDevice, with the labels reset near the start
              // of the constructor.
              case ProgramType.Euroklappe:
                if (strCategory == "HeatingCheck")
                  strCategory = "Hide";

                if (String.Compare(strSubCategory, "SpecialData") == 0)
                  strCategory = "Hide";
                else if (String.Compare(strSubCategory, "InputFields") == 0)
                  strCategory = "Hide";
                else if (String.Compare(strSubCategory, "InputFields16") == 0)
                  strCategory = "Hide";
                else if (String.Compare(strSubCategory, "SpecialData") == 0)
                  strCategory = "Hide";
                else if (String.Compare(strSubCategory, "Fuel") == 0)
                  strCategory = "Hide";
                else if (String.Compare(strSubCategory, "Flow") == 0)
                  strCategory = "Hide";
                else if (String.Compare(strSubCategory, "Fluegas") == 0)
                  strCategory = "Hide";
                else if (String.Compare(strSubCategory, "Pressure") == 0)
                  strCategory = "Hide";
                else if (String.Compare(strSubCategory, "Furnace") == 0)
                  strCategory = "Hide";
                else if (String.Compare(strSubCategory, "Boiler") == 0)
                  strCategory = "Hide";
                else if (String.Compare(strSubCategory, "Installation") == 0)
                  strCategory = "Hide";
                else if (String.Compare(strSubCategory, "InstallationEE") == 0)
                  strCategory = "Hide";
                else if (String.Compare(strSubCategory, "PressureProtocol") == 0)
                  strCategory = "Hide";

                break;
              // TesloTest hides HeatingCheck and the listed subcategories, which include
              // CoolingDevice and Pressure. It does not use the override table, so the boiler
              // fields stay visible under System > Boiler.
              case ProgramType.TesloTest:
                if (strCategory == "HeatingCheck")
                  strCategory = "Hide";

                if (String.Compare(strSubCategory, "SpecialData") == 0)
                  strCategory = "Hide";
                else if (String.Compare(strSubCategory, "InputFields") == 0)
                  strCategory = "Hide";
                else if (String.Compare(strSubCategory, "InputFields16") == 0)
                  strCategory = "Hide";
                else if (String.Compare(strSubCategory, "CoolingDevice") == 0)
                  strCategory = "Hide";
                else if (String.Compare(strSubCategory, "Refrigeration") == 0)
                  strCategory = "Hide";
                else if (String.Compare(strSubCategory, "Flow") == 0)
                  strCategory = "Hide";
                else if (String.Compare(strSubCategory, "Pressure") == 0)
                  strCategory = "Hide";
                else if (String.Compare(strSubCategory, "InstallationEE") == 0)
                  strCategory = "Hide";
                else if (String.Compare(strSubCategory, "CoolingProtocol") == 0)
                  strCategory = "Hide";

                break;
            }

          // Hidden fields get no node at all, so they cannot be selected or preselected through
          // ActualField, although they remain in m_fieldsReport.
          if (strCategory != "Hide")
          {
            //Kategorie auf höchster Ebene suchen, falls vorhanden
            foreach (TreeNode t in m_treeView.Nodes)
            {
              // Top-level folders are matched on Name, which holds the raw category key such as
              // "Measurement", not the localized caption.
              if (t.Name == strCategory)
              {
                tn = t;
                break;
              }
            }

            // The first field of a category creates its folder, and later fields of the same
            // category reuse it through the search above.
            if (tn == null)
            {
              //Kategorie auf höchster Ebene neu anlegen
              tn = new TreeNode();
              // Folders use image 0, the folder bitmap, whether or not they are selected.
              tn.ImageIndex = 0;
              tn.SelectedImageIndex = 0;
              tn.Name = strCategory;
              // The caption key is built from the category name. For example, "Measurement" reads
              // "Category.Measurement.Text".
              tn.Text = Localize.GetText(m_rm, "Category."+ strCategory+ ".Text");
              m_treeView.Nodes.Add(tn);
            }

            // Fields with an empty subcategory are placed directly under the top-level folder.
            if (strSubCategory.Length > 0)
            {
              //Unterkategorie suchen, falls vorhanden
              TreeNode subNode = null;
              foreach (TreeNode t in tn.Nodes)
              {
                // Only child nodes that already have children count as subcategory folders, so a
                // leaf whose field name equals the subcategory name is never taken for a folder. A
                // new subcategory folder gets its first leaf right after it is created, so
                // existing folders always pass this test.
                if (t.Nodes.Count != 0 && t.Name == strSubCategory)
                {
                  subNode = t;
                  break;
                }
              }

              // An existing subcategory folder becomes the target for this field's leaf.
              if (subNode != null)
              {
                tn = subNode;
              }
              else
              {
                //Unterkategorie neu anlegen
                TreeNode node = tn;

                // The new subcategory folder is added under the top-level folder kept in node and
                // becomes tn, so the leaf below goes inside it.
                tn = new TreeNode();
                tn.ImageIndex = 0;
                tn.SelectedImageIndex = 0;
                tn.Name = strSubCategory;
                // The caption key is built like the top-level one. For example, "Pressure" reads
                // "Category.Pressure.Text".
                tn.Text = Localize.GetText(m_rm, "Category."+ strSubCategory+ ".Text");
                node.Nodes.Add(tn);
              }
            }

            //Datenfeld unterhalb der Kategorien anlegen
            TreeNode child = new TreeNode();
            // Name keeps the full field name, including any "$01" suffix, so the two variants of a
            // field remain separate nodes.
            child.Name = m_fieldsReport.GetFieldName(j);
            child.ImageIndex = 1;
            child.SelectedImageIndex = 1;
            // The leaf shows the label stored in m_fieldsReport, which is either the caller's
            // label or the localized default added above.
            child.Text = m_fieldsReport.GetField(j);
            string fieldName = m_fieldsReport.GetFieldName(j);
            // Tag holds the field name with every "$01" removed. For example,
            // "SystemFactoryNumber$01" gets the Tag "SystemFactoryNumber". The selection handler,
            // ActualField and both name properties all work on this Tag, so the suffixed field and
            // its base field report the same international name.
            fieldName = fieldName.Replace("$01", string.Empty);
            child.Tag = fieldName;
            // Leaves use image 1, the text bitmap, and are added to whichever folder tn ended up
            // as.
            tn.Nodes.Add(child);
          }
        }

        // One sort after every node exists; the order of siblings at each level comes from
        // TreeNodeSorter.
        m_treeView.Sort();
        // The handler is attached only after the tree is filled and sorted, so building the tree
        // never runs it. Later selections, including those made through ActualField, do.
        m_treeView.AfterSelect += new TreeViewEventHandler(OnTreeViewClick);


        //Info-Button auf der Oberfläche anlegen
        m_infoField = new Button();
        // The info area has the tree's left edge and width and sits 10 pixels below the tree. With
        // the tree's bottom at 460, it spans 470 to 520.
        m_infoField.Left = m_treeView.Left;
        m_infoField.Width = m_treeView.Width;
        m_infoField.Top = m_treeView.Bottom + 10;
        m_infoField.Height = 50;
        // It starts with the localized "no information" text until a field is selected.
        m_infoField.Text = Localize.GetText(m_rm, "Info.NoFieldInfo.Text");
        m_panel.Controls.Add(m_infoField);


        m_buttonOK = new Button();
        // The OK and Cancel captions are fixed English strings, not looked up through the resource
        // manager.
        m_buttonOK.Text = "OK";
        // Starts disabled; only the selection handler enables it, once a leaf is selected.
        m_buttonOK.Enabled = false;
        m_buttonOK.Left = m_treeView.Left;
        // OK sits 10 pixels below the info area, at top 530 with the layout above.
        m_buttonOK.Top = m_infoField.Bottom + 10;
        m_buttonOK.Click += new EventHandler(OnButtonOK);
        m_panel.Controls.Add(m_buttonOK);

        m_buttonCancel = new Button();
        m_buttonCancel.Text = "Cancel";
        // Cancel sits 15 pixels to the right of OK, on the same row.
        m_buttonCancel.Location = new Point(m_buttonOK.Right + 15, m_buttonOK.Top);
        m_buttonCancel.Click += new EventHandler(OnButtonCancel);
        m_panel.Controls.Add(m_buttonCancel);

        // Width is the tree's right edge plus 24, so 340 + 24 = 364. Height is OK's bottom plus
        // 40, measured from OK's top of 530 plus its height.
        this.Width = m_treeView.Right + 24;
        this.Height = m_buttonOK.Bottom + 40;

        // Enter goes through the OK button and Escape through Cancel.
        AcceptButton = m_buttonOK;
        CancelButton = m_buttonCancel;

        // Resumes the layout suspended at the start of the constructor, after every control has
        // been added and sized.
        this.ResumeLayout();
      }

    #endregion

    #region Properties

    /// <summary>
    /// Preselects a field by its international name, the Tag value without "$01". Set it after
    /// construction; since the selection handler is already attached, a match also updates the info
    /// text and enables OK. If nothing matches, the current selection is left as it is. There is no
    /// getter; InternationalName reads the selection back.
    /// </summary>
    public string ActualField
      {
        set
        {
          // Searches only the two levels where leaves can sit: directly under a category, and
          // under a subcategory. It returns at the first match in the tree's current order, so
          // when a base field and its "$01" variant are both visible, whichever comes first is
          // selected.
          foreach (TreeNode t in m_treeView.Nodes)
          {
            foreach (TreeNode t2 in t.Nodes)
            {
              // Subcategory folders have no Tag, so the cast gives null and they never match a
              // name; their children are searched next.
              string s = (string)t2.Tag;
              if (s == value)
              {
                m_treeView.SelectedNode = t2;
                return;
              }
              foreach (TreeNode t3 in t2.Nodes)
              {
                string s2 = (string)t3.Tag;
                if (s2 == value)
                {
                  m_treeView.SelectedNode = t3;
                  return;
                }
              }
            }
          }
        }
      }

    #endregion

    #region Eventhandler

    /// <summary>
    /// Sets DialogResult.OK before closing, so a caller of ShowDialog can check the result and then
    /// read the name properties.
    /// </summary>
    private void OnButtonOK(object sender, EventArgs e)
      {
        DialogResult = DialogResult.OK;
        Close();
      }

    /// <summary>
    /// Sets DialogResult.Cancel and closes; the selection stays readable, so callers should check
    /// the result first.
    /// </summary>
    private void OnButtonCancel(object sender, EventArgs e)
      {
        DialogResult = DialogResult.Cancel;
        Close();
      }

    /// <summary>
    /// Runs after every selection change. Folders have no Tag, so selecting one disables OK.
    /// Selecting a leaf shows its description and enables OK.
    /// </summary>
    private void OnTreeViewClick(object sender, TreeViewEventArgs e)
      {
        // With no node selected, OK is disabled and the info text is left unchanged.
        if (m_treeView.SelectedNode == null)
        {
          m_buttonOK.Enabled = false;
          return;
        }

        // A folder node is selected here. OK is disabled and the info area keeps the text of the
        // last field shown.
        if (m_treeView.SelectedNode.Tag == null)
        {
          m_buttonOK.Enabled = false;
          return;
        }

        string firstField = (string) m_treeView.SelectedNode.Tag;
        // The description is looked up by international name, without "$01", with an empty first
        // argument.
        string text = Fieldname.GetFieldInformation(String.Empty, firstField);

        // An empty description falls back to the localized text from "Info.NoFieldInfo.Text".
        if (text.Length == 0)
        {
          m_infoField.Text = Localize.GetText(m_rm, "Info.NoFieldInfo.Text");
        }
        else
        {
          m_infoField.Text = text;
        }

        // Reached only for leaf nodes, which all carry a Tag.
        m_buttonOK.Enabled = true;
      }


    #endregion

    #region Properties

    /// <summary>
    /// The selected node's Tag, which is the field name without "$01". It is null when nothing is
    /// selected and also when a folder is selected. After OK it always names a field, because OK is
    /// enabled only for leaves.
    /// </summary>
    public string InternationalName
      {
        get
        {
          // No selection gives null rather than an exception.
          if (m_treeView.SelectedNode == null)
            return null;

          string s = (string) m_treeView.SelectedNode.Tag;
          return s;
        }
      }

      /// <summary>
      /// Looks up the label in m_fieldsReport by the Tag. For a "$01" field this returns the label
      /// stored for the base name; for example, selecting SystemTelltaleNumber$01 returns
      /// GetField("SystemTelltaleNumber").
      /// </summary>
      public string LocalizedName
      {
          get
          {
              // No selection gives null.
              if (m_treeView.SelectedNode == null)
                  return null;

              string s = (string)m_treeView.SelectedNode.Tag;
              // Reads from the dialog's extended copy, so fields the caller did not supply still
              // return their localized default label.
              return m_fieldsReport.GetField(s);
          }
      }

      /// <summary>
      /// Sets a client size of 347 by 460 pixels and the form name, inside its own layout suspend
      /// and resume pair.
      /// </summary>
      private void InitializeComponent()
      {
          this.SuspendLayout();
          // 
          // DataFieldsDialog
          // 
          this.ClientSize = new System.Drawing.Size(347, 460);
          this.Name = "DataFieldsDialog";
          this.ResumeLayout(false);

      }
    #endregion
    }
}
