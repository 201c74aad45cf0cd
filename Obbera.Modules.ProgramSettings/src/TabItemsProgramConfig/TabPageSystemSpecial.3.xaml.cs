#region Using directives.
using System.Collections.ObjectModel;

using Obbera.Base;
using Obbera.DataAccess.Interfaces;
using Obbera.DB;
#endregion

namespace Obbera.Modules.ProgramSettings.TabItemsProgramConfig
{
    /// <summary>
    ///    View model for the TabPageSystemSpecial tab.
    /// </summary>
    internal class TabPageSystemSpecialViewModel : ProgramConfigViewModel
    {
		#region Private member.
		/// <summary>
        ///    The current database instance.
        /// </summary>
        private IDatabase _database;

        /// <summary>
        ///    The maximum amount of fields.
        /// </summary>
        private int _iMaxFields = 10;

        /// <summary>
        ///    The saved list of fields.
        /// </summary>
        private string[] _list;

        /// <summary>
        ///    The current list of fields.
        /// </summary>
        private ObservableCollection<_fieldList> _fields;
        #endregion

        #region Class constructor.
        /// <summary>
        ///    Creates a new instance of the <see cref="TabPageSystemSpecialViewModel" /> class.
        /// </summary>
        /// <param name="database">The underlying database instance.</param>
        public TabPageSystemSpecialViewModel(IDatabase database) :
            base(ResourceHandler.GetResourceManager())
        {
            this._database = database;
            Config config = new Config(this._database);
            this._list = new string[this._iMaxFields];

            this._fields = new ObservableCollection<_fieldList>();

            for (int i = 0; i < this._iMaxFields; i++)
            {
                _fieldList text = new _fieldList(localize["Label.Field.Text"] + (i + 1).ToString(), config.getValue("System.Special" + (i + 1).ToString().PadLeft(2, '0'), string.Empty), false, false);
                this.Fields.Add(text);
            }

            this.ObberaTabItem = new TabPageSystemSpecial();
            this.ObberaTabItem.DataContext = this;
        }
        #endregion 

        #region Implemented public properties.
        /// <summary>
        ///    Gets or sets the current list of fields.
        /// </summary>
        public ObservableCollection<_fieldList> Fields
        {
            get
            {
                return this._fields;
            }

            set
            {
                this._fields = value;
                this.OnPropertyChanged("Fields");
            }
        }
        #endregion 

        #region Implemented public methods.
        /// <summary>
        ///    Occurs when a field is changed.
        /// </summary>
        public void OnFieldsChanged()
        {
            // setup changed flag
            this.OnValuesChanged();
        }

        /// <summary>
        ///    Occurs when the apply button is clicked.
        /// </summary>
        /// <returns>True if the settings are applied, false otherwise.</returns>
        public override bool Apply()
        {
            Config config = new Config(this._database);
            for (int i = 0; i < this._iMaxFields; i++)
            {
                config.setValue("System.Special" + (i + 1).ToString().PadLeft(2, '0'), this.Fields[i].Text);
            }

            return true;
        }
        #endregion

        public class _fieldList
        {
            #region Private member.

            /// <summary>
            ///    The field text.
            /// </summary>
            private string _fieldText;

            /// <summary>
            ///    The value of the field.
            /// </summary>
            private string _text;

            /// <summary>
            ///    A flag that specifies if this is a text field or not.
            /// </summary>
            private bool _entry;

            /// <summary>
            ///    A flag that specifies if this field is a list or not.
            /// </summary>
            private bool _lst;
            #endregion

            #region Implemented public properties.

            /// <summary>
            ///    Gets or sets the field text.
            /// </summary>
            public string FieldText
            {
                get
                {
                    return this._fieldText;
                }

                set
                {
                    this._fieldText = value;
                }
            }

            /// <summary>
            ///    Gets or sets the value.
            /// </summary>
            public string Text
            {
                get
                {
                    return this._text;
                }

                set
                {
                    this._text = value;
                }
            }

            /// <summary>
            ///    Gets or sets a value indicating whether this is a field or not.
            /// </summary>
            public bool Entry
            {
                get
                {
                    return this._entry;
                }

                set
                {
                    this._entry = value;
                }
            }

            /// <summary>
            ///    Gets or sets a value indicating whether this is a list or not.
            /// </summary>
            public bool Lst
            {
                get
                {
                    return this._lst;
                }

                set
                {
                    this._lst = value;
                }
            }
            #endregion

            #region Class constructor.

            /// <summary>
            ///    Creates a new instance of the <see cref="_fieldList" /> class.
            /// </summary>
            /// <param name="fieldText">The field text.</param>
            /// <param name="text">The value of the field.</param>
            /// <param name="entry">A flag that indicates if this is a text field or not.</param>
            /// <param name="lst">A flag that indicates if this is a list field or not.</param>
            public _fieldList(string fieldText, string text, bool entry, bool lst)
            {
                this._fieldText = fieldText;
                this._text = text;
                this._entry = entry;
                this._lst = lst;
            }
            #endregion
        }
    }
}
