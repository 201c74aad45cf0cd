using System;
using System.Windows;
using System.Windows.Media.Animation;

namespace GalteDor.Transitions {
	/// <summary>
	/// Brings new content in by fading it from transparent to opaque over Duration.
	/// </summary>
	public class Transition {
		public Transition() {
			Duration = new Duration( TimeSpan.FromMilliseconds( 300 ) );
		}

		public Duration Duration { get; set; }

		public virtual void Begin( UIElement newContent ) {
			newContent.BeginAnimation( UIElement.OpacityProperty, new DoubleAnimation( 0.0, 1.0, Duration ) );
		}
	}
}
