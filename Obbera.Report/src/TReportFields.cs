/*
 * Keeps report fields as a list, re-raises each field's change as its own ValueChanged, and finds
 * the next field in Index order.
 */
using System;
using System.Collections.Generic;

namespace Obbera.Report
{
	public class TReportFields : List<TReportField>
	{
        public event EventHandler ValueChanged;

		public TReportFields()
		{
		}

        /// <summary>
        /// Only fields created here are subscribed; fields put in through the inherited List Add do
        /// not forward changes.
        /// </summary>
        public TReportField Add( int iPage, int iX, int iY, int iWidth, int iHeight )
        {
            TReportField rField = new TReportField( iX, iY, iWidth, iHeight );
            Add( rField );
            rField.ValueChanged += OnValueChanged;
            OnValueChanged(this, EventArgs.Empty);
            return rField;
        }

        public new TReportField this[int iIndex]
        {
            get
            {
                return base[iIndex];
            }
        }

        /// <summary>
        /// Linear scan for the smallest Index strictly above iIndex, or null when none exists; on
        /// ties the earlier field wins. Example: Indexes 100, 300, 200 with iIndex 100 give 200.
        /// </summary>
        public TReportField GetNextReportField( int iIndex )
        {
            TReportField rField = null;
            int iMinIndex = Int32.MaxValue;
            for( int i = 0 ; i < Count ; i++ )
            {
                TReportField field = this[i];
                int iIndex2 = field.Index;
                if( iIndex2 > iIndex && iIndex2 < iMinIndex )
                {
                    iMinIndex = iIndex2;
                    rField = field;
                }
            }
            return rField;
        }

        private void OnValueChanged(object sender, EventArgs e)
        {
            if (ValueChanged != null)
            {
                ValueChanged(this, EventArgs.Empty);
            }
        }
    }
}
