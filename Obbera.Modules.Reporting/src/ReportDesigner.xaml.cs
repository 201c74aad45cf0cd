/*
 * Mouse handlers for the report designer's toolbar images. Palette images start a copy
 * drag-and-drop whose data is a string key for the element kind. Three alignment images swap
 * between a normal and a highlighted bitmap as the pointer enters, leaves or presses them. Every
 * handler casts the sender to Image, so it must be attached only to Image elements.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace Obbera.Modules.Reporting
{
    /// <summary>
    /// Interaktionslogik für ReportDesigner.xaml
    /// </summary>
    public partial class ReportDesigner
    {
        public ReportDesigner()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Starts the drag as soon as the left button goes down on a palette image. No movement
        /// threshold is checked.
        /// </summary>
        private void element_MouseLeftButtonDownLeiste(object sender, MouseEventArgs e)
        {
            var image1 = (Image)sender;

            string formname;
            // Lower-casing makes the match case-insensitive. For example, "imgNavGrafik" becomes
            // "imgnavgrafik", which sends "navGrafik".
            switch (image1.Name.ToLower())
            {
                case "imgnavtextfeld":
                    formname = "navTextfeld";
                    break;
                case "imgnavtextblock":
                    formname = "navTextblock";
                    break;
                case "imgnavgrafik":
                    formname = "navGrafik";
                    break;
                case "imgnavbarcode":
                    formname = "navBarcode";
                    break;
                case "imgnavgrid":
                    formname = "navGrid";
                    break;
                // Any other image name falls back to the same key as the text field image.
                default:
                    formname = "navTextfeld";
                    break;
            }
            // The call blocks until the drop finishes or is cancelled. The drop target receives
            // the plain string key as its data.
            DragDrop.DoDragDrop(image1, formname, DragDropEffects.Copy);
        }

        private void element_MouseEnter(object sender, MouseEventArgs e)
        {
            // Unlike the palette handler, names are matched exactly and case-sensitively. An
            // unlisted image keeps its current source.
            switch (((Image) sender).Name)
            {
                // The pack URI loads the highlighted bitmap from this assembly's Resources folder.
                // A new converter is created on every event.
                case "imgAlignLeft":
                    ((Image)sender).Source = new ImageSourceConverter().ConvertFromString(
                        "pack://application:,,,/Obbera.Modules.Reporting;component/Resources/LinksbuendigAktiv.bmp") as ImageSource;
                    break;
                case "imgAlignCenter":
                    ((Image)sender).Source = new ImageSourceConverter().ConvertFromString(
                        "pack://application:,,,/Obbera.Modules.Reporting;component/Resources/ZentriertAktiv.bmp") as ImageSource;
                    break;
                case "imgAlignRight":
                    ((Image)sender).Source = new ImageSourceConverter().ConvertFromString(
                        "pack://application:,,,/Obbera.Modules.Reporting;component/Resources/RechtsbuendigAktiv.bmp") as ImageSource;
                    break;
            }
        }

        private void element_MouseLeave(object sender, MouseEventArgs e)
        {
            // Restores the normal bitmaps, which undoes both the hover and the press highlight.
            switch (((Image)sender).Name)
            {
                case "imgAlignLeft":
                    ((Image)sender).Source = new ImageSourceConverter().ConvertFromString(
                        "pack://application:,,,/Obbera.Modules.Reporting;component/Resources/Linksbuendig.bmp") as ImageSource;
                    break;
                case "imgAlignCenter":
                    ((Image)sender).Source = new ImageSourceConverter().ConvertFromString(
                        "pack://application:,,,/Obbera.Modules.Reporting;component/Resources/Zentriert.bmp") as ImageSource;
                    break;
                case "imgAlignRight":
                    ((Image)sender).Source = new ImageSourceConverter().ConvertFromString(
                        "pack://application:,,,/Obbera.Modules.Reporting;component/Resources/Rechtsbuendig.bmp") as ImageSource;
                    break;
            }
        }

        /// <summary>
        /// Sets the same highlighted bitmaps as MouseEnter, so an image already under the pointer
        /// shows no visible change. The handler only swaps the picture and does nothing else on the
        /// press.
        /// </summary>
        private void element_MouseLeftButtonDown(object sender, MouseEventArgs e)
        {
            switch (((Image)sender).Name)
            {
                case "imgAlignLeft":
                    ((Image)sender).Source = new ImageSourceConverter().ConvertFromString(
                        "pack://application:,,,/Obbera.Modules.Reporting;component/Resources/LinksbuendigAktiv.bmp") as ImageSource;
                    break;
                case "imgAlignCenter":
                    ((Image)sender).Source = new ImageSourceConverter().ConvertFromString(
                        "pack://application:,,,/Obbera.Modules.Reporting;component/Resources/ZentriertAktiv.bmp") as ImageSource;
                    break;
                case "imgAlignRight":
                    ((Image)sender).Source = new ImageSourceConverter().ConvertFromString(
                        "pack://application:,,,/Obbera.Modules.Reporting;component/Resources/RechtsbuendigAktiv.bmp") as ImageSource;
                    break;
            }
        }
    }
}
