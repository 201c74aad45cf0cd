/*
 * Holds one language list entry: display name, native name, the culture's LCID and a flag image
 * that may be null. It raises no change notifications, so a bound view shows the values as they
 * were when bound and does not refresh later edits.
 */
using System.Windows.Media;

namespace Obbera.Modules.ProgramSettings.TabItemsProgramConfig
{
    public class LanguageRow
    {
        private ImageSource _Image;
        private string _Language;
        private string _NativeLanguage;
        private int _LCID;

        public ImageSource Image
        {
            get { return _Image; }
            set { _Image = value; }
        }

        public string Language
        {
            get { return _Language; }
            set { _Language = value; }
        }

        public string NativeLanguage
        {
            get { return _NativeLanguage; }
            set { _NativeLanguage = value; }
        }

        public int LCID
        {
            get { return _LCID; }
            set { _LCID = value; }
        }

        public LanguageRow(string language, string nativelanguage, int lcid, ImageSource img)
        {
            _Language = language;
            _NativeLanguage = nativelanguage;
            _LCID = lcid;
            _Image = img;
        }
    }
}
