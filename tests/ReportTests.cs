/*
 * Checks a non-interactive Report: Confirm answers yes without asking, and ShowReport(false)
 * writes every entry to the console in the order it was recorded.
 */
using System;
using System.IO;
using Xunit;

namespace ElvaRel.Tests
{
  public class ReportTests
  {
    [Fact]
    public void NonInteractiveReportConfirmsLogsAndPrints()
    {
      Report report = new Report(false);
      Assert.True(report.Confirm("kill app POWERPNT"));
      report.Info("Exception killing POWERPNT: denied");
      report.Info("trying to close app POWERPNT");
      StringWriter output = new StringWriter();
      TextWriter console = Console.Out;
      Console.SetOut(output);
      try
      {
        report.ShowReport(false);
      }
      finally
      {
        Console.SetOut(console);
      }
      // The first info text, which begins with Exception, is labelled Error and the second
      // Information.
      Assert.Equal("Report:\n\nCONFIRM: kill app POWERPNT ? - YES\nError: Exception killing POWERPNT: denied\n"
        + "Information: trying to close app POWERPNT\n", output.ToString());
    }
  }
}
