using System;
using System.Diagnostics;
using System.IO;
using System.Threading;

namespace Tests.Service
{
    /// <summary>Runs the programs the checks talk to: Debian's tools and the stand-ins in stubs/.</summary>
    static class StandIn
    {
        public static readonly string Stubs = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../stubs"));

        /// <summary>Starts a program and waits until its output holds the given mark.</summary>
        public static Process Start(string file, string args, string mark)
        {
            var p = new Process { StartInfo = new ProcessStartInfo(file, args) { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true } };
            var ready = new ManualResetEventSlim();
            DataReceivedEventHandler seen = (s, e) => { if (e.Data != null && e.Data.Contains(mark)) ready.Set(); };
            p.OutputDataReceived += seen;
            p.ErrorDataReceived += seen;
            p.Start();
            p.BeginOutputReadLine();
            p.BeginErrorReadLine();
            if (!ready.Wait(10000)) { Stop(p); throw new Exception(file + " did not start"); }
            return p;
        }

        public static void Stop(Process p)
        {
            if (!p.HasExited) p.Kill();
            p.WaitForExit();
            p.Dispose();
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
