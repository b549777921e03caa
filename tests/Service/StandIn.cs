/*
 * Starts outside programs for the tests and ends them. Start launches a program, reads both output
 * streams line by line and returns a Running handle once the mark appears. Run starts a program
 * and returns its exit code when it ends.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;

namespace Tests.Service
{
    /// <summary>Runs the programs the checks talk to: Debian's tools and the stand-ins in stubs/.</summary>
    static class StandIn
    {
        /// <summary>
        /// Resolves to a stubs folder four levels above the test output folder.
        /// </summary>
        public static readonly string Stubs = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../stubs"));

        /// <summary>Starts a program and waits until its output holds the given mark; Dispose ends it.</summary>
        public static Running Start(string file, string args, string mark)
        {
            var p = new Process { StartInfo = new ProcessStartInfo(file, args) { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true } };
            var ready = new ManualResetEventSlim();
            // The mark is looked for on both streams, since a program may write it to either;
            // e.Data is null when a stream closes.
            DataReceivedEventHandler seen = (s, e) => { if (e.Data != null && e.Data.Contains(mark)) ready.Set(); };
            p.OutputDataReceived += seen;
            p.ErrorDataReceived += seen;
            p.Start();
            p.BeginOutputReadLine();
            p.BeginErrorReadLine();
            var r = new Running { p = p };
            // Ends the process if the mark does not appear within 10 seconds.
            if (!ready.Wait(10000)) { r.Dispose(); throw new Exception(file + " did not start"); }
            return r;
        }

        public class Running : IDisposable
        {
            internal Process p;

            public void Dispose()
            {
                // A second call returns at once, since p is set to null after the first.
                if (p == null) return;
                if (!p.HasExited) p.Kill();
                p.WaitForExit();
                p.Dispose();
                p = null;
            }
        }

        public static int Run(string file, string args)
        {
            using (var p = Process.Start(new ProcessStartInfo(file, args) { UseShellExecute = false }))
            {
                p.WaitForExit();
                return p.ExitCode;
            }
        }
    }
}
