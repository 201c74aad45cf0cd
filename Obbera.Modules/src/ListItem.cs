/*
 * Defines the view-model line types a form is built from: each item pairs a leading label with one
 * named field in a shared FieldList and exposes that field as Value for binding. Items listen to
 * the container's PropertyChanged and re-announce Value, so edits made through the container or
 * through another item reach the screen, and OnDispose removes that subscription. Subclasses add
 * only what their control needs, such as a radio group name, a second field, a button command or
 * fixed combo texts; otherwise they differ only by type, which ListItemList.Check and the views
 * can tell apart.
 */
using System;
using System.Collections.Generic;
using System.Resources;
using System.Windows.Input;
using NValidate.Framework;
using Obbera.Base;

namespace Obbera.Modules
{
    public class ListItem : LocalizingViewModel
    {
        private string _Valid;

        private string _Error;

        protected string _fieldName;
        protected string _leadingtext;
        protected FieldList _valueContainer;

        private bool _IsEnabled;
        private bool _IsReadonly;
        private ValidatorItem _Validator;

        /// <summary>
        /// With local true the leading text is a resource key looked up through localize; with
        /// false it is shown verbatim. A null valueContainer throws at the subscription below.
        /// </summary>
        public ListItem(string leadingText, string fieldName, ResourceManager rm, FieldList valueContainer, bool local = true, ValidatorItem validator = null) :base(rm)
        {
            _leadingtext = local?localize[leadingText]:leadingText;
            _fieldName = fieldName;
            _valueContainer = valueContainer;
            // This subscription keeps the item in the container's invocation list until OnDispose
            // removes it.
            _valueContainer.PropertyChanged += _valueContainer_PropertyChanged;
            _IsEnabled = true;
            _IsReadonly = false;
            _Validator = validator;
            // Valid holds a Visibility name for the error marker and starts as Collapsed, so no
            // error shows before the first Check.
            _Valid = "Collapsed";
        }

        public ListItem(string leadingText, string additionalText, string fieldName, ResourceManager rm, FieldList valueContainer, bool local = true, ValidatorItem validator = null):base(rm)
        {
            _leadingtext = local?localize[leadingText]:leadingText;
            // additionalText is appended unlocalized after the leading text, which may itself have
            // been localized.
            _leadingtext += additionalText;
            _fieldName = fieldName;
            _valueContainer = valueContainer;
            _valueContainer.PropertyChanged += _valueContainer_PropertyChanged;
            _IsEnabled = true;
            _IsReadonly = false;
            _Validator = validator;
            _Valid = "Collapsed";
        }

        public String Valid
        {
            get { return _Valid; }
            set
            {
                _Valid = value;
                this.OnPropertyChanged("Valid");
            }
        }

        public String Error
        {
            get { return _Error; }
            set
            {
                _Error = value;
                this.OnPropertyChanged("Error");
            }
        }

        /// <summary>
        /// A change to any property of the container raises Value here, because the event is not
        /// filtered by _fieldName.
        /// </summary>
        void _valueContainer_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            OnPropertyChanged("Value");
        }

        protected override void OnDispose()
        {
            // Detaching here stops a disposed item from reacting to a container that outlives it.
            _valueContainer.PropertyChanged -= _valueContainer_PropertyChanged;
        }

        public string FieldName
        {
            get { return _fieldName; }
        }

        public string Text
        {
            get { return _leadingtext; }
        }

        public string Value
        {
            // Reads and writes go through the container's indexer keyed by this item's field name,
            // so items that share a container and a field name show the same value.
            get { return _valueContainer[_fieldName]; }
            set
            {
                _valueContainer[_fieldName] = value;
                OnPropertyChanged("Value");
            }
        }

        public bool IsEnabled
        {
            get { return _IsEnabled; }
            set
            {
                _IsEnabled = value;
                OnPropertyChanged("IsEnabled");
            }
        }

        public bool IsReadonly
        {
            get { return _IsReadonly; }
            set
            {
                _IsReadonly = value;
                OnPropertyChanged("IsReadonly");
            }
        }

        /// <summary>
        /// Only its presence matters to ListItemList.Check, which treats a non-null validator as
        /// marking the field required; setting it raises no change notification.
        /// </summary>
        public ValidatorItem Validator
        {
            get { return _Validator; }
            set { _Validator = value; }

        }
    }

    public class ValidatorEditItem : ValidatorItem
    {
        public ValidatorEditItem ()
        {
        }
    }

    public class ListEditItem : ListItem
    {
        public ListEditItem(string leadingText, string fieldName, ResourceManager rm, FieldList valueContainer) : base(leadingText, fieldName, rm, valueContainer)
        {
        }
    }

    public class ListCheckItem : ListItem
    {
        public ListCheckItem(string leadingText, string fieldName, ResourceManager rm, FieldList valueContainer) : base(leadingText, fieldName, rm, valueContainer)
        {
        }
    }


    public class ListRadioItem : ListItem
    {
        private String _group;


        public ListRadioItem(string leadingText, string fieldName, string groupName, ResourceManager rm, FieldList valueContainer, bool local = true) : base(leadingText, fieldName, rm, valueContainer, local)
        {
            // The group name is stored only for binding; the base class never reads it.
            _group = groupName;
        }

        public string Group
        {
            get { return _group; }
            set
            {
                _group = value;
                OnPropertyChanged("Group");
            }
        }


    }

    public class ListEditMultiItem : ListItem
    {
        public ListEditMultiItem(string leadingText, string fieldName, ResourceManager rm, FieldList valueContainer) : base(leadingText, fieldName, rm, valueContainer)
        {
        }
    }

    public class ListEditItem2 : ListEditItem
    {
        protected string _fieldname2;

        public ListEditItem2(string leadingText, string fieldName, string fieldName2, ResourceManager rm, FieldList valueContainer) : base(leadingText, fieldName, rm, valueContainer)
        {
            _fieldName2 = fieldName2;
        }

        public string Value2
        {
            // Value2 uses the same container with a second field name, letting one line edit two
            // fields.
            get { return _valueContainer[_fieldName2]; }
            set
            {
                _valueContainer[_fieldName2] = value;
                OnPropertyChanged("Value2");
            }
        }

        public string _fieldName2 { get; set;}

    }


    public class ListDateItem : ListItem
    {
        public ListDateItem(string leadingText, string fieldName, ResourceManager rm, FieldList valueContainer) : base(leadingText, fieldName, rm, valueContainer)
        {
        }
    }

    public class ListDateTimeItem : ListItem
    {
        public ListDateTimeItem(string leadingText, string fieldName, ResourceManager rm, FieldList valueContainer) : base(leadingText, fieldName, rm, valueContainer)
        {
        }
    }

    public class ListNumericUpDown : ListItem
    {
        public ListNumericUpDown(string leadingText, string fieldName, ResourceManager rm, FieldList valueContainer) : base(leadingText, fieldName, rm, valueContainer)
        {
        }
    }

    public class ListEditButtonItem : ListItem
    {
        private string _ButtonText;
        private ICommand _Click;

        public ListEditButtonItem(string leadingText, string fieldName, string ButtonLabel, ICommand command, ResourceManager rm, FieldList valueContainer) : base(leadingText, fieldName, rm, valueContainer)
        {
            _Click = command;
            // The button label is localized only when a resource manager is given, independent of
            // the leading text, which the base constructor always passes to localize.
            _ButtonText = (rm != null)?localize[ButtonLabel]:ButtonLabel;
        }

        public string ButtonText
        {
            get { return _ButtonText; }
            set
            {
                _ButtonText = value;
                OnPropertyChanged("ButtonText");
            }
        }

        public ICommand Click
        {
            get { return _Click; }
            set
            {
                _Click = value;
                OnPropertyChanged("Click");
            }
        }
    }

    public class ListComboFixedText : ListItem
    {
        protected List<string> _comboStrings;

        public ListComboFixedText(string leadingText, string fieldName, string[] comboTexts, ResourceManager rm, FieldList valueContainer) : base(leadingText, fieldName, rm, valueContainer)
        {
            // Copying the array into a new list means later changes to the caller's array do not
            // alter the choices.
            _comboStrings = new List<string>(comboTexts);
        }

        public IEnumerable<string> ComboStrings { get { return _comboStrings; } }



    }
}
