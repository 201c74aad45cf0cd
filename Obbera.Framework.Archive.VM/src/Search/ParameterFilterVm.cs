/*
 * Abstract base for the view models of parameter filters in the search panel. Derived classes
 * supply the business filter through BusinessParameter and per-property validation through the
 * indexer. This class derives order, localized name and trailing text from that filter. It also
 * provides fixed localized labels for the bounds and the do-not-care check box, change
 * notification, and ordering by Order.
 */
using System;
using System.ComponentModel;
using Obbera.Framework.Archive.BL;
using Obbera.Framework.Archive.BL.Interfaces;
using Obbera.Framework.Archive.BL.Interfaces.Search;
using Obbera.Framework.Archive.VM.Interfaces.Search;

namespace Obbera.Framework.Archive.VM.Search
{
	/// <summary>
	/// ViewModel for the business ParameterFilter. Serves only as base class.
	/// </summary>
	public abstract class ParameterFilterVm : IParameterFilterVm
	{
		/// <summary>
		/// The localization dispatcher
		/// </summary>
		protected ILocalizationDispatcher m_localizationDispatcher;
		
		#region Constructor
		/// <summary>
		/// Constructs a new instance
		/// </summary>
		public ParameterFilterVm(ILocalizationDispatcher localizationDispatcher)
		{
			m_localizationDispatcher = localizationDispatcher;
		}
		#endregion
		
		#region IParameterFilterVm Interface

		/// <summary>
		/// The sort order of this filter
		/// </summary>
		public int Order
		{
			get
			{
				// BusinessParameter is read on every access, so a derived class must have it
				// available before bindings read any of these properties.
				return BusinessParameter.Order;
			}
		}

		/// <summary>
		/// The name of this filter
		/// </summary>
		public string Name
		{
			get
			{
				// The business name serves as a localization key and is looked up on each read.
				return m_localizationDispatcher.GetString(BusinessParameter.Name);
			}
		}

		/// <summary>
		/// The string "Lower bound"
		/// </summary>
		public string LabelTextLowerBound
		{
			get
			{
				return m_localizationDispatcher.GetString("FW.ARCHIVE.Search.Label.LowerBound");
			}
		}

		/// <summary>
		/// The string "Upper bound"
		/// </summary>
		public string LabelTextUpperBound
		{
			get
			{
				return m_localizationDispatcher.GetString("FW.ARCHIVE.Search.Label.UpperBound");
			}
		}

		/// <summary>
		/// The string "Do not care"
		/// </summary>
		public string LabelTextDoNotCare
		{
			get
			{
				// This is looked up by its key, which is spelled as it stands in the resources.
				return m_localizationDispatcher.GetString("FW.ARCHIVE.Search.CheckBox.DonNotCare");
			}
		}

		/// <summary>
		/// The optional trailing text for the parameter
		/// </summary>
		public string TrailingText
		{
			get 
			{
				string trailText = null;
				// Null or empty trailing text gives null without any lookup; otherwise the text is
				// used as a localization key.
				if (!string.IsNullOrEmpty(BusinessParameter.TrailingText))
				{
					trailText = m_localizationDispatcher.GetString(BusinessParameter.TrailingText);
				}
				return trailText;
			}
		}
		#endregion

		/// <summary>
		/// The corresponding business object, readable by all subclasses
		/// </summary>
		protected abstract IParameterFilter BusinessParameter
		{
			get;
		}

		#region INotifyPropertyChanged Members

		/// <summary>
		/// The property changed handler for notification purposes.
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Raises the PropertyChanged event
		/// </summary>
		/// <param name="strPropertyName">The name of the filer that was changed.</param>
		protected void RaisePropertyChanged(string strPropertyName)
		{
			if (PropertyChanged != null)
			{
				// Derived classes call this to notify bindings of their own value changes, since
				// none of the properties here raise it.
				PropertyChanged(this, new PropertyChangedEventArgs(strPropertyName));
			}
		}
		#endregion
		
		#region IComparable<IParameterVm> Members

		/// <summary>
		/// Compares two view models that contain parameter filters, e.g.for sorting in lists or grids
		/// </summary>
		/// <param name="other"></param>
		/// <returns></returns>
		public int CompareTo(IParameterFilterVm other)
		{
			// This sorts ascending by Order: for orders 3 and 5 the result is -2, so the filter
			// with order 3 comes first, and equal orders give 0.
			return Order - other.Order;
		}
		#endregion

		#region IDataErrorInfo Members

		/// <summary>
		/// This method must be specified by derived classes to validate their filter value.
		/// </summary>
		/// <param name="propertyName">Name of property to validate</param>
		/// <returns>Error string in case of failed validation</returns>
		public abstract string this[string propertyName] { get; }

		/// <summary>
		/// Default implementation without any checks
		/// </summary>
		public string Error
		{
			get
			{
				// This is always null, so no object-level error is ever shown; validation happens
				// only per property through the indexer.
				return null;
			}
		}
		#endregion
	}
}
