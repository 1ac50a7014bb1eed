using System;
using ElvaRel;

namespace Example
{
  /// <summary>
  /// The uninstaller's part: shut PowerPoint down in the language of the first argument, then report.
  /// </summary>
  public class Program
  {
    [STAThread]
    public static void Main(String[] args)
    {
      ProcessTools.KillPptProcessesForUninstaller(args[0]);
      Report.Instance.ShowReport();
    }
  }
}
