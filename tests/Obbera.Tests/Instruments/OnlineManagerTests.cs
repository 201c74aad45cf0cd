/*
 * Runs OnlineManager against the Obsator demo instrument with a 200 ms measure cycle and checks
 * that rows pile up in the ProtocolManager's protocol until Stop. The test pumps a nested
 * DispatcherFrame so that dispatcher-driven work can run on the test thread. A 50 ms timer polls
 * the row count and leaves the frame at three rows or after ten seconds.
 */
using System;
using System.Linq;
using System.Windows.Threading;
using ElnoRex.Obsator;
using Obbera.BusinessObjects.Instrument;
using Obbera.BusinessObjects.Measurement;
using Xunit;

namespace Obbera.Tests.Instruments
{
  // Live measurement with the demo instrument: OnlineManager reads it each cycle into the protocol.
  public class OnlineManagerTests
  {
    [Fact]
    public void OnlineMeasurementRecordsRowsUntilStopped()
    {
      var protocolManager = new ProtocolManager(null, null);
      using (var online = new OnlineManager(new Obsator(), protocolManager) { MeasureCycle = 200 })
      {
        online.Start(true);
        var frame = new DispatcherFrame();
        var rows = protocolManager.Protocol.MeasureDataRows;
        var until = DateTime.Now.AddSeconds(10);
        var stop = new DispatcherTimer { Interval = TimeSpan.FromMilliseconds(50) };
        // Because of the ten-second limit, a recorder that never adds rows makes the row-count
        // assertion fail instead of hanging the test.
        stop.Tick += (s, e) => { if (rows.Count >= 3 || DateTime.Now > until) { stop.Stop(); frame.Continue = false; } };
        stop.Start();
        Dispatcher.PushFrame(frame);
        online.Stop();

        Assert.False(online.IsStarted);
        // Starting is expected to fill the protocol's available channels with the instrument's six
        // online channels.
        Assert.Equal(6, protocolManager.Protocol.AvailableOnlineChannels.Count);
        Assert.True(rows.Count >= 3);
        Assert.True(protocolManager.IsDirty);
      }
    }
  }
}
