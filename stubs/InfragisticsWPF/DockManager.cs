// Stand-in for the Infragistics WPF DockManager (XamDockManager, SplitPane, ContentPane); the real
// library isn't available here. The dock manager is a DockPanel: its split panes dock at their
// InitialLocation and its own content fills the rest.
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;

namespace Infragistics.Windows.DockManager
{
    public enum InitialPaneLocation { DockedLeft, DockedRight }

    public class ContentPane : HeaderedContentControl
    {
    }

    public class SplitPane : StackPanel
    {
    }

    public class XamDockManager : DockPanel
    {
        public static readonly DependencyProperty InitialLocationProperty = DependencyProperty.RegisterAttached("InitialLocation", typeof(InitialPaneLocation), typeof(XamDockManager));

        public XamDockManager()
        {
            Panes = new ObservableCollection<SplitPane>();
        }

        public ObservableCollection<SplitPane> Panes { get; set; }

        public static InitialPaneLocation GetInitialLocation(DependencyObject d)
        {
            return (InitialPaneLocation)d.GetValue(InitialLocationProperty);
        }

        public static void SetInitialLocation(DependencyObject d, InitialPaneLocation value)
        {
            d.SetValue(InitialLocationProperty, value);
        }

        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);
            for (int i = 0; i < Panes.Count; i++)
            {
                SetDock(Panes[i], GetInitialLocation(Panes[i]) == InitialPaneLocation.DockedRight ? Dock.Right : Dock.Left);
                Children.Insert(i, Panes[i]);
            }
        }
    }
}
