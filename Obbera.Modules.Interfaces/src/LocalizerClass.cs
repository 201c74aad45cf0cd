/*
 * Wraps one ResourceManager, fixed at construction, and lets callers localize a text by indexing
 * it. The indexer forwards the key and that manager to Localize.GetText.
 */
namespace Obbera.Modules.Interfaces
{
    #region Using Directives

    using System.Resources;

    #endregion

    public class LocalizerClass
    {
        private readonly ResourceManager _rm;

        public LocalizerClass (ResourceManager rm)
        {
            _rm = rm;
        }

        public ResourceManager ResourceManager
        {
            get { return _rm; }
        }

        public string this[string textToLocalize]
        {
            get { return Obbera.Base.Localize.GetText(_rm, textToLocalize); }
        }
    }
}
