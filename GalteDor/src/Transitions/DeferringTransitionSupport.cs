using System;
using System.Windows.Threading;

namespace GalteDor.Transitions {
	/// <summary>
	/// Drives an ITransitionSupport view between two states. TransitionOne moves to its data at
	/// once; TransitionTwo waits for the delay first, and a TransitionOne within the delay cancels
	/// it, so quick back and forth (e.g. the mouse passing from one button to the next) shows no
	/// flicker.
	/// </summary>
	public class DeferringTransitionSupport {
		private readonly ITransitionSupport _target;
		private readonly DispatcherTimer _timer;
		private object _pendingData;

		public DeferringTransitionSupport( ITransitionSupport target, IDispatcherProvider dispatcherProvider, TimeSpan delay ) {
			_target = target;
			_timer = new DispatcherTimer( delay, DispatcherPriority.Normal, OnDelayElapsed,
				dispatcherProvider == null ? Dispatcher.CurrentDispatcher : dispatcherProvider.Dispatcher );
			_timer.Stop();
		}

		public void TransitionOne( object dataContext ) {
			_timer.Stop();
			_target.TransitionToThisData( dataContext );
		}

		public void TransitionTwo( object dataContext ) {
			_pendingData = dataContext;
			_timer.Stop();
			_timer.Start();
		}

		private void OnDelayElapsed( object sender, EventArgs e ) {
			_timer.Stop();
			_target.TransitionToThisData( _pendingData );
		}
	}
}
