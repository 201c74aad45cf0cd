/*
 * Command that saves a PNG snapshot of one framework element to a file the user picks in a save
 * dialog. Cancelling the dialog saves nothing.
 */
using System.IO;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using Microsoft.Win32;
using GalteDor;

namespace Obbera.Modules.Instrument.MeasurementViewer
{
    public class ImageFromFrameworkElementCommand : ICommand
    {
        private readonly FrameworkElement _element;

        public ImageFromFrameworkElementCommand(FrameworkElement element)
        {
            _element = element;
        }

        void ICommand.Execute(object parameter)
        {
            var fileName = GetFileName();
            if (fileName == null) return;
            SaveFile(fileName);
        }

        private void SaveFile(string fileName)
        {
            var pngEncoder = new PngBitmapEncoder();
            pngEncoder.WriteFrameFromElement(_element);
            // File.Create overwrites an existing file with the same name.
            using (var stream = File.Create(fileName))
            {
                pngEncoder.Save(stream);
            }
        }

        private static string GetFileName()
        {
            var dialog = new SaveFileDialog {Filter = "Png (*.png)|*.png"};
            // ShowDialog returns bool?, and anything but false, null included, counts as
            // confirmed.
            return dialog.ShowDialog() != false ? dialog.FileName : null;
        }

        /// <summary>
        /// The command can always run, so CanExecuteChanged has empty accessors and never fires.
        /// </summary>
        bool ICommand.CanExecute(object parameter)
        {
            return true;
        }

        event System.EventHandler ICommand.CanExecuteChanged
        {
            add {}
            remove {}
        }
    }
}
