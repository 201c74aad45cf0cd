using System.Collections.Generic;

namespace ElnoRex
{
	/// <summary>
	/// Beschreibt ein Messgerät über ProductID und Seriennummer.
	/// </summary>
	public class Analyzer
	
	{
        /// <summary>
        /// Konstruktor zum Analyzer.
        /// </summary>
        /// <param name="productID">Die ProductID.</param>
        /// <param name="strSerialNumber">Die Seriennummer.</param>
        public Analyzer(ProductID productID, string strSerialNumber)
		{
			ProductID		= productID;
			SerialNumber	= strSerialNumber;
			Path			= string.Empty;
		}

        /// <summary>
        /// Gibt die ProductID an.
        /// </summary>
        /// <sremarks>Readonly: No</sremarks>
        public ProductID ProductID
        {
            get;
            set;
        }

        /// <summary>
        /// Gibt die Seriennummer an.
        /// </summary>
        /// <sremarks>Readonly: No</sremarks>
        public string SerialNumber
        {
            get;
            set;
        }

        /// <summary>
        /// Gibt den Pfad an.
        /// </summary>
        /// <sremarks>Readonly: No</sremarks>
        public string Path { set; get; }
    }

	/// <summary>
	/// Liste von Analyzer-Objekten.
	/// </summary>
	public class Analyzers : List<Analyzer>
	{
	}
}
