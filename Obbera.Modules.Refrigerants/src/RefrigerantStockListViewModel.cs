/*
 * Lists the stock bookings of one refrigerant over a date range for a page in the module's
 * navigation. ActivateWPF must run first: it stores the database, loads the refrigerant names,
 * picks a starting refrigerant and a one-year range, then queries once. After that, each setter of
 * SelectedRefrigerantItem, DateStart and DateEnd calls Refresh. Refresh asks
 * RefrigerantStock.GetDataSet for the rows and replaces StockList, whose change notification
 * rebinds the grid.
 */
using System;
using System.Data;
using System.Linq;
using System.Resources;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Obbera.Base;
using Obbera.BusinessObjects.Refrigerants;
using Obbera.DataAccess.Interfaces;
using Obbera.DB;
using Obbera.Modules.Interfaces;

namespace Obbera.Modules.Refrigerants
{
    /// <summary>
    /// Page listing the stock bookings of one refrigerant between two dates, with the stock before
    /// and after each (RefrigerantStock.GetDataSet).
    /// </summary>
    public class RefrigerantStockListViewModel : ObberaPage
    {
        private IDatabase _database;
        private string[] _refrigerants;
        private string _selectedRefrigerantItem;
        private DateTime _dateStart;
        private DateTime _dateEnd;
        private DataView _stockList;

        public RefrigerantStockListViewModel()
            : base(new ResourceManager("Obbera.Modules.Refrigerants.Obbera.Modules.Refrigerants", typeof(RefrigerantStockListViewModel).Assembly))
        {
            // The command is enabled only after ActivateWPF has stored a database and while a
            // refrigerant is selected.
            RefreshCmd = new RelayCommand(x => Refresh(), y => _database != null && SelectedRefrigerantItem != null);
            Page = new RefrigerantStockList();
            Page.DataContext = this;
        }

        public override void ActivateWPF(Frame frame, IDatabase database, object parameter = null)
        {
            frame.Navigate(Page);
            _database = database;

            Refrigerants = new AllKnownRefrigerants(database).GetAllKnownRefrigerants();
            string defaultRefrigerant = new RefrigerantsConfig(database).DefaultRefrigerant;
            // If the configured default is not among the known refrigerants, the first name is
            // used instead; an empty list gives null, and Refresh then clears StockList.
            _selectedRefrigerantItem = Refrigerants.Contains(defaultRefrigerant) ? defaultRefrigerant : Refrigerants.FirstOrDefault();
            // The range ends today and starts on the same calendar day one year earlier.
            _dateEnd = DateTime.Today;
            _dateStart = _dateEnd.AddYears(-1);
            // The backing fields are written directly, bypassing the setters that each call
            // Refresh, so only the single Refresh below queries; these notifications then update
            // the bindings.
            OnPropertyChanged("SelectedRefrigerantItem");
            OnPropertyChanged("DateStart");
            OnPropertyChanged("DateEnd");
            Refresh();
        }

        private void Refresh()
        {
            // With no refrigerant there is nothing to query, so the list is emptied rather than
            // kept stale.
            if (SelectedRefrigerantItem == null)
            {
                StockList = null;
                return;
            }
            // the end date counts whole
            DataSet data = new RefrigerantStock(_database).GetDataSet(DateStart, DateEnd.Date.AddDays(1), SelectedRefrigerantItem);
            // Only the first table of the returned set is shown. Because of the exclusive
            // day-after bound, a DateEnd at 15:30 on some day still includes every booking made
            // later that day.
            StockList = data.Tables[0].DefaultView;
        }

        public ICommand RefreshCmd { get; private set; }

        public string[] Refrigerants
        {
            get { return _refrigerants; }
            private set { _refrigerants = value; OnPropertyChanged("Refrigerants"); }
        }

        public string SelectedRefrigerantItem
        {
            get { return _selectedRefrigerantItem; }
            // Each setter requeries at once, so changing both dates runs two queries.
            set { _selectedRefrigerantItem = value; OnPropertyChanged("SelectedRefrigerantItem"); Refresh(); }
        }

        public DateTime DateStart
        {
            get { return _dateStart; }
            set { _dateStart = value; OnPropertyChanged("DateStart"); Refresh(); }
        }

        public DateTime DateEnd
        {
            get { return _dateEnd; }
            set { _dateEnd = value; OnPropertyChanged("DateEnd"); Refresh(); }
        }

        public DataView StockList
        {
            get { return _stockList; }
            private set { _stockList = value; OnPropertyChanged("StockList"); }
        }

        public override string GetCategory()
        {
            return localize["CategoryRefrigerant"];
        }

        public override string GetName()
        {
            return localize["NameRefrigerantStockList"];
        }

        public override int GetIndex()
        {
            return 8000;
        }

        public override ImageSource GetImageSource()
        {
            return GetImageSource("NavigationIconRefrigerantStockList");
        }

        public override bool Deactivate()
        {
            return true;
        }
    }
}
