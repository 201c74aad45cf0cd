/*
 * Command that opens the search control by setting its Visibility to Visible. It can always run,
 * and its text, tooltip and icon come from fixed localization and resource keys.
 */
using System.Windows;
using Obbera.Framework.Archive.BL.Interfaces.Commands;
using IctmIfa = Obbera.Framework.Archive.BL.Interfaces;
using Search = Obbera.Framework.Archive.VM.Interfaces.Search;

namespace Obbera.Framework.Archive.VM
{
   /// <summary>
   /// View model design pattern:
   /// </summary>
   public class ShowSearchDialogCmndVm : CmndVm
   {
      private Interfaces.Search.ISearchControlVm m_searchDialogVm;

      public ShowSearchDialogCmndVm(Interfaces.Search.ISearchControlVm searchDialogVm, IctmIfa.ILocalizationDispatcher localizationDispatcher) : base(localizationDispatcher)
      {
         m_searchDialogVm = searchDialogVm;
      }

      /// <summary>
      /// Always returns true, so the command is never disabled, even when the search control is
      /// already visible.
      /// </summary>
      public override bool CanExecute(object parameter)
      {
         return true;
      }

      /// <summary>
      /// The parameter is ignored; showing happens only through the search control view model's
      /// Visibility.
      /// </summary>
      public override void Execute(object parameter)
      {
         m_searchDialogVm.Visibility = Visibility.Visible;
      }

      public override string Text
      {
         get { return LocalizationDispatcher.GetString("FW.ARCHIVE.Command.ShowSearchDialog"); }
      }

      public override string ToolTip
      {
         get { return LocalizationDispatcher.GetString("FW.ARCHIVE.Command.ShowSearchDialog.ToolTip"); }
      }

      /// <summary>
      /// Image is not an override; the icon is resolved through the base class's resource resolver
      /// on every read.
      /// </summary>
      public System.Windows.Media.ImageSource Image
      {
         get { return m_resourceResolver.GetDrawingImage("FW.ARCHIVE.Command.ShowSearchDialog.Icon"); }
      }
   }
}
