/*
 * Owner data tab code-behind; its constructor loads an empty XAML body and then assigns the style
 * registered for the common tab base type.
 */
using System.Windows;
using System.Windows.Controls;

using CommandingFramework;
using CommandingFramework.UIElements;
using CommandingFramework.Command;
using CommandingFramework.ValueConverter;

using NValidate.GUI.WPF;


using Obbera.Base;
using Obbera.DB;
using Obbera.DataAccess.Interfaces;
using Obbera.Library.Measurement;

using Obbera.Modules.Interfaces;


using Obbera.Modules.ProgramSettings;
using Obbera.Modules.ProgramSettings.Config;

namespace Obbera.Modules.ProgramSettings.TabItemsProgramConfig
{
    /// <summary>
    /// Interaktionslogik für TabPageOwner.xaml
    /// </summary>
    public partial class TabPageOwner : GalteDor.ObberaTabItem
    {
        public TabPageOwner()
        {
            
            this.InitializeComponent();
            // At construction the page has no parent yet, so the lookup reaches only its own and
            // application-level resources.
            base.Style = (Style)base.TryFindResource(typeof(GalteDor.ObberaTabItem));
        }
    }
}
