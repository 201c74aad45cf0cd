/*
 * Contract exposing a WPF Dispatcher, through which callers can queue work onto its thread.
 */
using System.Windows.Threading;

namespace GalteDor {
	public interface IDispatcherProvider {
		Dispatcher Dispatcher { get; }
	}
}
