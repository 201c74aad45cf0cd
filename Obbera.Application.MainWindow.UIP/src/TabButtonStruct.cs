/*
 * Holds the display state of one tab button: text, command, tag, image, enabled and checked flags,
 * and content visibility. The constructor fills every value and each property can be replaced
 * later. The class raises no change notifications, so changes made after binding are not pushed to
 * bound WPF controls.
 */
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;

namespace Obbera.Application.MainWindow
{
    public class TabButtonStruct
    {
        #region Private Fields

        private string _text;
        private ICommand _cmd;
        private object _Tag;
        private bool _IsEnabled;
        private ImageSource _image;
        private bool _IsChecked;
        private Visibility _IsContentVisible;
        #endregion Private Fields

        #region Public Properties

        public string text
        {
            get { return _text; }
            set { _text = value; }
        }

        public ICommand cmd
        {
            get { return _cmd; }
            set { _cmd = value; }
        }

        public object Tag
        {
            get { return _Tag; }
            set { _Tag = value; }
        }

        public bool IsEnabled
        {
            get { return _IsEnabled; }
            set { _IsEnabled = value; }
        }

        public ImageSource Image
        {
            get { return _image; }
            set { _image = value; }
        }

        public bool IsChecked
        {
            get { return _IsChecked; }
            set { _IsChecked = value; }
        }

        public Visibility IsContentVisible
        {
            get { return _IsContentVisible; }
            set { _IsContentVisible = value; }
        }
        #endregion Public Properties

        #region Constructors

        /// <summary>
        /// The parameter order differs from the property order: content fills text, and tag comes
        /// after isChecked.
        /// </summary>
        public TabButtonStruct(string content, ICommand command, bool isEnabled, ImageSource image, bool isChecked, object tag, Visibility isContentVisible)
        {
            _text = content;
            _cmd = command;
            _Tag = tag;
            _IsEnabled = isEnabled;
            _image = image;
            _IsChecked = isChecked;
            _IsContentVisible = isContentVisible;
        }
        #endregion Constructors
    }
}
