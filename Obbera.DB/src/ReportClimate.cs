/*
 * A report bound to the REPORTCLIMATE table, supplied through GetTableName.
 */
using Obbera.DataAccess.Interfaces;

namespace Obbera.DB
{
    public class ReportClimate : Report
	{
        public ReportClimate(IDatabase database) : base(database)
        {
        }

        public override string GetTableName()
        {
            return "REPORTCLIMATE";
        }
	}
}
