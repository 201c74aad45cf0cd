/*
 * Contract that returns a WPF Control for the given editor-request event arguments.
 */
using System.Windows.Controls;

namespace GalteDor {
	public interface ICellEditorProvider {
		Control RequestForEditor( RequestAdorningEditorRoutedEventArgs args );
	}
}
