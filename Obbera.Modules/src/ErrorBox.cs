/*
 * Builds localized dialog texts from a resource manager and an error number, logs them, and shows
 * a WPF message box unless a smoke test is running. Every public method looks up key
 * "Error.<number>" for the body and a label key for the header, optionally splices in extra text,
 * then hands off to one of two private helpers. ShowErrorOrNot gives a single OK button with an
 * error or information image, and ShowQuestionOrNot gives Yes/No or Yes/No/Cancel with a question
 * image. While UglyGlobals.IsSmokeTestRunning is true nothing is shown and a fixed answer is
 * returned, so automated runs never wait on a dialog.
 */
using System;
using System.Resources;
using Common.Logging;
using Obbera.Base;

namespace Obbera.Modules
{
    public class ErrorBox
    {
        /// <summary>
        /// One logger serves the whole class; the lambda form of Log.Info used below builds the
        /// message string only when Info logging is enabled.
        /// </summary>
        private static readonly ILog Log = LogManager.GetCurrentClassLogger();

        public static WPFMessageBoxResult ShowYesNoCancel(ResourceManager rm, int errorNumber)
        {
            // For errorNumber 42 the body comes from key "Error.42", and the header is the
            // Label.Question.Text string followed by " 42".
            var errorText = Localize.GetText(rm, ("Error." + errorNumber));
            var header = Localize.GetText(rm, "Label.Question.Text") + " " + errorNumber;

            Log.Info(m => m("ErrorBox::ShowYesNoCancel " + errorNumber + " " + errorText));

            return ShowQuestionOrNot(errorText, header, WPFMessageBoxButtons.YesNoCancel);
        }

        public static WPFMessageBoxResult ShowYesNoCancel(ResourceManager rm, int errorNumber, string additionalText)
        {
            // String.Replace swaps every "#" in the resource text for additionalText, so "File #
            // not found" with "a.dat" becomes "File a.dat not found".
            var errorText = Localize.GetText(rm, ("Error." + errorNumber)).Replace("#", additionalText);
            var header = Localize.GetText(rm, "Label.Question.Text") + " " + errorNumber;

            Log.Info(m => m("ErrorBox::ShowYesNoCancel " + errorNumber + " " + errorText));

            return ShowQuestionOrNot(errorText, header, WPFMessageBoxButtons.YesNoCancel);

        }

        public static WPFMessageBoxResult ShowYesNo(ResourceManager rm, int errorNumber)
        {
            var errorText = Localize.GetText(rm, ("Error." + errorNumber));
            var header = Localize.GetText(rm, "Label.Question.Text")+" " + errorNumber;

            Log.Info(m => m("ErrorBox::ShowYesNo " + errorNumber + " " + errorText));

            return ShowQuestionOrNot(errorText, header, WPFMessageBoxButtons.YesNo);
        }
        
        public static WPFMessageBoxResult ShowYesNo(ResourceManager rm, int errorNumber, string additionalText)
        {
            var errorText = Localize.GetText(rm, ("Error." + errorNumber)).Replace("#", additionalText);
            var header = Localize.GetText(rm, "Label.Question.Text") + " " + errorNumber;

            Log.Info(m => m("ErrorBox::ShowYesNo " + errorNumber + " " + errorText));
            
            return ShowQuestionOrNot(errorText, header, WPFMessageBoxButtons.YesNo);
        }
        


        public static WPFMessageBoxResult ShowInformation(ResourceManager rm, int errorNumber)
        {
            var errorText = Localize.GetText(rm, ("Error." + errorNumber));
            var header = Localize.GetText(rm, "Label.Information.Text")+" " +  errorNumber;
             
            return ShowErrorOrNot(errorText, header, WPFMessageBoxImage.Information);
        }

        public static WPFMessageBoxResult ShowInformation(ResourceManager rm, int errorNumber, string additionalText)
        {
            var errorText = Localize.GetText(rm, ("Error." + errorNumber)).Replace("#", additionalText);
            var header = Localize.GetText(rm, "Label.Information.Text") + " " + errorNumber;
            
            Log.Info(m => m("ErrorBox::ShowInformation " +errorNumber + " "+errorText));

            return ShowErrorOrNot(errorText, header, WPFMessageBoxImage.Information);
        }

        public static WPFMessageBoxResult ShowError(ResourceManager rm, int errorNumber)
        {
            var errorText = Localize.GetText(rm, ("Error." + errorNumber));
            var header = Localize.GetText(rm, "Label.Error.Text")+ " " + errorNumber;

            Log.Info(m => m("ErrorBox::ShowError " + errorNumber + " " + errorText));

            return ShowErrorOrNot(errorText, header, WPFMessageBoxImage.Error);
        }

        public static WPFMessageBoxResult ShowError(ResourceManager rm, int errorNumber, string additionalText)
        {
            var errorText = Localize.GetText(rm, ("Error." + errorNumber)).Replace("#",additionalText);
            var header = Localize.GetText(rm, "Label.Error.Text") + " " + errorNumber;

            Log.Info(m => m("ErrorBox::ShowError " + errorNumber + " " + errorText));

            return ShowErrorOrNot(errorText, header, WPFMessageBoxImage.Error);
        }

        /// <summary>
        /// Both helpers pass the header first and the message second to WPFMessageBox.Show.
        /// </summary>
        private static WPFMessageBoxResult ShowErrorOrNot(string message, string header, WPFMessageBoxImage image)
        {
            WPFMessageBoxResult retval;

            // In smoke-test mode the method answers Ok without showing anything and writes the
            // would-be dialog to the log instead.
            if (!UglyGlobals.IsSmokeTestRunning)
            {
                retval = WPFMessageBox.Show(header, message, WPFMessageBoxButtons.OK, image);
            }
            else
            {
                Log.Info("Messagebox of type " + image + ": " + header + ": " + message);
                retval = WPFMessageBoxResult.Ok;
            }

            return retval;
        }

        private static WPFMessageBoxResult ShowQuestionOrNot(string message, string header, WPFMessageBoxButtons buttons)
        {
            WPFMessageBoxResult dialogResult;

            if (!UglyGlobals.IsSmokeTestRunning)
            {
                dialogResult = WPFMessageBox.Show(header, message, buttons, WPFMessageBoxImage.Question);
            }
            else
            {
                // Yes is the fixed answer in smoke-test mode, so callers take their affirmative
                // branch during automated runs.
                dialogResult = WPFMessageBoxResult.Yes;
                Log.Info("question of type " + buttons + ": " + header + ": " + message);
            }

            // This is logged in both modes, so the log records which choice the caller acts on.
            Log.Info(m => m("ErrorBox:: Decision: " + dialogResult));

            return dialogResult;
        }
    }
}
