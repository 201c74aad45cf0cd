/*
 * Dialog window whose constructor only loads its markup-defined layout and controls.
 */
namespace Obbera.Modules.EasyClimateSpecialParameterLists
{
    public partial class ChangeTimeDlg: GalteDor.ObberaDialog
    {
        public ChangeTimeDlg()
        {
            this.InitializeComponent();
        }
    }
}
