using System;

namespace Obbera.Base
{
    /// <summary>
    /// Provides helper functions to format exceptions and others.
    /// </summary>
    public class Format
    {
        /// <summary>
        /// Formats an exception including all inner exceptions.
        /// Can be used directly when an exception log is written.
        /// </summary>
        /// <param name="e"></param>
        /// <returns></returns>
        /// <remarks>This formatting mechanism is used by most exception log writers.</remarks>
        public static string Exception(Exception e)
        {
            string strRet = "Exception thrown: " + Exception(e, "");
            return strRet;

        }
        /// <summary>
        /// returns formatted Exception including inner exceptions.
        /// Use this recursive function beginning with indent = "".
        /// Indent will be internally increased while repeating over inner exceptions.
        /// </summary>
        /// <param name="e">Exception to expand</param>
        /// <param name="indent">recursiveness: beggin with indent=""</param>
        /// <returns>returns formatted Exception including inner exceptions.</returns>
        private static string Exception(Exception e, string indent)
        {

            string strRet = e.GetType().ToString() + " saying " + e.Message;
            strRet += "\n" + indent + e.StackTrace;

            if (e.InnerException != null)
            {
                indent += "\t";
                strRet += "\n\n" + indent + "Inner exception: ";
                e = e.InnerException;
                strRet += Exception(e, indent);
            }
            return strRet;
        }
    }
}
