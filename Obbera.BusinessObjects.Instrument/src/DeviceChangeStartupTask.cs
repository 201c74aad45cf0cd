/*
 * Joins the main window's messages to the connection sources: the startup tasks run once the main
 * window has loaded, so the message pump (built on that window) is taken only then, and each source
 * that consumes window messages (UsbConnectionSource: device changes) is attached to it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GalteDor;
using Obbera.Base;
using Obbera.BusinessObjects.Instrument.Interfaces;

namespace Obbera.BusinessObjects.Instrument
{
    public class DeviceChangeStartupTask : IStartupTask
    {
        private readonly Lazy<IMessagePump> _messagePump;
        private readonly IEnumerable<IConnectionSource> _sources;

        public DeviceChangeStartupTask(Lazy<IMessagePump> messagePump, IEnumerable<IConnectionSource> sources)
        {
            _messagePump = messagePump;
            _sources = sources;
        }

        public void Run()
        {
            foreach (var consumer in _sources.OfType<IMessageConsumer>())
            {
                _messagePump.Value.Attach(consumer);
            }
        }
    }
}
