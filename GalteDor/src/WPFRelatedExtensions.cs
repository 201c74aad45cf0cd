using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Threading;

namespace GalteDor {
	public static class WPFRelatedExtensions {
		public static readonly Action NoOp = () => { };
		/// <summary>
		/// Extension method that generates a bit map frame out of a FrameworkElement instance.
		/// </summary>
		/// <param name="element">The framework element the bitmap frame is to created from.</param>
		/// <returns>A BitmapFrame created from the FrameworkElement instance.</returns>
		public static BitmapFrame BitmapFrameFromElement( this FrameworkElement element ) {
			RenderTargetBitmap target = new RenderTargetBitmap( ( int )element.ActualWidth, ( int )element.ActualHeight, 96, 96, PixelFormats.Default );
			target.Render( element );
			return BitmapFrame.Create( target );
		}
		/// <summary>
		/// This extension creates a BitmapFrame out of the specified FrameworkElement instance and adds it to this BitmapEncoder's frame collection.
		/// </summary>
		/// <param name="encoder">The BitmapEncoder instance to add the frame to.</param>
		/// <param name="element"></param>
		/// <returns></returns>
		public static BitmapEncoder WriteFrameFromElement( this BitmapEncoder encoder, FrameworkElement element ) {
			encoder.Frames.Add( element.BitmapFrameFromElement() );
			return encoder;
		}
		/// <summary>
		/// Refresh seems to be the only way to force a UI repaint, and it comes with a performance penalty. Use responsibly.
		/// </summary>
		/// <para>
		/// Forces a redraw on the specified UIElement after all actions posted in the message pump queue at DispatcherPriority.Render and have been processed. (Doesn't seem to work with DispatcherPriority.ApplicationIdle, i.e. when Dispatcher will process actions only during periods when the application's Dispatcher queue is empty.)
		/// </para>
		/// <param name="uiElement">The UIElement to be redrawn.</param>
		public static void Refresh( this UIElement uiElement ) {
			uiElement.Dispatcher.Invoke( DispatcherPriority.Render, NoOp );
		}
		/// <summary>
		/// Translates a Point instance along the Y axis.
		/// </summary>
		/// <param name="source">The <see cref="Point">Point</see> instance to be translated.</param>
		/// <param name="y">The amount to translate the <see cref="Point">Point</see> instance by along the Y axis.</param>
		/// <returns>The new <see cref="Point">Point</see> instance.</returns>
		public static Point TranslateY( this Point source, double y ) {
			return new Point( source.X, source.Y + y );
		}
		/// <summary>
		/// Returns an IEnumerable that keeps generating values of the same data type as the original source point instance by applying the mutator function to the last element of the sequence.
		/// </summary>
		/// <param name="seed">The source point instance.</param>
		/// <param name="mutator">The function to be used to create the sequence.</param>
		/// <returns>An IEnumerable with the seed being the first element.</returns>
		public static IEnumerable<Point> PointSource( this Point seed, Func<Point, Point> mutator ) {
			yield return seed;
			Point tmp = seed;
			while ( true ) {
				tmp = mutator( tmp );
				yield return tmp;
			}
		}
		/// <summary>
		/// Returns true if the object instance is null.
		/// </summary>
		/// <typeparam name="T">Class type associated with instance.</typeparam>
		/// <param name="obj">Instance to be checked for nullity.</param>
		/// <returns>True if instance is null; otherwise false.</returns>
		public static bool IsNull<T>( this T obj ) where T : class {
			return obj == null;
		}
		public static void Raise( this PropertyChangedEventHandler @event, object sender, string propertyName ) {
			if ( @event != null ) {
				@event( sender, new PropertyChangedEventArgs( propertyName ) );
			}
		}
		public static void Raise( this EventHandler @event, object sender ) {
			if ( @event != null ) {
				@event( sender, EventArgs.Empty );
			}
		}
		/// <summary>
		/// Applies the selector to the source only if the source's value is non-null; otherwise returns null.
		/// It's a syntactically less cumbersome way to use the conditional operator ?: from this:
		/// blabla.firstOrDefault() == null ? null : blabla.firstOrDefault().AndMaybeEvenMore();
		/// to this:
		/// blabla.firstOrDefault().IfNotNull(x => x.AndMaybeEvenMore());
		/// </summary>
		/// <typeparam name="I">The class of the source object.</typeparam>
		/// <typeparam name="O">The class of the selector's returned type.</typeparam>
		/// <param name="source">The object instance to be tested for nulllity.</param>
		/// <param name="selector">A delegate that takes arg of same type as source and returns output of its own.</param>
		/// <returns>The result of the selector if the source is non-null; otherwise null.</returns>
		public static O IfNotNull<I, O>( this I source, Func<I, O> selector )
			where I : class
			where O : class {
			if ( source == null ) {
				return null;
			}
			return selector( source );
		}
		public static void IfNotNull<I>( this I source, Action<I> action )
			where I : class {
			if ( source != null ) {
				action( source );
			}
		}
	}
}
