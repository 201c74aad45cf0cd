/*
 * Orders two measure values from the same channel and of the same type. Floats and strings are
 * compared with their own CompareTo, and invalid values count as equal. Mismatched channels or
 * types throw.
 */
using System;
using System.Collections.Generic;
using Obbera.BusinessObjects.Measurement.Interfaces;

namespace Obbera.BusinessObjects.Measurement
{
    public class MeasureValueComparer : IComparer<IMeasureValue>
    {
        public int Compare(IMeasureValue x, IMeasureValue y)
        {
            // Channels are matched by name, so both values need a non-null Channel.
            if (x.Channel.Name != y.Channel.Name)
            {
                throw new InvalidOperationException("Measures have been taken from different channels");
            }

            if (x.MeasValueType != y.MeasValueType)
            {
                throw new InvalidOperationException("Measures do not have the same measure value type");
            }

            switch (x.MeasValueType)
            {
                case MeasValueType.IsFloat:
                    return x.ValueAsFloat.CompareTo(y.ValueAsFloat);
                case MeasValueType.IsString:
                    // string.CompareTo compares using the current culture.
                    return x.ValueAsString.CompareTo(y.ValueAsString);
                case MeasValueType.Invalid:
                    return 0;
                default:
                    return 0;
            }
        }
    }
}
