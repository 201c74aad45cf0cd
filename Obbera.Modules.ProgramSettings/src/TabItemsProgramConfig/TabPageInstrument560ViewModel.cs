/*
 * Edits how the 560 analyzer connects (USB, IrDA or a numbered COM port) and whether a demo
 * instrument is enabled. The constructor decodes the stored Ixmevik.Connection integer into a
 * FieldList of "True"/"False" entries and builds radio and check items over it. Any field change
 * marks the page changed, and Apply encodes the fields back into one integer. Deactivate detaches
 * the change handler.
 */
using System;
using System.ComponentModel;
using System.Resources;
using Common.Logging;
using Obbera.Base;
using Obbera.Base.Communication;
using Obbera.DataAccess.Interfaces;
using Obbera.DB;


namespace Obbera.Modules.ProgramSettings.TabItemsProgramConfig
{
    internal class TabPageInstrument560ViewModel : ProgramConfigViewModel
    {
        ResourceManager _rm;
        IDatabase _database;
        Config _config;
        FieldList _fields;
        /// <summary>
        /// COM ports 1..32 are probed; the constructor and Apply both loop over this count.
        /// </summary>
        int _radioCOMLength;
        ListItemList _analyzer560Infos;

        public TabPageInstrument560ViewModel(IDatabase database) : base(ResourceHandler.GetResourceManager())
        {
            _rm = localize.ResourceManager;
            _database = database;
            _config = new Config(_database);
            _fields = new FieldList();
            _radioCOMLength = 32;

            _fields.PropertyChanged += Fields_PropertyChanged;

            _analyzer560Infos = new ListItemList();

            // COM ports are listed and preselected only when the configured owner email contains
            // the string tested here.
            bool isAdmin = _config.OwnerEmail.Contains("@obbera.");
            // The low byte holds the connection type (0 USB, 1 IrDA, 2 RS232). For RS232, bits
            // 8-15 hold a zero-based port index. Example: 770 = 0x0302 decodes to type 2 with com
            // 3, which selects the "COM 4" radio. Any other type byte leaves all three choices off
            // and com at 0.
            int connection = Convert.ToInt32(_config.getValue("Ixmevik.Connection", "0"));
            bool usb = false;
            bool irda = false;
            int com = 0;
            switch (connection & 0xFF)
            {
                case 0x00:  /* USB */
                    usb = true;
                    break;
                case 0x01:  /* IrDA */
                    irda = true;
                    break;
                case 0x02:  /* RS232 */
                    com = (connection >> 8) & 0xFF;
                    break;
            }

            _fields.AddField("USB", usb.ToString());
            // The USB, IrDA and COM radio items share the group name "Connection".
            Analyzer560Infos.Add(new ListRadioItem("Label.USB.Text", "USB", "Connection", _rm, _fields, true));
            _fields.AddField("IrDA", irda.ToString());
            Analyzer560Infos.Add(new ListRadioItem("Label.IrDA.Text", "IrDA", "Connection", _rm, _fields, true));

            // The demo field is created here, but its check item is added after the COM loop, so
            // it appears last in the list.
            _fields.AddField("DemoInstrument", _config.HasDemoInstrument.ToString());

            SerialDeviceInfo serialDeviceInfo = new SerialDeviceInfo();
            for (int i = 0; i < _radioCOMLength; i++)
            {
                string checkedValue = "False";
				// com can be up to 255 after masking, so a port index of 32 or more leaves every
				// COM radio unchecked.
				if (com < _radioCOMLength && i == com && usb == false && irda == false)
                {
                    if (isAdmin)
                    {
                        checkedValue = "True";
                    }
                }
                int comNumber = i + 1;
                // Ports with an empty friendly name get neither a field nor a radio item.
                string friendlyName = serialDeviceInfo.GetFriendlyName(i + 1);
                string comName = "COM " + comNumber;
                if (friendlyName.Length > 0)
                {
                    string comLabel = "COM " + comNumber + " [" + friendlyName + "]";

                    if (isAdmin)
                    {
                        // The field key "COM n" must match the key that Apply rebuilds.
                        _fields.AddField(comName, checkedValue);
                        Analyzer560Infos.Add(new ListRadioItem(comLabel, comName, "Connection", _rm, _fields, false));
                    }
                }
            }
            Analyzer560Infos.Add(new ListCheckItem("Label.DemoInstrument.Text", "DemoInstrument", _rm, _fields));
            
            ObberaTabItem = new TabPageInstrument560();
            ObberaTabItem.DataContext = this;
        }

        private void Fields_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            OnValuesChanged();
        }

        public ListItemList Analyzer560Infos
        {
            get { return _analyzer560Infos; }
            set { _analyzer560Infos = value; OnPropertyChanged("Analyzer560Infos"); }
        }

        /// <summary>
        /// Starts from the stored value, so it is kept when no radio is True. The checks run in the
        /// order USB, IrDA, then COM ports ascending, and each match overwrites the earlier one.
        /// Example: a True "COM 3" (i = 2) gives (2 &lt;&lt; 8) + 2 = 514.
        /// </summary>
        public override bool Apply()
        {
            int connection = Convert.ToInt32(_config.getValue("Ixmevik.Connection", "0"));

            if (_fields.GetField("USB") == "True")
            {
                connection = 0;	/* USB */
            }
            if (_fields.GetField("IrDA") == "True")
            {
                connection = 1;	/* IrDA */
            }
            for (int i = 0; i < _radioCOMLength; i++)
            {
                int comNumber = i + 1;
                string comName = "COM " + comNumber;
                if (_fields.GetField(comName) == "True")
                {
                    connection = (i << 8) + 2 /* RS232 */;
                }
            }

            _config.setValue("Ixmevik.Connection", connection.ToString());
            _config.HasDemoInstrument = _fields.GetField("DemoInstrument") == "True";

            return true;
        }

        /// <summary>
        /// Detaches the handler added in the constructor, so the field list no longer calls into
        /// this view model.
        /// </summary>
        public override bool Deactivate()
        {
            _fields.PropertyChanged -= Fields_PropertyChanged;
            return true;
        }
    }
}
