/*
 * Gives a module its icon as a WPF ImageSource, along with a page control, a display name, change
 * notifications and a disposal hook. GetImageSource() asks GetBitmap() for a GDI+ bitmap. Here
 * GetBitmap() returns null unless a subclass overrides it, and any non-null bitmap is converted
 * through a temporary GDI handle. The string overload instead looks up a Drawing resource in the
 * running application and falls back to a packaged PNG.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace Obbera.Modul
{
    /// <summary>
    /// Basisklasse für alle Module
    /// </summary>
    public abstract class WPFInterface : Interface, INotifyPropertyChanged, IDisposable
    {
        #region Methods

        /// <summary>
        /// GetHbitmap creates a GDI handle that garbage collection does not free, so
        /// ConvertBitmapToImageSource releases it through this import.
        /// </summary>
        [DllImport("gdi32.dll")]
        private static extern bool DeleteObject(IntPtr hObject);

        #endregion

        #region Public Members

        public override Bitmap GetBitmap()
        {
            // Because the base returns no bitmap, GetImageSource() yields null until a subclass
            // overrides this.
            return null;
        }

        public virtual ImageSource GetImageSource()
        {
            Bitmap bmp = GetBitmap();
            if (bmp == null)
                return null;

            return ConvertBitmapToImageSource(bmp);
        }

        protected ImageSource ConvertBitmapToImageSource(Bitmap bitmap)
        {
            IntPtr hBitmap = bitmap.GetHbitmap();
            try
            {
                // The finally block deletes the handle whether creation succeeds or throws. The
                // size options keep the bitmap's own dimensions, so a 32x32 bitmap stays 32x32.
                BitmapSource bmsource = Imaging.CreateBitmapSourceFromHBitmap(hBitmap, IntPtr.Zero,
                                                                               Int32Rect.Empty,
                                                                               BitmapSizeOptions.FromWidthAndHeight(
                                                                                   bitmap.Width,
                                                                                   bitmap.Height));
                return bmsource;
            }
            finally
            {
                DeleteObject(hBitmap);
            }
        }

        protected ImageSource GetImageSource(string iconName)
        {
            Application app = Application.Current;
            if (app != null)
            {
                // A missing key gives null and leads to the fallback image, but a resource that
                // exists and is not a Drawing makes this cast throw.
                Drawing drawing = (Drawing)app.TryFindResource(iconName);
                if (drawing != null)
                {
                    DrawingImage imagesource = new DrawingImage();
                    imagesource.Drawing = drawing;
                    return imagesource;
                }
            }

            // Reached when no WPF Application is running or no matching resource was found.
            return new BitmapImage(
                new Uri("pack://application:,,,/Obbera.Modules.ProgramSettings;component/images/info32.png",
                        UriKind.RelativeOrAbsolute));
        }

        #endregion

        #region Properties

        public virtual string DisplayName { get; protected set; }

        #endregion

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Because of the Conditional attribute, calls to this method are removed from non-DEBUG
        /// builds.
        /// </summary>
        [Conditional("DEBUG")]
        [DebuggerStepThrough]
        public void VerifyPropertyName(string propertyName)
        {
            // Verify that the property name matches a real,  
            // public, instance property on this object.
            if (TypeDescriptor.GetProperties(this)[propertyName] == null)
            {
                string msg = "Invalid property name: " + propertyName;
                Debug.Fail(msg);
            }
        }

        /// <summary>
        /// Raised when a property on this object has a new value.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            // Copying the delegate to a local means an unsubscribe between the null check and the
            // call cannot leave a null handler to invoke.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                PropertyChangedEventArgs e = new PropertyChangedEventArgs(propertyName);
                handler(this, e);
            }
        }

        #endregion // INotifyPropertyChanged Members

        /// <summary>
        /// This is a plain field, so assigning it raises no PropertyChanged notification.
        /// </summary>
        public UserControl Page;

        #region IDisposable Members

        public void Dispose()
        {
            // Nothing records that disposal happened, so every call runs OnDispose again.
            OnDispose();
        }

        protected virtual void OnDispose()
        {
        }

        #endregion
    }
}
