/*
 * Contract that attaches a message consumer and hands back an IDisposable for that attachment.
 */
using System;

namespace GalteDor {
	public interface IMessagePump {
		IDisposable Attach( IMessageConsumer messageConsumer );
	}
}
