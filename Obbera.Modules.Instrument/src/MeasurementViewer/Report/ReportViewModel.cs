/*
 * Builds the report tab of the measurement viewer. When the tab is selected, it reads the report
 * template named by the database configuration and collects field values from the archive nodes,
 * the protocol and the viewer's grouped measurement info into a FieldList. The report writer then
 * produces a document, which is published to a temporary XPS file and shown. The program type
 * chooses between the EasyClimate field set and the other one. Charts and the data table are
 * supplied through events the report raises while writing. The document stays cached until the tab
 * loses selection, and SaveCmd publishes it as PDF or XPS.
 */
using NodeType = Obbera.Base.StructureDescription.NodeType;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Resources;
using System.Windows.Documents;
using Common.Logging;
using Infragistics.Documents.Reports.Report;
using Microsoft.Win32;
using Obbera.Base;
using Obbera.Base.StructureDescription;
using Obbera.BusinessObjects.Archive.Interfaces;
using Obbera.BusinessObjects.Instrument.Interfaces;
using Obbera.BusinessObjects.Measurement;
using Obbera.BusinessObjects.Measurement.Interfaces;
using Obbera.DataAccess.Interfaces;
using Obbera.Framework.Archive.BL.Interfaces;
using Obbera.Framework.Archive.BL.Interfaces.Description.Parameters;
using Obbera.Library.Measurement;
using Obbera.Report;
using ProgramType=Obbera.Base.ProgramType;
using System.Windows.Controls;
using Obbera.Modules.Explorer;
using ObberaTabItem=GalteDor.ObberaTabItem;

namespace Obbera.Modules.Instrument.MeasurementViewer.Report
{
    public class ReportViewModel : OnlineViewModel
    {
        #region static

        private static readonly ILog Log = LogManager.GetCurrentClassLogger();

        #endregion static

        #region Fields (9)

        private readonly IDatabase _database;
        /// <summary>
        /// Source of the comment and row count and, outside EasyClimate, of times, instrument,
        /// serial number and refrigerant data; the default data table is also built from it.
        /// </summary>
        private readonly IProtocol _protocol;
        /// <summary>
        /// Supplies the main chart and legend images; when it is an RltViewModel, its grid can also
        /// become the report table.
        /// </summary>
        private readonly IReportRequirements _reportRequirements;
        /// <summary>
        /// Optional second chart source, set only by the six-argument constructor. Its presence
        /// also keeps an RltViewModel's grid from being used as the table.
        /// </summary>
        private readonly IReportRequirements _reportRequirementsPmvPpd;
        /// <summary>
        /// Gives the selected archive nodes, the explorer's tree description and the grouped
        /// measurement info that the field builders read.
        /// </summary>
        private readonly MeasurementViewerParameter _viewerParameter;
        private IDocumentPaginatorSource _document;
        /// <summary>
        /// The generated report, kept while the tab stays selected. Null means the next selection
        /// builds it again and CanSave is false.
        /// </summary>
        private Infragistics.Documents.Reports.Report.Report _reportDocument;
        /// <summary>
        /// The open XPS package behind Document; it is closed and its temporary file deleted only
        /// when a newer package replaces it.
        /// </summary>
        private System.Windows.Xps.Packaging.XpsDocument _xpsDocument;
        private string _xpsFilename;
        private System.Windows.Input.ICommand _saveCmd;
        /// <summary>
        /// Chooses between the EasyClimate and the other field set in GetAllFields and is passed on
        /// to the report.
        /// </summary>
        private  ProgramType _programType;
        #endregion Fields

        #region Constructors

        /// <summary>
        /// Adds the source of the PMV/PPD chart; everything else is set by the five-argument
        /// constructor it chains to.
        /// </summary>
        public ReportViewModel(IProtocol protocol, IDatabase database, MeasurementViewerParameter viewerParameter,
            IReportRequirements reportRequirements, IReportRequirements reportRequirementsPmvPpd,
            ProgramType programType)
            : this(protocol, database, viewerParameter, reportRequirements, programType)
        {
            _reportRequirementsPmvPpd = reportRequirementsPmvPpd;
        }

        /// <summary>
        /// Creates the tab and its view; no report is built until SelectedIndex reports this tab as
        /// selected.
        /// </summary>
        public ReportViewModel(IProtocol protocol, IDatabase database, MeasurementViewerParameter viewerParameter,
            IReportRequirements reportRequirements, ProgramType programType)
            : base(ResourceHandler.GetResourceManager())
        {
            _viewerParameter = viewerParameter;
            _protocol = protocol;
            _database = database;
            _reportRequirements = reportRequirements;
           _programType= programType;
            CreateCommandProperties();
           

            InfoText = localize["Info.Report.Text"];
            ObberaTabItem = new ObberaTabItem {Header = localize["Tab.Report.Text"]};

            var contentControl = new ReportView {DataContext = this};

            ObberaTabItem.Content = contentControl;
        }

        #endregion Constructors

        #region Properties (2)

        /// <summary>
        /// Name of the probe node met while walking the archive path. Only the EasyClimate path
        /// sets it, and Save proposes it as the file name.
        /// </summary>
        private string _pointName;

        /// <summary>
        /// Bound to the report viewer; holds the fixed document sequence of the latest XPS file.
        /// </summary>
        public IDocumentPaginatorSource Document
        {
            get { return _document; }
            set
            {
                _document = value;
                OnPropertyChanged("Document");
            }
        }

        public System.Windows.Input.ICommand SaveCmd
        {
            get { return _saveCmd; }
            set { _saveCmd = value; OnPropertyChanged("SaveCmd"); }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Copies the image into a new Bitmap, because a Bitmap built from a stream needs that
        /// stream for its whole life. The copy has no such tie, so the stream is closed here, and
        /// callers hand over ownership of the stream.
        /// </summary>
        private static Bitmap BitmapFromStream(Stream stream)
        {
            Bitmap image;
            using (var source = new Bitmap(stream))
            {
                image = new Bitmap(source);
            }
            stream.Close();
            stream.Dispose();
            return image;
        }

        /// <summary>
        /// SaveCmd can run only while a generated report is cached.
        /// </summary>
        private  bool CanSave()
        {
            return _reportDocument != null;
        }

        private  void CreateCommandProperties()
        {
            SaveCmd = new RelayCommand(Save, o => CanSave());
        }

        /// <summary>
        /// Takes draft report and fills it with measurement data.
        /// </summary>
        internal  void FillReportWithData(TReport report, bool emptyAsPoint = false)
        {
            // The template value from the configuration also serves as the measure type for
            // GetAllFields. Every report field is then resolved against that list, with
            // emptyAsPoint passed on unchanged.
            var config = new DB.Config(_database);
            var template = config.ReportTemplate;

            // Filling the template with extracted data
            FieldList fieldPages = GetAllFields(template);
            foreach (var rField in report.ReportFields)
            {
                FieldHelper.TranslateDataField(fieldPages, rField, emptyAsPoint);
            }
        }

        /// <summary>
        /// Reads the template and fills it. If no report is cached, it also writes the report,
        /// publishes it to a new temporary XPS file and shows that. The chart and table handlers
        /// are hooked before ReadTemplate, so the writer can ask for them. Any exception while
        /// writing or publishing is logged and drops the cached report, so the next selection tries
        /// again. An out-of-memory error while writing shows message 24035 instead.
        /// </summary>
        private  void GenerateReport()
        {
            Log.Info("ReportViewModel::GenerateReport");

            var config = new DB.Config(_database);
            var template = config.ReportTemplate;

            var templateName = template.ToString();
            // The resource path is "MeasureData." followed by the template value's text; a
            // template value of 2 reads "MeasureData.2".
            string templatePath = "MeasureData." + templateName;

            var report = new TReport(_database, _programType);
            report.ChartNeeded += OnChartNeeded;
            report.PmvPpdChartNeeded += OnPmvPpdChartNeeded;
            report.TableNeeded += OnTableNeeded;
            // A failed read only logs; the Document shown before stays in place.
            if (!report.ReadTemplate(templatePath, ReportType.PrintReport))
            {
                Log.Info("ReadTemplate returned false *******************************");
                return;
            }
            FillReportWithData(report);

            try
            {
                var wPdf = new PDFWriter(report);
                // With a cached report nothing is rebuilt, although the template is still read and
                // filled above.
                if (_reportDocument == null)
                {
                    try
                    {
                        // GetAllFields runs again here, so the writer gets a freshly built list
                        // instead of the one used to fill the report fields.
                        _reportDocument = wPdf.MakeReport(GetAllFields(template), true);
                    }

                    catch (OutOfMemoryException)
                    {
                        ErrorBox.ShowError(localize.ResourceManager, 24035);
                        return;
                    }


                    // Each build publishes to a new temporary file name, then opens that file
                    // read-only as the displayed package.
                    var filename = TFile.GetTempFileName("Report#.xps");
                    _reportDocument.Publish(filename, FileFormat.XPS);
                    var xpsd = new System.Windows.Xps.Packaging.XpsDocument(filename, FileAccess.Read);
                    // The old package is swapped out first and closed only after Document points
                    // at the new sequence; its temporary file is deleted afterwards.
                    var previousXps = _xpsDocument;
                    var previousFile = _xpsFilename;
                    _xpsDocument = xpsd;
                    _xpsFilename = filename;

                    Document = xpsd.GetFixedDocumentSequence();
                    if (previousXps != null)
                    {
                        previousXps.Close();
                        File.Delete(previousFile);
                    }
                }
            }
            catch (Exception e)
            {
                Log.Info("Generating reports failed " + e.Message + " " + e.StackTrace);
                // not kept, so the next visit of the tab makes the report again
                _reportDocument = null;
            }
        }

        /// <summary>
        /// EasyClimate takes its fields from the archive path and the grouped measurement info;
        /// every other program type takes the customer, system and refrigerant path, which receives
        /// iMeasureType.
        /// </summary>
        internal FieldList GetAllFields(int iMeasureType)
        {
            if (_programType == ProgramType.EasyClimate)
            {
                return AddEasyClimateFields();
            }
            return AddEasyKoolFields(iMeasureType);
        }

        /// <summary>
        /// Builds the EasyClimate list in a fixed order: archive node fields, then one block per
        /// group found in AdditionalMeasurementInfo, then print dates and owner data. A null
        /// AdditionalMeasurementInfo skips every group, because ?. yields null and null == true is
        /// false. Within a group, only keys present in its dictionary become fields.
        /// </summary>
        private FieldList AddEasyClimateFields()
        {
            var config = new DB.Config(_database);
            var fieldPages = new FieldList();
            AddEasyClimateArchiveNodeFields(fieldPages);

            Dictionary<string, string> dic;
            // The measure site group fills the MProt.* fields; the name comes from the entry
            // stored under the group's own node key.
            if (_viewerParameter.AdditionalMeasurementInfo?.Groups.ContainsKey("Enum.Archive.KlimaNode.MeasureSite") == true)
            {
                dic = _viewerParameter.AdditionalMeasurementInfo.Groups["Enum.Archive.KlimaNode.MeasureSite"];
                AddDataField(ref fieldPages, "MProt.Name", dic, "Enum.Archive.KlimaNode.MeasureSite");
                AddDataField(ref fieldPages, "MProt.Ansprechpartner", dic, "Enum.Archive.Klima.StringAttribute.MeasureSitesContact");
                AddDataField(ref fieldPages, "MProt.Straße", dic, "Enum.Archive.Klima.StringAttribute.MeasureSitesStreet");
                AddDataField(ref fieldPages, "MProt.Plz", dic, "Enum.Archive.Klima.StringAttribute.MeasureSitesZIPCode");
                AddDataField(ref fieldPages, "MProt.Ort", dic, "Enum.Archive.Klima.StringAttribute.MeasureSitesCity");
                AddDataField(ref fieldPages, "MProt.Auftragsnummer", dic, "Enum.Archive.Klima.StringAttribute.MeasureSitesOrderNumber");
            }

            // Becomes true only when the measuring point group states a rectangular geometry. The
            // RLT folder block reads it to choose two-line rectangle values over single circle
            // values; without a measuring point group it stays false.
            var setGeometries = false;
            if (_viewerParameter.AdditionalMeasurementInfo?.Groups.ContainsKey("Enum.Archive.KlimaNode.MeasuringPoint") == true)
            {
                dic = _viewerParameter.AdditionalMeasurementInfo.Groups["Enum.Archive.KlimaNode.MeasuringPoint"];
                AddDataField(ref fieldPages, "PProt.Name", dic, "Enum.Archive.KlimaNode.MeasuringPoint");

                // The last argument localizes the stored value, so these entries hold resource
                // keys rather than display text.
                AddDataField(ref fieldPages, "P.TemperaturText", dic, "Enum.Archive.Klima.BoolAttribute.TemperaturMeasured", true);
                AddDataField(ref fieldPages, "P.Temperatur", dic, "Enum.Archive.Klima.FloatAttribute.Temperatur");
                AddDataField(ref fieldPages, "P.TemperaturConverted", dic, "Enum.Archive.Klima.FloatAttribute.TemperaturConverted");
                AddDataField(ref fieldPages, "P.TemperaturUnit", dic, "Enum.Archive.Klima.FloatAttribute.TemperaturUnit");
                AddDataField(ref fieldPages, "P.HumidityText", dic, "Enum.Archive.Klima.BoolAttribute.RelativeHumidityMeasured", true);
                AddDataField(ref fieldPages, "P.Relative_Feuchte", dic, "Enum.Archive.Klima.FloatAttribute.RelativeHumidity");

                AddDataField(ref fieldPages, "P.PressureText", dic, "Enum.Archive.Klima.BoolAttribute.AbsolutePressureMeasured", true);
                AddDataField(ref fieldPages, "P.Absolutdruck", dic, "Enum.Archive.Klima.FloatAttribute.AbsolutePressure");
                // For these fields the dictionary key is the field name itself.
                AddDataField(ref fieldPages, "P.AbsolutPressureConverted", dic, "P.AbsolutPressureConverted");
                AddDataField(ref fieldPages, "P.AbsolutPressureUnit", dic, "P.AbsolutPressureUnit");

                AddDataField(ref fieldPages, "P.Volumenstromkorrekturfaktor", dic, "Enum.Archive.Klima.FloatAttribute.FlowRateCorrectionFactor");
                AddDataField(ref fieldPages, "P.Staurohrfaktor", dic, "Enum.Archive.Klima.FloatAttribute.PitotFactor");
                AddDataField(ref fieldPages, "P.Elektrische_Leistung", dic, "Enum.Archive.Klima.FloatAttribute.ElectricPower");
                AddDataField(ref fieldPages, "P.Elektrische_LeistungKW", dic, "Enum.Archive.Klima.FloatAttribute.ElectricPowerKW");
                AddDataField(ref fieldPages, "P.Elektrische_LeistungBTUh", dic, "Enum.Archive.Klima.FloatAttribute.ElectricPowerBTUh");

                AddDataField(ref fieldPages, "P.Geometry", dic, "Enum.Archive.Klima.IntegerAttribute.Geometry", true);
                // Adds the dimension caption, values, converted values and units for a rectangle
                // or a circle before the single dimension fields below.
                setGeometries = SetGeometryAttributes(ref fieldPages, dic);
                AddDataField(ref fieldPages, "P.Diameter", dic, "Enum.Archive.Klima.FloatAttribute.Diameter");
                AddDataField(ref fieldPages, "P.RectangleASideLength", dic, "Enum.Archive.Klima.FloatAttribute.RectangleASideLength");
                AddDataField(ref fieldPages, "P.RectangleBSideLength", dic, "Enum.Archive.Klima.FloatAttribute.RectangleBSideLength");
                AddDataField(ref fieldPages, "P.RectangleASideLengthConverted", dic, "Enum.Archive.Klima.FloatAttribute.RectangleASideLengthConverted");
                AddDataField(ref fieldPages, "P.RectangleBSideLengthConverted", dic, "Enum.Archive.Klima.FloatAttribute.RectangleBSideLengthConverted");
                AddDataField(ref fieldPages, "P.DiameterConverted", dic, "Enum.Archive.Klima.FloatAttribute.DiameterConverted");
                AddDataField(ref fieldPages, "P.Area", dic, "P.Area");
                AddDataField(ref fieldPages, "P.AreaConverted", dic, "P.AreaConverted");
                AddDataField(ref fieldPages, "P.Dimension.Units", dic, "P.Dimension.Units");
                AddDataField(ref fieldPages, "P.AreaConverted.Unit", dic, "P.AreaConverted.Unit");
                AddDataField(ref fieldPages, "P.Length.Unit", dic, "P.Length.Unit");
                AddDataField(ref fieldPages, "P.KFactor", dic, "Enum.Archive.Klima.FloatAttribute.KFactor");
                AddDataField(ref fieldPages, "P.KFactorConverted", dic, "Enum.Archive.Klima.FloatAttribute.KFactorConverted");
                AddDataField(ref fieldPages, "P.KFactorUnit", dic, "Enum.Archive.Klima.FloatAttribute.KFactorUnit");
                AddDataField(ref fieldPages, "P.AirDensity", dic, "P.AirDensity");
                AddDataField(ref fieldPages, "P.AirDensityConverted", dic, "P.AirDensityConverted");
                AddDataField(ref fieldPages, "P.AirDensityUnit", dic, "P.AirDensityUnit");
            }

            if (_viewerParameter.AdditionalMeasurementInfo?.Groups.ContainsKey("Enum.Archive.KlimaNode.NETMeasurement") == true)
            {
                dic = _viewerParameter.AdditionalMeasurementInfo.Groups["Enum.Archive.KlimaNode.NETMeasurement"];
                // NET and its unit are always read from the group; the CET and radiant temperature
                // pairs below depend on their values being present.
                AddDataField(ref fieldPages, "NET.NET", dic, "NET.NET");
                AddDataField(ref fieldPages, "NET.NETUnit", dic, "NET.NETUnit");
                // CET fields appear only when the group has NET.CET. The caption is then added to
                // the group's own dictionary if absent, so later builds from the same info find it
                // already present.
                if (dic.ContainsKey("NET.CET"))
                {
                    AddDataField(ref fieldPages, "NET.CET", dic, "NET.CET");
                    AddDataField(ref fieldPages, "NET.CETUnit", dic, "NET.CETUnit");

                    if (!dic.ContainsKey("NET.CETText"))
                    {
                        dic.Add("NET.CETText", localize["NET.CETTextInserted"]);
                    }
                    AddDataField(ref fieldPages, "NET.CETText", dic, "NET.CETText");
                }

                AddDataField(ref fieldPages, "NET.AirTemperature", dic, "NET.AirTemperature");
                AddDataField(ref fieldPages, "NET.AirTemperatureUnit", dic, "NET.AirTemperatureUnit");
                AddDataField(ref fieldPages, "NET.WetTemperature", dic, "NET.WetTemperature");
                AddDataField(ref fieldPages, "NET.WetTemperatureUnit", dic, "NET.WetTemperatureUnit");

                // Radiant temperature works the same way, with localize["NET.RadTemperature"] as
                // the caption inserted into the dictionary.
                if (dic.ContainsKey("NET.RadTemperature"))
                {
                    AddDataField(ref fieldPages, "NET.RadTemperature", dic, "NET.RadTemperature");
                    AddDataField(ref fieldPages, "NET.RadTemperatureUnit", dic, "NET.RadTemperatureUnit");
                    if (!dic.ContainsKey("NET.RadTemperatureText"))
                    {
                        dic.Add("NET.RadTemperatureText", localize["NET.RadTemperature"]);
                    }
                    AddDataField(ref fieldPages, "NET.RadTemperatureText", dic, "NET.RadTemperatureText");
                }

                AddDataField(ref fieldPages, "NET.Velocity", dic, "NET.Velocity");
                AddDataField(ref fieldPages, "NET.VelocityUnit", dic, "NET.VelocityUnit");
            }

            if (_viewerParameter.AdditionalMeasurementInfo?.Groups.ContainsKey("Enum.Archive.KlimaNode.PMVMeasurement") == true)
            {
                dic = _viewerParameter.AdditionalMeasurementInfo.Groups["Enum.Archive.KlimaNode.PMVMeasurement"];
                AddDataField(ref fieldPages, "PMV.ActivityMet", dic, "PMV.ActivityMet");
                AddDataField(ref fieldPages, "PMV.ActivityIso", dic, "PMV.ActivityIso");
                AddDataField(ref fieldPages, "PMV.ClothIsolationClo", dic, "PMV.ClothIsolationClo");
                AddDataField(ref fieldPages, "PMV.ClothIsolationIso", dic, "PMV.ClothIsolationIso");
                AddDataField(ref fieldPages, "PMV.PMV", dic, "PMV.PMV");
                AddDataField(ref fieldPages, "PMV.PPD", dic, "PMV.PPD");
                AddDataField(ref fieldPages, "PMV.CO2.Value", dic, "PMV.CO2.Value");
                AddDataField(ref fieldPages, "PMV.CO2.Unit", dic, "PMV.CO2.Unit");
                AddDataField(ref fieldPages, "PMV.CO2.Text", dic, "PMV.CO2.Text");
                // The activity and clothing texts are derived from the met and clo values rather
                // than read from the group.
                AddActivityText(fieldPages, dic);
                AddClothText(fieldPages, dic);
            }

            if (_viewerParameter.AdditionalMeasurementInfo?.Groups.ContainsKey("Enum.Archive.KlimaNode.WBGTMeasurement") == true)
            {
                dic = _viewerParameter.AdditionalMeasurementInfo.Groups["Enum.Archive.KlimaNode.WBGTMeasurement"];
                AddDataField(ref fieldPages, "WBGT.RadiationTemp", dic, "WBGT.RadiationTemp");
                AddDataField(ref fieldPages, "WBGT.AmbientTemp", dic, "WBGT.AmbientTemp");
                AddDataField(ref fieldPages, "WBGT.HumidityTemp", dic, "WBGT.HumidityTemp");
                AddDataField(ref fieldPages, "WBGT.UnitTemp", dic, "WBGT.UnitTemp");
                AddDataField(ref fieldPages, "WBGT.WBGT", dic, "WBGT.WBGT");
                AddDataField(ref fieldPages, "WBGT.WBGTS", dic, "WBGT.WBGTS");
            }

            // Only one program folder kind is used: a measuring program wins over a turbulence
            // folder, which wins over an RLT folder.
            if (_viewerParameter.AdditionalMeasurementInfo?.Groups.ContainsKey("Enum.Archive.KlimaNode.MeasuringProgram") == true)
            {
                dic = _viewerParameter.AdditionalMeasurementInfo.Groups["Enum.Archive.KlimaNode.MeasuringProgram"];
                fieldPages = AddDataFieldsMeasuringProgram(fieldPages, dic);
            }
            else if (_viewerParameter.AdditionalMeasurementInfo?.Groups.ContainsKey("Enum.Archive.KlimaNode.TurbulenceIntensityMeasurementFolder") == true)
            {
                dic = _viewerParameter.AdditionalMeasurementInfo.Groups["Enum.Archive.KlimaNode.TurbulenceIntensityMeasurementFolder"];
                fieldPages = AddDataFieldsMeasuringProgram(fieldPages, dic);

            }
            else if (_viewerParameter.AdditionalMeasurementInfo?.Groups.ContainsKey("Enum.Archive.KlimaNode.RltMeasurementFolder") == true)
            {
                dic = _viewerParameter.AdditionalMeasurementInfo.Groups["Enum.Archive.KlimaNode.RltMeasurementFolder"];
                fieldPages = AddDataFieldsMeasuringProgram(fieldPages, dic);
                // PrProt.Name is written again here from the RLT folder's own key, after
                // AddDataFieldsMeasuringProgram has looked for the measuring program key in this
                // dictionary.
                AddDataField(ref fieldPages, "PrProt.Name", dic, "Enum.Archive.KlimaNode.RltMeasurementFolder");
                AddDataField(ref fieldPages, "Rlt.AccuracyOfDuctDimensions", dic, "Enum.Archive.Klima.FloatAttribute.AccuracyOfDuctDimensions");
                AddDataField(ref fieldPages, "Rlt.AccuracyOfDuctDimensionsConverted", dic, "Rlt.AccuracyOfDuctDimensionsConverted");
                AddDataField(ref fieldPages, "Rlt.AccuracyOfDuctDimensionsUnit", dic, "Rlt.AccuracyOfDuctDimensionsUnit");
                AddDataField(ref fieldPages, "Rlt.UncertaintyOfAirDensity", dic, "Enum.Archive.Klima.FloatAttribute.UncertaintyOfAirDensity");
                AddDataField(ref fieldPages, "Rlt.UncertaintyOfAirDensityConverted", dic, "Rlt.UncertaintyOfAirDensityConverted");
                AddDataField(ref fieldPages, "Rlt.UncertaintyOfAirDensityUnit", dic, "Rlt.UncertaintyOfAirDensityUnit");

                // For a rectangle, the spacing caption and units each show horizontal over
                // vertical on two lines, and the units appear only when both exist. For a circle,
                // the edge spacing unit alone is used.
                if (setGeometries)
                {
                    fieldPages.AddField("Rlt.SpacingText", String.Format("{0}\n{1}",
                        localize["IDS_PV_RECTANGLE_A"],
                        localize["IDS_PV_RECTANGLE_B"]));

                    if (dic.ContainsKey("Rlt.HorizontalSpacingUnit") && dic.ContainsKey("Rlt.VerticalSpacingUnit"))
                    {
                        fieldPages.AddField("Rlt.SpacingUnits", string.Format("{0}\n{1}", dic["Rlt.HorizontalSpacingUnit"], dic["Rlt.VerticalSpacingUnit"]));
                    }
                }
                else
                {
                    AddDataField(ref fieldPages, "Rlt.SpacingUnits", dic, "Rlt.EdgeSpacingCircleUnit");
                }
                // With a rectangle, a horizontal spacing "50" and no vertical one,
                // Rlt.SpacingValues becomes "50\n-"; with a circle it is the edge spacing or "-".
                ExtractStringValuePair(ref fieldPages, setGeometries, dic, "Rlt.SpacingValues",
                    "Enum.Archive.Klima.FloatAttribute.HorizontalEdgeSpacing",
                    "Enum.Archive.Klima.FloatAttribute.VerticalEdgeSpacing",
                    "Enum.Archive.Klima.FloatAttribute.EdgeSpacingCircle");
                ExtractStringValuePair(ref fieldPages, setGeometries, dic, "Rlt.SpacingValuesConverted", "Rlt.HorizontalSpacingConverted", "Rlt.VerticalSpacingConverted", "Rlt.EdgeSpacingCircleConverted");


                string lTxt = "";
                string lTxtVal = "";


                // Layout caption and values follow the same rectangle/circle choice: horizontal
                // over vertical layout, or number of axes over points per semi-axis. Each missing
                // value is shown as "-".
                if (setGeometries)
                {
                    lTxt = string.Format("{0}\n{1}", localize["Enum.Archive.Klima.LongAttribute.HorizontalLayout"], localize["Enum.Archive.Klima.LongAttribute.VerticalLayout"]);

                    string hor = "-";
                    string ver = "-";
                    if (dic.ContainsKey("Enum.Archive.Klima.LongAttribute.HorizontalLayout"))
                    {
                        hor = dic["Enum.Archive.Klima.LongAttribute.HorizontalLayout"];
                    }
                    if (dic.ContainsKey("Enum.Archive.Klima.LongAttribute.VerticalLayout"))
                    {
                        ver = dic["Enum.Archive.Klima.LongAttribute.VerticalLayout"];
                    }
                    lTxtVal = string.Format("{0}\n{1}", hor, ver);
                }
                else
                {
                    lTxt = string.Format("{0}\n{1}", localize["Enum.Archive.Klima.LongAttribute.NumberOfAxis"], localize["Enum.Archive.Klima.LongAttribute.PointsSemiAxis"]);

                    string na = "-";
                    string ps = "-";
                    if (dic.ContainsKey("Enum.Archive.Klima.LongAttribute.NumberOfAxis"))
                    {
                        na = dic["Enum.Archive.Klima.LongAttribute.NumberOfAxis"];
                    }
                    if (dic.ContainsKey("Enum.Archive.Klima.LongAttribute.PointsSemiAxis"))
                    {
                        ps = dic["Enum.Archive.Klima.LongAttribute.PointsSemiAxis"];
                    }
                    lTxtVal = string.Format("{0}\n{1}", na, ps);
                }

                fieldPages.AddField("Rlt.LayoutText", lTxt);
                fieldPages.AddField("Rlt.Layoutvalues", lTxtVal);
                // The individual spacing and layout values are added as well, each only when
                // present.
                AddDataField(ref fieldPages, "Rlt.HorizontalEdgeSpacing", dic, "Enum.Archive.Klima.FloatAttribute.HorizontalEdgeSpacing");
                AddDataField(ref fieldPages, "Rlt.VerticalEdgeSpacing", dic, "Enum.Archive.Klima.FloatAttribute.VerticalEdgeSpacing");
                AddDataField(ref fieldPages, "Rlt.EdgeSpacingCircle", dic, "Enum.Archive.Klima.FloatAttribute.EdgeSpacingCircle");
                AddDataField(ref fieldPages, "Rlt.HorizontalLayout", dic, "Enum.Archive.Klima.LongAttribute.HorizontalLayout");
                AddDataField(ref fieldPages, "Rlt.VerticalLayout", dic, "Enum.Archive.Klima.LongAttribute.VerticalLayout");
                AddDataField(ref fieldPages, "Rlt.PointsSemiAxis", dic, "Enum.Archive.Klima.LongAttribute.PointsSemiAxis");
                AddDataField(ref fieldPages, "Rlt.NumberOfAxis", dic, "Enum.Archive.Klima.LongAttribute.NumberOfAxis");
            }

            if (_viewerParameter.AdditionalMeasurementInfo?.Groups.ContainsKey("Enum.Archive.KlimaNode.Measurement") == true)
            {
                dic = _viewerParameter.AdditionalMeasurementInfo.Groups["Enum.Archive.KlimaNode.Measurement"];
                AddDataField(ref fieldPages, "ProProt.Name", dic, "Enum.Archive.KlimaNode.Measurement");
                AddDataField(ref fieldPages, "Pro.Datum_Uhrzeit", dic, "Enum.Archive.Klima.DateTimeAttribute.DateTime");
                // The value count comes from the protocol's rows, not from the group; with no
                // protocol or no rows the field is left out.
                if (_protocol != null && _protocol.MeasureDataRows != null)
                {
                    fieldPages.AddField("Pro.Anzahl_Werte", _protocol.MeasureDataRows.Count.ToString());
                }
                AddDataField(ref fieldPages, "Probe.Names", dic, "Probe.Names");
                AddDataField(ref fieldPages, "Probe.Serials", dic, "Probe.Serials");
                AddDataField(ref fieldPages, "Pro.Emissivity", dic, "Pro.Emissivity");
                AddDataField(ref fieldPages, "CalInfo.Probenames", dic, "CalInfo.Probenames");
                AddDataField(ref fieldPages, "CalInfo.Probeserials", dic, "CalInfo.Probeserials");
                AddDataField(ref fieldPages, "CalInfo.Dates", dic, "CalInfo.Dates");
                AddDataField(ref fieldPages, "CalInfo.ExpiryDates", dic, "CalInfo.ExpiryDates");
                AddDataField(ref fieldPages, "CalInfo.Physvals", dic, "CalInfo.Physvals");
                AddDataField(ref fieldPages, "CalInfo.Numbers", dic, "CalInfo.Numbers");
                AddDataField(ref fieldPages, "CalInfo.Units", dic, "CalInfo.Units");
            }

            // An RLT measurement takes the measurement start as its date and adds velocity and
            // volume flow results with uncertainties. It writes the same name, probe and
            // calibration field names as the plain measurement block.
            if (_viewerParameter.AdditionalMeasurementInfo?.Groups.ContainsKey("Enum.Archive.KlimaNode.RltMeasurement") == true)
            {
                dic = _viewerParameter.AdditionalMeasurementInfo.Groups["Enum.Archive.KlimaNode.RltMeasurement"];
                AddDataField(ref fieldPages, "ProProt.Name", dic, "Enum.Archive.KlimaNode.RltMeasurement");

                AddDataField(ref fieldPages, "Pro.Datum_Uhrzeit", dic, "Enum.Archive.Klima.DateTimeAttribute.MeasurementStart");
                
                AddDataField(ref fieldPages, "RltPro.VelocityUncertainty", dic, "Enum.Archive.Klima.FloatAttribute.VelocityUncertainty");
                AddDataField(ref fieldPages, "RltPro.VelocityUncertaintyPercent", dic, "RltPro.VelocityUncertaintyPercent");
                AddDataField(ref fieldPages, "RltPro.VelocityUncertaintyConverted", dic, "RltPro.VelocityUncertaintyConverted");
                AddDataField(ref fieldPages, "RltPro.MeanFlowVelocityConverted", dic, "RltPro.MeanFlowVelocityConverted");
                AddDataField(ref fieldPages, "RltPro.MeanFlowVelocityUnit", dic, "RltPro.MeanFlowVelocityUnit");
                AddDataField(ref fieldPages, "RltPro.MeanFlowVelocity", dic, "Enum.Archive.Klima.FloatAttribute.MeanFlowVelocity");
                AddDataField(ref fieldPages, "RltPro.VolFlowUncertainty", dic, "Enum.Archive.Klima.FloatAttribute.VolFlowUncertainty");
                AddDataField(ref fieldPages, "RltPro.VolFlowUncertaintyPercent", dic, "RltPro.VolFlowUncertaintyPercent");
                AddDataField(ref fieldPages, "RltPro.VolFlowUncertaintyConverted", dic, "RltPro.VolFlowUncertaintyConverted");
                AddDataField(ref fieldPages, "RltPro.MeanVolFlow", dic, "Enum.Archive.Klima.FloatAttribute.MeanVolFlow");
                AddDataField(ref fieldPages, "RltPro.MeanVolFlowConverted", dic, "RltPro.MeanVolFlowConverted");
                AddDataField(ref fieldPages, "RltPro.MeanVolFlowUnit", dic, "RltPro.MeanVolFlowUnit");
                AddDataField(ref fieldPages, "RltPro.ReferenceVolumeFlow", dic, "RltPro.ReferenceVolumeFlow");
                AddDataField(ref fieldPages, "RltPro.ReferenceVolumeFlowConverted", dic, "RltPro.ReferenceVolumeFlowConverted");
                AddDataField(ref fieldPages, "RltPro.ReferenceVolumeFlowUnit", dic, "RltPro.ReferenceVolumeFlowUnit");
                AddDataField(ref fieldPages, "Probe.Names", dic, "Probe.Names");
                AddDataField(ref fieldPages, "Probe.Serials", dic, "Probe.Serials");
                AddDataField(ref fieldPages, "CalInfo.Probenames", dic, "CalInfo.Probenames");
                AddDataField(ref fieldPages, "CalInfo.Probeserials", dic, "CalInfo.Probeserials");
                AddDataField(ref fieldPages, "CalInfo.Dates", dic, "CalInfo.Dates");
                AddDataField(ref fieldPages, "CalInfo.ExpiryDates", dic, "CalInfo.ExpiryDates");
                AddDataField(ref fieldPages, "CalInfo.Physvals", dic, "CalInfo.Physvals");
                AddDataField(ref fieldPages, "CalInfo.Numbers", dic, "CalInfo.Numbers");
                AddDataField(ref fieldPages, "CalInfo.Units", dic, "CalInfo.Units");
            }

            if (_viewerParameter.AdditionalMeasurementInfo?.Groups.ContainsKey("Enum.Archive.KlimaNode.TurbulenceIntensityMeasurement") == true)
            {
                dic = _viewerParameter.AdditionalMeasurementInfo.Groups["Enum.Archive.KlimaNode.TurbulenceIntensityMeasurement"];
                // ProProt.Name is read from this group under the plain measurement key.
                AddDataField(ref fieldPages, "ProProt.Name", dic, "Enum.Archive.KlimaNode.Measurement");

                AddDataField(ref fieldPages, "Pro.Datum_Uhrzeit", dic, "Enum.Archive.Klima.DateTimeAttribute.MeasurementStart");
                AddDataField(ref fieldPages, "Pr.Dauer", dic, "Enum.Archive.Klima.LongAttribute.TurbulenceMeasurementDuration");
                // Here Pro.Anzahl_Werte comes from the group's NumberOfValues instead of from the
                // protocol rows.
                AddDataField(ref fieldPages, "Pro.Anzahl_Werte", dic, "Enum.Archive.Klima.LongAttribute.NumberOfValues");

                AddDataField(ref fieldPages, "Turb.MeanTemperature", dic, "Enum.Archive.Klima.FloatAttribute.MeanTemperature");
                AddDataField(ref fieldPages, "Turb.MeanTemperatureConverted", dic, "Turb.MeanTemperatureConverted");
                AddDataField(ref fieldPages, "Turb.MeanTemperatureUnit", dic, "Turb.MeanTemperatureUnit");
                AddDataField(ref fieldPages, "Turb.Turbulence", dic, "Enum.Archive.Klima.FloatAttribute.Turbulence");
                AddDataField(ref fieldPages, "Turb.DraughtRating", dic, "Enum.Archive.Klima.FloatAttribute.DraughtRating");
                AddDataField(ref fieldPages, "Turb.MeanFlowVelocity", dic, "Turb.MeanFlowVelocity");
                AddDataField(ref fieldPages, "Turb.MeanFlowVelocityISO", dic, "Turb.MeanFlowVelocityISO");
                AddDataField(ref fieldPages, "Turb.MeanFlowVelocityUnit", dic, "Turb.MeanFlowVelocityUnit");
                AddDataField(ref fieldPages, "Turb.Probe.1", dic, "Turb.Probe.1");

                // The same set repeats with the suffixes .2 and .3 for further probes, each with a
                // percentage field.
                AddDataField(ref fieldPages, "Turb.MeanTemperature.2", dic, "Enum.Archive.Klima.FloatAttribute.MeanTemperature.2");
                AddDataField(ref fieldPages, "Turb.MeanTemperatureConverted.2", dic, "Turb.MeanTemperatureConverted.2");
                AddDataField(ref fieldPages, "Turb.MeanTemperatureUnit.2", dic, "Turb.MeanTemperatureUnit.2");
                AddDataField(ref fieldPages, "Turb.Turbulence.2", dic, "Enum.Archive.Klima.FloatAttribute.Turbulence.2");
                AddDataField(ref fieldPages, "Turb.DraughtRating.2", dic, "Enum.Archive.Klima.FloatAttribute.DraughtRating.2");
                AddDataField(ref fieldPages, "Turb.MeanFlowVelocity.2", dic, "Turb.MeanFlowVelocity.2");
                AddDataField(ref fieldPages, "Turb.MeanFlowVelocityISO.2", dic, "Turb.MeanFlowVelocityISO.2");
                AddDataField(ref fieldPages, "Turb.MeanFlowVelocityUnit.2", dic, "Turb.MeanFlowVelocityUnit.2");
                AddDataField(ref fieldPages, "Turb.Probe.2", dic, "Turb.Probe.2");
                AddDataField(ref fieldPages, "Turb.Percent.2", dic, "Turb.Percent.2");

                AddDataField(ref fieldPages, "Turb.MeanTemperature.3", dic, "Enum.Archive.Klima.FloatAttribute.MeanTemperature.3");
                AddDataField(ref fieldPages, "Turb.MeanTemperatureConverted.3", dic, "Turb.MeanTemperatureConverted.3");
                AddDataField(ref fieldPages, "Turb.MeanTemperatureUnit.3", dic, "Turb.MeanTemperatureUnit.3");
                AddDataField(ref fieldPages, "Turb.Turbulence.3", dic, "Enum.Archive.Klima.FloatAttribute.Turbulence.3");
                AddDataField(ref fieldPages, "Turb.DraughtRating.3", dic, "Enum.Archive.Klima.FloatAttribute.DraughtRating.3");
                AddDataField(ref fieldPages, "Turb.MeanFlowVelocity.3", dic, "Turb.MeanFlowVelocity.3");
                AddDataField(ref fieldPages, "Turb.MeanFlowVelocityISO.3", dic, "Turb.MeanFlowVelocityISO.3");
                AddDataField(ref fieldPages, "Turb.MeanFlowVelocityUnit.3", dic, "Turb.MeanFlowVelocityUnit.3");
                AddDataField(ref fieldPages, "Turb.Probe.3", dic, "Turb.Probe.3");
                AddDataField(ref fieldPages, "Turb.Percent.3", dic, "Turb.Percent.3");

                AddDataField(ref fieldPages, "Probe.Names", dic, "Probe.Names");
                AddDataField(ref fieldPages, "Probe.Serials", dic, "Probe.Serials");
                AddDataField(ref fieldPages, "CalInfo.Probenames", dic, "CalInfo.Probenames");
                AddDataField(ref fieldPages, "CalInfo.Probeserials", dic, "CalInfo.Probeserials");
                AddDataField(ref fieldPages, "CalInfo.Dates", dic, "CalInfo.Dates");
                AddDataField(ref fieldPages, "CalInfo.ExpiryDates", dic, "CalInfo.ExpiryDates");
                AddDataField(ref fieldPages, "CalInfo.Physvals", dic, "CalInfo.Physvals");
                AddDataField(ref fieldPages, "CalInfo.Numbers", dic, "CalInfo.Numbers");
                AddDataField(ref fieldPages, "CalInfo.Units", dic, "CalInfo.Units");
            }

            // Print date and time use the current culture's formats at the moment of generation.
            fieldPages.AddField("E.PrintDate", DateTime.Now.ToShortDateString());
            fieldPages.AddField("E.PrintDateTime", DateTime.Now.ToString());

            // Owner data comes from the database configuration, each value converted with
            // ToString.
            fieldPages.AddField("E.Firma", config.OwnerCompany.ToString());
            fieldPages.AddField("E.Straße", config.OwnerStreet.ToString());
            fieldPages.AddField("E.Ort", config.OwnerCity.ToString());
            fieldPages.AddField("E.Telefon", config.OwnerPhone.ToString());
            fieldPages.AddField("E.Telefax", config.OwnerFax.ToString());
            fieldPages.AddField("E.Handy", config.OwnerMobile.ToString());
            fieldPages.AddField("E.E-Mail", config.OwnerEmail.ToString());
            fieldPages.AddField("E.Homepage", config.OwnerHomepage.ToString());

            return fieldPages;
        }

        /// <summary>
        /// Adds the program name, localized measuring type, dates, rate, value count and duration
        /// from the given group. The list is returned for the caller to reassign.
        /// </summary>
        private FieldList AddDataFieldsMeasuringProgram(FieldList dataFieldPages, Dictionary<string,string> dic)
        {
            AddDataField(ref dataFieldPages, "PrProt.Name", dic, "Enum.Archive.KlimaNode.MeasuringProgram");

            AddDataField(ref dataFieldPages, "Pr.MeasType", dic, "Enum.Archive.Klima.IntegerAttribute.MeasuringType", true);
            AddDataField(ref dataFieldPages, "Pr.Enddatum", dic, "Enum.Archive.Klima.DateTimeAttribute.EndDate");
            AddDataField(ref dataFieldPages, "Pr.Startdatum", dic, "Enum.Archive.Klima.DateTimeAttribute.StartDate");
            AddDataField(ref dataFieldPages, "Pr.Messrate", dic, "Enum.Archive.Klima.LongAttribute.MeasuringRate");
            AddDataField(ref dataFieldPages, "Pr.Anzahl_Werte", dic, "Enum.Archive.Klima.LongAttribute.NumberOfValues");
            AddDataField(ref dataFieldPages, "Pr.Dauer", dic, "Enum.Archive.Klima.LongAttribute.Duration");
            return dataFieldPages;
        }

        /// <summary>
        /// Walks from the first selected node up through its parents, adding fields for each kind
        /// of node met. The walk stops after a measure site has added its fields, or at any
        /// structural node such as group, site or plant. Unlisted node types just pass to their
        /// parent, and a null parent ends the loop. A probe node also records _pointName.
        /// </summary>
        private void AddEasyClimateArchiveNodeFields(FieldList dataFieldPages)
        {
            var node = _viewerParameter.Nodes[0];
            while (node != null)
            {
                var nodeType = _viewerParameter.Explorer.ExplorerDescription.GetNodeType(node);
                switch (nodeType)
                {
                    case NodeType.Node:
                    case NodeType.Group:
                    case NodeType.Root:
                    case NodeType.Location:
                    case NodeType.Site:
                    case NodeType.Plant:
                        node = null;
                        break;
                    case NodeType.MeasureSite:
                        AddEasyClimateArchiveMeasureSiteNodeFields(dataFieldPages, node);
                        node = null;
                        break;
                    case NodeType.Probe:
                        dataFieldPages.AddField("P.Name", node.Name);
                        _pointName = node.Name;
                        break;
                    case NodeType.RltMeasurementProgramFolderExtended:
                        AddEasyClimateArchiveRltFolderNodeFields(dataFieldPages, node,nodeType);
                        break;
                    case NodeType.TurbulenceIntensityMeasurementFolder:
                    case NodeType.MeasurementProgramFolder:
                    case NodeType.Compressor:
                    case NodeType.TurbulenceIntensityMeasurementProgram:
                    case NodeType.RltMeasurementProgramFolder:
                        dataFieldPages.AddField("Pr.Name", node.Name);
                        break;
                    case NodeType.RltMeasurement:
                    case NodeType.RltMeasurementExtended:
                        AddEasyClimateArchiveRltMeasurementNodeFields(dataFieldPages, node, nodeType);
                        break;
                    case NodeType.Measurement:
                    case NodeType.MeasurementDirect:
                    case NodeType.TurbulenceIntensityMeasurement:
                    case NodeType.CompressionMeasurement:
                    case NodeType.RltMeasurementUpdateExtended:
                    case NodeType.RltMeasurementUpdate:
                    case NodeType.NetMeasurement:
                    case NodeType.PmvMeasurement:
                    case NodeType.WbgtMeasurement:
                        AddEasyClimateArchiveMeasurementNodeFields(dataFieldPages, node, nodeType);
                        break;
                }

                if (node != null)
                {
                    node = node.Parent;
                }
            }
        }

        /// <summary>
        /// Adds the measurement node's name and protocol number and the protocol's comment.
        /// </summary>
        private void AddEasyClimateArchiveMeasurementNodeFields(FieldList dataFieldPages, IArchiveNode node, NodeType type)
        {
            var nodeDescription = GetNodeDescription(type);
            dataFieldPages.AddField("Pro.Name", node.Name);
            dataFieldPages.AddField("Pro.ProtocolNo", GetNodeAttribute(node, nodeDescription,  StringAttributeType.MeasurementProtocolNumber));
            dataFieldPages.AddField("Pro.Comment", _protocol.Comment);
        }
        /// <summary>
        /// RLT measurements add the test report number instead of the protocol comment.
        /// </summary>
        private void AddEasyClimateArchiveRltMeasurementNodeFields(FieldList dataFieldPages, IArchiveNode node, NodeType type)
        {
            var nodeDescription = GetNodeDescription(type);
            dataFieldPages.AddField("Pro.Name", node.Name);
            dataFieldPages.AddField("Pro.ProtocolNo", GetNodeAttribute(node, nodeDescription, StringAttributeType.MeasurementProtocolNumber));
            dataFieldPages.AddField("Pro.TestReportNo", GetNodeAttribute(node, nodeDescription, StringAttributeType.TestReportNumber));
        }

        /// <summary>
        /// The reference volume flow field appears only when the folder node has that float
        /// attribute.
        /// </summary>
        private void AddEasyClimateArchiveRltFolderNodeFields(FieldList dataFieldPages, IArchiveNode node, NodeType type)
        {
            var nodeDescription = GetNodeDescription(type);
            var refVol=GetNodeAttribute(node, nodeDescription, FloatAttributeType.ReferenceVolumeFlow);
            dataFieldPages.AddField("Pr.Name", node.Name);
            if (refVol != null)
            {
                dataFieldPages.AddField("Rlt.ReferenceVolumeFlow", refVol.Value.ToString());
            }
        }
        
        /// <summary>
        /// Without a measure site description only M.Name is added; missing attributes become empty
        /// strings through GetNodeAttribute.
        /// </summary>
        private void AddEasyClimateArchiveMeasureSiteNodeFields(FieldList dataFieldPages, IArchiveNode measureSite)
        {
            IObberaArchiveNodeDescription nodeDescription = null;

            if (measureSite == null)
            {
                return;
            }

            dataFieldPages.AddField("M.Name", measureSite.Name);

            nodeDescription = GetNodeDescription(NodeType.MeasureSite);
            if (nodeDescription == null)
            {
                return;
            }

            dataFieldPages.AddField("M.Ansprechpartner", GetNodeAttribute(measureSite, nodeDescription, StringAttributeType.MeasureSitesContact));
            dataFieldPages.AddField("M.Straße", GetNodeAttribute(measureSite, nodeDescription, StringAttributeType.MeasureSitesStreet));
            dataFieldPages.AddField("M.Plz", GetNodeAttribute(measureSite, nodeDescription, StringAttributeType.MeasureSitesZIPCode));
            dataFieldPages.AddField("M.Ort", GetNodeAttribute(measureSite, nodeDescription, StringAttributeType.MeasureSitesCity));
            dataFieldPages.AddField("M.Auftragsnummer", GetNodeAttribute(measureSite, nodeDescription, StringAttributeType.MeasureSitesOrderNumber));
            dataFieldPages.AddField("M.Remark", GetNodeAttribute(measureSite, nodeDescription, StringAttributeType.MeasureSitesRemark));
            dataFieldPages.AddField("M.ID", GetNodeAttribute(measureSite, nodeDescription, StringAttributeType.MeasureSiteCustomerId));
            dataFieldPages.AddField("M.Type", GetNodeAttribute(measureSite, nodeDescription, StringAttributeType.MeasureSitesType));
        }

        /// <summary>
        /// Turns the met value into localized activity text. Any exception during the lookup shows
        /// "---", and a missing met value adds an empty field.
        /// </summary>
        private void AddActivityText(FieldList dataFieldPages, Dictionary<string, string> dic)
        {
            string metStr = "PMV.ActivityMet";
            string key = "PMV.ActivityText";
            string val = "";
            if (dic.ContainsKey(metStr))
            {
                try
                {
                    string met = dic[metStr];
                    val = Modules.EasyClimateSpecialParameterLists.PmvActivityText.LocalizedText(met);
                }
                catch (Exception)
                {
                    val = "---";
                }
            }
            dataFieldPages.AddField(key, val);
        }

        /// <summary>
        /// Same as AddActivityText, for the clo value and the clothing text.
        /// </summary>
        private void AddClothText(FieldList dataFieldPages, Dictionary<string, string> dic)
        {
            string clo = "PMV.ClothIsolationClo";
            string key = "PMV.ClothIsolationText";
            string val = "";
            if (dic.ContainsKey(clo))
            {
                try { 
                string v = dic[clo];
                val = Modules.EasyClimateSpecialParameterLists.PmvClothIsolationText.LocalizedText(v);
                }
                catch (Exception)
                {
                    val = "---";
                }
            }
            dataFieldPages.AddField(key, val);
        }

        /// <summary>
        /// Builds the non-EasyClimate list: customer and system data from the archive, protocol
        /// comment, times, instrument and serial number, localized captions, owner data and the
        /// refrigerant filling. The "G" format gives short date plus long time in the current
        /// culture.
        /// </summary>
        private  FieldList AddEasyKoolFields(int iMeasureType)
        {
            var config = new DB.Config(_database);
            var fieldPages = new FieldList();
            AddEasyKoolArchiveNodeFields(fieldPages);
            fieldPages.AddField("MeasurementRemark", _protocol.Comment);
            fieldPages.AddField("MeasurementStartTime", _protocol.StartTime.ToString("G"));
            fieldPages.AddField("MeasurementEndTime", _protocol.EndTime.ToString("G"));
            fieldPages.AddField("MeasurementInstrument", _protocol.Instrument);
            fieldPages.AddField("MeasurementSerialNumber", _protocol.SerialNumber);
            fieldPages.AddField("Print.Phone", Fieldname.GetLocalizedName("Print.", "Phone"));
            fieldPages.AddField("Print.Fax", Fieldname.GetLocalizedName("Print.", "Fax"));
            fieldPages.AddField("Print.Mobile", Fieldname.GetLocalizedName("Print.", "Mobile"));
            fieldPages.AddField("Print.Email", Fieldname.GetLocalizedName("Print.", "Email"));
            fieldPages.AddField("Print.Homepage", Fieldname.GetLocalizedName("Print.", "Homepage"));
            fieldPages.AddField("Print.Operator", Fieldname.GetLocalizedName("Print.", "Operator"));
            fieldPages.AddField("Print.Proprietor", Fieldname.GetLocalizedName("Print.", "Proprietor"));
            fieldPages.AddField("Print.Plant", Fieldname.GetLocalizedName("Print.", "Plant"));
            fieldPages.AddField("Print.Refrigerant", Fieldname.GetLocalizedName("Print.", "Refrigerant"));
            fieldPages.AddField("Print.Measurement", Fieldname.GetLocalizedName("Print.", "Measurement"));
            fieldPages.AddField("Print.Start", Fieldname.GetLocalizedName("Print.", "Start"));
            fieldPages.AddField("Print.End", Fieldname.GetLocalizedName("Print.", "End"));
            fieldPages.AddField("Print.Device", Fieldname.GetLocalizedName("Print.", "Device"));
            fieldPages.AddField("Print.SerialNumber", Fieldname.GetLocalizedName("Print.", "SerialNumber"));
            fieldPages.AddField("Print.LeakageRate", Fieldname.GetLocalizedName("Print.", "LeakageRate"));
            fieldPages.AddField("Print.Amount", Fieldname.GetLocalizedName("Print.", "Amount"));
            fieldPages.AddField("Print.TemperatureChange", Fieldname.GetLocalizedName("Print.", "TemperatureChange"));
            // The measurement template name comes from the viewer parameter rather than from the
            // protocol.
            fieldPages.AddField("Print.MeasureTemplate", _viewerParameter.GetMeasurementName());
            config.FillOwnerData(fieldPages);
            fieldPages.AddField("MeasurementRefrigerant", _protocol.OptionalInformations.Refrigerant);

            // The preferred refrigerant setting picks the unit by its stored text: "0" kg, "1" g,
            // "2" oz, "3" lb; anything else falls back to kg.
            Unit unit = Unit.Kg;

            switch (config.PreferedRefrigerant)
            {
                case "0":
                    unit = Unit.Kg;
                    break;
                case "1":
                    unit = Unit.Gramm;
                    break;
                case "2":
                    unit = Unit.Oz;
                    break;
                case "3":
                    unit = Unit.Lb;
                    break;
                default:
                    unit = Unit.Kg;
                    break;
            }

            // The stored filling amount is converted to that unit and written with three decimals,
            // so a converted 1.5 becomes "1.500", with the current culture's decimal separator.
            fieldPages.AddField("MeasurementRefrigerantFillingAmount", UnitConversion.ISOToUser(_protocol.OptionalInformations.RefrigerantFillingAmount, unit).ToString("F3"));
            fieldPages.AddField("MeasurementRefrigerantFillingUnit", UnitName.GetLocalizedName(unit));
            return fieldPages;
        }

        /// <summary>
        /// Measure site fields come first because they may copy address data from the customer.
        /// Both use the customer ancestor of the first selected node and the same customer
        /// description.
        /// </summary>
        private void AddEasyKoolArchiveNodeFields(FieldList dataFieldPages)
        {
            IArchiveNode customer = _viewerParameter.GetAncestorFromFirstNode(NodeType.Customer);
            IObberaArchiveNodeDescription customerDescription = GetNodeDescription(NodeType.Customer);
            AddEasyKoolMeasureSiteNodeFields(dataFieldPages, customer, customerDescription);
            AddEasyKoolCustomerNodeFields(dataFieldPages, customer, customerDescription);
        }

        /// <summary>
        /// CustomerNameComplete and CustomerLastName both carry the last name, and the customer ID
        /// fills both the shown and the system ID fields. Missing attributes become empty strings.
        /// </summary>
        private static void AddEasyKoolCustomerNodeFields(FieldList dataFieldPages, IArchiveNode customer, IObberaArchiveNodeDescription customerDescription)
        {
            string city = GetNodeAttribute(customer, customerDescription, StringAttributeType.Customer_City);
            string zipCode = GetNodeAttribute(customer, customerDescription, StringAttributeType.Customer_ZIPCode);
            dataFieldPages.AddField("CustomerCity", city);
            dataFieldPages.AddField("CustomerZIPCode", zipCode);
            dataFieldPages.AddField("CustomerCityComplete", Address.CompleteCity(zipCode, city));
            dataFieldPages.AddField("CustomerTitle", GetNodeAttribute(customer, customerDescription, StringAttributeType.Customer_Type));
            dataFieldPages.AddField("CustomerAddName", GetNodeAttribute(customer, customerDescription, StringAttributeType.Customer_AdditionalName));
            dataFieldPages.AddField("CustomerPhone", GetNodeAttribute(customer, customerDescription, StringAttributeType.Customer_Phone1));
            dataFieldPages.AddField("CustomerPhone2", GetNodeAttribute(customer, customerDescription, StringAttributeType.Customer_Phone2));
            dataFieldPages.AddField("CustomerMobile", GetNodeAttribute(customer, customerDescription, StringAttributeType.Customer_Mobile));
            dataFieldPages.AddField("CustomerFax", GetNodeAttribute(customer, customerDescription, StringAttributeType.Customer_Fax));
            dataFieldPages.AddField("CustomerEmail", GetNodeAttribute(customer, customerDescription, StringAttributeType.Customer_Email));
            dataFieldPages.AddField("CustomerStreet", GetNodeAttribute(customer, customerDescription, StringAttributeType.Customer_Street));
            dataFieldPages.AddField("CustomerPostBox", GetNodeAttribute(customer, customerDescription, StringAttributeType.Customer_POBox));
            dataFieldPages.AddField("CustomerPBZIPCode", GetNodeAttribute(customer, customerDescription, StringAttributeType.Customer_POBoxZIPCode));
            dataFieldPages.AddField("CustomerPBCity", GetNodeAttribute(customer, customerDescription, StringAttributeType.Customer_POBoxCity));
            dataFieldPages.AddField("CustomerRemark", GetNodeAttribute(customer, customerDescription, StringAttributeType.Customer_Remark));
            dataFieldPages.AddField("CustomerNameComplete", GetNodeAttribute(customer, customerDescription, StringAttributeType.Customer_LastName));
            dataFieldPages.AddField("CustomerLastName", GetNodeAttribute(customer, customerDescription, StringAttributeType.Customer_LastName));
            dataFieldPages.AddField("CustomerCustomerIDShown", GetNodeAttribute(customer, customerDescription, StringAttributeType.Customer_CustomerId));
            dataFieldPages.AddField("SystemCustomerID", GetNodeAttribute(customer, customerDescription, StringAttributeType.Customer_CustomerId));
        }

        /// <summary>
        /// Chooses the source of the system address. With no measure site, or one whose
        /// SystemDataSameAsCustomerData attribute is true, the customer's address is used; when the
        /// attribute is false or missing, the measure site's own system fields are used. The
        /// technical fields at the end are added only when a measure site exists.
        /// </summary>
        private void AddEasyKoolMeasureSiteNodeFields(FieldList dataFieldPages, IArchiveNode customer, IObberaArchiveNodeDescription customerDescription)
        {
            IObberaArchiveNodeDescription measureSiteDescription = null;
            bool? setSystemdataToCustomerData = true;
            IArchiveNode measureSite = _viewerParameter.GetAncestorFromFirstNode(NodeType.MeasureSite);
            if (measureSite != null)
            {
                measureSiteDescription = GetNodeDescription(NodeType.MeasureSite);
                setSystemdataToCustomerData = GetNodeAttribute(measureSite, measureSiteDescription, BoolAttributeType.MeasuringLocation_SystemDataSameAsCustomerData);
            }
            
            // A null result, from a missing attribute or a failed lookup, counts as false here,
            // unlike the default of true used when there is no measure site.
            if (setSystemdataToCustomerData.HasValue && setSystemdataToCustomerData.Value)
            {
                string systemCity = GetNodeAttribute(customer, customerDescription, StringAttributeType.Customer_City);
                string systemZip = GetNodeAttribute(customer, customerDescription, StringAttributeType.Customer_ZIPCode);
                dataFieldPages.AddField("SystemCityComplete", Address.CompleteCity(systemZip, systemCity));
                dataFieldPages.AddField("SystemCity", systemCity);
                dataFieldPages.AddField("SystemZIPCode", systemZip);
                dataFieldPages.AddField("SystemStreet", GetNodeAttribute(customer, customerDescription, StringAttributeType.Customer_Street));
                dataFieldPages.AddField("SystemPhone", GetNodeAttribute(customer, customerDescription, StringAttributeType.Customer_Phone1));
                dataFieldPages.AddField("SystemMobile", GetNodeAttribute(customer, customerDescription, StringAttributeType.Customer_Mobile));
                dataFieldPages.AddField("SystemFax", GetNodeAttribute(customer, customerDescription, StringAttributeType.Customer_Fax));
                dataFieldPages.AddField("SystemEMail", GetNodeAttribute(customer, customerDescription, StringAttributeType.Customer_Email));
                dataFieldPages.AddField("SystemAddName", GetNodeAttribute(customer, customerDescription, StringAttributeType.Customer_AdditionalName));
            }
            else
            {
                string systemCity = GetNodeAttribute(measureSite, measureSiteDescription, StringAttributeType.MeasuringLocation_System_City);
                string systemZip = GetNodeAttribute(measureSite, measureSiteDescription, StringAttributeType.MeasuringLocation_System_ZIPCode);
                dataFieldPages.AddField("SystemCityComplete", Address.CompleteCity(systemZip, systemCity));
                dataFieldPages.AddField("SystemCity", systemCity);
                dataFieldPages.AddField("SystemZIPCode", systemZip);
                dataFieldPages.AddField("SystemStreet", GetNodeAttribute(measureSite, measureSiteDescription, StringAttributeType.MeasuringLocation_System_Street));
                dataFieldPages.AddField("SystemPhone", GetNodeAttribute(measureSite, measureSiteDescription, StringAttributeType.MeasuringLocation_System_Phone));
                dataFieldPages.AddField("SystemMobile", GetNodeAttribute(measureSite, measureSiteDescription, StringAttributeType.MeasuringLocation_System_Mobile));
                dataFieldPages.AddField("SystemFax", GetNodeAttribute(measureSite, measureSiteDescription, StringAttributeType.MeasuringLocation_System_Fax));
                dataFieldPages.AddField("SystemEMail", GetNodeAttribute(measureSite, measureSiteDescription, StringAttributeType.MeasuringLocation_System_EMail));
                dataFieldPages.AddField("SystemAddName", GetNodeAttribute(measureSite, measureSiteDescription, StringAttributeType.MeasuringLocation_System_AdditionalName));
            }

            if (measureSite != null)
            {
                dataFieldPages.AddField("SystemRemark", GetNodeAttribute(measureSite, measureSiteDescription, StringAttributeType.MeasuringLocation_Remark));
                dataFieldPages.AddField("SystemBoilerManufacturer", GetNodeAttribute(measureSite, measureSiteDescription, StringAttributeType.MeasuringLocation_System_BoilerType_Manufacturer));
                dataFieldPages.AddField("SystemBoilerType", GetNodeAttribute(measureSite, measureSiteDescription, StringAttributeType.MeasuringLocation_System_BoilerType_Type));
                // A missing year or altitude gives null, whose ToString is an empty string.
                dataFieldPages.AddField("SystemBoilerYear", GetNodeAttribute(measureSite, measureSiteDescription, IntegerAttributeType.MeasuringLocation_System_BoilerType_YearOfManufacture).ToString());
                dataFieldPages.AddField("SystemRefrigerant", GetNodeAttribute(measureSite, measureSiteDescription, StringAttributeType.MeasuringLocation_System_Refrigerant_Value));
                dataFieldPages.AddField("SystemFillUpRefrigerant", GetNodeAttribute(measureSite, measureSiteDescription, StringAttributeType.MeasuringLocation_System_RefrigerantFilling));
                dataFieldPages.AddField("SystemFillupOil", GetNodeAttribute(measureSite, measureSiteDescription, StringAttributeType.MeasuringLocation_System_OilFilling));
                dataFieldPages.AddField("SystemMaxPressHigh", GetNodeAttribute(measureSite, measureSiteDescription, StringAttributeType.MeasuringLocation_System_MaximumPressure_High));
                dataFieldPages.AddField("SystemMaxPressLow", GetNodeAttribute(measureSite, measureSiteDescription, StringAttributeType.MeasuringLocation_System_MaximumPressure_Low));
                dataFieldPages.AddField("SystemAltitude", GetNodeAttribute(measureSite, measureSiteDescription, FloatAttributeType.MeasurementSetup_AltitudeASL).ToString());
                dataFieldPages.AddField("SystemSystemIDShown", GetNodeAttribute(measureSite, measureSiteDescription, StringAttributeType.MeasuringLocation_IDof_System));
                dataFieldPages.AddField("SystemIdentifier", GetNodeAttribute(measureSite, measureSiteDescription,StringAttributeType.MeasuringLocation_Systemidentifiertag));
            }
        }

        /// <summary>
        /// The four overloads share one pattern. The enum value is turned into the attribute name
        /// and looked up in the node description's parameters of that kind. The value is read from
        /// the node only if the node carries that parameter; otherwise the default is returned,
        /// here null. Any exception, including one from a null description returned by
        /// GetNodeDescription, is logged and also yields the default.
        /// </summary>
        private static bool? GetNodeAttribute(IArchiveNode node, IObberaArchiveNodeDescription nodeDescription, BoolAttributeType attributeType)
        {
            bool? nodeAttributeData = null;
            string obberaFrameworkAttribut = Converter.TypeToString(attributeType);
            IBoolParameterDescription obberaFrameworkAttributDescription = null;

            try
            {
                if (nodeDescription.BoolParameters.ObberaFrameworkParameters.ContainsKey(obberaFrameworkAttribut))
                {
                    obberaFrameworkAttributDescription = nodeDescription.BoolParameters.ObberaFrameworkParameters[obberaFrameworkAttribut];
                }

                if (obberaFrameworkAttributDescription != null && node.ContainsParameter(obberaFrameworkAttributDescription))
                {
                    nodeAttributeData = node.GetParameter(obberaFrameworkAttributDescription).Value;
                }
            }
            catch
            {
                Log.ErrorFormat("ReportViewModel: can't get out attribute {0}", obberaFrameworkAttribut);
            }
           
            return nodeAttributeData;
        }

        /// <summary>
        /// Float variant; null when the attribute is missing or cannot be read.
        /// </summary>
        private static  float? GetNodeAttribute(IArchiveNode node, IObberaArchiveNodeDescription nodeDescription, FloatAttributeType attributeType)
        {
            float? nodeAttributeData = null;
            string obberaFrameworkAttribut = Converter.TypeToString(attributeType);
            IFloatParameterDescription obberaFrameworkAttributDescription = null;

            try
            {
                if (nodeDescription.FloatParameters.ObberaFrameworkParameters.ContainsKey(obberaFrameworkAttribut))
                {
                    obberaFrameworkAttributDescription = nodeDescription.FloatParameters.ObberaFrameworkParameters[obberaFrameworkAttribut];
                }

                if (obberaFrameworkAttributDescription != null && node.ContainsParameter(obberaFrameworkAttributDescription))
                {
                    nodeAttributeData = node.GetParameter(obberaFrameworkAttributDescription).Value;
                }
            }
            catch
            {
                Log.ErrorFormat("ReportViewModel: can't get out attribute {0}", obberaFrameworkAttribut);
            }

      
            return nodeAttributeData;
        }

        /// <summary>
        /// Integer variant; null when the attribute is missing or cannot be read.
        /// </summary>
        private static  int? GetNodeAttribute(IArchiveNode node, IObberaArchiveNodeDescription nodeDescription, IntegerAttributeType attributeType)
        {
            int? nodeAttributeData = null;
            string obberaFrameworkAttribut = Converter.TypeToString(attributeType);
            IIntParameterDescription obberaFrameworkAttributDescription = null;

            try
            {
                if (nodeDescription.IntegerParameters.ObberaFrameworkParameters.ContainsKey(obberaFrameworkAttribut))
                {
                    obberaFrameworkAttributDescription = nodeDescription.IntegerParameters.ObberaFrameworkParameters[obberaFrameworkAttribut];
                }

                if (obberaFrameworkAttributDescription != null && node.ContainsParameter(obberaFrameworkAttributDescription))
                {
                    nodeAttributeData = node.GetParameter(obberaFrameworkAttributDescription).Value;
                }
            }
            catch
            {
                Log.ErrorFormat("ReportViewModel: can't get out attribute {0}", obberaFrameworkAttribut);
            }

        
            return nodeAttributeData;
        }

        /// <summary>
        /// String variant. Unlike the others it defaults to an empty string, so callers can add the
        /// result as a field directly.
        /// </summary>
        private static string GetNodeAttribute(IArchiveNode node, IObberaArchiveNodeDescription nodeDescription, StringAttributeType attributeType)
        {
            string nodeAttributeData = "";
            string obberaFrameworkAttribut = Converter.TypeToString(attributeType);
            IStringParameterDescription obberaFrameworkAttributDescription = null;

            try
            {
                if (nodeDescription.StringParameters.ObberaFrameworkParameters.ContainsKey(obberaFrameworkAttribut))
                {
                    obberaFrameworkAttributDescription = nodeDescription.StringParameters.ObberaFrameworkParameters[obberaFrameworkAttribut];
                }

                if (obberaFrameworkAttributDescription != null && node.ContainsParameter(obberaFrameworkAttributDescription))
                {
                    nodeAttributeData = node.GetParameter(obberaFrameworkAttributDescription).Value;
                }
            }
            catch 
            {
                Log.ErrorFormat("ReportViewModel: can't get out attribute StringAttributeType {0}", obberaFrameworkAttribut);
            }

            return nodeAttributeData;
        }

        /// <summary>
        /// Returns null when the explorer's tree description has no entry for the node type; the
        /// GetNodeAttribute overloads then log and return their default.
        /// </summary>
        private  IObberaArchiveNodeDescription GetNodeDescription(NodeType nodeType)
        {
            IObberaArchiveTreeDescription treeDescription = _viewerParameter.Explorer.ExplorerDescription;
            if (treeDescription.ObberaArchiveNodeDescriptions.ContainsKey(nodeType))
            {
                return treeDescription.ObberaArchiveNodeDescriptions[nodeType];
            }
           
            return null;
            
        }

        /// <summary>
        /// For a rectangle, adds valueKey as two lines, horizontal over vertical; otherwise adds
        /// the circle value. Each missing value is shown as "-". With horizontal "100" and vertical
        /// "80", the field is "100\n80".
        /// </summary>
        private static  void ExtractStringValuePair(ref FieldList dataFieldPages, bool isRectangle,
            Dictionary<string, string> dic, string valueKey,
            string rectHorizontalString, string rectVerticalString,
            string circleString)
        {
            string val = string.Empty;

            if (isRectangle)
            {
                string hor = "-";
                string ver = "-";
                if (dic.ContainsKey(rectHorizontalString))
                {
                    hor = dic[rectHorizontalString];
                }
                if (dic.ContainsKey(rectVerticalString))
                {
                    ver = dic[rectVerticalString];
                }
                val = string.Format("{0}\n{1}", hor, ver);
                dataFieldPages.AddField(valueKey, val);
            }
            else
            {
                string cir = "-";
                if (dic.ContainsKey(circleString))
                {
                    cir = dic[circleString];
                }
                dataFieldPages.AddField(valueKey, cir);
            }
        }

        /// <summary>
        /// Returns true only for "Archive.Klima.Geometry.Rectangle". For a rectangle the texts have
        /// two lines, side A over side B, and the unit is repeated, for example "mm\nmm". For a
        /// circle, a single diameter caption, value and unit are added. Any other geometry adds an
        /// empty caption and empty values; a missing geometry entry adds nothing.
        /// </summary>
        private  bool SetGeometryAttributes(ref FieldList dataFieldPages, Dictionary<string, string> dic)
        {
            bool isRect = false;
            if (dic.ContainsKey("Enum.Archive.Klima.IntegerAttribute.Geometry"))
            {
                string val;

                string geom = dic["Enum.Archive.Klima.IntegerAttribute.Geometry"];
                switch (geom)
                {
                    case "Archive.Klima.Geometry.Rectangle":
                        {
                            isRect = true;
                            val = string.Format("{0}\n{1}", localize["Enum.Archive.Klima.FloatAttribute.RectangleASideLengthConverted"],
                                localize["Enum.Archive.Klima.FloatAttribute.RectangleBSideLengthConverted"]);
                            dataFieldPages.AddField("P.DimensionText", val);
                            string a = "-";
                            string b = "-";
                            if (dic.ContainsKey("Enum.Archive.Klima.FloatAttribute.RectangleASideLength"))
                            {
                                a = dic["Enum.Archive.Klima.FloatAttribute.RectangleASideLength"];
                            }
                            if (dic.ContainsKey("Enum.Archive.Klima.FloatAttribute.RectangleBSideLength"))
                            {
                                b = dic["Enum.Archive.Klima.FloatAttribute.RectangleBSideLength"];
                            }
                            val = string.Format("{0}\n{1}", a, b);
                            dataFieldPages.AddField("P.DimensionValues", val);

                            // a and b keep their raw values when no converted side length exists,
                            // so P.Dimension.Converted then repeats the raw sides.
                            if (dic.ContainsKey("Enum.Archive.Klima.FloatAttribute.RectangleASideLengthConverted"))
                            {
                                a = dic["Enum.Archive.Klima.FloatAttribute.RectangleASideLengthConverted"];
                            }
                            if (dic.ContainsKey("Enum.Archive.Klima.FloatAttribute.RectangleBSideLengthConverted"))
                            {
                                b = dic["Enum.Archive.Klima.FloatAttribute.RectangleBSideLengthConverted"];
                            }
                            val = string.Format("{0}\n{1}", a, b);
                            dataFieldPages.AddField("P.Dimension.Converted", val);
                            val = "-";
                            if (dic.ContainsKey("P.Length.Unit"))
                            {
                                val = dic["P.Length.Unit"];
                            }
                            val = string.Format("{0}\n{0}", val);
                            dataFieldPages.AddField("P.Dimension.Units", val);
                        }
                        break;
                    case "Archive.Klima.Geometry.Circle":
                        dataFieldPages.AddField("P.DimensionText", localize["Enum.Archive.Klima.FloatAttribute.DiameterConverted"]);
                        // val carries over between steps. With a diameter "200" and no converted
                        // diameter, P.Dimension.Converted is also "200"; without P.Length.Unit,
                        // the unit field repeats the last value.
                        val = "-";
                        AddDataField(ref dataFieldPages, "P.Diameter", dic, "Enum.Archive.Klima.FloatAttribute.Diameter", false);
                        if (dic.ContainsKey("Enum.Archive.Klima.FloatAttribute.Diameter"))
                        {
                            val = dic["Enum.Archive.Klima.FloatAttribute.Diameter"];
                        }
                        dataFieldPages.AddField("P.DimensionValues", val);
                        if (dic.ContainsKey("Enum.Archive.Klima.FloatAttribute.DiameterConverted"))
                        {
                            val = dic["Enum.Archive.Klima.FloatAttribute.DiameterConverted"];
                        }
                        dataFieldPages.AddField("P.Dimension.Converted", val);
                        if (dic.ContainsKey("P.Length.Unit"))
                        {
                            val = dic["P.Length.Unit"];
                        }
                        val = string.Format("{0}", val);
                        dataFieldPages.AddField("P.Dimension.Units", val);
                        break;
                    default:
                        dataFieldPages.AddField("P.DimensionText", "");
                        dataFieldPages.AddField("P.DimensionValues", "");
                        break;
                }
            }
            return isRect;
        }

        /// <summary>
        /// Adds the dictionary value under keyInFl when keyInDic exists. With doLocalize, a
        /// non-blank value is used as a resource key. A missing key adds no field and is only
        /// written to the console.
        /// </summary>
        private  void AddDataField(ref FieldList fl, string keyInFl, Dictionary<string, string> dic, string keyInDic, bool doLocalize = false)
        {
            if (dic.ContainsKey(keyInDic))
            {
                string val = dic[keyInDic];
                if (doLocalize && !string.IsNullOrWhiteSpace(val))
                {
                    val = localize[val];
                }
                fl.AddField(keyInFl, val);
            }
            else
            {
                Console.WriteLine(string.Format("Not found: {0} {1}",keyInFl,keyInDic));
            }
        }
        /// <summary>
        /// Raised by the report while it is written. Both images come from the main report
        /// requirements and are detached from their streams.
        /// </summary>
        private  void OnChartNeeded(object sender, TChartEventArgs e)
        {
            e.Chart = BitmapFromStream(_reportRequirements.GetChartImage());
            e.Legend = BitmapFromStream(_reportRequirements.GetLegendImage());
        }

        /// <summary>
        /// Without a second chart source the chart stays as the report left it; the legend is
        /// cleared and the parameter emptied in either case.
        /// </summary>
        private void OnPmvPpdChartNeeded(object sender, TChartEventArgs e)
        {
            if (e != null)
            {
                if (_reportRequirementsPmvPpd != null)
                {
                    e.Chart = BitmapFromStream(_reportRequirementsPmvPpd.GetChartImage());
                }
                e.Legend = null;
                e.Parameter = string.Empty; //PMV/PPD
            }
        }

        /// <summary>
        /// An RltViewModel as the only requirements source supplies its averaged grid. All other
        /// cases build the table from the protocol through TableDescription.
        /// </summary>
        private  void OnTableNeeded(object sender, TTableEventArgs e)
        {
            
            if (_reportRequirements is MeasurementViewer.RLT.RltViewModel && _reportRequirementsPmvPpd == null)
            {
                e.Table = FillRltTableFromAverageDataViewModel();
            }
            else
            {
                var tableDescription = new TableDescription(_database, _protocol, localize, true);
                e.Table = tableDescription.DataTable;
            }
        }

        /// <summary>
        /// Copies the grid into a DataTable with string columns named as in the grid ("1", "2" and
        /// so on). A missing grid or matrix gives an empty table without columns.
        /// </summary>
        private DataTable FillRltTableFromAverageDataViewModel()
        {
            var viewModel = _reportRequirements as MeasurementViewer.RLT.RltViewModel;
            var table = new DataTable();

            if (viewModel.AverageDataViewModel == null || viewModel.AverageDataViewModel.DataMatrix == null)
            {
                return table;
            }

            var matrix = viewModel.AverageDataViewModel.DataMatrix;

            //add columns first
            for (int j = 0; j < matrix.Columns.Count; j++)
            {
                table.Columns.Add(new DataColumn(matrix.Columns[j].Name, typeof(string)));
            }

            //adding rows
            for (int i = 0; i < matrix.Rows.Count; i++)
            {
                var row = table.NewRow();
                for (int j = 0; j < matrix.Columns.Count; j++)
                {
                    row[j] = matrix.Rows[i][j];
                }
                table.Rows.Add(row);
            }
            return table;
        }

        /// <summary>
        /// Proposes the probe name as the file name and offers PDF and XPS. The chosen name's
        /// extension, compared case-insensitively, selects the format; any other extension shows
        /// message 24010 and writes nothing. A cancelled dialog returns at once.
        /// </summary>
        private void Save(object parameter)
        {
            string pointName = string.Empty;
            if (!string.IsNullOrEmpty(_pointName))
            {
                pointName = _pointName;
            }

            var dlg = new SaveFileDialog
            {
                AddExtension = true,
                CheckPathExists = true,
                ValidateNames = true,
                FileName = pointName,
                Filter = localize["PDFFile"] + " (*.pdf) | *.pdf|" + localize["XPSFile"] + " (*.xps) | *.xps"

            };
            if (dlg.ShowDialog() == false)
            {
                return;
            }
            var destinationFilename = dlg.FileName;
            if (destinationFilename.ToUpperInvariant().EndsWith(".PDF"))
            {
                _reportDocument.Publish(destinationFilename, FileFormat.PDF);

                return;
            }
            if (destinationFilename.ToUpperInvariant().EndsWith(".XPS"))
            {
                _reportDocument.Publish(destinationFilename, FileFormat.XPS);
                return;
            }
            ErrorBox.ShowError(localize.ResourceManager, 24010);
        }

        /// <summary>
        /// Selecting this tab with an index above 0 builds the report if none is cached. Any other
        /// index, or this tab not being selected, discards the cached report, which makes CanSave
        /// false and forces a rebuild next time. Index 0 does not build a report here.
        /// </summary>
        public override int SelectedIndex
        {

            set
            {
                if (ObberaTabItem.IsSelected && value > 0)
                {
                    GenerateReport();
                }
                else
                {
                    _reportDocument = null;
                }
            }
        }
      
        #endregion Methods
    }
}
