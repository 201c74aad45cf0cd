namespace Obbera.BusinessObjects.Instrument
{
    using System;
    using ElnoRex;

    /// <summary>
    /// EventHandler for <see cref="InstrumentErrorStateChanged"/>
    /// </summary>
    /// <param name="sender">object which raises the event</param>
    /// <param name="stateEventArgs">arguments false if state is no error</param>
    public delegate void InstrumentErrorStateChangedEventHandler(
        object sender,
        InstrumentErrorStateChangedEventArgs stateEventArgs);

    /// <summary>
    /// Event arguments for event <see cref="InstrumentErrorStateChanged"/>
    /// </summary>
    public class InstrumentErrorStateChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="InstrumentErrorStateChangedEventArgs"/> class.
        /// </summary>
        public InstrumentErrorStateChangedEventArgs()
        {
            this.NewInstrumentErrorState = InstrumentErrorState.OK;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="InstrumentErrorStateChangedEventArgs"/> class.
        /// </summary>
        /// <param name="newState">The new state.</param>
        public InstrumentErrorStateChangedEventArgs(InstrumentErrorState newState)
        {
            this.NewInstrumentErrorState = newState;
        }

        /// <summary>
        /// gets or sets the new error state
        /// </summary>
        public InstrumentErrorState NewInstrumentErrorState { get; set; }
    }
}
