namespace Obbera.Modules.ProgramSettings.TabItemsProgramConfig
{
	using System.ComponentModel;
	using System.Resources;
	using System.Windows.Controls;
	using Obbera.Base;
	using Obbera.DataAccess.Interfaces;
	using Obbera.DB;

	/// <summary>
	///    View model for the TabPageCustomer tab.
	/// </summary>
	internal class TabPageCustomerViewModel : ProgramConfigViewModel
	{
		/// <summary>
		///    The resource manager.
		/// </summary>
		private ResourceManager _rm;

		/// <summary>
		///    The underlying database instance.
		/// </summary>
		private IDatabase _database;

		/// <summary>
		///    The current field list of this tab page.
		/// </summary>
		private FieldList _fields;

		/// <summary>
		///    The summary of the settings for this tab page.
		/// </summary>
		private ListItemList _Customers;

		/// <summary>
		///    Creates a new instance of the <see cref="TabPageCustomerViewModel" /> class.
		/// </summary>
		/// <param name="database">The database.</param>
		public TabPageCustomerViewModel(IDatabase database) :
			base(ResourceHandler.GetResourceManager())
		{
			this._rm = localize.ResourceManager;
			this._database = database;

			Config config = new Config(this._database);
			this._fields = new FieldList();
			this._fields.PropertyChanged += this.Fields_PropertyChanged;
			this.Customers = new ListItemList();
			this._fields.AddField("ShowCustomerProposal", config.CustomerShowProposal.ToString());
			this.Customers.Add(new ListCheckItem("Label.ShowCustomerProposal.Text", "ShowCustomerProposal", this._rm, this._fields));

			Customer customer = new Customer(this._database);
			if (customer.AllCustomerIDNumeric())
			{
				this._fields.AddField("IsCustomerNumeric", config.IsCustomerIDNumeric.ToString());
				this.Customers.Add(new ListCheckItem("Label.IsCustomerNumeric.Text", "IsCustomerNumeric", this._rm, this._fields));
			}

			HeatingSystem heatingSystem = new HeatingSystem(this._database);
			if (heatingSystem.AllSystemIDNumeric())
			{
				this._fields.AddField("IsSystemNumeric", config.IsSystemIDNumeric.ToString());
				this.Customers.Add(new ListCheckItem("Label.IsSystemNumeric.Text", "IsSystemNumeric", this._rm, this._fields));
			}

			this._fields.AddField("ShowSystemProposal", config.SystemShowProposal.ToString());
			this.Customers.Add(new ListCheckItem("Label.ShowSystemProposal.Text", "ShowSystemProposal", this._rm, this._fields));

			this._fields.AddField("UseDataSheet", config.IsDataSheet.ToString());
			this.Customers.Add(new ListCheckItem("Label.UseDataSheet.Text", "UseDataSheet", this._rm, this._fields));

			this.ObberaTabItem = new TabPageCustomer();
			this.ObberaTabItem.DataContext = this;
		}

		#region Implement public/protected properties.

		/// <summary>
		///    Gets or sets the summary of the customer settings.
		/// </summary>
		/// <value>The summary of the customer settings.</value>
		public ListItemList Customers
		{
			get
			{
				return this._Customers;
			}

			set
			{
				this._Customers = value;
				this.OnPropertyChanged("Customers");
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
			config.CustomerShowProposal = this._fields.GetField("ShowCustomerProposal") == "True";
			config.IsDataSheet = this._fields.GetField("UseDataSheet") == "True";
			config.SystemShowProposal = this._fields.GetField("ShowSystemProposal") == "True";

			HeatingSystem heatingSystem = new HeatingSystem(this._database);
			if (heatingSystem.AllSystemIDNumeric())
			{
				config.IsSystemIDNumeric = this._fields.GetField("IsSystemNumeric") == "True";
			}

			Customer customer = new Customer(this._database);
			if (customer.AllCustomerIDNumeric())
			{
				config.IsCustomerIDNumeric = this._fields.GetField("IsCustomerNumeric") == "True";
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
