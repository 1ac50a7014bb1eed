/*
 * Collects the messages of one run and shows them at the end, either in a dialog with a read-only
 * text box or written to the console. Info and Confirm pass each message to Log, and show a
 * message box only when the report is interactive; otherwise Confirm answers yes. The static
 * Instance property holds the shared report and creates a non-interactive one on first read.
 */
using System;
using I18N;
using System.Collections.Generic;
using System.Windows.Forms;

namespace ElvaRel
{
  public class Report : Form
  {

    private bool Interactive;

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }
    private void InitializeComponent()
    {
      this.messages = new System.Windows.Forms.TextBox();
      this.buttonOK = new System.Windows.Forms.Button();
      this.SuspendLayout();
      // 
      // messages
      // 
      this.messages.Location = new System.Drawing.Point(12, 12);
      this.messages.Multiline = true;
      this.messages.Name = "messages";
      this.messages.ReadOnly = true;
      this.messages.ScrollBars = System.Windows.Forms.ScrollBars.Both;
      this.messages.Size = new System.Drawing.Size(481, 244);
      this.messages.TabIndex = 0;
      // 
      // buttonOK
      // 
      this.buttonOK.Location = new System.Drawing.Point(418, 275);
      this.buttonOK.Name = "buttonOK";
      this.buttonOK.Size = new System.Drawing.Size(75, 23);
      this.buttonOK.TabIndex = 1;
      this.buttonOK.Text = "OK";
      this.buttonOK.UseVisualStyleBackColor = true;
      this.buttonOK.Click += new System.EventHandler(this.Done);
      // 
      // Report
      // 
      this.AcceptButton = this.buttonOK;
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(505, 310);
      this.Controls.Add(this.buttonOK);
      this.Controls.Add(this.messages);
      this.Name = "Report";
      this.Text = "Report";
      this.ResumeLayout(false);
      this.PerformLayout();

    }

    /// <summary>
    /// the only instance of this form
    /// </summary>
    public static Report Instance
    {
      set
      {
        // Assigning a new report disposes the previous form, and the lines it collected are not
        // carried over.
        if (instance != null) instance.Dispose();
        instance = value;
      }
      get
      {
        // A report read before any was assigned is non-interactive, so Confirm then answers yes
        // without asking.
        if (instance == null) instance = new Report(false);
        return instance;
      }
    }

    private System.ComponentModel.IContainer components = null;
    private System.Windows.Forms.TextBox messages;
    private System.Windows.Forms.Button buttonOK;
    private static Report instance;


    //
    // class instance members
    //
    private List<String> lines = new List<String>();

    /// <summary>
    /// create a report for this run
    /// </summary>
    /// <param name="interactive">run in interactive mode</param>
    public Report(bool interactive)
    {
      Interactive = interactive;
      InitializeComponent();
    }

    /// <summary>
    /// ask for confirmation
    /// </summary>
    /// <param name="msg">message prompt</param>
    /// <returns>true if yes or no not interactive</returns>
    public bool Confirm(String msg)
    {
      bool ret = true;
      if (Interactive)
      {
        // OK counts as yes; Cancel or closing the box counts as no.
        ret = MessageBox.Show(msg + " ?", "Confirm", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.OK;
      }
      Log("CONFIRM", msg + " ? - " + (ret ? "YES" : "NO"));
      return ret;
    }

    /// <summary>
    /// show MessageBox and remember message in report 
    /// </summary>
    /// <param name="msg">the message to show</param>
    public void Info(String msg)
    {
      // A message starting with "exception" in any case, e.g. "Exception killing x", gets the
      // error icon and is logged as "Error".
      bool isException = msg.StartsWith("exception", StringComparison.InvariantCultureIgnoreCase);
      String caption = isException ? "Error" : "Information";
      if (Interactive)
      {
        MessageBoxIcon icon = isException ? MessageBoxIcon.Error : MessageBoxIcon.Information;
        MessageBox.Show(msg, caption, MessageBoxButtons.OK, icon);
      }
      Log(caption, msg);
    }

    /// <summary>
    /// hold one message for final report
    /// </summary>
    /// <param name="cat">message category</param>
    /// <param name="msg">the text message</param>
    public void Log(String cat, String msg)
    {
      lines.Add(cat + ": " + msg);
    }

    /// <summary>
    /// build the final report
    /// </summary>
    public void ShowReport()
    {
      ShowReport(Interactive);
    }

    public void ShowReport(bool gui)
    {
      if (gui)
      {
        // show report in window
        messages.Lines = lines.ToArray();
        // Blocks until the OK button closes the window through Done.
        ShowDialog();
      }
      else
      {
        // Two logged lines A and B give "Report:\n\nA\nB\n".
        String report = "Report:\n\n";
        foreach (String line in lines)
        {
          report += line;
          report += "\n";
        }
        Console.Write(report);
      }
    }
    private void Done(object sender, EventArgs e)
    {
      Close();
    }
  }
}
