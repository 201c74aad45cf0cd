/*
 * Supplies the shared base for application pages. A subclass passes its ResourceManager to the
 * constructor, which wraps it in a localizer exposed through localize. The subclass then
 * implements the abstract category, name, index, activation and deactivation members. Preview
 * texts, preview image, icon, child flag and enabled state default to empty, null, false or true
 * until overridden. Property changes go through a hand-kept delegate behind PropertyChanged, and
 * the LinkModul and ModulState events are raised only while something subscribes.
 */
using System;
using System.Windows.Media;
using Obbera.DataAccess.Interfaces;
using Obbera.Framework.Archive.DA.Interfaces;
using Obbera.BusinessObjects.Archive.Interfaces;
using System.Windows;
using System.Windows.Media.Imaging;
using System.Resources;
using System.ComponentModel;
using System.Windows.Controls;
using System.Diagnostics;
using System.Windows.Threading;
using System.Timers;

namespace Obbera.Modules.Interfaces
{
    public abstract class ObberaPage : ILocalizeSupport, INotifyPropertyChanged, IDisposable, ICoreObberaPage
    {
        /// <summary>
        /// Created once in the constructor and never replaced, so every read of localize returns
        /// this same instance.
        /// </summary>
        readonly LocalizerClass _localizer;

        protected ObberaPage(ResourceManager rm)
        {
            _localizer = new LocalizerClass(rm);
        }

        #region ILocalizeSupport
        public LocalizerClass localize {
            get { return _localizer; }
        }
        #endregion

        #region INotifyPropertyChanged
        /// <summary>
        /// Backing store for PropertyChanged; the explicit add and remove accessors combine
        /// handlers into this field, and OnPropertyChanged invokes the field directly.
        /// </summary>
        PropertyChangedEventHandler PropertyChangedDelegate;
        #endregion

        #region IObberaPage

        /// <summary>
        /// A public field rather than a property, so TypeDescriptor and VerifyPropertyName do not
        /// see it, and assigning it raises no change notice.
        /// </summary>
        public UserControl Page;
        public abstract void ActivateWPF(System.Windows.Controls.Frame frame, IDatabase database, object parameter = null);
        public abstract string GetCategory(); 
        public abstract string GetName();
        public abstract int GetIndex();
        public abstract bool Deactivate();

        public virtual string PreviewHeader(string applicationName) { return string.Empty; }
        public virtual string PreviewText(string applicationName) { return string.Empty; }
        public virtual ImageSource PreviewImage(string applicationName) { return null; }

        protected ImageSource GetImageSource(string iconName)
        {
            // Application.Current is null when no WPF Application object exists; the resource
            // lookup is then skipped and the fallback bitmap is returned.
            var app = Application.Current;
            if (app != null)
            {
                // TryFindResource yields null for an unknown key, which leads to the fallback; a
                // resource of another type under that key makes this cast throw
                // InvalidCastException.
                var drawing = (Drawing)app.TryFindResource(iconName);
                if (drawing != null)
                {
                    // Wraps the vector Drawing so it can be used wherever an ImageSource is
                    // expected, such as an Image control.
                    DrawingImage image = new DrawingImage();
                    image.Drawing = drawing;
                    return image;
                }
            }
            // Shared fallback for both a missing application and a missing drawing; the string is
            // a full pack URI, so RelativeOrAbsolute resolves it as absolute.
            return new BitmapImage(new Uri("pack://application:,,,/Obbera.Modules.ProgramSettings;component/images/info32.png", UriKind.RelativeOrAbsolute));
        }

        /// <summary>
        /// Unrelated to the protected overload above; returns null unless a subclass overrides it.
        /// </summary>
        public virtual ImageSource GetImageSource() { return null; }

        #endregion

        #region INotifyPropertyChanged Member

        public event PropertyChangedEventHandler PropertyChanged {
            add { PropertyChangedDelegate += value; }
            remove { PropertyChangedDelegate -= value; }
        }

        protected virtual void OnPropertyChanged(string propertyName)
        {
            // With no subscribers the method returns early, before any event arguments are built.
            if (PropertyChangedDelegate == null)
            {
                return;
            }
            PropertyChangedEventArgs arguments =
                new PropertyChangedEventArgs(propertyName);

            PropertyChangedDelegate(this, arguments);
        }

        #endregion  

        #region IDisposable

        public virtual void Dispose(){}
        #endregion
        #region Debugging Aides

        /// <summary>
        /// Checks whether this object has a public property
        /// with the specified name. Calls to this method are
        /// removed in a Release build.
        /// </summary>
        [Conditional("DEBUG")]
        [DebuggerStepThrough]
        public void VerifyPropertyName(string propertyName)
        {
            // Verify that the property name matches an actual,
            // public, instance property on this object.
            if (TypeDescriptor.GetProperties(this)[propertyName] == null)
            {
                string msg = "Invalid property name: " + propertyName;

            }
        }

        #endregion // Debugging Aides

        protected virtual void OnLinkModul(ModulIndex modulIndex)
        {
            // The enum is cast to its underlying number, so listeners receive only that int inside
            // LinkModulEventArgs.
            int iModulIndex = (int)modulIndex;
            OnLinkModul(new LinkModulEventArgs(iModulIndex));
        }

        protected virtual void OnLinkModul(int iModulIndex)
        {
            OnLinkModul(new LinkModulEventArgs(iModulIndex));
        }

        #region Interface-Funktionen

        public virtual bool IsChildModul()
        {
            return false;
        }

        public virtual void IsActivated()
        {
        }

        public virtual void SetActualMeasureType(int iActualMeasureType)
        {
        }

        public virtual bool IsEnabled()
        {
            return true;
        }

        #endregion

        #region Modul Event

        public event EventHandler<LinkModulEventArgs> LinkModul;

        /// <summary>
        /// Both other overloads end here; being non-virtual, only the enum and int overloads can be
        /// overridden. Nothing is raised when LinkModul has no handlers.
        /// </summary>
        protected void OnLinkModul(LinkModulEventArgs e)
        {
            if (LinkModul != null)
                LinkModul(this, e);
        }

        public event EventHandler<StateEventArgs> ModulState;

        /// <summary>
        /// The flag passed is sent as is; IsEnabled is not consulted, so the reported state need
        /// not match what IsEnabled returns.
        /// </summary>
        protected virtual void OnModulStateChanged(bool bEnabled)
        {
            if (ModulState != null)
                ModulState(this, new StateEventArgs(bEnabled));
        }

        #endregion
    }
}
