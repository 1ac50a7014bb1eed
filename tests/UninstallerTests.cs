using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace ElvaRel.Tests
{
  public class UninstallerTests
  {
    [Fact]
    public void KillPptProcessesForUninstallerAsksInGermanAndEndsPowerPoint()
    {
      // The messages.txt that the build copies beside the assemblies.
      Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
      Process ppt = ProcessToolsTests.StartPowerPoint();
      List<String> shown = new List<String>();
      // Ticks inside ShowDialog: notes each open dialog's texts and answers it with OK.
      Timer timer = new Timer { Interval = 200 };
      timer.Tick += (sender, e) =>
      {
        // A snapshot, since a form answered here can leave OpenForms while it is being walked.
        foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
        {
          // Control texts follow Controls.Add order, so FormPptKill lists Abbrechen, then OK, then
          // the message.
          shown.Add(form.GetType().Name + ": " + form.Text + " | " + String.Join(" | ", form.Controls.Cast<Control>().Select(c => c.Text)));
          form.DialogResult = DialogResult.OK;
        }
      };
      timer.Start();
      try
      {
        ProcessTools.KillPptProcessesForUninstaller("de");
      }
      finally
      {
        timer.Stop();
        ProcessToolsTests.Stop(ppt);
      }
      Assert.Equal(new[]
      {
        "FormClosePpt: PowerPoint schließen | OK | PowerPoint läuft. Bitte speichern Sie Ihre Präsentationen und schließen Sie "
          + "PowerPoint, dann klicken Sie auf OK, um mit der Deinstallation fortzufahren.",
        "FormPptKill: PowerPoint läuft noch | Abbrechen | OK | PowerPoint läuft noch. Möchten Sie es jetzt beenden? "
          + "Nicht gespeicherte Änderungen gehen verloren."
      }, shown);
      Assert.True(ppt.HasExited);
    }
  }
}
