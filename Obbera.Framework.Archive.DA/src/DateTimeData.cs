/*
 * Holds one date-and-time parameter value, created either from its description (Id and Default) or
 * as a copy of another IDateTimeData, whose visible and active flags the base copies too.
 */
using System;
using Obbera.Framework.Archive.DA.Interfaces;
using Obbera.Framework.Archive.DA.Interfaces.Description;

namespace Obbera.Framework.Archive.DA
{
    [Serializable]
    public class DateTimeData : ParameterData, IDateTimeData
    {
        public DateTimeData(IDateTimeParameterDescriptionData description)
            : base(description)
        {
            DescriptionId = description.Id;
            Value = description.Default;
        }
        public DateTimeData(IDateTimeData original)
            : base(original)
        {
            DescriptionId = original.DescriptionId;
            Value = original.Value;
        }

        public int DescriptionId { get; private set; }
        public DateTime Value { get; set; }
    }
}
