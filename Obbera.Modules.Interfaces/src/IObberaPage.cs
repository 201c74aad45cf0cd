namespace Obbera.Modules.Interfaces
{
    #region Using Directives

    using System;
    using System.Windows.Controls;
    using System.Windows.Media;

    using Obbera.DataAccess.Interfaces;

    #endregion

    public interface IObberaPage
    {
        /// <summary>
        /// Event handler, fired when the current module wants to switch to another module.
        /// </summary>
        event EventHandler<LinkModulEventArgs> LinkModul;

        /// <summary>
        /// The Module Change the Object State
        /// </summary>
        event EventHandler<StateEventArgs> ModulState;

        /// <summary>
        /// Gets the module index.
        /// </summary>
        /// <returns>The module index.</returns>
        int GetIndex ();

        /// <summary>
        /// Holt den Vorschau-Header des aktuellen Moduls, relevant für InitialPage.
        /// </summary>
        /// <returns>Der Header, der in Initial Page erscheint.</returns>
        string PreviewHeader (string applicationName);

        /// <summary>
        /// Holt den Vorschau-Text des aktuellen Moduls, relevant für InitialPage.
        /// </summary>
        /// <returns>Der Text, der in Initial Page erscheint.</returns>
        string PreviewText (string applicationName);

        ImageSource PreviewImage (string applicationName);

        /// <summary>
        /// Antwortet, ob das aktuelle Modul ein Child-Modul ist.
        /// </summary>
        /// <returns>True - wenn das Modul ein Child Modul ist.</returns>
        bool IsChildModul ();

        /// <summary>
        /// Antwortet, ob das aktuelle Modul ausgewählt werden kann.
        /// </summary>
        /// <returns>True - wenn das Modul ausgewählt werden kann.</returns>
        bool IsEnabled ();

        /// <summary>
        /// Holt die Kategorie des aktuellen Moduls, relevant für InitialPage.
        /// </summary>
        /// <returns>Die Kategorie, der in Initial Page erscheint.</returns>
        string GetCategory ();

        /// <summary>
        /// Holt den Namen des aktuellen Moduls, relevant für InitialPage.
        /// </summary>
        /// <returns>Der Name, der in Initial Page erscheint.</returns>
        string GetName ();

        /// <summary>
        /// Holt die ImageSource des aktuellen Moduls, relevant für InitialPage.
        /// </summary>
        /// <returns>Die ImageSource, der in Initial Page erscheint.</returns>
        ImageSource GetImageSource ();

        /// <summary>
        /// Hier wird das aktuelle Modul initialisiert.
        /// </summary>
        void ActivateWPF (Frame frame, IDatabase database, object parameter = null);

        void IsActivated ();

        bool Deactivate ();
    }
}
