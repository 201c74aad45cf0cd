/*
 * Contract that receives one window message as an integer id plus a pointer-sized parameter.
 */
namespace GalteDor {
	public interface IMessageConsumer {
		void WndProc( int messageId, System.IntPtr messageParam );
	}
}
