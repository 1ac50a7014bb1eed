/*
 * A modal notice with one OK button, which is also the accept button, so Enter closes it with
 * DialogResult.OK.
 */
using I18N;
using System.Windows.Forms;

namespace InstallationHelper
{
  /// <summary>
  /// Asks the user to close PowerPoint, saving the presentations, before the uninstall goes on.
  /// </summary>
  public class FormClosePpt : Form
  {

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
      this.message = new System.Windows.Forms.Label();
      this.buttonOK = new System.Windows.Forms.Button();
      this.SuspendLayout();
      // 
      // message
      // 
      this.message.Location = new System.Drawing.Point(12, 12);
      this.message.Name = "message";
      this.message.Size = new System.Drawing.Size(360, 60);
      this.message.TabIndex = 0;
      this.message.Text = "PowerPoint is running. Please save your presentations and close PowerPoint, then click OK to go on with the uninstall.";
      // 
      // buttonOK
      // 
      this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
      this.buttonOK.Location = new System.Drawing.Point(297, 84);
      this.buttonOK.Name = "buttonOK";
      this.buttonOK.Size = new System.Drawing.Size(75, 23);
      this.buttonOK.TabIndex = 1;
      this.buttonOK.Text = "OK";
      this.buttonOK.UseVisualStyleBackColor = true;
      // 
      // FormClosePpt
      // 
      this.AcceptButton = this.buttonOK;
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(384, 119);
      this.Controls.Add(this.buttonOK);
      this.Controls.Add(this.message);
      this.Name = "FormClosePpt";
      this.Text = "Close PowerPoint";
      this.ResumeLayout(false);

    }

    private System.ComponentModel.IContainer components = null;
    private System.Windows.Forms.Label message;
    private System.Windows.Forms.Button buttonOK;

    public FormClosePpt()
    {
      InitializeComponent();
      // Runs after InitializeComponent because it translates the texts the designer code has just
      // set, under the DIALOG category.
      I18n.LocalizeForm(this, I18n.DIALOG);
    }
  }
}
