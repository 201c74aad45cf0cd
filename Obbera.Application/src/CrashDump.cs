/*
 * Writes a minidump of the current process through dbghelp's MiniDumpWriteDump and returns the
 * dump's path. It returns null on any failure, so the crash handler can go on either way.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;

namespace Obbera.Application
{
  /// <summary>
  /// Writes a minidump of the running process to %Temp%\ObberaCrash_stamp.dmp.
  /// </summary>
  public static class CrashDump
  {
    /// <summary>
    /// Zero is the MiniDumpNormal value of dbghelp's MINIDUMP_TYPE: the smallest dump, with the
    /// data needed for thread stack traces.
    /// </summary>
    private const int MiniDumpNormal = 0;

    [DllImport( "dbghelp.dll", SetLastError = true )]
    private static extern bool MiniDumpWriteDump( IntPtr hProcess, int processId, SafeHandle hFile, int dumpType,
                                                  IntPtr exceptionParam, IntPtr userStreamParam, IntPtr callbackParam );

    /// <summary>The dump file's path; null when no dump could be written.</summary>
    public static string DumpToFile()
    {
      // Stamped to the second; FileMode.Create overwrites a dump written in the same second.
      string fileName = Path.Combine( Path.GetTempPath(), "ObberaCrash_" + DateTime.Now.ToString( "yyyy_MM_dd_HH_mm_ss" ) + ".dmp" );
      try
      {
        using( var process = Process.GetCurrentProcess() )
        using( var file = new FileStream( fileName, FileMode.Create, FileAccess.ReadWrite, FileShare.None ) )
        {
          // A false return falls through to null.
          if( MiniDumpWriteDump( process.Handle, process.Id, file.SafeFileHandle, MiniDumpNormal, IntPtr.Zero, IntPtr.Zero, IntPtr.Zero ) )
            return fileName;
        }
      }
      catch( Exception )
      {
      }
      return null;
    }
  }
}
