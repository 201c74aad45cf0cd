using System.ComponentModel;
using System.Windows.Forms;
using System.Resources;
using Obbera.Base;
using Obbera.Report.Controls;


namespace Obbera.Modules.Reporting
{
	/// <summary>
	/// Pairs a database field name with the category it is displayed in
	/// </summary>
    internal struct DataFieldCategory
    {
        private string _Name;
        private string _Category;

        /// <summary>
        /// This field contains the name of the field in the database
        /// </summary>
        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }

        /// <summary>
        /// This field contains the name of the category in which this
        /// field will be displayed
        /// </summary>
        public string Category
        {
            get { return _Category; }
            set { _Category = value; }
        }

        /// <summary>
        /// Constructor. Initialises a Data Field Category object with the 
        /// given strings
        /// </summary>
        /// <param name="strName">Name of the field in the database</param>
        /// <param name="strCategory">Name of the category in which this
        /// field will be displayed</param>
        public DataFieldCategory(string strName, string strCategory)
        {
            _Name = strName;
            _Category = strCategory;
        }

    }
}
