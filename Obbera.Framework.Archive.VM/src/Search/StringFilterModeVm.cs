/*
 * Pairs a business string filter mode with its display name. The name is localized once in the
 * constructor and stored, so later reads do not refresh it, while BusinessMode returns the wrapped
 * mode.
 */
using System.Text;
using Obbera.Framework.Archive.BL.Interfaces;
using Obbera.Framework.Archive.BL.Interfaces.Search;
using Obbera.Framework.Archive.VM.Interfaces.Search;


namespace Obbera.Framework.Archive.VM.Search
{
    public class StringFilterModeVm : IStringFilterModeVm
    {
        private IStringFilterMode m_businessMode;


        public StringFilterModeVm(IStringFilterMode businessMode, ILocalizationDispatcher localizationDispatcher)
        {
            m_businessMode = businessMode;
            Name = localizationDispatcher.GetString(businessMode.Name);
        }


        public string Name { get; private set; }


        public IStringFilterMode BusinessMode
        {
            get { return m_businessMode; }
        }
    }
}
