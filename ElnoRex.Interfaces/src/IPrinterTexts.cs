namespace ElnoRex.Interfaces
{

    /// <summary>
    /// Interface IPrinterTexts.
    /// </summary>
    public interface IPrinterTexts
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
    }
}
