/*
 * Backs a dialog that asks for one text value. The view gets this object as its DataContext and
 * binds to the label, entry text, length limit and empty-allowed flag, each raising a change
 * notification when set. OK is enabled only when text is present or empty input is allowed.
 */
namespace Obbera.Modules
{
    public class SimpleEntryWPF : ObberaDialogBase
    {
        public SimpleEntryWPF() : base(ResourceHandler.GetResourceManager())
        {
            _view = new SimpleEntryWPFView();
            _view.DataContext = this;

            MaxLength = -1;
            EmptyAllowed = false;

            // Starting with an empty string keeps _canOK from reading Length on null before a
            // caller sets the entry.
            TextEntry = string.Empty;
            TextLabel = string.Empty;
        }

        private string _textLabel;
        public string TextLabel
        {
            get { return _textLabel; }
            set
            {
                _textLabel = value;
                OnPropertyChanged("TextLabel");
            }
        }

        private string _textEntry;
        public string TextEntry
        {
            get { return _textEntry; }
            set
            {
                _textEntry = value;
                OnPropertyChanged("TextEntry");
            }
        }

        private int _maxLength;
        public int MaxLength
        {
            get { return _maxLength; }
            set
            {
                _maxLength = value;
                OnPropertyChanged("MaxLength");
            }
        }

        private bool _emptyAllowed;
        public bool EmptyAllowed
        {
            get { return _emptyAllowed; }
            set
            {
                _emptyAllowed = value;
                OnPropertyChanged("EmptyAllowed");
            }
        }

         /// <summary>
         /// With TextEntry "" and EmptyAllowed false this returns false; with "a" it returns true.
         /// Assigning null to TextEntry makes this throw.
         /// </summary>
         protected override bool _canOK(object commandParameter)
         {
             return TextEntry.Length > 0 || EmptyAllowed;
         }
    }
}
