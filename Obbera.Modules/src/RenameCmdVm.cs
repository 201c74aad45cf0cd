/*
 * Menu view model that wraps a RenameCmnd. CanExecute and Execute pass the parameter straight
 * through to it, and Text and ToolTip both show its localized rename label.
 */
using Obbera.Framework.Archive.BL.Interfaces;
using Obbera.Framework.Archive.VM;

namespace Obbera.Modules
{
    /// <summary>
    /// Context menu entry of the rename command.
    /// </summary>
    public class RenameCmdVm : CmndVm
    {
        private readonly RenameCmnd _businessCmnd;

        public RenameCmdVm(RenameCmnd businessCmnd, ILocalizationDispatcher localizationDispatcher)
            : base(localizationDispatcher)
        {
            _businessCmnd = businessCmnd;
        }

        public override bool CanExecute(object parameter)
        {
            // A null parameter makes RenameCmnd start in-place editing instead of renaming, so the
            // menu's parameter decides which of the two happens.
            return _businessCmnd.CanExecute(parameter);
        }

        public override void Execute(object parameter)
        {
            _businessCmnd.Execute(parameter);
        }

        public override string Text
        {
            get { return _businessCmnd.Text; }
        }

        public override string ToolTip
        {
            get { return _businessCmnd.Text; }
        }
    }
}
