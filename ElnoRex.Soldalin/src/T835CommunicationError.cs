/*
 * Turns numeric device-call result codes into a success check. Only ERR_NON (1) succeeds, so 0,
 * the other codes and any undefined number all fail.
 */
namespace ElnoRex.Soldalin
{
    public class T835CommunicationError
    {
        public enum Errorcode
        {
            ERR_UNDEFINED = 0,
            ERR_NON = 1,
            ERR_OPEN = 2,
            ERR_CLOSE = 3,
            ERR_TXD = 4,
            ERR_RXD = 5,
            ERR_RESPONSE = 6,
        }

        public static bool SUCCEEDED(Errorcode err)
        {
            return err == Errorcode.ERR_NON;
        }

        public static bool SUCCEEDED(int err)
        {
            return SUCCEEDED((Errorcode)err);
        }
    }
}
