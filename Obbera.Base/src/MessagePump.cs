/*
 * Hooks a WPF window's Win32 message loop and passes each message id and wParam to every attached
 * consumer. Attach returns a token whose Dispose detaches that consumer again.
 */
using System;
using System.Windows;
using System.Windows.Interop;
using GalteDor;

namespace Obbera.Base
{
    public class MessagePump : IMessagePump
    {
        WindowProc _consumers;
        private delegate void WindowProc(int messageId, IntPtr messageParam);

        public MessagePump(Window window)
        {
            // Starting the chain with the empty Null handler keeps _consumers non-null, so WndProc
            // can invoke it when no consumer is attached or after all have been removed.
            _consumers = Null;
            var hwndSource = HwndSource.FromHwnd(new WindowInteropHelper(window).Handle);
            // If no HwndSource is found for the window's handle, no hook is installed and
            // consumers receive nothing.
            if (hwndSource != null) hwndSource.AddHook(WndProc);
        }

        IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wparam, IntPtr lparam, ref bool handled)
        {
            _consumers(msg,wparam);
            // handled is never set, so each message goes on to normal processing after the
            // consumers run.
            return IntPtr.Zero;
        }

        public IDisposable Attach(IMessageConsumer messageConsumer)
        {
            _consumers += messageConsumer.WndProc;
            return new ConsumerDisposable(messageConsumer, this);
        }

        class ConsumerDisposable : IDisposable
        {
            readonly IMessageConsumer _messageConsumer;
            readonly MessagePump _messagePump;

            public ConsumerDisposable(IMessageConsumer messageConsumer, MessagePump messagePump)
            {
                _messageConsumer = messageConsumer;
                _messagePump = messagePump;
            }

            public void Dispose()
            {
                // Removal compares target and method, so a newly created delegate for the same
                // consumer detaches the one added in Attach.
                _messagePump._consumers -= _messageConsumer.WndProc;
            }
        }
        private static void Null(int messageid, IntPtr messageparam) { }
    }
}
