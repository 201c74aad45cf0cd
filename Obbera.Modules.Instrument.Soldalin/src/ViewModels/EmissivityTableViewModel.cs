/*
 * Holds the data for a two-column table of materials and their emissivity values. Both column
 * headers are looked up once in the constructor and never change after that. Emissivities starts
 * as an empty collection. Assigning a different instance raises a change notification, so bound
 * views switch to the new list.
 */
using System;
using Obbera.Base;
using Obbera.Modules.Instrument.Soldalin.Models;
using Obbera.Modules.Interfaces;

namespace Obbera.Modules.Instrument.Soldalin.ViewModels
{
    public sealed class EmissivityTableViewModel : PropertyChangedNotifierObject, ILocalizeSupport
    {
        #region Public Constructors

        public EmissivityTableViewModel()
        {
            // This must run before the header lookups below. If localize were still null, each
            // lookup would throw, and the raw keys would show as headers.
            localize = new LocalizerClass(ResourceHandler.ResourceManagerInstance);

            MaterialHeader = FetchLocalizedText("Header.EmissivityText.Text");
            ValueHeader = FetchLocalizedText("Header.EmissivityValue.Text");
        }

        #endregion Public Constructors

        #region Public Properties

        /// <summary>
        ///     List of materials and its emissivity.
        /// </summary>
        public EmissivityObservableCollection Emissivities
        {
            get
            {
                return emissivities;
            }

            set
            {
                // This compares references only, so assigning the same instance again raises no
                // notification.
                if (emissivities != value)
                {
                    emissivities = value;
                    OnPropertyChanged(() => Emissivities);
                }
            }
        }

        /// <summary>
        ///     Header for the material column.
        /// </summary>
        public string MaterialHeader
        {
            get
            {
                return materialHeader;
            }

            // This is set only by the constructor, so the header stays fixed for the object's
            // lifetime.
            private set
            {
                if (materialHeader != value)
                {
                    materialHeader = value;
                    OnPropertyChanged(() => MaterialHeader);
                }
            }
        }

        /// <summary>
        ///     Header for the emissivity column.
        /// </summary>
        public string ValueHeader
        {
            get
            {
                return valueHeader;
            }

            private set
            {
                if (valueHeader != value)
                {
                    valueHeader = value;
                    OnPropertyChanged(() => ValueHeader);
                }
            }
        }

        #endregion Public Properties

        #region Public Properties

        public LocalizerClass localize { get; private set; }

        #endregion Public Properties

        #region Private Methods

        /// <summary>
        /// If the lookup throws for any reason, the key itself is returned. The view then shows the
        /// key instead of failing.
        /// </summary>
        private string FetchLocalizedText(string key)
        {
            try
            {
                return localize[key];
            }
            catch (Exception)
            {
                return key;
            }
        }

        #endregion Private Methods

        #region Private Fields

        private string materialHeader;
        private string valueHeader;
        /// <summary>
        /// This is initialised here so bindings get an empty list rather than null until a caller
        /// replaces it.
        /// </summary>
        private EmissivityObservableCollection emissivities = new EmissivityObservableCollection();
        #endregion Private Fields

    }
}
