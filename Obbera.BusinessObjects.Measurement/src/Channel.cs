namespace Obbera.BusinessObjects.Measurement
{
    using System;

    using Obbera.BusinessObjects.Measurement.Interfaces;
    using Obbera.Library.Measurement;

    /// <summary>
    /// Kanaldefinition im Logger
    /// </summary>
    public class Channel : IChannel
    {
        /// <summary>
        /// Event, wenn Kommentar geändert wird
        /// </summary>
        public event EventHandler CommentChanged;

        /// <summary>
        /// The _has measure value changed.
        /// </summary>
        private bool _measureValueChanged;

        /// <summary>
        /// Initializes a new instance of the <see cref="Channel"/> class.
        /// </summary>
        public Channel()
        {
            this.Name = string.Empty;
            this.Precision = -1;
            this.Unit = Unit.NoUnit;
            this.Ident = MeasIdent.Invalid;
            this.AlarmLowerLimit = float.NaN;
            this.AlarmUpperLimit = float.NaN;

            // Channel is not commented first
            this.MeasureValueCommented = false;
        }

        /// <summary>
        /// Gets or sets Name.
        /// </summary>
        public string Name
        {
            get; set;
        }

        /// <summary>
        /// Gets UniqueName.
        /// </summary>
        public string UniqueName
        {
            get
            {
                return this.Name + this.Unit;
            }
        }

        /// <summary>
        /// Gets or sets UniqueLabel.
        /// </summary>
        public string UniqueLabel
        {
            get; set;
        }

        /// <summary>
        /// Gets or sets Index.
        /// </summary>
        public int Index
        {
            get; set;
        }

        /// <summary>
        /// Gets or sets Precision.
        /// </summary>
        public int Precision
        {
            get; set;
        }

        /// <summary>
        /// Gets or sets Unit.
        /// </summary>
        public Unit Unit
        {
            get; set;
        }

        /// <summary>
        /// Gets or sets Ident.
        /// </summary>
        public MeasIdent Ident
        {
            get; set;
        }

        /// <summary>
        /// Gets or sets Alarm Upper limit. NaN if not set.
        /// </summary>
        public float AlarmUpperLimit
        {
            get; set;
        }

        /// <summary>
        /// Gets or sets Alarm Lower limit. NaN if not set.
        /// </summary>
        public float AlarmLowerLimit
        {
            get; set;
        }

        /// <summary>
        /// Get Unique Label
        /// Existing Unit is formatted in parentheses
        /// </summary>
        /// <returns>Label als string</returns>
        public string GetUniqueLabel()
        {
            string unitText = UnitName.GetLocalizedName(this.Unit);
            if (unitText.Length > 0)
            {
                return this.Name + " (" + unitText + ")";
            }

            return this.Name;
        }

        /// <summary>
        /// Gets or sets a value indicating whether MeasureValueCommented.
        /// </summary>
        public bool MeasureValueCommented
        {
            get
            {
                return this._measureValueChanged;
            }

            set
            {
                this._measureValueChanged = value;

                if (value)
                {
                    this.RaiseCommentChanged();
                }
            }
        }

        /// <summary>
        /// Raises the CommentChanged event.
        /// </summary>
        private void RaiseCommentChanged()
        {
            var handler = this.CommentChanged;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Determines whether the specified <see cref="Object"/> is equal to this current <see cref="Object"/>.
        /// </summary>
        /// <returns>
        /// true if objects are equal; falseotherwise.
        /// </returns>
        /// <param name="obj">
        /// The <see cref="Object"/> to compare with the current <see cref="Object"/>.
        /// </param>
        /// <filterpriority>2</filterpriority>
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj))
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            if (obj.GetType() != typeof(Channel) && 
                obj.GetType() != typeof(BusinessObjects.Measurement.SectionChannel.SectionChannel))
            {
                return false;
            }

            return this.Equals((Channel)obj);
        }

        /// <summary>
        /// Determines whether the specified <see cref="Channel"/> is equal to this current <see cref="Channel"/>.
        /// </summary>
        /// <returns>
        /// true if objects are equal; falseotherwise.
        /// </returns>
        /// <param name="other">
        /// The channel to compare with the current <see cref="Channel"/>.
        /// </param>
        public bool Equals(Channel other)
        {
            if (ReferenceEquals(null, other))
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            return Equals(other.Name, this.Name) && Equals(other.Unit, this.Unit);
        }

        /// <summary>
        /// Returns a hash code for this instance.
        /// </summary>
        /// <returns>
        /// A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table. 
        /// </returns>
        /// <filterpriority>2</filterpriority>
        public override int GetHashCode()
        {
            unchecked
            {
                return ((this.Name != null ? this.Name.GetHashCode() : 0) * 397) ^ this.Unit.GetHashCode();
            }
        }
    }
}
