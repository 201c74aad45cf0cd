using System.Collections.Generic;
using Infragistics.Windows.DataPresenter;

namespace GalteDor {
	public interface IInspectGridFields {
		/// <summary>
		/// Inspect and optionally further configure a grid's field layout collection.
		/// </summary>
		/// <param name="fieldLayouts">
		/// The *collection* of the grid's field layouts.
		/// </param>
		/// <remarks>
		/// Inspect is turned into a no-op when the DataPresenter's IsInspected property is set to true after
		/// a first run. It is permitted to alter the *collection* of the set of field layouts 
		/// during the inspect stage, i.e. additional field layouts can be added to accommodate dynamically 
		/// generated data columns or previously existing ones can be removed both either in their 
		/// entirety (new or existing) or for outer limits (previously existing), etc.
		/// </remarks>
		void Inspect( IList<FieldLayout> fieldLayouts );
	}
}
