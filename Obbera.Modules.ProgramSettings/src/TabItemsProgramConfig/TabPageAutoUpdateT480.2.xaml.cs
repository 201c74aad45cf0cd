namespace Obbera.Modules.ProgramSettings.TabItemsProgramConfig
{
	using System;
	using System.Collections.Generic;
	using System.Collections.ObjectModel;
	using System.ComponentModel;
	using System.Globalization;
	using System.Linq;
	using System.Resources;
	using System.Windows.Media;
	using Common.Logging;
	using Obbera.Base;
	using Obbera.Base.Localization;
	using Obbera.DataAccess.Interfaces;
	using Obbera.DB;

	/// <summary>
	///    View model for the TabPageAutoUpdateT480 tab.
	/// </summary>
	internal class TabPageAutoUpdateT480ViewModel : ProgramConfigViewModel
	{
		/// <summary>
		///    The logging mechanism.
		/// </summary>
		private static readonly ILog Log = LogManager.GetCurrentClassLogger();

		/// <summary>
		///    The current field list of this tab page.
		/// </summary>
		private FieldList _fields = new FieldList();

		/// <summary>
		///    The automatic update settings of this tab page.
		/// </summary>
		private ListItemList _AutoUpdates = new ListItemList();

		/// <summary>
		///    The demo instrument settings of this tab page.
		/// </summary>
		private ListItemList _demoInstrument = new ListItemList();

		/// <summary>
		///    The resource manager.
		/// </summary>
		private ResourceManager _rm;

		/// <summary>
		///    The current list of languages.
		/// </summary>
		private ObservableCollection<LanguageRow> _Languages = new ObservableCollection<LanguageRow>();

		/// <summary>
		///    The list of show only icons settings.
		/// </summary>
		private ListItemList _ShowOnlyIcons = new ListItemList();

		/// <summary>
		///    A value that a language selection is allowed or not.
		/// </summary>
		private string _LanguageEnabled;

		/// <summary>
		///    The selected language item.
		/// </summary>
		private LanguageRow _SelectedItem;

		/// <summary>
		///    The list of language selections.
		/// </summary>
		private ListItemList _LanguageSelects;

		/// <summary>
		///    The underlying database instance.
		/// </summary>
		private IDatabase _database;

		/// <summary>
		///    The help text of the automatic update settings.
		/// </summary>
		private string _HelpText;

		/// <summary>
		///    Creates a new instance of the <see cref="TabPageAutoUpdateT480ViewModel" /> class.
		/// </summary>
		/// <param name="database">The underlying database instance.</param>
		public TabPageAutoUpdateT480ViewModel(IDatabase database) :
			base(ResourceHandler.GetResourceManager())
		{
			this._rm = localize.ResourceManager;
			this._database = database;

			Config config = new Config(this._database);
			this._fields.AddField("ShowOnlyIcons", config.ShowOnlyIcons ? "True" : "False");
			this.ShowOnlyIcons.Add(new ListRadioItem("Label.ShowOnlyIcons.Text", "ShowOnlyIcons", "ShowIconsAndText", this._rm, this._fields, true));

			this._fields.AddField("ShowIconsAndText", !config.ShowOnlyIcons ? "True" : "False");
			this.ShowOnlyIcons.Add(new ListRadioItem("Label.ShowIconsAndText.Text", "ShowIconsAndText", "ShowIconsAndText", this._rm, this._fields, true));

			int lcid = UILanguage.LCID;
			if (lcid == 0)
			{
				this.LanguageEnabled = "False";
			}
			else
			{
				this.LanguageEnabled = "True";
			}

			this._LanguageSelects = new ListItemList();
			this._fields.AddField("LanguageOS", lcid == 0 ? "True" : "False");
			this.LanguageSelects.Add(new ListRadioItem("Label.LanguageOS.Text", "LanguageOS", "LanguageOS", this._rm, this._fields, true));

			this._fields.AddField("LanguageUser", (lcid != 0) ? "True" : "False");
			this.LanguageSelects.Add(new ListRadioItem("Label.LanguageUser.Text", "LanguageUser", "LanguageOS", this._rm, this._fields, true));

			CultureInfo[] cultures = CultureInfo.GetCultures(CultureTypes.AllCultures);
			foreach (CultureInfo culture in cultures)
			{
				string cultureName = culture.Name.ToUpperInvariant().Replace('-', '_');
				if (Localize.AllowedCultures.Contains(cultureName.ToUpperInvariant()) || culture.LCID == 9)
				{
					ImageSource resource = null;
					string imageName = culture.EnglishName;

					// image files require the alternative names of the cultures
					// EN-GB => EnglishUK.png
					// nl-BE => DutchBE.png
					// EN, EN-US => EnglishUS.png
					switch (culture.LCID)
					{
						case 2067:
							imageName = "DutchBE";
							break;

						case 2057:
							imageName = "EnglishUK";
							break;

						case 9: case 1033:
							imageName = "EnglishUS";
							break;
					}

					try
					{
						resource = new System.Windows.Media.Imaging.BitmapImage(new Uri("pack://application:,,,/Obbera.Modules.Instrument;component/flags/" + imageName + ".png", System.UriKind.RelativeOrAbsolute));
					}
					catch (Exception ex)
					{
						Log.Info(m => m(ex.Message));
					}
					
					string nativeName = Localize.GetNeutralText(this._rm, "Language." + imageName + ".Text");
					LanguageRow languageRow = new LanguageRow(nativeName, this.localize["Language." + imageName + ".Text"], culture.LCID, resource);
					this.Languages.Add(languageRow);
					if (this.SelectedItem == null && culture.LCID == 9)
					{
						this.SelectedItem = languageRow;
					}

					if (lcid == culture.LCID)
					{
						this.SelectedItem = languageRow;
					}
				}
			}

			this._fields.PropertyChanged += this.Fields_PropertyChanged;
			this._fields.AddField("AutoUpdate", config.AutoUpdateCheck.ToString());
			this._fields.AddField("DemoInstrument", config.HasDemoInstrument.ToString());
			this.AutoUpdates.Add(new ListCheckItem("Label.AutoUpdate.Text", "AutoUpdate", this._rm, this._fields));
			this.DemoInstrument.Add(new ListCheckItem("Label.UseDemoInstrument.Text", "DemoInstrument", this._rm, this._fields));
			this.ObberaTabItem = new TabPageAutoUpdateT480();
			this.ObberaTabItem.DataContext = this;
		}

		#region Implement public/protected properties.

		/// <summary>
		///    Gets or sets the automatic update settings.
		/// </summary>
		/// <value>The automatic update settings.</value>
		public ListItemList AutoUpdates
		{
			get
			{
				return this._AutoUpdates;
			}

			set
			{
				this._AutoUpdates = value;
				this.OnPropertyChanged("AutoUpdates");
			}
		}

		/// <summary>
		///    Gets or sets the demo instrument settings.
		/// </summary>
		/// <value>The demo instrument settings.</value>
		public ListItemList DemoInstrument
		{
			get
			{
				return this._demoInstrument;
			}

			set
			{
				this._demoInstrument = value;
				this.OnPropertyChanged("DemoInstrument");
			}
		}

		/// <summary>
		///    Gets a value indicating whether the demo instruments are allowed or not.
		/// </summary>
		/// <value>True if the demo instruments are allowed, false otherwise.</value>
		public bool AllowDemoInstrument
		{
			get
			{
				return System.Environment.UserDomainName == "DEVCCC";
			}
		}

		/// <summary>
		///    Gets the selected LCID value.
		/// </summary>
		/// <returns>The selected LCID value, 0 for the language of the operating system.</returns>
		private int GetLCID()
		{
			int lcid = 0;
			if (this._fields.GetField("LanguageOS") == "True")
			{
				lcid = 0;
			}
			else if (this.SelectedItem != null)
			{
				lcid = this.SelectedItem.LCID;
			}

			return lcid;
		}
		#endregion 

		#region Implement public methods.

		/// <summary>
		///    Occurs when the apply button is clicked.
		/// </summary>
		/// <returns>True if the settings are successfully changed, false otherwise.</returns>
		public override bool Apply()
		{
			Config config = new Config(this._database);
			config.AutoUpdateCheck = this._fields.GetField("AutoUpdate") == "True";
			config.HasDemoInstrument = this._fields.GetField("DemoInstrument") == "True" && this.AllowDemoInstrument;
			config.ShowOnlyIcons = this._fields.GetField("ShowOnlyIcons") == "True";
			UILanguage.LCID = this.GetLCID();
			return true;
		}

		/// <summary>
		///    Gets the ability if the current tab can be deactivated.
		/// </summary>
		/// <returns>True if the deactivation is allowed, false otherwise.</returns>
		public override bool Deactivate()
		{
			this._fields.PropertyChanged -= this.Fields_PropertyChanged;
			return true;
		}
		#endregion 

		/// <summary>
		///    Gets or sets a value that a language selection is allowed or not.
		/// </summary>
		/// <value>True if a selection is allowed, false otherwise.</value>
		public string LanguageEnabled
		{
			get
			{
				return this._LanguageEnabled;
			}

			set
			{
				this._LanguageEnabled = value;
				this.OnPropertyChanged("LanguageEnabled");
			}
		}

		/// <summary>
		///    Gets a value that specifies a sorted list of languages.
		/// </summary>
		/// <value>A sorted list of languages.</value>
		public IEnumerable<LanguageRow> SortedLanguages
		{
			get
			{
				return from g in this.Languages orderby g.Language select g;
			}
		}

		/// <summary>
		///    Gets or sets the current list of languages.
		/// </summary>
		public ObservableCollection<LanguageRow> Languages
		{
			get
			{
				return this._Languages;
			}

			set
			{
				this._Languages = value;
				this.OnPropertyChanged("Languages");
			}
		}

		/// <summary>
		///    Gets or sets the selected language item.
		/// </summary>
		public LanguageRow SelectedItem
		{
			get
			{
				return this._SelectedItem;
			}

			set
			{
				this._SelectedItem = value;
				this.OnPropertyChanged("SelectedItem");
			}
		}

		/// <summary>
		///    Gets or sets the language settings.
		/// </summary>
		/// <value>The language settings.</value>
		public ListItemList LanguageSelects
		{
			get
			{
				return this._LanguageSelects;
			}

			set
			{
				this._LanguageSelects = value;
				this.OnPropertyChanged("LanguageSelects");
			}
		}

		/// <summary>
		///    Gets or sets the show only icons settings.
		/// </summary>
		/// <value>The show only icons settings.</value>
		public ListItemList ShowOnlyIcons
		{
			get
			{
				return this._ShowOnlyIcons;
			}

			set
			{
				this._ShowOnlyIcons = value;
				this.OnPropertyChanged("ShowOnlyIcons");
			}
		}

		/// <summary>
		///    Gets or sets the underlying database instance.
		/// </summary>
		/// <value>The underlying database instance.</value>
		public IDatabase Database
		{
			get
			{
				return this._database;
			}

			set
			{
				this._database = value;
			}
		}

		#region Implement public event handlers.

		/// <summary>
		///    Occurs when the selection of the language changes.
		/// </summary>
		public void OnLanguageSelectionChanged()
		{
			this.OnValuesChangedRestart();
		}

		/// <summary>
		///    Occurs when a field is changed.
		/// </summary>
		/// <param name="sender">The sender of the event.</param>
		/// <param name="e">Information of the change.</param>
		private void Fields_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			this.OnValuesChanged();

			if (this._fields.GetField("LanguageOS") == "True" && this.LanguageEnabled == "True")
			{
				this.LanguageEnabled = "False";
				this.OnValuesChangedRestart();
			}
			else if (this._fields.GetField("LanguageOS") == "False" && this.LanguageEnabled == "False")
			{
				this.LanguageEnabled = "True";
				this.OnValuesChangedRestart();
			}
		}
		#endregion 

		/// <summary>
		///    Gets or sets the help text of the automatic update settings.
		/// </summary>
		/// <value>The help text of the settings.</value>
		public string HelpText
		{
			get
			{
				return this.localize["Infobox.AutoUpdate.Text"];
			}

			set
			{
				this._HelpText = value;
				this.OnPropertyChanged("HelpText");
			}
		}
	}
}
