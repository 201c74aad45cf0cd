/*
 * Holds one nullable int parameter value linked to its description by id, starting from the
 * description's default or copied from another instance.
 */
using System;

using Obbera.Framework.Archive.DA.Interfaces;
using Obbera.Framework.Archive.DA.Interfaces.Description;

namespace Obbera.Framework.Archive.DA
{
    [Serializable]
    public class IntData : ParameterData, IIntData
    {
        public IntData(IIntParameterDescriptionData description) :
            base(description)
        {
            this.DescriptionId = description.Id;
            this.Value = description.Default;
        }
        /// <summary>
        /// Copies id and value; an int? is a value type, so the two instances stay independent.
        /// </summary>
        public IntData(IIntData original) :
            base(original)
        {
            this.DescriptionId = original.DescriptionId;
            this.Value = original.Value;
        }

        public int DescriptionId { get; private set; }
        public int? Value { get; set; }
    }
}
