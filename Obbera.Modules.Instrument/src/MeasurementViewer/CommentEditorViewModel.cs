/*
 * Dialog model that edits the comment of one ICommentable. It starts from the existing comment and
 * writes the edited text back only when OK is pressed. Both buttons then invoke the optional close
 * callback.
 */
using System;
using System.ComponentModel;
using System.Windows.Input;
using Obbera.BusinessObjects.Measurement.Interfaces;
using Obbera.Modules.Interfaces;
using GalteDor;

namespace Obbera.Modules.Instrument.MeasurementViewer
{
    public class CommentEditorViewModel:INotifyPropertyChanged, ILocalizeSupport
    {
        private bool _isActivated;
        private readonly ICommentable _value;
        private readonly Action _closeView;
        private readonly LocalizerClass _localizer;
        private string _text;
        private readonly AdHocCommand _okCmd;
        private readonly AdHocCommand _cancelCmd;

        public CommentEditorViewModel(ICommentable value, Action closeView, LocalizerClass localizer)
            : this(value, closeView, true, localizer)
        {
        }

        /// <summary>
        /// value must not be null, because its comment is read right away. showBorder chooses a
        /// thickness of 10 or 0.
        /// </summary>
        public CommentEditorViewModel(ICommentable value, Action closeView, bool showBorder, LocalizerClass localizer)
        {
            this._value = value;
            this._closeView = closeView;
            this._localizer = localizer;
            _okCmd = new AdHocCommand(obj => true, OkPressed);
            _cancelCmd = new AdHocCommand(CancelPressed);

            // A null or whitespace-only comment is not copied, so Text keeps its initial null. For
            // example, a comment of "  " leaves Text null.
            if (!string.IsNullOrWhiteSpace(_value.Comment))
            {
                Text = _value.Comment;
            }

            BorderThickness = showBorder ? 10 : 0;
        }

        public string Text
        {
            get
            {
                return _text;
            }
            // Each change re-queries the OK command's CanExecute, although that predicate
            // currently always returns true.
            set
            {
                _text = value;
                _okCmd.RaiseCanExecuteChanged();
                PropertyChanged.Raise(this, "Text");
            }
        }

        public void Activate()
        {
            IsActivated = true;
        }

        public void Deactivate()
        {
            IsActivated = false;
        }

        public LocalizerClass localize
        {
            get { return _localizer; }
        }

        public bool IsActivated
        {
            get { return _isActivated; }
            set
            {
                _isActivated = value;
                PropertyChanged.Raise(this, "IsActivated");
            }
        }

        public int BorderThickness { get; private set; }
        public ICommand OkCmd
        {
            get { return _okCmd; }
        }
       
        public ICommand CancelCmd
        {
            get { return _cancelCmd; }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Copies the edited text to the commented object before closing. Cancel closes without
        /// writing, so the object keeps its original comment.
        /// </summary>
        private void OkPressed(object obj)
        {
            _value.Comment = _text;
            if (_closeView != null) _closeView();
        }

        private void CancelPressed(object obj)
        {
            if (_closeView != null) _closeView();
        }
    }
}
