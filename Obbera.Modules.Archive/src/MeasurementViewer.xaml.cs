/*
 * Code-behind for the MeasurementViewer user control, whose markup holds only an empty Grid; its
 * constructor just loads that markup through InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;
using NValidate;
using Obbera.Base;
using Obbera.BusinessObjects.Archive.Interfaces;
using Obbera.DataAccess.Interfaces;
using Obbera.Framework.Archive.BL.Interfaces;
using Obbera.Modules.Explorer;
using Obbera.Modules.Interfaces;

namespace Obbera.Modules.Archive
{
#region view

    /// <summary>
    /// Interaction logic for MeasurementViewer.xaml
    /// </summary>
    public partial class MeasurementViewer : UserControl
    {
        public MeasurementViewer()
        {
            InitializeComponent();
        }
    
    }

   
}
#endregion 
