using System;
using System.Globalization;
using Obbera.Base;
using Obbera.DataAccess.Interfaces;
using Obbera.DB;

namespace Obbera.Modules.Refrigerants
{
    public partial class RefrigerantConsumptionViewModel
    {
        /// <summary>
        /// Books the entered stock change into the RefrigerantStock table: type 1 initial, 2 loading,
        /// 3 unloading, 4 correction; the system is the archive node picked as recipient.
        /// </summary>
        private bool InsertStockChange()
        {
            var stock = new RefrigerantStock(this._database);
            var fields = new FieldList();
            fields.AddField("Refrigerant", this.SelectedRefrigerantItem);
            fields.AddField("EntryID", stock.GetNextEntryID());
            fields.AddField("ExecutionDate", this.DateOfStockChange.ToString(DateTimeFormatInfo.CurrentInfo));
            fields.AddField("Amount", this.Amount);
            fields.AddField("Recipient", this.Recipient);
            fields.AddField("ShortName", this.ShortName);
            fields.AddField("BookingDate", DateTime.Now.ToString(DateTimeFormatInfo.CurrentInfo));
            fields.AddField("Type", this._typeOfStockChangeDbIndex.ToString(CultureInfo.InvariantCulture));
            fields.AddField("SystemID", this._selectedNodeGuid);
            try
            {
                return stock.Insert(fields) == DatabaseError.NoError;
            }
            catch (FormatException)
            {
                // an amount such as "," alone
                return false;
            }
        }
    }
}
