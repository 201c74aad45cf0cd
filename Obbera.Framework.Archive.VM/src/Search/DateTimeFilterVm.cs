/*
 * Exposes a date-time business filter's lower and upper bounds to the search UI as nullable values
 * that read and write the wrapped filter directly. The bounds are already typed, so no text
 * parsing takes place and the indexer reports no errors.
 */
using System;
using Obbera.Framework.Archive.BL.Description;
using Obbera.Framework.Archive.BL.Interfaces;
using Obbera.Framework.Archive.BL.Interfaces.Description;
using Obbera.Framework.Archive.BL.Interfaces.Description.Parameters;
using Obbera.Framework.Archive.BL.Interfaces.Search;
using Obbera.Framework.Archive.VM.Interfaces.Search;


namespace Obbera.Framework.Archive.VM.Search
{
    public class DateTimeFilterVm : ParameterFilterVm, IDateTimeFilterVm
    {
        private IDateTimeFilter m_businessFilter;


        public DateTimeFilterVm(IDateTimeFilter businessFilter, ILocalizationDispatcher localizationDispatcher)
            : base(localizationDispatcher)
        {
            m_businessFilter = businessFilter;
        }


        /// <summary>
        /// Nothing is cached, so a change made to the business filter elsewhere shows up on the
        /// next read, and null is forwarded unchanged in both directions.
        /// </summary>
        public DateTime? LowerBound
        {
            get { return m_businessFilter.LowerBound; }
            set { m_businessFilter.LowerBound = value; }
        }


        public DateTime? UpperBound
        {
            get { return m_businessFilter.UpperBound; }
            set { m_businessFilter.UpperBound = value; }
        }


        protected override IParameterFilter BusinessParameter
        {
            get
            {
                return m_businessFilter;
            }
        }


        /// <summary>
        /// Returns null for any property name because typed bounds cannot hold unparsable text.
        /// </summary>
        public override string this[string propertyName]
        {
            get
            {
                return null;
            }
        }
    }
}
