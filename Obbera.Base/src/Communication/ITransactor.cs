namespace Obbera.Base.Communication
{
    /// <summary>
    /// Sends a request to an instrument and returns its reply.
    /// </summary>
    public interface ITransactor
    {
        /// <summary>
        /// Time in ms to wait for the first byte of a reply.
        /// </summary>
        int InitialTimeout { get; set; }

        /// <summary>
        /// Time in ms without a further byte that ends a reply.
        /// </summary>
        int ReceiveTimeout { get; set; }

        byte[] Transact(byte[] bytesToSend);
    }
}
