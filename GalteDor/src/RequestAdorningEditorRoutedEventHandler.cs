/*
 * Handler signature that takes a sender and the editor-request event arguments, following the
 * standard event pattern.
 */
namespace GalteDor {
	public delegate void RequestAdorningEditorRoutedEventHandler( object sender, RequestAdorningEditorRoutedEventArgs e );
}
