/*
 * Abstract view-model base for modal dialogs: it builds OK and Cancel commands at construction,
 * holds a localizer for bound texts, and raises property-change notifications. A derived class
 * assigns the protected window and then calls ShowDialog, which parents that window to the main
 * window, blocks until it closes, and returns the stored result. The OK command records true and
 * closes the window. The Cancel command closes it without touching the stored result. The handlers
 * are virtual, so derived dialogs can extend them.
 */
using System;
using System.Windows.Input;
using System.ComponentModel;
using System.Windows;
using System.Resources;

using Obbera.Base;
using Obbera.Modules.Interfaces;

namespace Obbera.Modules
{
    public abstract class ObberaDialogBase : INotifyPropertyChanged
    {
        #region Data Members

        /// <summary>
        /// Never assigned here; a derived class must set it before ShowDialog or either command
        /// runs.
        /// </summary>
        protected Window _view;
        private LocalizerClass _localizer;

        #endregion
        /// <summary>
        /// Read-only; one localizer per dialog, built in the constructor from the ResourceManager
        /// it is given.
        /// </summary>
        public LocalizerClass localize
        {
            get
            {
                return _localizer;
            }
        }


        #region Constructor

        /// <summary>
        /// Constructor for the class.
        /// </summary>
        public ObberaDialogBase(ResourceManager rm)
        {
            
            _localizer = new Obbera.Modules.Interfaces.LocalizerClass(rm);
           
            _dialogResult = false;
            // The setters raise PropertyChanged, but nothing can be subscribed yet during
            // construction.
            this.CreateCommandProperties();
        }
        #endregion

        #region ShowDialog Method Implementation
        /// <summary>
        /// A method invoking the window ShowDialog method
        /// </summary>
        public bool ShowDialog()
        {
            // Without a running WPF application there is no main window, so the dialog opens
            // unowned.
            if (System.Windows.Application.Current != null)
            {
                // Any failure to set the owner is swallowed, so the dialog still opens without an
                // owner.
                try
                {
                    _view.Owner = System.Windows.Application.Current.MainWindow;
                }
                catch { }
            }
            _view.ShowDialog();
            // Returns the field, not the window's nullable result, so closing via the title bar
            // yields false unless OK set it.
            return this.DialogResult;
        }

        #endregion

        #region INotifyPropertyChanged Members
        /// <summary>
        /// Event required as implementation for the INotifyPropertyChanged
        /// interface.
        /// By GUI-Bound operations such as change of the value of object's property
        /// this event is fired to notify all the dependedt properties that the
        /// source object has been changed and hence their binding values can be changed.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Called after the value of the instance's property has been changed.
        /// </summary>
        /// <param name="propertyName">Proeprty's name to notify about the change</param>
        protected virtual void OnPropertyChanged(String propertyName)
        {
            // With no subscribers the event is null and the notification is skipped.
            if (this.PropertyChanged != null)
            {
                PropertyChangedEventArgs e = new PropertyChangedEventArgs(propertyName);
                this.PropertyChanged(this, e);
            }
        }
        #endregion



        #region Dialog Result Property Implementation

        /// <summary>
        /// Starts false and is only ever set true by the OK handler or by a caller through the
        /// setter.
        /// </summary>
        bool _dialogResult;
        /// <summary>
        /// Property indicating the results of the dialogbox invocation.
        /// True value signifcies OK/YES button click.
        /// </summary>
        public bool DialogResult
        {
            get
            {
                return _dialogResult;
            }

            set
            {
                _dialogResult = value;
            }
        }

        #endregion

        #region OK Command Property Implementation

        ICommand _okCmd;
        /// <summary>
        /// OK Command - A property bindable to the OK button of the dialog box.
        /// </summary>
        public ICommand OKCmd
        {
            get
            {
                return this._okCmd;
            }

            set
            {
                this._okCmd = value;
                this.OnPropertyChanged("OKCmd");
            }
        }

        /// <summary>
        /// Handler being called when OK button of the dialog box is pressed.
        /// Dialog box is closed after the handler execution with the dialog result True.
        /// </summary>
        /// <param name="parameter">place for user-defined parameters - not used for now</param>
        protected virtual void _ok(object parameter)
        {
            // Set before closing the window, because ShowDialog reads this field once the window's
            // modal loop ends.
            this._dialogResult = true;
            // Setting the window's DialogResult closes it, which only works while it is shown
            // modally.
            this._view.DialogResult = true;
        }

        /// <summary>
        /// A condition when OK button if clicked. Basically for now OK button is always available
        /// and returns value true.
        /// </summary>
        /// <param name="commandParameter">place for user-defined parameters - not used for now</param>
        /// <returns>true</returns>
        protected virtual bool _canOK(object commandParameter)
        {
            return true;
        }

        #endregion

        #region Cancel Command Property Implementation

        ICommand _cancelCmd;
        /// <summary>
        /// Cancel Command - A property bindable to the Cancel button of the dialog box.
        /// </summary>
        public ICommand CancelCmd
        {
            get
            {
                return this._cancelCmd;
            }

            set
            {
                this._cancelCmd = value;
                this.OnPropertyChanged("CancelCmd");
            }
        }

        /// <summary>
        /// Handler being called when Cancel button of the dialog box is pressed.
        /// Dialog box is closed after the handler execution with the dialog result False.
        /// </summary>
        /// <param name="parameter">place for user-defined parameters - not used for now</param>
        protected virtual void _cancel(object parameter)
        {
            // The stored result is left as it is, so ShowDialog reports false unless something set
            // it true beforehand.
            this._view.DialogResult = false;
        }

        /// <summary>
        /// A condition when Cancel button if clicked. Basically for now Cancel button is always available
        /// and returns value true.
        /// </summary>
        /// <returns>true</returns>
        protected virtual bool _canCancel()
        {
            return true;
        }

        #endregion


        #region Private Methods

        private void CreateCommandProperties()
        {
            // The delegates bind to virtual methods, so overrides in derived dialogs are what the
            // commands run.
            this.OKCmd = new RelayCommand(new Action<object>(this._ok),
                new Predicate<object>(this._canOK));

            // Lambdas adapt _canCancel, which takes no argument, to the predicate signature; the
            // command parameter is discarded.
            this.CancelCmd = new RelayCommand(new Action<object>((a) =>
                {
                    this._cancel(a);
                }),
                new Predicate<object>((b) =>
                {
                    return this._canCancel();
                }));

             }
        #endregion

    }
}
