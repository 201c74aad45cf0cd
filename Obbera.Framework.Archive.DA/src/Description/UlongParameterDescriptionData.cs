/*
 * Describes an unsigned 64-bit integer parameter with its allowed range and default, stored as
 * given.
 */
using System;
using Obbera.Framework.Archive.DA.Interfaces;
using Obbera.Framework.Archive.DA.Interfaces.Description;

namespace Obbera.Framework.Archive.DA.Description
{
    [Serializable]
    public class UlongParameterDescriptionData : ParameterDescriptionData, IUlongParameterDescriptionData
    {
        /// <summary>
        /// Nothing checks that iMin is at most iMax or that iDefault lies between them.
        /// </summary>
        public UlongParameterDescriptionData(int iId, int iOrder, string strName, string strTrailingText, ulong iMin, ulong iMax, ulong iDefault, VisibilityDescriptionData eVisibility, bool bReadOnly, bool bUnique, bool bInChoiceGroup)
            : base(iId, iOrder, strName, strTrailingText, eVisibility, bReadOnly, bUnique, bInChoiceGroup)
        {
            Min = iMin;
            Max = iMax;
            Default = iDefault;
        }

        public ulong Min { get; private set; }
        public ulong Max { get; private set; }
        public ulong Default { get; private set; }
    }
}
