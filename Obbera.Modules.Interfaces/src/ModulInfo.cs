namespace Obbera.Modules.Interfaces
{
    using System.Drawing;
    using System.Windows.Media;

    public struct ModulInfo
    {
        /// <summary>
        /// Gets the bitmap.
        /// </summary>
        /// <value>The bitmap.</value>
        public Bitmap Bitmap;

        /// <summary>
        /// Gets the image source.
        /// </summary>
        /// <value>The image source.</value>
        public ImageSource ImgSource;

        /// <summary>
        /// Gets the name.
        /// </summary>
        /// <value>The name.</value>
        public string Name;

        /// <summary>
        /// Gets the id.
        /// </summary>
        /// <value>The id.</value>
        public int Index;

        /// <summary>
        /// Returns if the current Module is a child module.
        /// </summary>
        public bool IsChild;

        /// <summary>
        /// Gets the preview header.
        /// </summary>
        /// <value>The preview header.</value>
        public string PreviewHeader;

        /// <summary>
        /// Gets the preview text.
        /// </summary>
        /// <value>The preview text.</value>
        public string PreviewText;

        /// <summary>
        /// Gets the preview bitmap.
        /// </summary>
        /// <value>The preview bitmap.</value>
        public ImageSource PreviewBitmap;
    }
}
