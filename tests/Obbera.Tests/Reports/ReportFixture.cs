using System;
using System.IO;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Windows.Forms;
using Obbera.Base;
using Obbera.DataAccess.Interfaces;
using Obbera.Report;

namespace Obbera.Tests.Reports
{
    /// <summary>
    /// The report tests switch message boxes off (smoke test mode), so they run apart from all others.
    /// </summary>
    [Xunit.CollectionDefinition("Reports", DisableParallelization = true)]
    public class ReportsCollection
    {
    }

    /// <summary>
    /// A database folder without a connection (entry templates are files there); message boxes are
    /// suppressed as in a smoke test while it exists.
    /// </summary>
    public sealed class ReportFolder : IDisposable
    {
        private readonly bool m_smokeTest = UglyGlobals.IsSmokeTestRunning;

        public ReportFolder()
        {
            UglyGlobals.IsSmokeTestRunning = true;
            Path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "obbera-report-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path);
            Database = (IDatabase)new FolderOnly(Path).GetTransparentProxy();
        }

        public string Path { get; }

        public IDatabase Database { get; }

        public TReport NewReport()
        {
            return new TReport(Database, ProgramType.Unknown);
        }

        public void Dispose()
        {
            UglyGlobals.IsSmokeTestRunning = m_smokeTest;
            // the templates are written as "<folder>\E<lcid><name>.xml", beside the folder on Linux
            foreach (string file in Directory.GetFiles(System.IO.Path.GetDirectoryName(Path), System.IO.Path.GetFileName(Path) + "*"))
                File.Delete(file);
            Directory.Delete(Path, true);
        }

        private sealed class FolderOnly : RealProxy
        {
            private readonly string m_path;

            public FolderOnly(string path) : base(typeof(IDatabase)) { m_path = path; }

            public override IMessage Invoke(IMessage msg)
            {
                var call = (IMethodCallMessage)msg;
                if (call.MethodName == "get_Directory")
                    return new ReturnMessage(m_path, null, 0, call.LogicalCallContext, call);
                return new ReturnMessage(new NotSupportedException(call.MethodName), call);
            }
        }
    }

    /// <summary>
    /// The designer control with its mouse and key handlers reachable (as the form would call them).
    /// </summary>
    public class DesignSurface : TDesignControl
    {
        public DesignSurface()
        {
            Size = new System.Drawing.Size(800, 1000);
        }

        public void Drag(int x1, int y1, int x2, int y2)
        {
            OnMouseDown(new MouseEventArgs(MouseButtons.Left, 1, x1, y1, 0));
            OnMouseMove(new MouseEventArgs(MouseButtons.Left, 0, x2, y2, 0));
            OnMouseUp(new MouseEventArgs(MouseButtons.Left, 1, x2, y2, 0));
        }

        public void Press(Keys key)
        {
            OnKeyDown(new KeyEventArgs(key));
        }
    }
}
