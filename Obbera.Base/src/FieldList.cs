using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Obbera.Base
{
    /// <summary>
    /// Ordered list of named string fields (column name / value), as the SQL builders and the
    /// settings pages use it. Names are matched without regard to case; a missing name reads as
    /// an empty string. Setting a field raises PropertyChanged with the field's name.
    /// </summary>
    public class FieldList : INotifyPropertyChanged
    {
        private readonly List<string> _names = new List<string>();
        private readonly List<string> _values = new List<string>();

        public event PropertyChangedEventHandler PropertyChanged;

        public int Count
        {
            get { return _names.Count; }
        }

        public string this[int index]
        {
            get { return _values[index]; }
        }

        public string this[string name]
        {
            get { return GetField(name); }
            set { SetField(name, value); }
        }

        public void AddField(string name, string value)
        {
            _names.Add(name);
            _values.Add(value);
        }

        public string GetField(int index)
        {
            return _values[index];
        }

        public string GetField(string name)
        {
            int index = IndexOf(name);
            return index < 0 ? string.Empty : _values[index];
        }

        public string GetFieldName(int index)
        {
            return _names[index];
        }

        /// <summary>
        /// Sets the value of an existing field, or adds the field when the name is not there yet.
        /// </summary>
        public void SetField(string name, string value)
        {
            int index = IndexOf(name);
            if (index < 0)
            {
                AddField(name, value);
            }
            else
            {
                _values[index] = value;
            }
            var handler = PropertyChanged;
            if (handler != null) handler(this, new PropertyChangedEventArgs(name));
        }

        public bool IsAvailable(string name)
        {
            return IndexOf(name) >= 0;
        }

        public void RemoveField(string name)
        {
            int index = IndexOf(name);
            if (index >= 0)
            {
                _names.RemoveAt(index);
                _values.RemoveAt(index);
            }
        }

        public void Clear()
        {
            _names.Clear();
            _values.Clear();
        }

        private int IndexOf(string name)
        {
            return _names.FindIndex(n => string.Equals(n, name, StringComparison.OrdinalIgnoreCase));
        }
    }
}
