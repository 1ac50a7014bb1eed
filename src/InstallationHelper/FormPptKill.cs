/*
 * A two-button question: OK and Enter give DialogResult.OK, Cancel and Escape give
 * DialogResult.Cancel, and the caller decides from that result.
 */
using I18N;
using System.Windows.Forms;

namespace InstallationHelper
{
  /// <summary>
  /// Asks whether to end PowerPoint now, unsaved changes being lost: OK to end it, Cancel to leave it.
  /// </summary>
  public class FormPptKill : Form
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
      this.buttonCancel = new System.Windows.Forms.Button();
      this.SuspendLayout();
      // 
      // message
      // 
      this.message.Location = new System.Drawing.Point(12, 12);
      this.message.Name = "message";
      this.message.Size = new System.Drawing.Size(360, 60);
      this.message.TabIndex = 0;
      this.message.Text = "PowerPoint is still running. Do you want to end it now? Unsaved changes will be lost.";
      // 
      // buttonOK
      // 
      this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
      this.buttonOK.Location = new System.Drawing.Point(216, 84);
      this.buttonOK.Name = "buttonOK";
      this.buttonOK.Size = new System.Drawing.Size(75, 23);
      this.buttonOK.TabIndex = 1;
      this.buttonOK.Text = "OK";
      this.buttonOK.UseVisualStyleBackColor = true;
      // 
      // buttonCancel
      // 
      this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.buttonCancel.Location = new System.Drawing.Point(297, 84);
      this.buttonCancel.Name = "buttonCancel";
      this.buttonCancel.Size = new System.Drawing.Size(75, 23);
      this.buttonCancel.TabIndex = 2;
      this.buttonCancel.Text = "Cancel";
      this.buttonCancel.UseVisualStyleBackColor = true;
      // 
      // FormPptKill
      // 
      this.AcceptButton = this.buttonOK;
      this.CancelButton = this.buttonCancel;
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(384, 119);
      this.Controls.Add(this.buttonCancel);
      this.Controls.Add(this.buttonOK);
      this.Controls.Add(this.message);
      this.Name = "FormPptKill";
      this.Text = "PowerPoint is still running";
      this.ResumeLayout(false);

    }

    private System.ComponentModel.IContainer components = null;
    private System.Windows.Forms.Label message;
    private System.Windows.Forms.Button buttonOK;
    private System.Windows.Forms.Button buttonCancel;

    public FormPptKill()
    {
      InitializeComponent();
      // Translates the English texts set by InitializeComponent, so it must come after that call.
      I18n.LocalizeForm(this, I18n.DIALOG);
    }
  }
}
