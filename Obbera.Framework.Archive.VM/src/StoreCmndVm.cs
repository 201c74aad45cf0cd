/*
 * Command that stores the archive tree. It is enabled only while the tree view model reports a
 * valid tree, and running it passes the command parameter unchanged to the business store command.
 * The labels and the icon come from localization and resource keys.
 */
using System.Windows;
using IctmIfa = Obbera.Framework.Archive.BL.Interfaces;
using Cmnd = Obbera.Framework.Archive.BL.Interfaces.Commands;

namespace Obbera.Framework.Archive.VM
{
   /// <summary>
   /// View model design pattern:
   /// </summary>
   public class StoreCmndVm : CmndVm
   {
      private ArchiveTreeVm m_treeViewModel;
      private Cmnd.IArchiveCmnd m_businessCmnd;

      public StoreCmndVm(ArchiveTreeVm treeViewModel, Cmnd.IArchiveCmnd storeCmnd, IctmIfa.ILocalizationDispatcher localizationDispatcher) : base(localizationDispatcher)
      {
         m_treeViewModel = treeViewModel;
         m_businessCmnd = storeCmnd;
      }

      /// <summary>
      /// Validity is read on every call rather than cached, so the result follows the tree's
      /// current state.
      /// </summary>
      public override bool CanExecute(object parameter)
      {
         return m_treeViewModel.IsTreeValid;
      }

      /// <summary>
      /// Execution is left wholly to the business command, which receives the same parameter the
      /// view passed in.
      /// </summary>
      public override void Execute(object parameter)
      {
         m_businessCmnd.Execute(parameter);
      }

      public override string Text
      {
         get { return LocalizationDispatcher.GetString("FW.ARCHIVE.Command.Store"); }
      }

      public override string ToolTip
      {
         get { return LocalizationDispatcher.GetString("FW.ARCHIVE.Command.Store.ToolTip"); }
      }

      /// <summary>
      /// The icon is resolved through the base class's resource resolver each time the property is
      /// read.
      /// </summary>
      public System.Windows.Media.ImageSource Image
      {
         get { return m_resourceResolver.GetDrawingImage("FW.ARCHIVE.Command.Store.Icon"); }
      }
   }
}
