/*
 * Dialog view model that lists translated measurement type names and returns the chosen type's
 * field name after OK. The constructor builds ReportTemplates in field-list order, so a list
 * position equals a field index. OK turns the selected position into a field name, and setting
 * SelectedType turns a field name back into a position.
 */
using System.Collections.ObjectModel;
using System.Resources;
using Common.Logging;
using Obbera.Base;
using Obbera.BusinessObjects.Archive.Interfaces;
using Obbera.BusinessObjects.Instrument.Interfaces;
using Obbera.BusinessObjects.Measurement;
using Obbera.BusinessObjects.Measurement.Interfaces;
using Obbera.DataAccess.Interfaces;
using ElnoRex;
using Obbera.Framework.Archive.VM;
using Obbera.Framework.Archive.VM.Interfaces;
using Obbera.Modules.Instrument;
using GalteDor;
using ElnoRex.Interfaces;
using NValidate;
using Obbera.Framework.Archive.BL.Interfaces;
using Obbera.Framework.Archive.BL;
using Obbera.Modules;
using Obbera.Application.MainWindow.Interfaces;

namespace Obbera.Modules.Archive.ReportSelector
{
	public class ReportSelectorViewModel : ObberaDialogBase
	{
		private static readonly ILog Log = LogManager.GetCurrentClassLogger();

		public ObservableCollection<string> ReportTemplates { get; private set; }
		/// <summary>
		/// Indexes here must stay aligned with ReportTemplates, because both index lookups below
		/// depend on that.
		/// </summary>
		Obbera.Base.FieldList m_translateType;

		string _strSelectedType;
		public ReportSelectorViewModel(IDatabase database, Obbera.Base.ProgramType programType)
            : base(ResourceHandler.GetResourceManager())
        {
            _view = new ReportSelectorView();

            _view.DataContext = this;

			_strSelectedType = string.Empty;

			ReportTemplates = new ObservableCollection<string>();
			m_translateType = MeasureTypes.TranslateNames(new Obbera.DB.Config(database), programType, false, database);
			// These two fields are dropped before the list is built, so they can never be shown or
			// selected.
			m_translateType.RemoveField("5998");
			m_translateType.RemoveField("5999");

			for (int i = 0; i < m_translateType.Count; i++)
			{
				m_translateType.GetFieldName(i);

				ReportTemplates.Add(m_translateType.GetField(i));
			}

			if (ReportTemplates.Count > 0)
			{
				SelectedReportTemplate = 0;
			}
		}

		int _selectedReportTemplate;
		/// <summary>
		/// Position in ReportTemplates; the setter does not range-check the value.
		/// </summary>
		public int SelectedReportTemplate
		{
			get { return _selectedReportTemplate; }
			set
			{
				_selectedReportTemplate = value;

				Log.Info("SelectedReportTemplate " + value);

				OnPropertyChanged("SelectedReportTemplate");
			}
		}


		protected override void _ok(object parameter)
		{
			// For example, if position 2 is selected, SelectedType becomes GetFieldName(2).
			_strSelectedType = m_translateType.GetFieldName(SelectedReportTemplate);
			
			base._ok(parameter);
		}

		protected override void _cancel(object parameter)
		{
			base._cancel(parameter);
		}

		public string SelectedType
		{
			get { return _strSelectedType; }
			set
			{
				_strSelectedType = value;

				// The first matching name wins. If no name matches, the selection keeps its old
				// position but SelectedType still holds the new value.
				for (int i = 0; i < m_translateType.Count; i++)
				{
					if (m_translateType.GetFieldName(i) == _strSelectedType)
					{
						SelectedReportTemplate = i;
						break;
					}
				}
			}
		}
	}
}
