/*
 * Picks a rounded axis range around the given minimum and maximum: a span of 2, 5 or 10 times a
 * power of ten, centred, snapped to tenths of the span, widened once if needed, then shifted in
 * tenths to favour a round start.
 */
using System;
namespace Obbera.Base
{
    /// <summary>
    /// Summary description for Autoscale.
    /// </summary>
    public class Autoscale
    {
        private double m_dMin;
        private double m_dMax;
        public Autoscale(double dMin, double dMax, double dPrecision)
        {

            double dExp;
            double dDiff;
            double dDist;
            bool bFirstLoop = true;
            for(;;)
            {
                dDiff = dMax - dMin;
                if (dDiff <= 0)
                    dDiff = dPrecision;
                // m below lies roughly between 10 and 100; e.g. min 3, max 17: diff 14, dExp 1, m
                // 14, factor 2, span 20, range 0 to 20.
                dExp = Math.Round(Math.Log10(dDiff) - 0.5001);
                double m = 10 * dDiff / System.Math.Pow(10, dExp);
                double factor = 0;
                if (m <= 20)
                    factor = 2;
                else if (m <= 50)
                    factor = 5;
                else
                    factor = 10;

                dDist = factor * System.Math.Pow(10, dExp);
                if (dDist < 100 * dPrecision)
                    dDist = 100 * dPrecision;
                m_dMin = dMin + dDiff / 2 - dDist / 2;
                // The int cast truncates toward zero, so the start can move above dMin; the check
                // below catches that.
                m_dMin = 0.1 * dDist * (int)(10 * m_dMin / dDist);
                m_dMax = m_dMin + dDist;

                // Retries only once, after widening the uncovered side by a tenth of the span;
                // later comparisons use the widened bounds.
                if (bFirstLoop && (dMin < m_dMin || dMax > m_dMax))
                {   
                    bFirstLoop = false;
                    if (dMin < m_dMin)
                        dMin -= 0.1 * dDist;
                    if (dMax > m_dMax)
                        dMax += 0.1 * dDist;
                }
                else
                    break;
            }

            int   iQuality = -1;
            int   iBestShift = 0;
            // maximize qulity
            int iShift=0;
            for (iShift = -9; iShift < 10; iShift += 1)
            {
                double dMinTemp,dMaxTemp;
                dMinTemp = m_dMin - iShift * dDist / 10;
                dMaxTemp = m_dMax - iShift * dDist / 10;
                // Keeps only shifts whose range strictly contains the bounds.
                if (dMin <= dMinTemp || dMax >= dMaxTemp)
                    continue;

                if (dMinTemp == 0)
                {
                    iBestShift = iShift;
                    break;
                }
                else
                {
                    if (dMinTemp < 0) dMinTemp = -dMinTemp;
                    int iT = (int)(Math.Round(10 * dMinTemp / dDist) + 0.5);

                    int iQualityTemp=0;
                    // Scores 2 when the start is a whole multiple of the span and 1 at a half
                    // multiple; the first shift with the highest score wins, and shift 0 stays if
                    // none fits.
                    if (iT % 10 == 0) iQualityTemp = 2;
                    if (iT % 10 == 5) iQualityTemp = 1;

                    if (iQualityTemp > iQuality)
                    {
                        iQuality = iQualityTemp;
                        iBestShift = iShift;
                    }
                }
            }
            m_dMin -= iBestShift * dDist / 10;
            m_dMax -= iBestShift * dDist / 10;
        }

        public double Min
        {
           get{return m_dMin;}
        }
        public double Max
        {
            get{return m_dMax;}
        }
    }
}
