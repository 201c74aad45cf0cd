using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Resources;
using System.Windows;
using System.Windows.Markup;

namespace GalteDor {
	public partial class ObberaListViewDictionary : ResourceDictionary, IComponentConnector {
		private bool _contentLoaded;

		[GeneratedCode( "PresentationBuildTasks", "4.0.0.0" ), DebuggerNonUserCode]
		public void InitializeComponent() {
			if ( this._contentLoaded ) {
				return;
			}
			this._contentLoaded = true;
			Application.LoadComponent( this, new System.Uri( "/GalteDor;component/resources/testolistviewdictionary.xaml", System.UriKind.Relative ) );
		}
		[GeneratedCode( "PresentationBuildTasks", "4.0.0.0" ), DebuggerNonUserCode, EditorBrowsable( EditorBrowsableState.Never )]
		void IComponentConnector.Connect( int connectionId, object target ) {
			this._contentLoaded = true;
		}
	}
}
