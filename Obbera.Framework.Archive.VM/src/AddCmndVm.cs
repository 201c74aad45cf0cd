/*
 * Adapts a business add command to the view layer. CanExecute and Execute pass straight through to
 * it, and its node description supplies the localized label, tooltip and icon.
 */
using System.Windows.Media;
using Obbera.Framework.Archive.BL.Interfaces;
using Obbera.Framework.Archive.BL.Interfaces.Commands;
using Obbera.Framework.Archive.BL.Interfaces.Description;


namespace Obbera.Framework.Archive.VM {

  public class AddCmndVm : CmndVm {
    private IAddCmnd m_businessCmnd;

    public AddCmndVm(IAddCmnd businessCmnd, ILocalizationDispatcher localizationDispatcher)
      : base(localizationDispatcher) {
      m_businessCmnd = businessCmnd;
    }

    public override bool CanExecute(object parameter) {
      return m_businessCmnd.CanExecute(parameter);
    }

    public override void Execute(object parameter) {
      m_businessCmnd.Execute(parameter);
    }

    public override string Text {
      get {
        // The description name is localized first and then passed as the format argument of the
        // generic "Add" text, so one resource key serves every node type.
        string name = LocalizationDispatcher.GetString(m_businessCmnd.NodeDescription.Name);
        return LocalizationDispatcher.GetString("FW.ARCHIVE.Command.Add", name);
      }
    }

    public override string ToolTip {
      get {
        string name = LocalizationDispatcher.GetString(m_businessCmnd.NodeDescription.Name);
        return LocalizationDispatcher.GetString("FW.ARCHIVE.Command.Add.ToolTip", name);
      }
    }

    public ImageSource Image {
      get { 
        IArchiveNodeImageSet imageSet = m_businessCmnd.NodeDescription.ImageSet;
        ImageSource image;
        // A Drawing image set is resolved to a drawing through the resolver; any other
        // resource type is loaded as an image through the localization dispatcher.
        if (imageSet.ResourceType == Framework.Archive.BL.Interfaces.Description.ResourceType.Drawing) {
          image = m_resourceResolver.GetDrawingImage(imageSet.AddCommandImage);
        }
        else {
          image = LocalizationDispatcher.GetImage(imageSet.AddCommandImage);
        }
        return image;
      }
    }
  }
}
