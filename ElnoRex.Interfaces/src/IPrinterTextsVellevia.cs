namespace ElnoRex.Interfaces
{
    /// <summary>
    /// Interface IPrinterTexts.
    /// </summary>
    public interface IPrinterTextsVellevia
    {
        /// <summary>
        /// 
        /// </summary>
        int GetPrintTextNumber();

        /// <summary>
        /// Gets the max print test length.
        /// </summary>
        /// <value>The max length of the print test.</value>
        int MaxPrintTextLength { get; }

        /// <summary>
        /// Gets the print text.
        /// </summary>
        /// <param name="iLine">The i line.</param>
        /// <returns></returns>
        string GetPrintText(int iLine);

        /// <summary>
        /// Sets the print text.
        /// </summary>
        /// <param name="iLine">The i line.</param>
        /// <param name="strText">The STR text.</param>
        void SetPrintText(int iLine, string strText);

        /// <summary>
        /// 
        /// </summary>
        bool MeasureSiteInfo { get; set; }
        /// <summary>
        /// 
        /// </summary>
        bool MeasurePointInfo { get; set; }
        /// <summary>
        /// 
        /// </summary>
        bool AdjustmentData { get; set; }
        /// <summary>
        /// 
        /// </summary>
        bool Logo { get; set; }
        /// <summary>
        /// 
        /// </summary>
        string LogoFile { set; }
        /// <summary>
        /// 
        /// </summary>
        bool Parameter { get; set; }
        /// <summary>
        /// 
        /// </summary>
        bool Scaling { get; set; }
        /// <summary>
        /// 
        /// </summary>
        bool ProbeConfiguration { get; set; }
        /// <summary>
        /// 
        /// </summary>
        bool Footer { get; set; }
        /// <summary>
        /// 
        /// </summary>
        void SavePrintSettings();
    }
}
