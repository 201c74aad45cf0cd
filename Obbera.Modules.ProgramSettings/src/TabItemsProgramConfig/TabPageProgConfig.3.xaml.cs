namespace Obbera.Modules.ProgramSettings.TabItemsProgramConfig
{
	using System.ComponentModel;
	using System.Resources;
	using System.Windows.Controls;
	using Obbera.Base;
	using Obbera.DataAccess.Interfaces;
	using Obbera.DB;

	/// <summary>
	///    View model for the TabPageProgConfig tab.
	/// </summary>
	internal class TabPageProgConfigViewModel : ProgramConfigViewModel
	{
		/// <summary>
		///    The current field list of this tab page.
		/// </summary>
		private FieldList _fields;

		/// <summary>
		///    The underlying database instance.
		/// </summary>
		private IDatabase _database;

		/// <summary>
		///    The resource manager.
		/// </summary>
		private ResourceManager _rm;

		/// <summary>
		///    The type of the program.
		/// </summary>
		private ProgramType _programType;

		/// <summary>
		///    All folder settings for this tab page.
		/// </summary>
		private ListItemList _FolderInfos;

		/// <summary>
		///    All program settings for this tab page.
		/// </summary>
		private ListItemList _ProgramInfos;

		/// <summary>
		///    Creates a new instance of the <see cref="TabPageProgConfigViewModel" /> class.
		/// </summary>
		/// <param name="programType">The program type.</param>
		/// <param name="database">The database.</param>
		public TabPageProgConfigViewModel(ProgramType programType, IDatabase database) :
			base(ResourceHandler.GetResourceManager())
		{
			this._programType = programType;
			this._database = database;
			this._rm = localize.ResourceManager;
			this._fields = new FieldList();
			this._FolderInfos = new ListItemList();
			this._ProgramInfos = new ListItemList();
			Config config = new Config(this._database);
			this._fields.AddField("HasFolder", config.HasFolder.ToString());
			this.FolderInfos.Add(new ListRadioItem("Radio.HasFolders.Text", "HasFolder", "Folders", this._rm, this._fields, true));
			this._fields.AddField("HasNoFolders", (!config.HasFolder).ToString());
			this.FolderInfos.Add(new ListRadioItem("Radio.HasNoFolders.Text", "HasNoFolders", "Folders", this._rm, this._fields, true));

			switch (this._programType)
			{
				case ProgramType.Net:
					this._fields.AddField("TaskManagement", config.IsTaskManagement.ToString());
					this.ProgramInfos.Add(new ListCheckItem("Label.TaskManagement.Text", "TaskManagement", this._rm, this._fields));

					this._fields.AddField("PDA", config.IsPDA.ToString());
					this.ProgramInfos.Add(new ListCheckItem("Label.PDA.Text", "PDA", this._rm, this._fields));
					break;
				case ProgramType.Instruments:
					this._fields.AddField("UseDataSheet", config.IsDataSheet.ToString());
					this.ProgramInfos.Add(new ListCheckItem("Label.UseDataSheet.Text", "UseDataSheet", this._rm, this._fields));

					this._fields.AddField("Online350FreshAir", config.IsObbera350Rinse.ToString());
					this.ProgramInfos.Add(new ListCheckItem("Label.Online350FreshAir.Text", "Online350FreshAir", this._rm, this._fields));
					break;
			}

			this._fields.PropertyChanged += this.Fields_PropertyChanged;
			this.ObberaTabItem = new TabPageProgConfig();
			this.ObberaTabItem.DataContext = this;
		}

		#region Implement public/protected properties.

		/// <summary>
		///    Gets or sets the possible folders of the program.
		/// </summary>
		/// <value>The possible folders of the program.</value>
		public ListItemList FolderInfos
		{
			get
			{
				return this._FolderInfos;
			}

			set
			{
				this._FolderInfos = value;
				this.OnPropertyChanged("FolderInfos");
			}
		}

		/// <summary>
		///    Gets or sets the possible settings of the program.
		/// </summary>
		/// <value>The possible settings of the program.</value>
		public ListItemList ProgramInfos
		{
			get
			{
				return this._ProgramInfos;
			}

			set
			{
				this._ProgramInfos = value;
				this.OnPropertyChanged("ProgramInfos");
			}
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
			config.HasFolder = this._fields.GetField("HasFolder") == "True";
			switch (this._programType)
			{
				case ProgramType.Net:
					config.IsTaskManagement = this._fields.GetField("TaskManagement") == "True";
					config.IsPDA = this._fields.GetField("PDA") == "True";
					break;
				case ProgramType.Instruments:
					config.IsDataSheet = this._fields.GetField("UseDataSheet") == "True";
					config.IsObbera350Rinse = this._fields.GetField("Online350FreshAir") == "True";
					break;
			}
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

		#region Implement public event handlers.

		/// <summary>
		///    Occurs when a field is changed.
		/// </summary>
		/// <param name="sender">The sender of the event.</param>
		/// <param name="e">Information of the change.</param>
		private void Fields_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			this.OnValuesChanged();
		}
		#endregion
	}
}
