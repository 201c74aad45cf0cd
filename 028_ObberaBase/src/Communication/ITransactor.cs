namespace Obbera.Base.Communication
{
    /// <summary>
    /// Sends a request to an instrument and returns its reply.
    /// </summary>
    public interface ITransactor
    {
        byte[] Transact(byte[] bytesToSend);
    }
}
