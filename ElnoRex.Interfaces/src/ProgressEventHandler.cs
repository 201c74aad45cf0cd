/*
 * Carries progress from a long file transfer to its listeners. The producer raises a
 * ProgressEventHandler event with a ProgressEventArgs that holds the percentage done and the
 * remaining time. A handler may set CancelRequest on that same object, and the producer can read
 * it after the call returns. Both constructors clear CancelRequest, so every new argument object
 * starts with no cancel request.
 */
using System;

namespace ElnoRex.Interfaces
{
    /// <summary>
    /// Progress Event Handler
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="progressEventArgs"></param>
    public delegate void ProgressEventHandler(object sender, ProgressEventArgs progressEventArgs);
    /// <summary>
    /// Event Handler for UDS-Transfer
    /// </summary>
    public class ProgressEventArgs : EventArgs
    {
        /// <summary>
        /// Creates object.
        /// </summary>
        public ProgressEventArgs()
        {
            // Setting false explicitly matches the bool default, but it keeps both constructors
            // visibly equal in how they start CancelRequest.
            CancelRequest = false;
            Percent = 0;
            RestTime = 0;
        }
        /// <summary>
        /// Creates an object.
        /// </summary>
        /// <param name="iPercent"></param>
        /// <param name="iResttime"></param>
        public ProgressEventArgs(int iPercent, int iResttime)
        {
            // Values are stored without any check, so a percent outside 0 to 100 or a negative
            // rest time passes through unchanged.
            CancelRequest = false;
            Percent = iPercent;
            RestTime = iResttime;
        }
        /// <summary>
        /// Gets or sets the integer percent.
        /// </summary>
        /// <value>Percent.</value>
        public int Percent { get; set; }
        /// <summary>
        /// Gets or sets the interger restTime.
        /// </summary>
        /// <value>RestTime.</value>
        public int RestTime { get; set; }
        /// <summary>
        /// Gets or sets the boolean cancelRequest.
        /// </summary>
        /// <value>CanceRequest.</value>
        public bool CancelRequest { get; set; }
    }
}
