using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Xunit;

namespace ElvaRel.Tests
{
  public class ProcessToolsTests
  {
    /// <summary>
    /// Start the PowerPoint stand-in and wait until it runs under its name.
    /// </summary>
    internal static Process StartPowerPoint()
    {
      // Mono keeps the name it first reads of a process, for its own child the one it started; so a
      // shell starts the stand-in and waits for it, and it is looked up once it runs as POWERPNT.
      String script = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "POWERPNT.sh");
      ProcessStartInfo shell = new ProcessStartInfo("/bin/sh", "-c \"sh '" + script + "' & echo $!; wait\"")
      {
        UseShellExecute = false,
        RedirectStandardOutput = true
      };
      String pid = Process.Start(shell).StandardOutput.ReadLine();
      SpinWait.SpinUntil(() => File.ReadAllText("/proc/" + pid + "/comm") == "POWERPNT\n", 5000);
      return Process.GetProcessById(int.Parse(pid));
    }

    internal static void Stop(params Process[] procs)
    {
      foreach (Process proc in procs)
      {
        if (!proc.HasExited) proc.Kill();
      }
    }

    [Fact]
    public void HaveProcessAndFindProcessesFindTheStandIn()
    {
      Process ppt = StartPowerPoint();
      try
      {
        Assert.True(ProcessTools.HaveProcess("POWERPNT"));
        Assert.Contains(ProcessTools.FindProcesses("POWERPNT"), p => p.Id == ppt.Id);
      }
      finally
      {
        Stop(ppt);
      }
    }

    [Fact]
    public void KillProcessSparesTheExceptionsAndCloseProcessEndsTheRest()
    {
      Process kept = StartPowerPoint();
      Process ended = StartPowerPoint();
      try
      {
        ProcessTools.KillProcess("POWERPNT", new List<Process> { kept });
        Assert.True(ended.HasExited);
        Assert.False(kept.HasExited);
        ProcessTools.CloseProcess("POWERPNT");
        Assert.True(SpinWait.SpinUntil(() => kept.HasExited, 5000));
      }
      finally
      {
        Stop(kept, ended);
      }
    }
  }
}
