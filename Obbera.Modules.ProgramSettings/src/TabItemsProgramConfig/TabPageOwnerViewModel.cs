/*
 * Loads the owner's contact details and logo from the database config, lets the user edit them and
 * pick a new logo file, and writes everything back in Apply. The eight contact values live in one
 * shared FieldList. Each ListEditItem in OwnerList edits one entry by its key, and any change
 * reaches Fields_PropertyChanged, which reports the page as modified. The logo is held twice: as a
 * Bitmap for saving and as ImgSource for display. _isBitmapChanged records whether Apply must
 * store it. Deactivate detaches the handler that the constructor attached.
 */
using System.ComponentModel;
using System.Resources;
using System.Drawing;
using System.Windows.Media;
using Microsoft.Win32;
using Obbera.DataAccess.Interfaces;

namespace Obbera.Modules.ProgramSettings.TabItemsProgramConfig
{
    /// <summary>
    /// Represents the view model for <see cref="TabPageOwner"/>
    /// </summary>
    internal class TabPageOwnerViewModel : ProgramConfigViewModel
    {
        public TabPageOwnerViewModel(IDatabase database)
            : base(ResourceHandler.GetResourceManager())
        {
            _database = database;

            _rm = localize.ResourceManager;
            _isBitmapChanged = false;

            _fields = new Obbera.Base.FieldList();
            _fields.PropertyChanged += new PropertyChangedEventHandler(Fields_PropertyChanged);
 
            
            _OwnerList = new ListItemList();

            Obbera.DB.Config config = new Obbera.DB.Config(_database);

            // Each key string, such as "Company", must match the key given to its ListEditItem and
            // the GetField call in Apply. Otherwise the row and the saved value would refer to
            // different entries.
            _fields.AddField("Company",config.OwnerCompany.ToString());           
            _OwnerList.AddLine(new ListEditItem("Label.Company.Text", "Company", _rm, _fields));

            _fields.AddField("Street", config.OwnerStreet.ToString());
            _OwnerList.Add(new ListEditItem("Label.Street.Text", "Street", _rm, _fields));

            _fields.AddField("City", config.OwnerCity.ToString());
            _OwnerList.Add(new ListEditItem("Label.City.Text", "City", _rm, _fields));

            _fields.AddField("Phone", config.OwnerPhone.ToString());
            _OwnerList.Add(new ListEditItem("Label.Phone.Text", "Phone", _rm, _fields));

            _fields.AddField("Fax", config.OwnerFax.ToString());
            _OwnerList.Add(new ListEditItem("Label.Fax.Text", "Fax", _rm, _fields));

            _fields.AddField("Mobile", config.OwnerMobile.ToString());
            _OwnerList.Add(new ListEditItem("Label.Mobile.Text", "Mobile", _rm, _fields));

            _fields.AddField("Email", config.OwnerEmail.ToString());
            _OwnerList.Add(new ListEditItem("Label.Email.Text", "Email", _rm, _fields));

            _fields.AddField("Homepage", config.OwnerHomepage.ToString());
            _OwnerList.Add(new ListEditItem("Label.Homepage.Text", "Homepage", _rm, _fields));

            

            Obbera.DB.Logo logo = new Obbera.DB.Logo(_database);
            _bitmapLogo = logo.UserLogo;

            // The stored logo is converted once here. Later picks replace it through the ImgSource
            // setter, so the page is notified.
            _ImgSource = GalteDor.BitmapToImageSourceConverter.ConvertBitmapToTransparentImageSource(_bitmapLogo);

            // The page is created only after OwnerList and ImgSource are filled, so its bindings
            // read the loaded values on first display.
            ObberaTabItem = new TabPageOwner();
            ObberaTabItem.DataContext = this;
        }
        /// <summary>
        /// Handles the PropertyChanged event of the Fields control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.ComponentModel.PropertyChangedEventArgs"/> instance containing the event data.</param>
        private void Fields_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            OnValuesChanged();
        }

        /// <summary>
        /// Gets or sets the owner list.
        /// </summary>
        /// <value>
        /// The owner list.
        /// </value>
        public ListItemList OwnerList
        {
            get { return _OwnerList; }
            set
            {
                _OwnerList = value;
                OnPropertyChanged("OwnerList");
            }
        }

        /// <summary>
        /// Gets or sets the img source.
        /// </summary>
        /// <value>
        /// The img source.
        /// </value>
        public ImageSource ImgSource
        {
            get { return _ImgSource; }
            set
            {
                _ImgSource = value;
                OnPropertyChanged("ImgSource");
            }
        }

      
        /// <summary>
        /// Called on file clicked.
        /// </summary>
        public void OnFileClicked()
        {
            OpenFileDialog dlg = new OpenFileDialog();

            dlg.CheckFileExists = true;
            // The filter has two choices: the localized "Images" text with five bitmap extensions,
            // and the localized "AllFiles" text with *.*.
            dlg.Filter = Obbera.Base.Localize.GetText(_rm, "Images") + "|*.bmp;*.gif;*.jpg;*.tif;*.png|" + Obbera.Base.Localize.GetText(_rm, "AllFiles") + "|*.*";

            // If the user cancels, nothing changes and the modified state is not raised.
            if (dlg.ShowDialog() == false)
                return;

            try
            {
                _bitmapLogo = new Bitmap(dlg.FileName);

                // Images larger than 250 on either side are scaled by the larger of the two
                // ratios, so the aspect ratio is kept and the longer side becomes 250. For
                // example, 500x300 gives f1=2 and f2=1.2, so div=2 and the result is 250x150.
                // Images within 250x250 are kept at their loaded size.
                if (_bitmapLogo.Width > 250
                || _bitmapLogo.Height > 250)
                {
                    float div = 0;
                    float f1 = (float)_bitmapLogo.Width / 250;
                    float f2 = (float)_bitmapLogo.Height / 250;

                    if (f2 > f1)
                        div = f2;
                    else
                        div = f1;

                    // The int casts truncate. For example, 100x400 gives div=1.6, so w=62 (from
                    // 62.5) and h=250.
                    int w = (int)(_bitmapLogo.Width / div);
                    int h = (int)(_bitmapLogo.Height / div);

                    Bitmap b = new Bitmap(w, h);
                    using (Graphics g = Graphics.FromImage(b))
                    {
                        g.DrawImage(_bitmapLogo, 0, 0, w, h);
                    }
                    // The loaded bitmap is disposed only after it has been drawn into b. The
                    // resized copy then becomes the logo that Apply saves.
                    _bitmapLogo.Dispose();
                    _bitmapLogo = b;
                }

                // The ImgSource setter updates the preview. The flag and OnValuesChanged then mark
                // the logo for saving in the next Apply.
                ImgSource = GalteDor.BitmapToImageSourceConverter.ConvertBitmapToTransparentImageSource(_bitmapLogo);
                _isBitmapChanged = true;
                OnValuesChanged();
            }
            catch (System.Exception ex)
            {
                // A file that cannot be loaded as a Bitmap makes the constructor throw before
                // assignment. The previous logo, preview and flag are then left as they were, and
                // the message is shown.
                System.Windows.MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Applies the edits to a fresh Config: copies all eight contact fields by key, then the
        /// logo only if a new one was picked. It always returns true.
        /// </summary>
        public override bool Apply()
        {
            Obbera.DB.Config config = new Obbera.DB.Config(_database);
            config.OwnerCompany = _fields.GetField("Company");
            config.OwnerStreet = _fields.GetField("Street");
            config.OwnerCity = _fields.GetField("City");
            config.OwnerPhone = _fields.GetField("Phone");
            config.OwnerFax = _fields.GetField("Fax");
            config.OwnerMobile = _fields.GetField("Mobile");
            config.OwnerEmail = _fields.GetField("Email");
            config.OwnerHomepage = _fields.GetField("Homepage");

            if (_isBitmapChanged)
            {
                // stored as Obbera.DB.Logo reads it: a base64 PNG under "Owner.Logo"
                using (var stream = new System.IO.MemoryStream())
                {
                    _bitmapLogo.Save(stream, System.Drawing.Imaging.ImageFormat.Png);
                    config.setValueLongMachine("Owner.Logo", System.Convert.ToBase64String(stream.ToArray()));
                }
                // Clearing the flag stops a later Apply without a new pick from encoding and
                // writing the logo again.
                _isBitmapChanged = false;
            }
            return true;
        }

        public override bool Deactivate()
        {
            // Removing works with a new delegate because delegates compare by target and method.
            // Without it the FieldList would keep this instance reachable and keep calling
            // OnValuesChanged.
            _fields.PropertyChanged -= new PropertyChangedEventHandler(Fields_PropertyChanged);
 	        return true;
        }


        //***********************************
        // Private members
        //***********************************
        private Obbera.Base.FieldList _fields;

        private IDatabase _database;
        private ResourceManager _rm;
        /// <summary>
        /// Holds the logo that Apply saves. It starts as the database logo and is replaced by each
        /// successful file pick.
        /// </summary>
        private Bitmap _bitmapLogo;
        /// <summary>
        /// Set only by a successful OnFileClicked and cleared by Apply.
        /// </summary>
        private bool _isBitmapChanged;

        private ListItemList _OwnerList;
        private ImageSource _ImgSource;
    }
}
