/*
 * Event data for chart output: the constructors set a color flag and a parameter string, while the
 * Chart and Legend images are read/write properties that start unset.
 */
using System;
using System.Drawing;

namespace Obbera.Report
{
    public class TChartEventArgs : EventArgs
    {
        private bool m_bColor;
        private string m_strParameter;

        /// <summary>
        /// Defaults are no chart, a color flag of false and an empty parameter, and Legend keeps
        /// its default of null.
        /// </summary>
        public TChartEventArgs()
        {
            this.Chart = null;
            m_bColor = false;
            m_strParameter = String.Empty;
        }

        public TChartEventArgs(bool bColor, string strParameter)
        {
            this.Chart = null;
            m_bColor = bColor;
            m_strParameter = strParameter;
        }

        public Image Legend
        {
            get;
            set;
        }

        public Image Chart
        {
            get;
            set;
        }
    
        public bool IsColor
        {
            get
            {
                return m_bColor;
            }
            set
            {
                m_bColor = value;
            }
        }
        public string Parameter
        {
            get
            {
                return m_strParameter;
            }
            set
            {
                m_strParameter = value;
            }
        }
    }
}
