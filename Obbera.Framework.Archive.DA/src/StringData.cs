/*
 * Holds one string parameter value linked to its description by id, starting from the
 * description's default or copied from another instance.
 */
using System;

using Obbera.Framework.Archive.DA.Interfaces;
using Obbera.Framework.Archive.DA.Interfaces.Description;

namespace Obbera.Framework.Archive.DA
{
    [Serializable]
    public class StringData : ParameterData, IStringData
    {
        public StringData(IStringParameterDescriptionData description) :
            base(description)
        {
            this.DescriptionId = description.Id;
            this.Value = description.Default;
        }
        /// <summary>
        /// Shares the original's string reference, which leaves the two independent because strings
        /// are immutable.
        /// </summary>
        public StringData(IStringData original) :
            base(original)
        {
            this.DescriptionId = original.DescriptionId;
            this.Value = original.Value;
        }

        public int DescriptionId { get; private set; }
        public string Value { get; set; }
    }
}
