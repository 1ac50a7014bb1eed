using System;
using System.Collections.Generic;
using System.Threading;
using System.Diagnostics;
using System.Windows.Forms;
using I18N;
using InstallationHelper;

namespace ElvaRel
{
  public class ProcessTools
  {

    /// <summary>
    /// Is a process with the given name running?
    /// </summary>
    /// <returns>true if such a process exists, false otherwise</returns>
    public static bool HaveProcess(String name)
    {
      // Prefix match, so any process whose name starts with the given name counts.
      return FindProcesses(name).Count > 0;
    }

    /// <summary>
    /// Find the processes with the given name
    /// </summary>
    /// <param name="name">process name</param> 
    public static List<Process> FindProcesses(String name)
    {
      List<Process> list = new List<Process>();
      foreach (Process p in Process.GetProcesses())
      {
        try
        {
          if (p.ProcessName.StartsWith(name)) list.Add(p);
        }
        catch (InvalidOperationException)
        {
          // Mono reads a name only when asked, and a process that has ended since the listing has none.
        }
      }
      return list;
    }

    /// <summary>
    /// Kill the given process, but not those on the exception list
    /// </summary>
    /// <param name="name">process name</param> 
    public static void KillProcess(String name, List<Process> exceptions)
    {
      // The names are all read before the first wait: Mono reads a process's name only when asked,
      // and fails for one that has exited meanwhile.
      foreach (Process p in FindProcesses(name))
      {
        // Exceptions are matched by process id, not by name.
        if (exceptions == null || !exceptions.Exists(x => x.Id == p.Id)) KillProcess(p);
      }
      // Waits up to ten times half a second, about five seconds, then returns whether or not the
      // processes are gone.
      for (int i = 0; i < 10; i++)
      {
        if (!HaveProcess(name)) break;
        Thread.Sleep(500);
      }
    }

    public static void CloseProcess(String name)
    {
      // Listed by FindProcesses, so that the name read again below is known.
      foreach (Process p in FindProcesses(name))
      {
        try
        {
          if (p.ProcessName.StartsWith(name))
          {
            p.CloseMainWindow();
          }
        }
        catch (Exception e)
        {
          Report.Instance.Info("exception closing " + p.ProcessName + ": " + e.Message);
        }
      }
    }

    public static void KillProcess(Process proc)
    {
      try
      {
        // A polite close comes first; the wait of 40 times half a second gives the program about
        // 20 seconds to exit.
        if (proc.CloseMainWindow())
        {
          Report.Instance.Info("trying to close app " + proc.ProcessName);
          for (int i = 0; i < 40; i++)
          {
            if (proc.HasExited) break;
            Thread.Sleep(500);
          }
        }
        // Killing needs confirmation, which is automatic when the report is non-interactive.
        if (!proc.HasExited && Report.Instance.Confirm("kill app " + proc.ProcessName))
        {
          proc.Kill();
        }
      }
      catch (Exception e)
      {
        Report.Instance.Info("exception killing " + proc.ProcessName + ": " + e.Message);
      }
    }

    public static void KillPptProcessesForUninstaller(string lang)
    {
      // Set first so both dialogs can use the chosen language.
      I18n.SetGuiLanguage(lang);

      if (HaveProcess("POWERPNT"))
      {
        FormClosePpt formClosePpt = new FormClosePpt();
        formClosePpt.ShowDialog();
      }

      // Checked again because the user may have closed the program in the first dialog.
      if (HaveProcess("POWERPNT"))
      {
        FormPptKill formPptKill = new FormPptKill();
        if (formPptKill.ShowDialog() == DialogResult.OK)
        {
          ProcessTools.KillProcess("POWERPNT", null);
        }
      }
    }
  }
}
