using System.Resources;
using System.Windows.Forms;
using Common.Logging;
using Obbera.Base;

namespace Obbera.Report.Controls
{
    /// <summary>
    /// Message boxes of the report library: the text is resource "Error.&lt;number&gt;", the header
    /// "Label.Error.Text" (or "Label.Question.Text") and the number; "#" in the text takes the extra text.
    /// While a smoke test runs nothing is shown: errors are logged and questions are answered yes.
    /// </summary>
    public static class Error
    {
        private static readonly ILog Log = LogManager.GetCurrentClassLogger();

        public static void showError(ResourceManager rm, int iErrorNumber)
        {
            Show(rm, iErrorNumber, Localize.GetText(rm, "Error." + iErrorNumber));
        }

        public static void showErrorText(ResourceManager rm, int iErrorNumber, string strText)
        {
            Show(rm, iErrorNumber, Localize.GetText(rm, "Error." + iErrorNumber).Replace("#", strText));
        }

        public static bool showQuestion(ResourceManager rm, int iErrorNumber)
        {
            string text = Localize.GetText(rm, "Error." + iErrorNumber);
            string header = Localize.GetText(rm, "Label.Question.Text") + " " + iErrorNumber;
            Log.Info(m => m("Error::showQuestion " + iErrorNumber + " " + text));
            if (UglyGlobals.IsSmokeTestRunning)
            {
                return true;
            }
            return MessageBox.Show(text, header, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes;
        }

        private static void Show(ResourceManager rm, int iErrorNumber, string text)
        {
            string header = Localize.GetText(rm, "Label.Error.Text") + " " + iErrorNumber;
            Log.Info(m => m("Error::showError " + iErrorNumber + " " + text));
            if (!UglyGlobals.IsSmokeTestRunning)
            {
                MessageBox.Show(text, header, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
