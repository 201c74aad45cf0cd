/*
 * Holds the display data for one device row, filled in by ConnectionManagerViewModel from a device
 * description. Each property setter stores the value and raises PropertyChanged with the
 * property's name through ViewModelBase, so bound views update whenever a value is assigned, even
 * if it is unchanged.
 */
using System.Windows.Media;

namespace Obbera.Modules.Instrument
{
    public class DeviceInfoItem : ViewModelBase
    {
        #region Members

        private string _name;
        private string _serialNumber;
        private string _path;
        private string _connectionState;
        private bool _connected;
        private ImageSource _imageSource;
        #endregion

        #region Properties

        public string Name
        {
            get { return _name; }
            set
            {
                _name = value;
                OnPropertyChanged("Name");
            }
        }

        /// <summary>
        /// Empty when the device reported a serial number of "0".
        /// </summary>
        public string SerialNumber
        {
            get { return _serialNumber; }
            set
            {
                _serialNumber = value;
                OnPropertyChanged("SerialNumber");
            }
        }

        /// <summary>
        /// The device path that the connect and disconnect commands pass to the connection
        /// informer.
        /// </summary>
        public string Path
        {
            get { return _path; }
            set
            {
                _path = value;
                OnPropertyChanged("Path");
            }
        }

        /// <summary>
        /// Localized label text for the state, not the ConnectionState enum value.
        /// </summary>
        public string ConnectionState
        {
            get { return _connectionState; }
            set
            {
                _connectionState = value; 
                OnPropertyChanged("ConnectionState");
            }
        }

        /// <summary>
        /// True for connected, switched-off and PC-connection-not-allowed devices; false for
        /// not-supported or disconnected ones.
        /// </summary>
        public bool Connected
        {
            get { return _connected; }
            set
            {
                _connected = value;
                OnPropertyChanged("Connected");
            }
        }

        public ImageSource ImageSource
        {
            get { return _imageSource; }
            set
            {
                _imageSource = value;
                OnPropertyChanged("ImageSource");
            }
        }

        #endregion
    }
}
