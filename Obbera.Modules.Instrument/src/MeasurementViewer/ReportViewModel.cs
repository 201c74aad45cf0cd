/*
 * Builds the report tab's preview. When the tab is selected, it reads the report template stored
 * in the config and fills it with fields from the protocol, from the structure tree's customer and
 * measure site, and from owner data. It then renders the filled template into an Infragistics
 * report. That report is published to a temporary XPS file, whose fixed document sequence becomes
 * Document for the view. While the report is built, it raises events asking for a value table,
 * built from the protocol's channels and rows, and for chart and legend images supplied by the
 * report requirements. SaveCmd publishes the same report as PDF or XPS and is enabled only while a
 * built report is held.
 */
using System;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Xps.Packaging;
using Common.Logging;
using Infragistics.Documents.Report;
using Obbera.BusinessObjects.Measurement;
using Obbera.BusinessObjects.Measurement.Interfaces;
using Obbera.DataAccess.Interfaces;
using Obbera.DB;
using Obbera.Library.Measurement;
using Obbera.Modules.Explorer;
using GalteDor;

namespace Obbera.Modules.Instrument.MeasurementViewer
{
    public class ReportViewModel : OnlineViewModel
    {
        /// <summary>
        /// Used only to record a failed report generation.
        /// </summary>
        private static readonly ILog Log = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// The measurement whose channels, rows and header data fill the report.
        /// </summary>
        private readonly IProtocol _protocol;

        private readonly IDatabase _database;

        /// <summary>
        /// Supplies the chart and legend images as streams each time the report asks for them.
        /// </summary>
        private readonly IReportRequirements _reportRequirements;

        /// <summary>
        /// Set by GenerateReport and cleared when the tab is left; Save publishes it and CanSave
        /// tests it for null.
        /// </summary>
        private Infragistics.Documents.Report.Report _reportDocument;

        private ICommand _saveCmd;

        /// <summary>
        /// Gives access to the structure tree ancestors (customer, measure site) and the
        /// measurement name.
        /// </summary>
        private readonly MeasurementViewerParameter _viewerParameter;

        /// <summary>
        /// Backing field for Document, the preview bound by the view.
        /// </summary>
        private IDocumentPaginatorSource _document;

        /// <summary>
        /// The XPS package behind Document and its temporary file; kept open while shown.
        /// </summary>
        private XpsDocument _xpsDocument;

        private string _xpsFileName;

        public ReportViewModel(IProtocol protocol, IDatabase database, MeasurementViewerParameter viewerParameter, IReportRequirements reportRequirements)
            : base(ResourceHandler.GetResourceManager())
        {
            _viewerParameter = viewerParameter;
            _protocol = protocol;
            _database = database;
            _reportRequirements = reportRequirements;
            // Creates SaveCmd; the new view is then attached to a new tab item with this model as
            // its data context.
            CreateCommandProperties();
            InfoText = localize["Info.Report.Text"];
            ObberaTabItem = new ObberaTabItem { Header = localize["Tab.Report.Text"] };
            var view = new ReportView { DataContext = this };
            ObberaTabItem.Content = view;
        }

        /// <summary>
        /// Sets the index of the selected page. Used to create the user controls on-demand
        /// </summary>
        /// <value>The index of the selected tab.</value>
        public override int SelectedIndex
        {
            set
            {
                // Generates only when this tab is selected and the index is above zero. In every
                // other case the report is dropped, which disables saving, while Document keeps
                // the last preview.
                if (this.ObberaTabItem.IsSelected && value > 0)
                {
                    GenerateReport();
                }
                else
                {
                    _reportDocument = null;
                }
            }
        }

        private void GenerateReport()
        {
            var DBConfig = new Config(_database);
            var activeTemplate = DBConfig.ReportTemplate;
            var template = activeTemplate.ToString();
            // The stored template ID becomes the format name, e.g. 12 gives "MeasureData.12", the
            // same naming the template tab parses.
            var reportFormatName = "MeasureData." + template;

            var report = new Obbera.Report.TReport(_database);
            // These handlers answer the report's requests for the chart images and the value
            // table.
            report.ChartNeeded += OnChartNeeded;
            report.TableNeeded += OnTableNeeded;
            // If the template can't be read, the method returns without touching _reportDocument
            // or Document.
            if (!report.ReadTemplate(reportFormatName, Obbera.Report.ReportType.Indefinite, Obbera.Base.ProgramType.SmartViewer))
            {
                return;
            }

            try
            {
                // The writer turns the template and the collected field list into an Infragistics
                // report. A temporary XPS file is then named from the pattern, and the report is
                // published to it.
                var writer = new Obbera.Report.PDFWriter(report);
                //create Infragistics.Documents.Report.Report
                _reportDocument = writer.MakeReport(GetAllFields(activeTemplate), true);
                //press it to an XPSDocument
                var name = Obbera.Base.TFile.GetTempFileName("Report#.xps");
                // Publishing to XPS and reading the file back gives WPF a fixed document sequence
                // it can preview.
                _reportDocument.Publish(name, FileFormat.XPS);

                XpsDocument xpsDocument;
                // Opened read-only; Document is replaced only after this succeeds.
                xpsDocument = new XpsDocument(name, FileAccess.Read);
                Document = xpsDocument.GetFixedDocumentSequence();
                CloseXpsDocument();
                _xpsDocument = xpsDocument;
                _xpsFileName = name;
            }
            catch (Exception err)
            {
                // Only the message is logged, at Info level. Document keeps its old value, but
                // _reportDocument already holds the new report if only the XPS step failed, so
                // saving stays possible.
                Log.Info("Generating reports failed " + err.Message);
            }
        }

        private void CloseXpsDocument()
        {
            if (_xpsDocument == null)
            {
                return;
            }

            _xpsDocument.Close();
            _xpsDocument = null;
            File.Delete(_xpsFileName);
        }

        private void OnTableNeeded(object sender, Obbera.Report.TTableEventArgs e)
        {
            // Every column is typed as string. Column 0 holds the localized date/time and then
            // there is one column per channel, in channel order.
            DataTable tableType = new DataTable();
            tableType.Columns.Add(localize["Label.DateTime.Text"], typeof(string));
            for (int i = 0; i < _protocol.Channels.Count; i++)
            {
                string unitSymbol = UnitName.GetLocalizedName(_protocol.Channels[i].Unit);
                // The parentheses are added even for an empty unit symbol, e.g. "T1 ()". Two
                // channels with the same name and unit give the same column name, which DataTable
                // rejects with a DuplicateNameException.
                string columnName = _protocol.Channels[i].Name + " (" + unitSymbol + ")";
                tableType.Columns.Add(columnName, typeof(string));
            }

            // One table row per measure data row, in protocol order.
            for (int i = 0; i < _protocol.MeasureDataRows.Count; i++)
            {
                DataRow newRow = tableType.NewRow();
                IMeasureDataRow row = _protocol.MeasureDataRows[i];
                // The timestamp uses the current culture's general ("G") format; channel j goes to
                // column j + 1.
                newRow[0] = row.DateTime.ToString("G", DateTimeFormatInfo.CurrentInfo);
                for (int j = 0; j < _protocol.Channels.Count; j++)
                {
                    // Values are read by channel position, so each row must hold at least as many
                    // values as there are channels.
                    string commentText = row[j].Comment;
                    string valueString = MeasureHelpers.ConvertMeasureValueToString(
                        row[j], NumberFormatInfo.CurrentInfo);
                    if (commentText.Length > 0)
                    {
                        // A non-empty comment follows the value after a pipe, e.g. value "2.5"
                        // with comment "open" becomes "2.5|open".
                        valueString += "|" + commentText;
                    }

                    newRow[j + 1] = valueString;
                }

                tableType.Rows.Add(newRow);
            }

            // The finished table is handed back to the report through the event args.
            e.Table = tableType;
        }

        private void OnChartNeeded(object sender, Obbera.Report.TChartEventArgs e)
        {
            // New image streams are fetched on every request and turned into bitmaps.
            e.Chart = BitmapFromStream(_reportRequirements.GetChartImage());
            e.Legend = BitmapFromStream(_reportRequirements.GetLegendImage());
        }

        private static Bitmap BitmapFromStream(Stream stream)
        {
            // Takes over the stream: it is closed and disposed once the Bitmap is created, so
            // callers must not use it afterwards.
            Bitmap result;
            using (var source = new Bitmap(stream))
            {
                result = new Bitmap(source);
            }
            stream.Close();
            stream.Dispose();
            return result;
        }

        /// <summary>
        /// Gathers every named value the template can reference. Site and customer fields come
        /// first, then protocol data and localized captions under the "Print." prefix. After these
        /// come the measurement name, owner data from the config, and the refrigerant filling
        /// amount in the preferred unit.
        /// </summary>
        private Obbera.Base.FieldList GetAllFields(int iMeasureType)
        {
            var DBConfig = new Config(_database);
            Obbera.Base.FieldList dataFieldPages = new Obbera.Base.FieldList();
            SetMeasureSiteFields(dataFieldPages);
            SetCustomerFields(dataFieldPages);

            // Header data of the protocol; start and end times use the current culture's general
            // format.
            dataFieldPages.AddField("MeasurementRemark", _protocol.Comment);
            dataFieldPages.AddField("MeasurementStartTime", _protocol.StartTime.ToString("G"));
            dataFieldPages.AddField("MeasurementEndTime", _protocol.EndTime.ToString("G"));
            dataFieldPages.AddField("MeasurementInstrument", _protocol.Instrument);
            dataFieldPages.AddField("MeasurementSerialNumber", _protocol.SerialNumber);

            // Localized caption texts for the template's labels, each stored under its own
            // "Print." name.
            dataFieldPages.AddField("Print.Phone", Obbera.Report.Fieldname.GetLocalizedName("Print.", "Phone"));
            dataFieldPages.AddField("Print.Fax", Obbera.Report.Fieldname.GetLocalizedName("Print.", "Fax"));
            dataFieldPages.AddField("Print.Mobile", Obbera.Report.Fieldname.GetLocalizedName("Print.", "Mobile"));
            dataFieldPages.AddField("Print.Email", Obbera.Report.Fieldname.GetLocalizedName("Print.", "Email"));
            dataFieldPages.AddField("Print.Homepage", Obbera.Report.Fieldname.GetLocalizedName("Print.", "Homepage"));
            dataFieldPages.AddField("Print.Operator", Obbera.Report.Fieldname.GetLocalizedName("Print.", "Operator"));
            dataFieldPages.AddField("Print.Proprietor", Obbera.Report.Fieldname.GetLocalizedName("Print.", "Proprietor"));
            dataFieldPages.AddField("Print.Plant", Obbera.Report.Fieldname.GetLocalizedName("Print.", "Plant"));
            dataFieldPages.AddField("Print.Refrigerant", Obbera.Report.Fieldname.GetLocalizedName("Print.", "Refrigerant"));
            dataFieldPages.AddField("Print.Measurement", Obbera.Report.Fieldname.GetLocalizedName("Print.", "Measurement"));
            dataFieldPages.AddField("Print.Start", Obbera.Report.Fieldname.GetLocalizedName("Print.", "Start"));
            dataFieldPages.AddField("Print.End", Obbera.Report.Fieldname.GetLocalizedName("Print.", "End"));
            dataFieldPages.AddField("Print.Device", Obbera.Report.Fieldname.GetLocalizedName("Print.", "Device"));
            dataFieldPages.AddField("Print.SerialNumber", Obbera.Report.Fieldname.GetLocalizedName("Print.", "SerialNumber"));
            dataFieldPages.AddField("Print.LeakageRate", Obbera.Report.Fieldname.GetLocalizedName("Print.", "LeakageRate"));
            dataFieldPages.AddField("Print.Amount", Obbera.Report.Fieldname.GetLocalizedName("Print.", "Amount"));
            dataFieldPages.AddField("Print.TemperatureChange", Obbera.Report.Fieldname.GetLocalizedName("Print.", "TemperatureChange"));

            // Measurement name as given by the viewer parameter.
            dataFieldPages.AddField("Print.MeasureTemplate", _viewerParameter.GetMeasurementName());

            // The config adds the owner data into the same list.
            DBConfig.FillOwnerData(dataFieldPages);

            dataFieldPages.AddField("MeasurementRefrigerant", _protocol.OptionalInformations.Refrigerant);
            Unit outputRefrigUnit = Unit.Kg;
            // The preference string picks the output unit in the order of the settings' list: "1"
            // gram, "2" ounce, "3" pound. "0" and any other value fall back to kilogram.
            switch (DBConfig.PreferedRefrigerant)
            {
                default:
                case "0":
                    outputRefrigUnit = Unit.Kg;
                    break;
                case "1":
                    outputRefrigUnit = Unit.Gramm;
                    break;
                case "2":
                    outputRefrigUnit = Unit.Oz;
                    break;
                case "3":
                    outputRefrigUnit = Unit.Lb;
                    break;
            }
            // The filling amount is converted from its ISO value to the chosen unit and formatted
            // with three decimals in the current culture, e.g. a converted 1.5 becomes "1.500"
            // where the decimal separator is a dot.
            dataFieldPages.AddField("MeasurementRefrigerantFillingAmount", UnitConversion.ISOToUser(_protocol.OptionalInformations.RefrigerantFillingAmount, outputRefrigUnit).ToString("F3"));
            // The unit name is added separately, so the template can show the value and its unit.
            dataFieldPages.AddField("MeasurementRefrigerantFillingUnit", UnitName.GetLocalizedName(outputRefrigUnit));

            return dataFieldPages;
        }

        private void SetMeasureSiteFields(Obbera.Base.FieldList dataFieldPages)
        {
            // Any exception stops the remaining site fields. Fields added before it stay in the
            // list, and report generation goes on.
            try
            {
                var measureSitesNode = Obbera.Base.StructureDescription.NodeType.MeasureSite;
                var additionalAsAttribute = _viewerParameter.GetAncestorAttribute(measureSitesNode, Obbera.Base.StructureDescription.BoolAttributeType.BackendTranslation);
                // Only an explicit false for BackendTranslation on the measure site ancestor takes
                // the address from the measure site's own attributes. True or no value takes it
                // from the customer's attributes. Both paths write the same System* field names.
                if (additionalAsAttribute.HasValue && !additionalAsAttribute.Value)
                {
                    SetMeasureSiteAddressFields(dataFieldPages, measureSitesNode, Obbera.Base.StructureDescription.StringAttributeType.AddressCity,
                                                Obbera.Base.StructureDescription.StringAttributeType.AddressZIPCode, Obbera.Base.StructureDescription.StringAttributeType.AddressStreet,
                                               Obbera.Base.StructureDescription.StringAttributeType.AddressPhone, Obbera.Base.StructureDescription.StringAttributeType.AddressMobilePhone,
                                               Obbera.Base.StructureDescription.StringAttributeType.AddressFax, Obbera.Base.StructureDescription.StringAttributeType.AddressEMail);
                }
                else
                {
                    SetMeasureSiteAddressFields(dataFieldPages, Obbera.Base.StructureDescription.NodeType.Customer, Obbera.Base.StructureDescription.StringAttributeType.CustomerCity,
                                                Obbera.Base.StructureDescription.StringAttributeType.CustomerZIPCode, Obbera.Base.StructureDescription.StringAttributeType.CustomerStreet,
                                               Obbera.Base.StructureDescription.StringAttributeType.CustomerPhone, Obbera.Base.StructureDescription.StringAttributeType.CustomerMobile,
                                               Obbera.Base.StructureDescription.StringAttributeType.CustomerFax, Obbera.Base.StructureDescription.StringAttributeType.CustomerEMail);
                }

                // These fields always come from the measure site ancestor, whichever address
                // source was used above.
                AddStringFieldFromParentAttributes(dataFieldPages, "SystemRemark", measureSitesNode, Obbera.Base.StructureDescription.StringAttributeType.Remark);
                AddStringFieldFromParentAttributes(dataFieldPages, "SystemBoilerManufacturer", measureSitesNode, Obbera.Base.StructureDescription.StringAttributeType.Manufacturer);
                AddStringFieldFromParentAttributes(dataFieldPages, "SystemBoilerType", measureSitesNode, Obbera.Base.StructureDescription.StringAttributeType.BoilerType);
                AddIntegerFieldFromParentAttributes(dataFieldPages, "SystemFurnaceYear", measureSitesNode, Obbera.Base.StructureDescription.IntegerAttributeType.FurnanceYear);
                AddStringFieldFromParentAttributes(dataFieldPages, "SystemRefrigerant", measureSitesNode, Obbera.Base.StructureDescription.StringAttributeType.Refrigerant);
                AddStringFieldFromParentAttributes(dataFieldPages, "SystemFillUpRefrigerant", measureSitesNode, Obbera.Base.StructureDescription.StringAttributeType.FillRefrigerant);
                AddStringFieldFromParentAttributes(dataFieldPages, "SystemFillupOil", measureSitesNode, Obbera.Base.StructureDescription.StringAttributeType.FillOil);
                AddStringFieldFromParentAttributes(dataFieldPages, "SystemMaxPressHigh", measureSitesNode, Obbera.Base.StructureDescription.StringAttributeType.MaxPressureHigh);
                AddStringFieldFromParentAttributes(dataFieldPages, "SystemMaxPressLow", measureSitesNode, Obbera.Base.StructureDescription.StringAttributeType.MaxPressureLow);
                // Numeric attributes go through helpers that skip the field when the tree has no
                // value.
                AddFloatFieldFromParentAttributes(dataFieldPages, "SystemAltitude", measureSitesNode, Obbera.Base.StructureDescription.FloatAttributeType.Altitude);
                AddStringFieldFromParentAttributes(dataFieldPages, "SystemSystemIDShown", measureSitesNode, Obbera.Base.StructureDescription.StringAttributeType.ShownSystemID);
                AddStringFieldFromParentAttributes(dataFieldPages, "SystemIdentifier", measureSitesNode, Obbera.Base.StructureDescription.StringAttributeType.Identifier);
            }
            catch { } // not defined for mkz, ignored

        }

        private void SetMeasureSiteAddressFields(Obbera.Base.FieldList dataFieldPages,
            Obbera.Base.StructureDescription.NodeType nodeType, Obbera.Base.StructureDescription.StringAttributeType measureSitesCity, Obbera.Base.StructureDescription.StringAttributeType measureSitesZIPCode,
            Obbera.Base.StructureDescription.StringAttributeType measureSitesStreet, Obbera.Base.StructureDescription.StringAttributeType measureSitesPhone,
            Obbera.Base.StructureDescription.StringAttributeType measureSitesMobile, Obbera.Base.StructureDescription.StringAttributeType measureSitesFax,
            Obbera.Base.StructureDescription.StringAttributeType measureSitesEmail)
        {
            // City and ZIP code are read without the per-field guard, so an exception here ends
            // SetMeasureSiteFields and leaves out all later site fields.
            var measureSitesCityValue = _viewerParameter.GetAncestorAttribute(nodeType, measureSitesCity);
            var measureSitesZIPCodeValue = _viewerParameter.GetAncestorAttribute(nodeType, measureSitesZIPCode);

            // The combined city text is built from ZIP code and city; the two parts are also
            // stored separately.
            dataFieldPages.AddField("SystemCityComplete", Obbera.Base.Address.CompleteCity(measureSitesZIPCodeValue, measureSitesCityValue));
            dataFieldPages.AddField("SystemCity", measureSitesCityValue);
            dataFieldPages.AddField("SystemZIPCode", measureSitesZIPCodeValue);
            // Each remaining address field is guarded on its own, so one missing attribute omits
            // only that field.
            AddStringFieldFromParentAttributes(dataFieldPages, "SystemStreet", nodeType, measureSitesStreet);
            AddStringFieldFromParentAttributes(dataFieldPages, "SystemPhone", nodeType, measureSitesPhone);
            AddStringFieldFromParentAttributes(dataFieldPages, "SystemMobile", nodeType, measureSitesMobile);
            AddStringFieldFromParentAttributes(dataFieldPages, "SystemFax", nodeType, measureSitesFax);
            AddStringFieldFromParentAttributes(dataFieldPages, "SystemEMail", nodeType, measureSitesEmail);

        }

        private void SetCustomerFields(Obbera.Base.FieldList dataFieldPages)
        {
            // If customer exists in structure tree
            Obbera.Base.StructureDescription.NodeType nodeType = Obbera.Base.StructureDescription.NodeType.Customer;
            // Each group has its own guard, so a failure in the address fields doesn't prevent the
            // name fields or the remark from being added.
            try
            {
                SetCustomerAddressFields(dataFieldPages, nodeType);
            }
            catch { }

            try
            {
                SetCustomerNameFields(dataFieldPages, nodeType);
            }
            catch { }

            try
            {
                AddStringFieldFromParentAttributes(dataFieldPages, "CustomerRemark", nodeType, Obbera.Base.StructureDescription.StringAttributeType.CustomerRemark);
            }
            catch { } // not defined for mkz, ignored
        }

        private void SetCustomerNameFields(Obbera.Base.FieldList dataFieldPages, Obbera.Base.StructureDescription.NodeType nodeType)
        {
            var lastName = _viewerParameter.GetAncestorAttribute(nodeType, Obbera.Base.StructureDescription.StringAttributeType.ContactLastname);
            var title = _viewerParameter.GetAncestorAttribute(nodeType, Obbera.Base.StructureDescription.StringAttributeType.ContactTitle);

            dataFieldPages.AddField("CustomerLastname", lastName);
            dataFieldPages.AddField("CustomerTitle", title);
            // The complete name is built from title and last name, with an empty string as the
            // middle argument.
            dataFieldPages.AddField("CustomerNameComplete", Customer.CompleteName(title, "", lastName));
        }

        private void SetCustomerAddressFields(Obbera.Base.FieldList dataFieldPages, Obbera.Base.StructureDescription.NodeType nodeType)
        {
            // City and ZIP code are read unguarded. An exception here leaves out all customer
            // address fields, while SetCustomerFields still goes on to the name fields.
            var city = _viewerParameter.GetAncestorAttribute(nodeType, Obbera.Base.StructureDescription.StringAttributeType.CustomerCity);
            var zipCode = _viewerParameter.GetAncestorAttribute(nodeType, Obbera.Base.StructureDescription.StringAttributeType.CustomerZIPCode);
            dataFieldPages.AddField("CustomerCity", city);
            dataFieldPages.AddField("CustomerZIPCode", zipCode);
            dataFieldPages.AddField("CustomerCityComplete", Obbera.Base.Address.CompleteCity(zipCode, city));
            // From here on each field is guarded on its own by the string helper.
            AddStringFieldFromParentAttributes(dataFieldPages, "CustomerAddName", nodeType, Obbera.Base.StructureDescription.StringAttributeType.CustomerName);
            AddStringFieldFromParentAttributes(dataFieldPages, "CustomerPhone", nodeType, Obbera.Base.StructureDescription.StringAttributeType.CustomerPhone);
            AddStringFieldFromParentAttributes(dataFieldPages, "CustomerPhone2", nodeType, Obbera.Base.StructureDescription.StringAttributeType.CustomerPhone2);
            AddStringFieldFromParentAttributes(dataFieldPages, "CustomerMobile", nodeType, Obbera.Base.StructureDescription.StringAttributeType.CustomerMobile);
            AddStringFieldFromParentAttributes(dataFieldPages, "CustomerFax", nodeType, Obbera.Base.StructureDescription.StringAttributeType.CustomerFax);
            AddStringFieldFromParentAttributes(dataFieldPages, "CustomerEmail", nodeType, Obbera.Base.StructureDescription.StringAttributeType.CustomerEMail);
            AddStringFieldFromParentAttributes(dataFieldPages, "CustomerStreet", nodeType, Obbera.Base.StructureDescription.StringAttributeType.CustomerStreet);
            AddStringFieldFromParentAttributes(dataFieldPages, "CustomerPostBox", nodeType, Obbera.Base.StructureDescription.StringAttributeType.PostOfficeBox);
            AddStringFieldFromParentAttributes(dataFieldPages, "CustomerPBZIPCode", nodeType, Obbera.Base.StructureDescription.StringAttributeType.PostOfficeBoxZIPCode);
            AddStringFieldFromParentAttributes(dataFieldPages, "CustomerPBCity", nodeType, Obbera.Base.StructureDescription.StringAttributeType.PostOfficeBoxCity);

        }

        private void AddIntegerFieldFromParentAttributes(Obbera.Base.FieldList dataFieldPages, string name,
            Obbera.Base.StructureDescription.NodeType nodeType, Obbera.Base.StructureDescription.IntegerAttributeType attributeType)
        {
            // The field is added only when the ancestor has a value, so a missing value leaves the
            // field out rather than writing an empty text.
            var valueFromTree = _viewerParameter.GetAncestorAttribute(nodeType, attributeType);

            if (valueFromTree.HasValue)
            {
                // "G" on an integer gives plain digits, e.g. 1998 gives "1998".
                dataFieldPages.AddField(name, valueFromTree.Value.ToString("G"));
            }
        }

        private void AddFloatFieldFromParentAttributes(Obbera.Base.FieldList dataFieldPages, string name,
             Obbera.Base.StructureDescription.NodeType nodeType, Obbera.Base.StructureDescription.FloatAttributeType attributeType)
        {
            var valueFromTree = _viewerParameter.GetAncestorAttribute(nodeType, attributeType);

            if (valueFromTree.HasValue)
            {
                // "G" on a float uses the current culture's decimal separator, e.g. 12.5 gives
                // "12,5" in a comma-decimal culture.
                dataFieldPages.AddField(name, valueFromTree.Value.ToString("G"));
            }
        }

        private void AddStringFieldFromParentAttributes(Obbera.Base.FieldList dataFieldPages, string name,
            Obbera.Base.StructureDescription.NodeType nodeType, Obbera.Base.StructureDescription.StringAttributeType attributeType)
        {
            // Any exception is swallowed, so an attribute the tree can't supply omits only its own
            // field.
            try
            {
                dataFieldPages.AddField(name, _viewerParameter.GetAncestorAttribute(nodeType, attributeType));
            }
            catch { } // the sturcture attribute wasn't loaded (not defined for mkz1.2), ignored
        }

        /// <summary>
        /// The preview shown by the view. It is replaced after each successful XPS round trip and
        /// is not cleared when the report is dropped.
        /// </summary>
        public IDocumentPaginatorSource Document
        {
            get
            {
                return _document;
            }

            set
            {
                _document = value;
                // Notifies the view so the new preview is shown.
                OnPropertyChanged("Document");
            }
        }

        #region command SaveCmd

        public ICommand SaveCmd
        {
            get
            {
                return _saveCmd;
            }

            set
            {
                _saveCmd = value;
                OnPropertyChanged("SaveCmd");
            }
        }

        private void Save(object parameter)
        {
            var saveFileDialog = new Microsoft.Win32.SaveFileDialog
                                     {
                                         AddExtension = true,
                                         CheckPathExists = true,
                                         ValidateNames = true,
                                         Filter = localize["PDFFile"] + " (*.pdf) | *.pdf" +
                                                  "|" + localize["XPSFile"] + " (*.xps) | *.xps"
                                     };
            // ShowDialog returns a nullable bool, and this test treats null the same as true.
            if (saveFileDialog.ShowDialog() != false)
            {
                string fileName = saveFileDialog.FileName;
                // The output format follows the file extension, compared case-insensitively, e.g.
                // "Report.PDF" is published as PDF. Any other extension shows an error box and
                // writes nothing.
                if (fileName.ToUpperInvariant().EndsWith(".PDF"))
                {
                    _reportDocument.Publish(fileName, FileFormat.PDF);
                }
                else if (fileName.ToUpperInvariant().EndsWith(".XPS"))
                {
                    _reportDocument.Publish(fileName, FileFormat.XPS);
                }
                else
                {
                    ErrorBox.ShowError(localize.ResourceManager, 24010);
                }
            }
        }

        private bool CanSave()
        {
            // True only while a built report is held, so saving is disabled before the first build
            // and after the tab is left.
            return _reportDocument != null;
        }
        #endregion

        private void CreateCommandProperties()
        {
            // CanExecute ignores its parameter and asks CanSave each time it is evaluated.
            SaveCmd = new Obbera.Base.RelayCommand(Save, b => CanSave());
        }
    }
}
